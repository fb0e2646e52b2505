/*
 * Starts the leaderboard login from a UI call and waits for a connection. Once connected, it
 * requests the player's name and score and copies them into GameStats. The coroutine checks once
 * per frame and keeps waiting for as long as no connection exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    private ILeaderboard _leaderboard;

    void Start()
    {
        _leaderboard = Assets.Scripts.GameModeManager.Leaderboard;
    }

    public void FacebookLogin()
    {
        if (_leaderboard == null)
        {
            // Read again here in case this runs before Start has assigned it.
            _leaderboard = Assets.Scripts.GameModeManager.Leaderboard;
        }
        _leaderboard.Init();

        // fetch user score after login success
        StartCoroutine(RetrievePlayerInfo());
    }

    IEnumerator RetrievePlayerInfo()
    {

        while (!_leaderboard.isConnected())
        {
            yield return null;
        }

        if (_leaderboard.isConnected())
        {
            _leaderboard.FetchUserName(GetPlayerNameCallback);
            _leaderboard.FetchUserScore(GetUserScoreCallback);
        }
    }

    void GetPlayerNameCallback(string username)
    {
        GameStats.PlayerName = username;
    }

    void GetUserScoreCallback(int userHighScore)
    {
        // The server score replaces the local high score only when it is equal or higher, so a
        // larger local value is kept.
        if (userHighScore >= GameStats.HighScore)
        {
            GameStats.HighScore = userHighScore;
        }
    }

}
