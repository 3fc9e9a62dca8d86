using UnityEngine;

/// <summary>
/// One harvest upgrade: its level, its price, and the brains per second that each level adds.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public int count;
    public float cost;
    public float rate;
}
