namespace Assets.Scripts
{
    /// <summary>
    /// Game Modes of the game.
    /// </summary>
    public enum GameModes
    {
        /// <summary>
        ///  Arcade Mode.
        /// </summary>
        Arcade = 0,

        /// <summary>
        /// Classic Mode.
        /// </summary>
        Classic = 1,

        /// <summary>
        /// Rhythm Mode.
        /// </summary>
        Rhythm =2
    }

    /// <summary>
    /// ShopMenuItemUI casts its UpgradeID to this enum, so renumbering changes which item each shop
    /// entry upgrades.
    /// </summary>
    public enum UpgradableItems
    {
        ScoreCube = 0,
        Multiplier = 1,
        Shield = 2,
        TimeSlow = 3,
        Bomb = 4
    }
}
