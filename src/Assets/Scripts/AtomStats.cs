/*
 * Holds the nucleus health, mirrors it to the UI and to the nucleus texture, and runs the
 * explosion sequence once when health reaches zero.
 */
using UnityEngine;

public class AtomStats : MonoBehaviour {

	[SerializeField] private int health = 10;
	[SerializeField] private UIManager uiManager;
	[SerializeField] private GameController gameController;
	[SerializeField] private ParticleSystem particleExplode;
	[SerializeField] private Texture[] damageTextures;
	[SerializeField] private Material nucleoMat;
	[SerializeField] private AtomExplode atomExplode;
	[SerializeField] private Atom atom;
	[SerializeField] private AudioClip explodeClip;
	private bool gameEnded = false;

	private void Start()
	{
		uiManager.ChangeAtomLife(health);
		nucleoMat.mainTexture = damageTextures[5];
	}

	public void RemoveHealth(int amount)
	{
		health -= amount;
		// The texture index is half the health: health 7 gives index 3, and the starting index 5
		// matches the default health of 10.
		nucleoMat.mainTexture = damageTextures[health / 2];

		if (health <= 0)
		{
			// Later hits after zero skip the explosion and only clamp health.
			if (!gameEnded)
			{
				gameEnded = true;
				particleExplode.Play();
				gameController.EndGame();
				atom.enabled = false;
				atomExplode.Explode();
				GetComponent<AudioSource>().PlayOneShot(explodeClip);
			}
			health = 0;
		}
		uiManager.ChangeAtomLife(health);
	}
}
