/*
 * Tag names kept as constants so every tag comparison uses one spelling.
 */
using UnityEngine;

public class Tags : MonoBehaviour
{
    public const string gamaTag = "GamaRay";
    public const string energyTag = "Energy";
}
