/*
 * Spins the nucleus and each frame checks for an object of the chosen layer at its centre point. A
 * gamma ray found there is deactivated, re-emitted through ObjectsManager with its type, costs one
 * AtomStats health and plays a bad-hit clip. An energy object adds 50 to Score and plays a
 * good-hit clip.
 */
using UnityEngine;

public class Atom : MonoBehaviour
{
	[SerializeField] private LayerMask objectsLayer;
	[SerializeField] private float rotSpeed = 1f;
	[SerializeField] private ObjectsManager objectsManager;
	[SerializeField] private AtomStats atomStats;
	[SerializeField] private Score score;

	[SerializeField] private AudioSource audioSource;
	[SerializeField] private AudioClip[] badHit;
	[SerializeField] private AudioClip[] goodHit;

	private Vector3 rotationVector;

	private void Start()
	{
		// Each axis gets its own random step between 0 and rotSpeed, applied unchanged every
		// frame.
		rotationVector = new Vector3(Random.Range(0.0f, rotSpeed), Random.Range(0.0f, rotSpeed), Random.Range(0.0f, rotSpeed));
	}

	private void Update()
	{
		transform.Rotate(rotationVector);
		Collider2D col = Physics2D.OverlapPoint(transform.position, objectsLayer);

		if (col)
		{
			col.gameObject.SetActive(false);
			// The hit object's Type indexes badHit or goodHit, so each array needs one clip per
			// type.
			int typeDisparado = col.GetComponent<BaseObject>().Type;
			
			if (col.CompareTag("GamaRay"))
			{
				objectsManager.EmitGama(col.GetComponent<GamaRayObject>().Type);
				atomStats.RemoveHealth(1);
				audioSource.PlayOneShot(badHit[typeDisparado]);
			}
			else if (col.CompareTag("Energy"))
			{
				score.IncreaseScore(50);
				audioSource.PlayOneShot(goodHit[typeDisparado]);
			}
		}

	}
	
	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, 0.01f);
	}
}
