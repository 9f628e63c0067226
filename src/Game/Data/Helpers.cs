using System;
using System.Globalization;
using UnityEngine;

public static class Strings
{
    /// <summary>
    /// Thousands separators, e.g. 12500 → "12,500".
    /// </summary>
    public static string Score(int value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Two digits, e.g. 1 → "01".
    /// </summary>
    public static string GetIdAs_01_10(int id)
    {
        return id.ToString("00", CultureInfo.InvariantCulture);
    }
}

public static class TDebug
{
    public static bool DebugModeOn;

    public static void Log(string message)
    {
        if (DebugModeOn)
            Debug.Log(message);
    }
}

public static class Tools
{
    /// <summary>
    /// Compares numeric parts left to right; a missing part counts as 0, so "1.2" equals "1.2.0".
    /// </summary>
    public static bool IsFirstVersionBiggerThanSecondVersion(string first, string second, char separator)
    {
        string[] a = first.Split(separator), b = second.Split(separator);
        for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
        {
            int x = i < a.Length ? int.Parse(a[i]) : 0, y = i < b.Length ? int.Parse(b[i]) : 0;
            if (x != y)
                return x > y;
        }
        return false;
    }
}
