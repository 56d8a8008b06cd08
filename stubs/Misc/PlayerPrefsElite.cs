// Stand-in for the PlayerPrefs Elite asset: values stored under their plain key in PlayerPrefs, each with a keyed hash beside it that the Verify calls recompute.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class PlayerPrefsElite
{
    const string HashSuffix = "#elite";
    const string Secret = "PlayerPrefsElite";

    static string Hash(string key, string kind, string value)
    {
        using (SHA256 sha = SHA256.Create())
        {
            byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Secret + "\n" + key + "\n" + kind + "\n" + value));
            return BitConverter.ToString(h, 0, 16).Replace("-", "");
        }
    }

    static void Sign(string key, string kind, string value) { PlayerPrefs.SetString(key + HashSuffix, Hash(key, kind, value)); }

    static bool Check(string key, string kind, string value)
    {
        return PlayerPrefs.HasKey(key) && PlayerPrefs.HasKey(key + HashSuffix) && PlayerPrefs.GetString(key + HashSuffix) == Hash(key, kind, value);
    }

    static string Num(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); Sign(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
    public static bool VerifyInt(string key) { return Check(key, "i", PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture)); }

    public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); Sign(key, "f", Num(value)); }
    public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
    public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
    public static bool VerifyFloat(string key) { return Check(key, "f", Num(PlayerPrefs.GetFloat(key))); }

    public static void SetString(string key, string value) { value = value ?? ""; PlayerPrefs.SetString(key, value); Sign(key, "s", value); }
    public static string GetString(string key) { return PlayerPrefs.GetString(key); }
    public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
    public static bool VerifyString(string key) { return Check(key, "s", PlayerPrefs.GetString(key)); }

    /// <summary>Booleans are stored as the ints 1 and 0.</summary>
    public static void SetBoolean(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); Sign(key, "b", value ? "1" : "0"); }
    public static bool GetBoolean(string key) { return PlayerPrefs.GetInt(key) == 1; }
    public static bool GetBoolean(string key, bool defaultValue) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue; }
    public static bool VerifyBoolean(string key) { return Check(key, "b", PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture)); }

    /// <summary>Int arrays are stored as comma-separated text.</summary>
    public static void SetIntArray(string key, int[] value)
    {
        string[] parts = new string[value == null ? 0 : value.Length];
        for (int i = 0; i < parts.Length; i++) parts[i] = value[i].ToString(CultureInfo.InvariantCulture);
        string text = string.Join(",", parts);
        PlayerPrefs.SetString(key, text);
        Sign(key, "a", text);
    }

    public static int[] GetIntArray(string key)
    {
        string text = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(text)) return new int[0];
        string[] parts = text.Split(',');
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++) int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out result[i]);
        return result;
    }

    /// <summary>String arrays are stored as "length:text" items one after another.</summary>
    public static void SetStringArray(string key, string[] value)
    {
        StringBuilder sb = new StringBuilder();
        if (value != null)
            foreach (string s in value) { string v = s ?? ""; sb.Append(v.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(v); }
        string text = sb.ToString();
        PlayerPrefs.SetString(key, text);
        Sign(key, "a", text);
    }

    public static string[] GetStringArray(string key)
    {
        string text = PlayerPrefs.GetString(key);
        List<string> result = new List<string>();
        int i = 0;
        while (i < text.Length)
        {
            int colon = text.IndexOf(':', i);
            int len;
            if (colon < 0 || !int.TryParse(text.Substring(i, colon - i), NumberStyles.Integer, CultureInfo.InvariantCulture, out len) || colon + 1 + len > text.Length) break;
            result.Add(text.Substring(colon + 1, len));
            i = colon + 1 + len;
        }
        return result.ToArray();
    }

    public static bool VerifyArray(string key) { return Check(key, "a", PlayerPrefs.GetString(key)); }

    public static void DeleteSecureKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.DeleteKey(key + HashSuffix);
    }
}
