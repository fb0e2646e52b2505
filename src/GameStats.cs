/*
 * Static player name and best score, shared across scenes for the process lifetime.
 */
using UnityEngine;

public static class GameStats
{
    public static string PlayerName = string.Empty;
    public static int HighScore;
}
