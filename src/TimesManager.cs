using UnityEngine;

/// <summary>
/// Kept in PlayerPrefs under the level's name followed by "time".
/// </summary>
public static class TimesManager
{
    public static void SetTime(string levelName, float time)
    {
        PlayerPrefs.SetFloat(levelName + "time", time);
    }
}
