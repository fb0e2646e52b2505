/*
 * Contract for a leaderboard backend: Init, post a named score, and fetch the top entries, the
 * user's score and the user's name through callbacks instead of return values.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void OnScoresRetrievedDelegate(List<ILeaderboardEntry> scores);
public delegate void OnUserScoreRetrievedDelegate(int score);
public delegate void OnUserNameRetrievedDelegate(string name);

public interface ILeaderboard {
	void Init();
	void PostScore(string name, int score);
	void FetchScores(OnScoresRetrievedDelegate onScoresRetrieved);
	void FetchUserScore(OnUserScoreRetrievedDelegate onUserScoreRetrieved);
	void FetchUserName(OnUserNameRetrievedDelegate onUserNameRetrieved);
	bool isConnected();
}

public interface ILeaderboardEntry {
	string DisplayName { get; }
	int Score { get; }
}
