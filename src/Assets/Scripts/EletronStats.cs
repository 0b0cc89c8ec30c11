/*
 * Tracks the electron's energy within 0 to maxEnergy and shows it on the UI. Each frame it takes
 * one object of the chosen layer inside radius. Energy of type 0 gives 1 energy and any other type
 * gives 2, each plus 50 score. A gamma ray takes 1 energy and 100 score. The object is then
 * deactivated. Eletron spends energy through IncreaseEnergy.
 */
using UnityEngine;

public class EletronStats : MonoBehaviour
{
    [SerializeField] private LayerMask objectsLayer;
    [SerializeField] private float radius;
    
    [SerializeField] private int maxEnergy = 10;
    [SerializeField] private int energy = 0;
    
    [SerializeField] private UIManager uiManager;
    [SerializeField] private Score score;

	[SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip energyAbsorbClip;
    [SerializeField] private AudioClip gamaAbsorbClip;
    
    public int Energy => energy;
    
    void Start()
    {
        uiManager.ChangeEnergyBarValue(energy, maxEnergy);
    }

	private void Update()
	{
        Collider2D col = Physics2D.OverlapCircle(transform.position, radius, objectsLayer);

        if (col)
        {
            if (col.CompareTag("Energy"))
            {
                BaseObject aux = col.GetComponent<BaseObject>();
                if (aux.Type == 0)
                {
                    IncreaseEnergy(1);   
                }
                else
                {
                    IncreaseEnergy(2);
                }
                audioSource.PlayOneShot(energyAbsorbClip);
                score.IncreaseScore(50);
            }
            else if (col.CompareTag("GamaRay"))
            {
                IncreaseEnergy(-1);
                audioSource.PlayOneShot(gamaAbsorbClip);
                score.IncreaseScore(-100);
            }
            // Runs for any overlapping collider, so objects matching neither tag are also removed.
            col.gameObject.SetActive(false);
        }
	}

	public void IncreaseEnergy(int value)
    {
        // Negative values act as costs; the total is clamped afterwards, so 9 plus 2 becomes 10
        // with the default maximum.
        energy += value;
        if (energy < 0)
            energy = 0;
        if (energy > maxEnergy)
            energy = maxEnergy;
        uiManager.ChangeEnergyBarValue(energy, maxEnergy);
    }
    
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
