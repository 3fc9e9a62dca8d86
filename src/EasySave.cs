using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saves and loads values under plain string keys in PlayerPrefs. A key that was never saved loads
/// as zero.
/// </summary>
public class EasySave
{
    public bool isSaved(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public int LoadInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public void SaveFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public float LoadFloat(string key)
    {
        return PlayerPrefs.GetFloat(key, 0f);
    }

    public void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// The time is kept as round-trip text, so it loads back as the same local time.
    /// </summary>
    public void SaveDateTime(string key, DateTime value)
    {
        PlayerPrefs.SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
    }

    public DateTime LoadDateTime(string key)
    {
        DateTime value;
        DateTime.TryParse(PlayerPrefs.GetString(key, ""), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value);
        return value;
    }
}
