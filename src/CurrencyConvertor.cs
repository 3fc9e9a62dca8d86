using System.Globalization;

/// <summary>
/// Writes brain amounts for display: the number itself below a thousand, then scaled and marked
/// K, M, B or T.
/// </summary>
public class CurrencyConvertor
{
    public static readonly CurrencyConvertor Instance = new CurrencyConvertor();
    private static readonly string[] Suffixes = { "K", "M", "B", "T" };

    /// <summary>
    /// 0.1 gives "0.1" and 1500 gives "1.50K". The flags add a per-second label, a per-tap label,
    /// and " Brains" for the balance.
    /// </summary>
    public string GetCurrencyIntoString(float value, bool perSecond, bool perTap, bool brains)
    {
        string text;
        if (value < 1000f)
        {
            text = value.ToString("0.##", CultureInfo.InvariantCulture);
        }
        else
        {
            int suffix = -1;
            while (value >= 1000f && suffix < Suffixes.Length - 1)
            {
                value /= 1000f;
                suffix++;
            }
            text = value.ToString("F2", CultureInfo.InvariantCulture) + Suffixes[suffix];
        }

        if (perSecond)
        {
            text += " /sec";
        }
        if (perTap)
        {
            text += " /tap";
        }
        if (brains)
        {
            text += " Brains";
        }
        return text;
    }
}
