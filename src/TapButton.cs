using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tap target. It holds the live brain balance and the tap and hell values that IdleEngine
/// saves and loads.
/// </summary>
public class TapButton : MonoBehaviour
{
    public float Gold;
    public float GoldPerTap;
    public float OriginalTapPower;
    public float HellGotLooseTapMultiplier;
    public float TapCountDownForHell;
    public float HellGotLooseDuration;
    public float HellSliderMaxValue;
    public Text goldDisplay;
    public Text goldPerTapDisplay;
}
