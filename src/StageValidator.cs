using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Shared helpers: times in Unix milliseconds and their differences, number and time formatting, the
/// star requirement of a stage, the Unity-aware null test, the camera view test and array slices.
/// </summary>
public static class StageValidator
{
    private const double MillisecondsPerSecond = 1000.0;
    private const double MillisecondsPerHour = 3600000.0;
    private const double MillisecondsPerDay = 86400000.0;

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC; a time without a kind counts as UTC.
    /// </summary>
    public static double DateTimeToUnixMilliseconds(DateTime time)
    {
        if (time.Kind == DateTimeKind.Local)
            time = time.ToUniversalTime();
        return (time - DateTime.UnixEpoch).TotalMilliseconds;
    }

    /// <summary>(msA - msB) in days.</summary>
    public static double DaysBetween(double msA, double msB)
    {
        return (msA - msB) / MillisecondsPerDay;
    }

    /// <summary>(msA - msB) in hours.</summary>
    public static double HoursBetween(double msA, double msB)
    {
        return (msA - msB) / MillisecondsPerHour;
    }

    /// <summary>(msA - msB) in seconds.</summary>
    public static double SecondsBetween(double msA, double msB)
    {
        return (msA - msB) / MillisecondsPerSecond;
    }

    /// <summary>
    /// Seconds from the given Unix time (ms) to the next local midnight.
    /// </summary>
    public static double SecondsUntilMidnight(double nowMs)
    {
        DateTime now = DateTimeOffset.FromUnixTimeMilliseconds((long)nowMs).LocalDateTime;
        return (now.Date.AddDays(1) - now).TotalSeconds;
    }

    /// <summary>"HH:MM:SS"; negative times show as zero.</summary>
    public static string ToHourMinuteSecondString(double seconds)
    {
        long total = (long)Math.Max(0, Math.Floor(seconds));
        return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
    }

    /// <summary>"MM:SS"; negative times show as zero.</summary>
    public static string ToMinuteSecondString(double seconds)
    {
        long total = (long)Math.Max(0, Math.Floor(seconds));
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>Whole number with thousands separators: 12345 gives "12,345".</summary>
    public static string ToWholeNumberString(double value)
    {
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>Short form for big numbers: 950 gives "950", 1200 "1.2K", 12000 "12K", 3400000 "3.4M".</summary>
    public static string ToAbbreviatedString(double value)
    {
        double abs = Math.Abs(value);
        if (abs >= 1000000000.0)
            return (value / 1000000000.0).ToString("0.#", CultureInfo.InvariantCulture) + "B";
        if (abs >= 1000000.0)
            return (value / 1000000.0).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (abs >= 1000.0)
            return (value / 1000.0).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return value.ToString("0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// True when the player's total stars reach the stage's starRequired.
    /// </summary>
    public static bool MeetsStarRequirement(int levelIndex)
    {
        return MeetsStarRequirement(levelIndex, out int _);
    }

    /// <summary>
    /// True when the player's total stars reach the stage's starRequired, which is given back.
    /// </summary>
    public static bool MeetsStarRequirement(int levelIndex, out int starRequired)
    {
        starRequired = SingletonScriptableObject<DataManager>.Instance.gameLevels[levelIndex].starRequired;
        return PlayerProgress.GetTotalStars() >= starRequired;
    }

    /// <summary>
    /// Null test that also treats a destroyed Unity object as null.
    /// </summary>
    public static bool IsNull(object obj)
    {
        if (obj == null)
            return true;
        UnityEngine.Object unityObject = obj as UnityEngine.Object;
        return !ReferenceEquals(unityObject, null) && unityObject == null;
    }

    /// <summary>
    /// True when the world position is inside the main camera's viewport.
    /// </summary>
    public static bool IsInCameraView(Vector3 position)
    {
        Camera camera = Camera.main;
        if (camera == null)
            return false;
        Vector3 viewport = camera.WorldToViewportPoint(position);
        return viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
    }

    /// <summary>
    /// The count elements of array from start on.
    /// </summary>
    public static T[] SliceArray<T>(T[] array, int start, int count)
    {
        T[] result = new T[count];
        Array.Copy(array, start, result, 0, count);
        return result;
    }

    /// <summary>
    /// Google Play services exist on the Android device the game targets, and nowhere else.
    /// </summary>
    public static bool IsGooglePlayServicesAvailable()
    {
        return Application.platform == RuntimePlatform.Android;
    }
}
