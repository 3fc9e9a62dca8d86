using UnityEngine;

/// <summary>
/// Passive income from the harvest upgrades, and the delivery and tombstone timings that IdleEngine
/// sets on load.
/// </summary>
public class GoldPerSec : MonoBehaviour
{
    public ItemManager[] items;
    public float RessurectionMultiplier = 1f;
    public float TombstoneCoolPeriod;
    public bool StartDelivery;
    public float DeleveryPeriod;
    public float nextDeleiveryTime;

    /// <summary>
    /// Each harvest upgrade's level times its per-level rate, summed, times the resurrection
    /// multiplier.
    /// </summary>
    public float GetGoldPerSecond()
    {
        float total = 0f;
        for (int i = 0; i < items.Length; i++)
        {
            total += items[i].count * items[i].rate;
        }
        return total * RessurectionMultiplier;
    }
}
