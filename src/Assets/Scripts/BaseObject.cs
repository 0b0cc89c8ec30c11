using UnityEngine;

public class BaseObject : MonoBehaviour
{
	[SerializeField] private int type;
	[SerializeField] private float speed = 2f;

	private Vector3 direction;

	public int Type => type;

	public void SetDirection(Vector3 dir)
	{
		// Normalized so speed alone sets units per second; a zero direction leaves the object
		// still.
		direction = dir.normalized;
	}

	protected virtual void Update()
	{
		transform.position += direction * speed * Time.deltaTime;
	}
}
