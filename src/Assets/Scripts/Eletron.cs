/*
 * Moves the electron between three rings. Horizontal input spins this object around z. Vertical
 * input steps the child electron outward or inward by passPos along local x. Each step spends
 * EletronStats energy, highlights the new ring, fires Pulse and plays a sound. movedUp and
 * movedDown make one held press count as a single jump until the axis returns to zero.
 */
using UnityEngine;

public class Eletron : MonoBehaviour
{
    public float speed = 200.0f;
    public float speedMove = 500.0f;

    public float passPos = 3.15f;
    public float minPos = 5.0f;
    public float maxPos = 10.0f;
    private int level = 1;
    
    [SerializeField] private GameObject eletron;
    [SerializeField] private EletronStats eletronStats;
    [SerializeField] private Pulse pulse;
    private Vector3 distance;
    private Vector3 rotationVector2;
    private bool movedUp;
    private bool movedDown;
    float rot;
    public float fracJourney;
    [SerializeField] private SpriteRenderer[] spriteRings;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip jumpIn;
    [SerializeField] private AudioClip jumpOut;

    private void Start()
    {
        // The electron starts at minPos, then distance is reused as the step size passPos for
        // every later jump.
        distance = new Vector3(minPos, 0f, 0f);
        eletron.transform.position = distance;
        distance = new Vector3(passPos, 0f, 0f);
    }

    private void moveUp(Vector3 posStart)
    {
        eletron.transform.localPosition += distance;
        // level runs from 1, so level - 1 indexes spriteRings: the old ring dims to 30% alpha and
        // the new one becomes fully opaque.
        spriteRings[level - 1].color = new Color(1f, 1f, 1f, 0.3f);
        level++;
        spriteRings[level - 1].color = new Color(1f, 1f, 1f, 1f);
        pulse.PulseDestroyer();
        audioSource.PlayOneShot(jumpOut);
    }

    private void moveDown()
    {
        eletron.transform.localPosition -= distance;
        spriteRings[level - 1].color = new Color(1f, 1f, 1f, 0.3f);
        level--;
        spriteRings[level - 1].color = new Color(1f, 1f, 1f, 1f);
        pulse.PulseDestroyer();
        audioSource.PlayOneShot(jumpIn);
    }

    void Update()
    {
        if (Input.GetAxis("Horizontal") != 0f)
        {
            // The negated speed turns positive input clockwise, and Time.deltaTime makes the turn
            // rate per second rather than per frame.
            rot = Input.GetAxis("Horizontal") * -speed * Time.deltaTime;
            rotationVector2 = new Vector3(0f, 0f, rot);
            transform.Rotate(rotationVector2);
        }
        
        // Both flags clear only when vertical input is released, so holding the axis cannot chain
        // several jumps.
        if (Input.GetAxis("Vertical") == 0f)
        {
            movedUp = false;
            movedDown = false;
        }
        
        // Outward jumps happen only from level 1 or 2, while x is below maxPos and energy is at
        // least 2; each costs one energy.
        if (Input.GetAxis("Vertical") > 0)
            if (eletron.transform.localPosition.x < maxPos && !movedUp)
            {
                if (level == 1)
                {
                    if (eletronStats.Energy > 1)
                    {
                        eletronStats.IncreaseEnergy(-1);
                        moveUp(eletron.transform.localPosition);
                        movedUp = true;
                    }
                }
                else if (level == 2)
                {
                    if (eletronStats.Energy > 1)
                    {
                        eletronStats.IncreaseEnergy(-1);
                        moveUp(eletron.transform.localPosition);
                        movedUp = true;
                    }
                }
                
            }

        // Inward jumps cost one energy from level 3 and two from level 2, each needing more energy
        // than its cost; level 1 never moves down.
        if (Input.GetAxis("Vertical") < 0)
            if (eletron.transform.localPosition.x > minPos && !movedDown)
            {
                if (level == 3)
                {
                    if (eletronStats.Energy > 1)
                    {
                        eletronStats.IncreaseEnergy(-1);
                        moveDown();
                        movedDown = true;
                    }
                }
                else if (level == 2)
                {
                    if (eletronStats.Energy > 2)
                    {
                        eletronStats.IncreaseEnergy(-2);
                        moveDown();
                        movedDown = true;
                    }
                }
            }
    }
}
