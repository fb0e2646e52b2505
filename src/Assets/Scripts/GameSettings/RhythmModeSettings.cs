using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.GameSettings
{
	/// <summary>
	/// References of this class should only be published to instances of Track class. 
	/// This class contains states that must remained consistent across all instances of a track. 
	/// Please consider this as Singleton instance throughout the lifetime of a game session.
	/// </summary>
	/// <remarks>
	/// MUTABLE OBJECT. 
	/// </remarks>
	public class RhythmModeSettings: ModeSpecificGameSettings{
		//=================================================================================
		// Instance variables - NON-STATIC
		//=================================================================================
		private float timeSlowDuration;
		private float shieldBubbleDuration;
		private float startingZPosition;
		private DifficultyDefinition difficulty;

		//=================================================================================
		// Instance variables - STATIC
		//=================================================================================
		private static RhythmModeSettings instance;
		private List<string> effectList;
		private List<string> leftMap;
		private List<string> rightMap;

		//=================================================================================
		// Constructor(s)
		//=================================================================================
		private RhythmModeSettings(){
		}

		//=================================================================================
		// Getters/setters
		//=================================================================================
		public List<string> EffectList {
			get {
				return effectList;
			}
		}
		public List<string> LeftMap{
			get{
				return leftMap;
			}
		}
		public List<string> RightMap{
			get{
				return rightMap;
			}
		}
		public static RhythmModeSettings GetInstance(){
			// If game settings object exist
			if (instance == null) {
				instance = new RhythmModeSettings();
			} 

			return instance;
		}

		//=================================================================================
		// Utility method
		//=================================================================================
		public void ChangeSpeed(float newSpeed){
			// Speed cannot increase, only slow down
			if (newSpeed < 0) {
				// Zero or positive values are ignored. difficulty stays null until
				// TryConstructLevel has parsed a speed line, so calling this or the setters below
				// before that throws.
				difficulty.TrackMovementSpeed = newSpeed;
			}
		}
		public override void SetBackgroundColor (Color c)
		{
			
			difficulty.LevelBackgroundColor = c;

		}
		public override void SetBackgroundStarVisible (bool isStarOn)
		{
			difficulty.IsStarOn = isStarOn;
		}


		/// <summary>
		/// Reads the txt file and converts the file into internal representations. Note that Rhythm mode 
		/// difficulty definition does not support star on. 
		/// </summary>
		/// <returns><c>true</c>, if the beat file was decodable, <c>false</c> otherwise.</returns>
		public bool TryConstructLevel(string fileData){
			// Fresh lists are made on every call. Lists taken earlier from EffectList, LeftMap or
			// RightMap keep the previous level's content.
			leftMap =  new List<string> ();
			rightMap =  new List<string> ();
			effectList =  new List<string> ();

			// The header is four numeric lines in fixed order: speed, time slow duration, shield
			// duration, starting Z. A missing line reads as null and fails TryParse. Parsing uses
			// the current culture, so the decimal separator depends on the device locale.
			StringReader tr = new StringReader (fileData);
			// Speed
			double s = 0;
			if (!double.TryParse (tr.ReadLine (), out s)) {
				tr.Close ();
				// On false nothing is rolled back. Fields already parsed and lists already filled
				// keep their new values.
				return false;
			} 
			difficulty = new DifficultyDefinition("♫", (float)s, 1.0f, 0, Color.gray, false);

			// Time slow duration
			double tsd;
			if (!double.TryParse (tr.ReadLine (), out tsd)) {
				tr.Close ();
				return false;
			}
			timeSlowDuration = (float)tsd;

			// Shield bubble duration
			double sbd;
			if (!double.TryParse (tr.ReadLine (), out sbd)) {
				tr.Close ();
				return false;
			}
			shieldBubbleDuration = (float)sbd;

			// Starting Z-position
			double szp;
			if (!double.TryParse (tr.ReadLine (), out szp)) {
				tr.Close ();
				return false;
			}
			if (Application.platform == RuntimePlatform.WebGLPlayer) {
				// The offset is applied after parsing, so level files hold the value used on other
				// platforms.
				szp -= 3.40f; //(200 px)
			}
			startingZPosition = (float)szp;

			string temp;
			while ((temp = tr.ReadLine ()) != null) {
				// Ignore empty lines
				if (temp.Length == 0) {
					continue;
				}
				// Ignore comment lines
				if (temp[0] == '#') {
					continue;
				}
				// Lane definition lines
				if (temp.Contains ("|")) {
					// Splice lane into two
					string[] duo = temp.Split ('|');
					// Exactly one '|' is allowed, and either side may be empty. Both lists grow
					// together, so index i pairs a left and a right lane.
					if (duo.Length != 2) {
						tr.Close ();
						return false;
					}
					leftMap.Add (duo [0]);
					rightMap.Add (duo [1]);
				}
				// Effect definition lines
				else if (temp.Contains (" ")) {
					// This is checked after '|', so a line holding both is a lane line. A line
					// with neither is dropped without failing.
					effectList.Add (temp);
				}
			}
			tr.Close ();
			return true;

		}
		public float StartingZPosition {
			get {
				return startingZPosition;
			}
		}
		public override float TimeSlowMultiplier {
			get {
				return 0.5f;
			}
		}
		public override float TimeSlowDuration {
			get {
				return timeSlowDuration;
			}
		}
		public override float ShieldBubbleDuration {
			get {
				return shieldBubbleDuration;
			}
		}
		public override float MultiplierPerPickup {
			get {
				return 5.0f;
			}
		}
		public override float ScorePerScoreCube {
			get {
				return 100f;
			}
		}
		public override float ScorePerSecond {
			get {
				return 10f;
			}
		}
		public override bool IsScoreCubeMagnetActive {
			get {
				return false;
			}
		}
		public override bool IsMultiplierMagnetActive {
			get {
				return false;
			}
		}

		public override DifficultyDefinition GetDifficulty ()
		{
			return difficulty;
		}
		public override bool DoesSpawnScoreCube ()
		{
			return false;
		}
		public override bool DoesSpawnMultiplier ()
		{
			return false;
		}
		public override bool DoesSpawnShield ()
		{
			return false;
		}
		public override bool DoesSpawnTimeSlow ()
		{
			return false;
		}
		public override bool DoesSpawnBomb ()
		{
			return false;
		}

		public override int BombRange ()
		{
			return 10;
		}
	}
}
