/*
 * Public static slots holding a level number and name, never persisted.
 */
using System;

public static class LevelManager
{
    [NonSerialized] public static int LastLevel;

    [NonSerialized] public static string LastLevelName;
}
