using UnityEngine;

public class AtomExplode : MonoBehaviour
{
	[SerializeField] private Transform[] pieces;
	[SerializeField] private float speed = 5f;
	private bool exploding = false;

	public void Explode()
	{
		exploding = true;
	}

	private void Update()
	{
		if (!exploding)
			return;

		for (int i = 0; i < pieces.Length; i++)
			pieces[i].position += (pieces[i].position - transform.position).normalized * speed * Time.deltaTime;
	}
}
