/*
 * Implements ILeaderboard in memory with no connection. The constructor seeds a list of six
 * entries, and PostScore appends to that list. Each fetch calls its callback at once with stored
 * or fixed data.
 */
using System.Collections.Generic;

public class MockLeaderboard : ILeaderboard
{
	List<ILeaderboardEntry> _fakeScores; 

	class FakeScoreEntry : ILeaderboardEntry
	{
		public FakeScoreEntry( string name, int score )
		{
			DisplayName = name;
			Score = score;
		}
		
		public string DisplayName { get; set; }
		public int Score { get; set; }
	}

	public MockLeaderboard()
	{
		Init();
	}

	/// <summary>
	/// Calling Init again drops any posted scores and restores the six seeded entries.
	/// </summary>
	public void Init()
	{
		_fakeScores = new List<ILeaderboardEntry>();
		populateFakeScores();
	}

	public void PostScore(string name, int score)
	{
		_fakeScores.Add( new FakeScoreEntry(name, score ) );
	}
	
	public void FetchScores( OnScoresRetrievedDelegate onScoresRetrieved )
	{		
		// Passes the stored list itself, not a copy, in insertion order without sorting.
		onScoresRetrieved( _fakeScores );
	}
	
	public void FetchUserScore( OnUserScoreRetrievedDelegate onUserScoreRetrieved )
	{
		// Always reports a user score of 1, whatever has been posted.
		onUserScoreRetrieved( 1 );
	}
	
	public void FetchUserName( OnUserNameRetrievedDelegate onUserNameRetrieved )
	{
		onUserNameRetrieved( "Mock User" );
	}
	
	public bool isConnected()
	{
		return true;
	}

	private void populateFakeScores()
	{
		_fakeScores = new List<ILeaderboardEntry>();
		_fakeScores.Add(new FakeScoreEntry( "Nora", 8024 ));
		_fakeScores.Add(new FakeScoreEntry( "Ivor", 5086 ));
		_fakeScores.Add(new FakeScoreEntry( "Dana", 4028 ));
		_fakeScores.Add(new FakeScoreEntry( "Ravi", 3898 ));	
		_fakeScores.Add(new FakeScoreEntry( "A", 10 ));	
		_fakeScores.Add(new FakeScoreEntry( "B", 11 ));	
	}
}
