using UnityEngine;

/// <summary>
/// One zombie upgrade: its level and its price.
/// </summary>
public class UpgradeTap : MonoBehaviour
{
    public int count;
    public float cost;
}
