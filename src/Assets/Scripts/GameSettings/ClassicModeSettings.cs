/*
 * Provides the settings for a classic mode as one lazily created shared object. Score comes only
 * from the per-second rate. Pickup durations, multipliers and magnets are zero or off, and every
 * spawn check returns false. The single difficulty definition is built in the private constructor
 * and kept in a static field. The background color and star setters cannot be used here because
 * they throw.
 */
using Assets.Scripts.Utility;
using UnityEngine;

namespace Assets.Scripts.GameSettings
{
	public class ClassicModeSettings : ModeSpecificGameSettings {

		static private DifficultyDefinition difficulty;
		private static ClassicModeSettings instance;
		//=================================================================================
		// Constructors
		//=================================================================================
		private ClassicModeSettings(){
			// This runs only when GetInstance first creates the object, so the static difficulty
			// is assigned once and is shared by every later caller.
			ClassicModeSettings.difficulty = new DifficultyDefinition("∞", -11.5f, 5f, 5, ColorExtension.CreateFromINT(147, 4, 4),true);
		}

		//=================================================================================
		// Getters/Setters
		//=================================================================================
		public static ClassicModeSettings GetInstance(){
			// The first call builds the instance; every later call returns that same object
			// without rebuilding the difficulty.
			if (instance == null) {
				instance = new ClassicModeSettings ();
			}
			return instance;
		}
		public override float MultiplierPerPickup {
			get {
				return 0.0f;
			}
		}
		public override float ScorePerScoreCube {
			get {
				return 0.0f;
			}
		}
		/// <summary>
		/// This is the only nonzero score rate in this mode, because per-pickup multiplier and
		/// score-cube values are both zero.
		/// </summary>
		public override float ScorePerSecond {
			get {
				return 10.0f;
			}
		}
		public override float ShieldBubbleDuration {
			get {
				return 0f;
			}
		}
		public override float TimeSlowDuration {
			get {
				return 0f;
			}
		}
		public override float TimeSlowMultiplier {
			get {
				return 0f;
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

		//=================================================================================
		// Pickup controller
		//=================================================================================
		public override bool DoesSpawnBomb ()
		{
			// All five spawn checks return false, so no pickup type is enabled in this mode.
			return false;
		}
		public override bool DoesSpawnMultiplier ()
		{
			return false;
		}
		public override bool DoesSpawnScoreCube ()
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

		//=================================================================================
		// Adapter getter/setters
		//=================================================================================
		public override DifficultyDefinition GetDifficulty ()
		{
			return difficulty;
		}

		//=================================================================================
		// Unsupported stuff
		//=================================================================================
		public override void SetBackgroundColor (Color c)
		{
			// Both setters always throw, so callers must not use them while these settings are
			// active.
			throw new System.NotImplementedException("Extreme mode star state cannot be set in runtime!");
		}
		public override void SetBackgroundStarVisible (bool isStarOn)
		{
			throw new System.NotImplementedException("Extreme mode star state cannot be set in runtime!");
		}

		public override int BombRange ()
		{
			return 10;
		}
	}
}
