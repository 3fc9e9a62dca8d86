using UnityEngine;

/// <summary>
/// One general upgrade: its level and its price.
/// </summary>
public class GeneralUpdater : MonoBehaviour
{
    public int count;
    public float cost;
}
