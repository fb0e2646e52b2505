/*
 * Plain name-and-score holder implementing ILeaderboardEntry with settable properties.
 */
using UnityEngine;

public class BasicLeaderboardEntry : ILeaderboardEntry
{
    public string DisplayName { get; set; }
    public int Score { get; set; }

    public BasicLeaderboardEntry(string name, int score)
    {
        DisplayName = name;
        Score = score;
    }
}
