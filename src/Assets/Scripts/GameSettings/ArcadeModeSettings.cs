using Assets.Scripts.Utility;
using UnityEngine;

namespace Assets.Scripts.GameSettings
{
	/// <summary>
	/// Arcade levels follow the run's score, and the shop upgrades decide which pickups spawn and
	/// what they give.
	/// </summary>
	public class ArcadeModeSettings : ModeSpecificGameSettings {

		/// <summary>
		/// Score at which each level starts, in level order.
		/// </summary>
		private static readonly int[] levelScoreThresholds = { 0, 500, 2000, 5000, 10000, 25000, 50000 };
		private static readonly DifficultyDefinition[] levels = {
			new DifficultyDefinition("1", -10f, 1f, 2, ColorExtension.CreateFromINT(20, 24, 82), false),
			new DifficultyDefinition("2", -11.5f, 2f, 3, ColorExtension.CreateFromINT(20, 82, 62), false),
			new DifficultyDefinition("3", -13f, 3f, 3, ColorExtension.CreateFromINT(82, 20, 82), true),
			new DifficultyDefinition("4", -14.5f, 4f, 4, ColorExtension.CreateFromINT(120, 72, 8), true),
			new DifficultyDefinition("5", -16f, 5f, 4, ColorExtension.CreateFromINT(147, 4, 4), true),
			new DifficultyDefinition("6", -18f, 6f, 5, ColorExtension.CreateFromINT(90, 0, 40), true),
			new DifficultyDefinition("7", -20f, 8f, 5, ColorExtension.CreateFromINT(10, 10, 10), true),
		};
		private static ArcadeModeSettings instance;

		//=================================================================================
		// Constructors
		//=================================================================================
		private ArcadeModeSettings(){
		}

		//=================================================================================
		// Getters/Setters
		//=================================================================================
		public static ArcadeModeSettings GetInstance(){
			if (instance == null) {
				instance = new ArcadeModeSettings ();
			}
			return instance;
		}

		/// <summary>
		/// 2x from level 5 and 4x from level 10 of the item's upgrade.
		/// </summary>
		private static float UpgradeAmount(UpgradableItems item, float baseAmount){
			int level = UpgradeLevel (item);
			return level >= 10 ? baseAmount * 4 : (level >= 5 ? baseAmount * 2 : baseAmount);
		}

		/// <summary>
		/// +50% from level 5 and +100% from level 10 of the item's upgrade.
		/// </summary>
		private static float UpgradeDuration(UpgradableItems item, float baseDuration){
			int level = UpgradeLevel (item);
			return level >= 10 ? baseDuration * 2 : (level >= 5 ? baseDuration * 1.5f : baseDuration);
		}

		private static int UpgradeLevel(UpgradableItems item){
			return GameSaveManager.GetInstance ().GetUpgradeProgress (item);
		}

		public override float MultiplierPerPickup {
			get {
				return UpgradeAmount (UpgradableItems.Multiplier, 0.5f);
			}
		}
		public override float ScorePerScoreCube {
			get {
				return UpgradeAmount (UpgradableItems.ScoreCube, 50f);
			}
		}
		public override float ScorePerSecond {
			get {
				return 10.0f;
			}
		}
		public override float ShieldBubbleDuration {
			get {
				return UpgradeDuration (UpgradableItems.Shield, 5f);
			}
		}
		public override float TimeSlowDuration {
			get {
				return UpgradeDuration (UpgradableItems.TimeSlow, 5f);
			}
		}
		public override float TimeSlowMultiplier {
			get {
				return 0.5f;
			}
		}
		public override bool IsScoreCubeMagnetActive {
			get {
				return UpgradeLevel (UpgradableItems.ScoreCube) >= 15;
			}
		}
		public override bool IsMultiplierMagnetActive {
			get {
				return UpgradeLevel (UpgradableItems.Multiplier) >= 15;
			}
		}

		//=================================================================================
		// Pickup controller
		//=================================================================================
		/// <summary>
		/// A roll per open lane whose chance grows by chancePerLevel per thousand with each upgrade
		/// level. An item at level 0 never spawns.
		/// </summary>
		private static bool RollSpawn(UpgradableItems item, int chancePerLevel){
			int level = UpgradeLevel (item);
			return level > 0 && GlobalRandom.GetNextRandomNumber (1000) < level * chancePerLevel;
		}
		public override bool DoesSpawnBomb ()
		{
			return RollSpawn (UpgradableItems.Bomb, 1);
		}
		public override bool DoesSpawnMultiplier ()
		{
			return RollSpawn (UpgradableItems.Multiplier, 2);
		}
		public override bool DoesSpawnScoreCube ()
		{
			return RollSpawn (UpgradableItems.ScoreCube, 5);
		}
		public override bool DoesSpawnShield ()
		{
			return RollSpawn (UpgradableItems.Shield, 1);
		}
		public override bool DoesSpawnTimeSlow ()
		{
			return RollSpawn (UpgradableItems.TimeSlow, 1);
		}

		//=================================================================================
		// Adapter getter/setters
		//=================================================================================
		/// <summary>
		/// The highest level whose threshold the current run's score has reached.
		/// </summary>
		public override DifficultyDefinition GetDifficulty ()
		{
			float score = GameController.GetInstance ().CurrentScore;
			int level = 0;
			while (level + 1 < levels.Length && score >= levelScoreThresholds [level + 1]) {
				level++;
			}
			return levels [level];
		}

		//=================================================================================
		// Unsupported stuff
		//=================================================================================
		public override void SetBackgroundColor (Color c)
		{
			// The levels are fixed in this mode, as in Classic.
			throw new System.NotImplementedException("Arcade mode background colour cannot be set in runtime!");
		}
		public override void SetBackgroundStarVisible (bool isStarOn)
		{
			throw new System.NotImplementedException("Arcade mode star state cannot be set in runtime!");
		}

		/// <summary>
		/// Rings cleared by a bomb, more from Bomb level 5.
		/// </summary>
		public override int BombRange ()
		{
			return UpgradeLevel (UpgradableItems.Bomb) >= 5 ? 10 : 5;
		}
	}
}
