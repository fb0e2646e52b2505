/*
 * Holds the shop's upgrade rules and layout values and answers shop questions by combining them
 * with saved state from GameSaveManager. An item's current level indexes the 15-entry price table,
 * so the price shown is the cost of the next step, and level 15 gets no purchase and the
 * description N/A. Unlocking depends on the Arcade high score and buying on the Arcade currency.
 * The static constructor fills the milestone descriptions after the field initializers have
 * created the per-item dictionaries.
 */
namespace Assets.Scripts.GameSettings
{
    using System;
    using System.Collections.Generic;

    public static class ShopSettings
    {
        /// <summary>
        /// Indexed by the current level, 0 through 14; for example level 0 costs 50 and level 14
        /// costs 5000.
        /// </summary>
        private static IList<int> upgradePrice = new List<int>()
        {
            50,
            100,
            150,
            200,
            250,
            300,
            400,
            500,
            600,
            800,
            1000,
            2000,
            3000,
            4000,
            5000,
        };

        /// <summary>
        /// Only levels 4, 9 and 14 carry text for each item; GetUpgradeDescription shows + CHANCE
        /// for the other levels below 15.
        /// </summary>
        private static IDictionary<UpgradableItems, IDictionary<int, string>> UpgradeDescription = new Dictionary<UpgradableItems, IDictionary<int, string>>()
        {
            { UpgradableItems.ScoreCube, new Dictionary<int, string>() },
            { UpgradableItems.Multiplier, new Dictionary<int, string>() },
            { UpgradableItems.Shield, new Dictionary<int, string>() },
            { UpgradableItems.TimeSlow, new Dictionary<int, string>() },
            { UpgradableItems.Bomb, new Dictionary<int, string>() },
        };

        /// <summary>
        /// Arcade high score needed before an item's upgrades open; ScoreCube's 0 opens it for any
        /// non-negative high score.
        /// </summary>
        private static IDictionary<UpgradableItems, int> upgradeUnlockThreshold = new Dictionary<UpgradableItems, int>()
        {
            { UpgradableItems.ScoreCube, 0 },
            { UpgradableItems.Multiplier, 5000 },
            { UpgradableItems.Shield, 10000 },
            { UpgradableItems.TimeSlow, 50000 },
            { UpgradableItems.Bomb, 150000 },
        };

        static ShopSettings()
        {
            UpgradeDescription[UpgradableItems.ScoreCube][4] = "2x Amount";
            UpgradeDescription[UpgradableItems.ScoreCube][9] = "4x Amount";
            UpgradeDescription[UpgradableItems.ScoreCube][14] = "Pick-up Magnet";

            UpgradeDescription[UpgradableItems.Multiplier][4] = "2x amount";
            UpgradeDescription[UpgradableItems.Multiplier][9] = "4x amount";
            UpgradeDescription[UpgradableItems.Multiplier][14] = "Pick-up Magnet";

            UpgradeDescription[UpgradableItems.Shield][4] = "+50% DURATION";
            UpgradeDescription[UpgradableItems.Shield][9] = "+100% DURATION";
            UpgradeDescription[UpgradableItems.Shield][14] = "FULLY INVINCIBLE FOR DURATION";

            UpgradeDescription[UpgradableItems.TimeSlow][4] = "+50% DURATION";
            UpgradeDescription[UpgradableItems.TimeSlow][9] = "+100% DURATION";
            UpgradeDescription[UpgradableItems.TimeSlow][14] = "2X SCORE WHEN ACTIVE";

            UpgradeDescription[UpgradableItems.Bomb][4] = "INCREASE EXPLOSION RANGE";
            UpgradeDescription[UpgradableItems.Bomb][9] = "CLEAR BOTH LANES";
            UpgradeDescription[UpgradableItems.Bomb][14] = "DESTROYS OBSTACLES ONLY";
        }

        public static float ProgressMaskXOffsetPerBar
        {
            get
            {
                return 25;
            }
        }

        public static float ShopMenuOffYPosition
        {
            get
            {
                return 720;
            }
        }

        public static float ShopMenuOnYPosition
        {
            get
            {
                return 0;
            }
        }

        public static float ShopMenuSlideVelocity
        {
            get
            {
                return 35;
            }
        }

        public static int GetItemPrice(int itemLevel)
        {
            return upgradePrice[itemLevel];
        }

        public static int GetItemPrice(UpgradableItems item)
        {
            return GetItemPrice(GameSaveManager.GetInstance().GetUpgradeProgress(item));
        }

        public static int GetUpgradeUnlockThreshold(UpgradableItems upgrade)
        {
            return upgradeUnlockThreshold[upgrade];
        }

        public static bool CanPlayerAfford(UpgradableItems upgrade)
        {
            GameSaveManager saveManager = GameSaveManager.GetInstance();
            int currentLevel = saveManager.GetUpgradeProgress(upgrade);

            // The level check comes before the price lookup, so a maxed item returns false instead
            // of indexing past the 15-entry table.
            if (currentLevel >= 15)
            {
                return false;
            }

            int current = saveManager.ArcadeModeCurrency;
            int price = GetItemPrice(currentLevel);

            return current >= price;
        }

        /// <summary>
        /// Currency grows slower than score: score^0.8 / 7.5, truncated toward zero by the int
        /// cast. For 10000 points that is about 1584.9 / 7.5 = 211.3, so 211; a score of 0 gives 0.
        /// </summary>
        public static int GetCurrencyFromScore(float score)
        {
            return (int)(Math.Pow(score, 0.8) / 7.5);
        }

        public static bool IsUpgradeUnlocked(UpgradableItems upgrade)
        {
            // Example: an Arcade high score of 12000 unlocks ScoreCube, Multiplier and Shield but
            // not TimeSlow or Bomb.
            long highScore = GameSaveManager.GetInstance().GetModeSpecificHighScore(GameModes.Arcade);

            return highScore >= GetUpgradeUnlockThreshold(upgrade);
        }

        public static string GetUpgradeDescription(UpgradableItems upgrade)
        {
            int currentLevel = GameSaveManager.GetInstance().GetUpgradeProgress(upgrade);

            if (currentLevel == 15)
            {
                return "N/A";
            }

            string result;
            // Example: at level 4 a ScoreCube shows 2x Amount, at level 5 + CHANCE.
            if (UpgradeDescription[upgrade].TryGetValue(currentLevel, out result))
            {
                return result;
            }
            else
            {
                return "+ CHANCE";
            }            
        }
    }
}
