/*
 * Keeps the first instance across scene loads and destroys every later one, using a static flag.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    private static bool instanced = false;

    private void Awake()
    {
        if (!instanced)
        {
            instanced = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
