/*
 * On PulseDestroyer, plays a particle effect and a sound, then sends every gamma ray within radius
 * on the chosen layer directly away from this object. Other objects in range only trigger the
 * pushed-object sound. Eletron calls it on each ring jump.
 */
using UnityEngine;

public class Pulse : MonoBehaviour
{
	[SerializeField] private LayerMask objectsLayer;
    [SerializeField] private float radius = 10f;

    [SerializeField] private ParticleSystem particle;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip pulse;
    [SerializeField] private AudioClip pushedObjectClip;
    public void PulseDestroyer()
    {
        particle.Play();

        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, radius, objectsLayer);

        audioSource.PlayOneShot(pulse);
        if (cols.Length > 0)
        {
            audioSource.PlayOneShot(pushedObjectClip);
            for (int i = 0; i < cols.Length; i++)
            {
                if (cols[i].CompareTag("GamaRay"))
                {
                    // The offset runs from the pulse centre to the ray, so the ray is pushed
                    // outward; it is passed as the raw offset.
                    Vector3 dir = cols[i].transform.position - transform.position;
                    cols[i].GetComponent<BaseObject>().SetDirection(dir);
                }
            }
        }
    }
    
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
