using UnityEngine;

/// <summary>
/// Kept in PlayerPrefs, so unlocks last across scene loads and app restarts. A name never unlocked
/// is locked.
/// </summary>
public static class UnlockManager
{
    public static void Unlock(string name)
    {
        PlayerPrefs.SetInt(name, 1);
    }

    public static void Lock(string name)
    {
        PlayerPrefs.SetInt(name, 0);
    }

    public static bool CheckUnlocked(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }
}
