/*
 * Keeps pools of inactive energy and gamma-ray objects, built in Awake from the prefab arrays, and
 * reactivates them on a circle around the origin so they travel inward. Three coroutines share
 * state. AddIndex keeps appending size codes to the two index lists, and the spawn coroutines pick
 * a random entry from those lists to choose a pool. Update shrinks the spawn intervals each frame.
 * Each pool lookup reuses the first inactive object, or instantiates and appends one more when all
 * are active. EmitGama uses the same gamma pools but launches objects outward from near the
 * origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsManager : MonoBehaviour
{
    /// <summary>
    /// Energy prefabs: index 0 fills the small pool and every other index fills the medium pool.
    /// </summary>
    [SerializeField]
    private GameObject[] energy;

    /// <summary>
    /// Gamma-ray prefabs: index 0 fills the small pool, 1 the medium pool and any higher index the
    /// big pool, and indexes 0 to 2 are read directly when a pool grows.
    /// </summary>
    [SerializeField]
    private GameObject[] gamaRay;

    /// <summary>
    /// Distance from the origin at which timed spawns appear.
    /// </summary>
    [SerializeField]
    private float radius = 16f;

    [SerializeField]
    private Transform objectsParent;

    [SerializeField]
    private List<GameObject> smallEnergyObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> medEnergyObjects = new List<GameObject>();

    /// <summary>
    /// Size codes sampled by SpawnEnergy, where 0 selects the small pool and any other value the
    /// medium pool; repeated codes make that size proportionally more likely.
    /// </summary>
    [SerializeField]
    private List<int> energyIndexList = new List<int>();

    [SerializeField]
    private List<GameObject> smallGamaRayObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> medGamaRayObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> bigGamaRayObjects = new List<GameObject>();

    /// <summary>
    /// Size codes sampled by SpawnGama: 0 is small, 1 medium and anything else big.
    /// </summary>
    [SerializeField]
    private List<int> gamaIndexList = new List<int>();

    /// <summary>
    /// Objects prebuilt per prefab; with two energy and three gamma prefabs and a value of 10,
    /// Awake creates 20 energy and 30 gamma objects.
    /// </summary>
    [SerializeField]
    private int ammountOfObjects = 10;

    /// <summary>
    /// Seconds removed from energySpawnTime per second of play; at 0.05 a start value of 4 reaches
    /// 0 after 80 seconds.
    /// </summary>
    [Range(0f, 0.1f)]
    [SerializeField]
    private float timeEnergyFrequencyDecay;

    [Range(0f, 0.1f)]
    [SerializeField]
    private float timeGamaFrequencyDecay;

    /// <summary>
    /// Lower bound of the randomized wait between energy spawns; the wait runs from this value to
    /// two seconds more, and Update lowers it toward 0.
    /// </summary>
    [SerializeField]
    private float energySpawnTime = 4f;

    [SerializeField]
    private float gamaSpawnTime = 10f;

    private void Awake()
    {
        // Pools are built here so they exist before StartObjectsManager launches any spawn
        // coroutine.
        InstantiateAllObjects();
    }

    private void Update()
    {
        // Scaling by frame time makes the interval drop at a constant rate per second, whatever
        // the frame rate.
        energySpawnTime -= timeEnergyFrequencyDecay * Time.deltaTime;
        gamaSpawnTime -= timeGamaFrequencyDecay * Time.deltaTime;

        // Clamping at zero keeps the wait ranges in the spawn coroutines non-negative, bottoming
        // out at 0 to 2 seconds.
        if (energySpawnTime <= 0f)
            energySpawnTime = 0f;

        if (gamaSpawnTime <= 0f)
            gamaSpawnTime = 0f;
    }

    public void StartObjectsManager()
    {
        // Started by name so the StopCoroutine(string) calls in StopObjectsManager can find and
        // stop them.
        StartCoroutine("SpawnEnergy");
        StartCoroutine("SpawnGama");
        StartCoroutine("AddIndex");
        enabled = true;
    }

    /// <summary>
    /// Every five seconds adds one size code, so the sampling lists grow and their mix drifts
    /// toward the proportions chosen here.
    /// </summary>
    IEnumerator AddIndex()
    {
        float rand;
        while (true)
        {
            yield return new WaitForSeconds(5f);

            // The roll gives about 20% code 0 and 30% code 1 to both lists, and the remaining 50%
            // code 2 to the gamma list only, so energy never gains a big entry.
            rand = Random.Range(0f, 1f);
            if (rand >= 0 && rand < 0.2f)
            {
                energyIndexList.Add(0);
                gamaIndexList.Add(0);
            }
            else if (rand >= 0.2f && rand < 0.5f)
            {
                energyIndexList.Add(1);
                gamaIndexList.Add(1);
            }
            else if (rand >= 0.5f)
            {
                gamaIndexList.Add(2);
            }
        }
    }

    public void StopObjectsManager()
    {
        StopCoroutine("SpawnEnergy");
        StopCoroutine("SpawnGama");
        StopCoroutine("AddIndex");
        Debug.Log("Stop objects");
        // Disabling the component also halts the interval decay in Update, and the current
        // interval values are kept.
        enabled = false;
    }

    /// <summary>
    /// Each pooled object is created inactive at the origin and parented under objectsParent, and
    /// the pool list is chosen by prefab index.
    /// </summary>
    private void InstantiateAllObjects()
    {
        for (int i = 0; i < energy.Length; i++)
        {
            for (int j = 0; j < ammountOfObjects; j++)
            {
                GameObject temp = Instantiate(energy[i], Vector3.zero, Quaternion.identity);
                temp.SetActive(false);
                temp.transform.SetParent(objectsParent);
                if (i == 0)
                    smallEnergyObjects.Add(temp);
                else
                    medEnergyObjects.Add(temp);
            }
        }

        for (int i = 0; i < gamaRay.Length; i++)
        {
            for (int j = 0; j < ammountOfObjects; j++)
            {
                GameObject temp = Instantiate(gamaRay[i], Vector3.zero, Quaternion.identity);
                temp.SetActive(false);
                temp.transform.SetParent(objectsParent);
                if (i == 0)
                    smallGamaRayObjects.Add(temp);
                else if (i == 1)
                    medGamaRayObjects.Add(temp);
                else
                    bigGamaRayObjects.Add(temp);
            }
        }
    }

    /// <summary>
    /// Spawns first and waits afterward, so the first energy object appears as soon as the
    /// coroutine starts.
    /// </summary>
    IEnumerator SpawnEnergy()
    {
        while (true)
        {
            // A uniform angle, converted to radians, places the spawn on the circle; at 90 degrees
            // and radius 16 the position is (0, 16, 0).
            float randAngle = Random.Range(0f, 360f);
            randAngle *= Mathf.Deg2Rad;
            // Random.Range with int arguments excludes the upper bound, so every entry can be
            // picked and Count itself never is.
            int randObject = energyIndexList[Random.Range(0, energyIndexList.Count)];

            if (randObject == 0)
            {
                // Scans for the first inactive object. If the scan reaches the last element
                // without one, a new instance is created at the spawn point and appended, so the
                // pool only grows. An empty list skips the loop and spawns nothing.
                for (int i = 0; i < smallEnergyObjects.Count; i++)
                {
                    if (!smallEnergyObjects[i].activeSelf)
                    {
                        smallEnergyObjects[i].transform.position = new Vector3(Mathf.Cos(randAngle)*radius, Mathf.Sin(randAngle)*radius, 0f);
                        smallEnergyObjects[i].SetActive(true);

                        // The direction is the negated unit position, so from (0, 16, 0) the
                        // object heads along (0, -1, 0) toward the origin; it is read after the
                        // position is assigned so it uses the new spawn point.
                        smallEnergyObjects[i].GetComponent<BaseObject>().SetDirection(-smallEnergyObjects[i].transform.position.normalized);
                        break;
                    }

                    if (i == smallEnergyObjects.Count - 1)
                    {
                        GameObject temp = Instantiate(energy[0], new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f), Quaternion.identity);
                        temp.transform.SetParent(objectsParent);
                        temp.GetComponent<BaseObject>().SetDirection(-temp.transform.position.normalized);

                        smallEnergyObjects.Add(temp);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < medEnergyObjects.Count; i++)
                {
                    if (!medEnergyObjects[i].activeSelf)
                    {
                        medEnergyObjects[i].transform.position = new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f);
                        medEnergyObjects[i].SetActive(true);

                        medEnergyObjects[i].GetComponent<BaseObject>().SetDirection(-medEnergyObjects[i].transform.position.normalized);
                        break;
                    }

                    if (i == medEnergyObjects.Count - 1)
                    {
                        GameObject temp = Instantiate(energy[1], new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f), Quaternion.identity);
                        temp.transform.SetParent(objectsParent);
                        temp.GetComponent<BaseObject>().SetDirection(-temp.transform.position.normalized);

                        medEnergyObjects.Add(temp);
                        break;
                    }
                }
            }
            Debug.LogWarning("Obj manager coroutine running!");

            // The wait is drawn between spawnTime and spawnTime + 2 seconds; with 4 this gives 4
            // to 6 seconds, shrinking as Update decays energySpawnTime.
            yield return new WaitForSeconds(Random.Range(energySpawnTime, energySpawnTime + 2f));
        }
    }

    /// <summary>
    /// Unlike SpawnEnergy, this waits before each spawn, so the first gamma ray comes only after
    /// one full interval.
    /// </summary>
    IEnumerator SpawnGama()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(gamaSpawnTime, gamaSpawnTime + 2f));

            float randAngle = Random.Range(0f, 360f);
            randAngle *= Mathf.Deg2Rad;
            // Sampled the same way as energy, with a third branch for the big pool.
            int randObject = gamaIndexList[Random.Range(0, gamaIndexList.Count)];

            if (randObject == 0)
            {
                // Same reuse-or-grow scan as the energy pools.
                for (int i = 0; i < smallGamaRayObjects.Count; i++)
                {
                    if (!smallGamaRayObjects[i].activeSelf)
                    {
                        smallGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f);
                        smallGamaRayObjects[i].SetActive(true);

                        smallGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-smallGamaRayObjects[i].transform.position.normalized);
                        break;
                    }

                    if (i == smallGamaRayObjects.Count - 1)
                    {
                        GameObject temp = Instantiate(gamaRay[0], new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f), Quaternion.identity);
                        temp.transform.SetParent(objectsParent);
                        temp.GetComponent<BaseObject>().SetDirection(-temp.transform.position.normalized);

                        smallGamaRayObjects.Add(temp);
                        break;
                    }
                }
            }
            else if (randObject == 1)
            {
                for (int i = 0; i < medGamaRayObjects.Count; i++)
                {
                    if (!medGamaRayObjects[i].activeSelf)
                    {
                        medGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f);
                        medGamaRayObjects[i].SetActive(true);

                        medGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-medGamaRayObjects[i].transform.position.normalized);
                        break;
                    }

                    if (i == medGamaRayObjects.Count - 1)
                    {
                        GameObject temp = Instantiate(gamaRay[1], new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f), Quaternion.identity);
                        temp.transform.SetParent(objectsParent);
                        temp.GetComponent<BaseObject>().SetDirection(-temp.transform.position.normalized);

                        medGamaRayObjects.Add(temp);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < bigGamaRayObjects.Count; i++)
                {
                    if (!bigGamaRayObjects[i].activeSelf)
                    {
                        bigGamaRayObjects[i].transform.position = new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f);
                        bigGamaRayObjects[i].SetActive(true);

                        bigGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(-bigGamaRayObjects[i].transform.position.normalized);
                        break;
                    }

                    if (i == bigGamaRayObjects.Count - 1)
                    {
                        GameObject temp = Instantiate(gamaRay[2], new Vector3(Mathf.Cos(randAngle) * radius, Mathf.Sin(randAngle) * radius, 0f), Quaternion.identity);
                        temp.transform.SetParent(objectsParent);
                        temp.GetComponent<BaseObject>().SetDirection(-temp.transform.position.normalized);

                        bigGamaRayObjects.Add(temp);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Launches a gamma ray of the given size outward: it starts 2 units from the origin along a
    /// random unit direction and moves along that same direction. Type 0 is small, 1 medium and any
    /// other value big.
    /// </summary>
    public void EmitGama(int type)
    {
        float randAngle = Random.Range(0f, 360f);
        randAngle *= Mathf.Deg2Rad;
        // At 0 degrees this unit vector is (1, 0, 0), giving a start of (2, 0, 0) and an outward
        // direction of (1, 0, 0).
        Vector3 randPosition = new Vector3(Mathf.Cos(randAngle), Mathf.Sin(randAngle), 0f);

        if (type == 0)
        {
            // Same reuse-or-grow pool scan as the timed spawns.
            for (int i = 0; i < smallGamaRayObjects.Count; i++)
            {
                if (!smallGamaRayObjects[i].activeSelf)
                {
                    smallGamaRayObjects[i].transform.position = randPosition * 2f;
                    smallGamaRayObjects[i].SetActive(true);
                    smallGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(randPosition);
                    break;
                }

                if (i == smallGamaRayObjects.Count - 1)
                {
                    GameObject temp = Instantiate(gamaRay[0], randPosition * 2f, Quaternion.identity);
                    temp.transform.SetParent(objectsParent);
                    temp.GetComponent<BaseObject>().SetDirection(randPosition);

                    smallGamaRayObjects.Add(temp);
                    break;
                }
            }
        }
        else if (type == 1)
        {
            for (int i = 0; i < medGamaRayObjects.Count; i++)
            {
                if (!medGamaRayObjects[i].activeSelf)
                {
                    medGamaRayObjects[i].transform.position = randPosition * 2f;
                    medGamaRayObjects[i].SetActive(true);
                    medGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(randPosition);
                    break;
                }

                if (i == medGamaRayObjects.Count - 1)
                {
                    GameObject temp = Instantiate(gamaRay[1], randPosition * 2f, Quaternion.identity);
                    temp.transform.SetParent(objectsParent);
                    temp.GetComponent<BaseObject>().SetDirection(randPosition);

                    medGamaRayObjects.Add(temp);
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < bigGamaRayObjects.Count; i++)
            {
                if (!bigGamaRayObjects[i].activeSelf)
                {
                    bigGamaRayObjects[i].transform.position = randPosition * 2f;
                    bigGamaRayObjects[i].SetActive(true);
                    bigGamaRayObjects[i].GetComponent<BaseObject>().SetDirection(randPosition);
                    break;
                }

                if (i == bigGamaRayObjects.Count - 1)
                {
                    GameObject temp = Instantiate(gamaRay[2], randPosition * 2f, Quaternion.identity);
                    temp.transform.SetParent(objectsParent);
                    temp.GetComponent<BaseObject>().SetDirection(randPosition);

                    bigGamaRayObjects.Add(temp);
                    break;
                }
            }
        }
    }
}
