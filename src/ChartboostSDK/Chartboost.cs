namespace ChartboostSDK
{
	/// <summary>
	/// Members without explicit values number from 0 in order, so inserting one shifts the rest.
	/// </summary>
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}

	/// <summary>
	/// The values start at 1 and are explicit, so keep them fixed when adding levels.
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Highest virtual level the user has reached
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		
		/// <summary>
		/// Current in-game area, stage, map, planet etc
		/// </summary>
		CURRENT_AREA = 2,
		
		/// <summary>
		/// Virtual level of a character
		/// </summary>
		CHARACTER_LEVEL = 3,
		
		/// <summary>
		/// Some other level indicator of sequential progression such as Turn Number, Age, Loyalty, Days, Status, Cycle, etc.
		/// </summary>
		OTHER_SEQUENTIAL = 4,
		
		/// <summary>
		/// Other indicator of progression where order does not matter such as High-score, Items, Achievements, Points.
		/// </summary>
		OTHER_NONSEQUENTIAL = 5
	}
}
