/*
 * Provides a lazily created singleton that holds arcade currency, upgrade levels and per-mode high
 * scores in one static data object, persisted as a binary file. Load runs once, on the first
 * GetInstance call, and a missing or unreadable file is replaced by defaults through Reset, which
 * also writes the file. Changes from UpdateScore, IncreaseCurrency and UpgradeItem stay in memory
 * until Save is called. Save writes the currency, then a count followed by upgrade pairs, then a
 * count followed by high-score pairs, and Load reads them back in that same order.
 */
using Assets.Scripts.GameSettings;
using System;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts
{
    public class GameSaveManager
    {
        /// <summary>
        /// Save and Load write each field by hand; they do not go through this class's
        /// serialization attribute.
        /// </summary>
        [Serializable()]
        private class GameSaveData
        {
            public int arcadeCurrency;
            public Dictionary<UpgradableItems, int> upgradeProgressList = new Dictionary<UpgradableItems, int>();
            public Dictionary<GameModes, long> gameModeHighScore = new Dictionary<GameModes, long>();
        }
        
        private static GameSaveManager instance;

        private static GameSaveData data;

        public int ArcadeModeCurrency {
            get {
                return data.arcadeCurrency;
            }
        }

        /// <summary>
        /// Returns true when the score becomes the new best for the mode, either because it is the
        /// first score for that mode or because it is strictly greater. A tie returns false, and
        /// the change is not written to disk here.
        /// </summary>
        public bool UpdateScore(GameModes gameMode, int newScore)
        {
            if (!data.gameModeHighScore.ContainsKey(gameMode))
            {
                data.gameModeHighScore[gameMode] = newScore;
                return true;
            }
            else
            {
                long highScore = data.gameModeHighScore[gameMode];
                if (newScore > highScore)
                {
                    data.gameModeHighScore[gameMode] = newScore;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        
        public static GameSaveManager GetInstance()
        {
            if (instance == null)
            {
                instance = new GameSaveManager();
                instance.Load();
            }

            return instance;
        }

        public int GetUpgradeProgress(UpgradableItems upgrade)
        {
            // The indexer needs an entry for the item; Reset creates one for each of the five
            // items.
            return data.upgradeProgressList[upgrade];
        }

        public void IncreaseCurrency(int amount)
        {
            data.arcadeCurrency += amount;
        }

        public void UpgradeItem(UpgradableItems upgrade)
        {
            // The price is looked up from the level before the increment, so going from level n to
            // n + 1 costs the price for n. This method subtracts the price without comparing it to
            // the balance.
            data.arcadeCurrency -= ShopSettings.GetItemPrice(GetUpgradeProgress(upgrade));
            data.upgradeProgressList[upgrade]++;
        }

        public long GetModeSpecificHighScore(GameModes gameMode)
        {
            return data.gameModeHighScore[gameMode];
        }

        public void Save()
        {
            string fullPath = GeneralSettings.Paths.SaveFilePath;

            // FileMode.Create overwrites any existing file completely.
            using (BinaryWriter writer = new BinaryWriter(File.Open(fullPath, FileMode.Create)))
            {
                writer.Write(data.arcadeCurrency);

                writer.Write(data.upgradeProgressList.Count);
                foreach (KeyValuePair<UpgradableItems, int> entry in data.upgradeProgressList)
                {
                    // Enum keys are stored as 32-bit ints. High-score values are written as longs,
                    // which matches ReadInt64 in Load.
                    writer.Write((int)entry.Key);
                    writer.Write(entry.Value);
                }

                writer.Write(data.gameModeHighScore.Count);
                foreach (KeyValuePair<GameModes, long> entry in data.gameModeHighScore)
                {
                    writer.Write((int)entry.Key);
                    writer.Write(entry.Value);
                }
            }
        }

        public void Reset()
        {
            // In the defaults, ScoreCube starts at level 1 and every other upgrade starts at 0.
            data = new GameSaveData();
            data.arcadeCurrency = 0;

            data.gameModeHighScore[GameModes.Arcade] = 0;
            data.gameModeHighScore[GameModes.Classic] = 0;
            data.gameModeHighScore[GameModes.Rhythm] = 0;

            data.upgradeProgressList[UpgradableItems.ScoreCube] = 1;
            data.upgradeProgressList[UpgradableItems.Multiplier] = 0;
            data.upgradeProgressList[UpgradableItems.Shield] = 0;
            data.upgradeProgressList[UpgradableItems.TimeSlow] = 0;
            data.upgradeProgressList[UpgradableItems.Bomb] = 0;
            // Writing straight away means a fresh save file exists after any reset.
            Save();
        }

        private void Load()
        {
            string fullPath = GeneralSettings.Paths.SaveFilePath;
            if (!File.Exists(fullPath))
            {
                this.Reset();
                return;
            }
            try
            {
                using (BinaryReader reader = new BinaryReader(File.Open(fullPath, FileMode.Open)))
                {
                    // Reading into a separate object and assigning it only after the full read
                    // means a partial file never replaces the current data with half-read values.
                    GameSaveData loaded = new GameSaveData();
                    loaded.arcadeCurrency = reader.ReadInt32();

                    int upgradeCount = reader.ReadInt32();
                    for (int i = 0; i < upgradeCount; ++i)
                    {
                        UpgradableItems item = (UpgradableItems)reader.ReadInt32();
                        int progress = reader.ReadInt32();
                        loaded.upgradeProgressList[item] = progress;
                    }

                    int scoreCount = reader.ReadInt32();
                    for (int i = 0; i < scoreCount; ++i)
                    {
                        GameModes mode = (GameModes)reader.ReadInt32();
                        long score = reader.ReadInt64();
                        loaded.gameModeHighScore[mode] = score;
                    }

                    data = loaded;
                }
            }
            catch
            {
                // Any read error, such as a truncated file, resets all progress and overwrites the
                // file with defaults.
                this.Reset();
            }
        }
    }
}   
