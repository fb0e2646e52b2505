/*
 * Declares the per-game-mode settings contract: score rates, power-up durations and magnet flags
 * as abstract read-only properties, plus methods that report which pickups may spawn, the bomb
 * range and the difficulty, and that set the background color and star visibility. It holds no
 * state or code of its own, and a concrete mode subclass must supply all of them.
 */
namespace Assets.Scripts.GameSettings
{
    using Effects;
    using UnityEngine;

    public abstract class ModeSpecificGameSettings
    {
        public abstract float TimeSlowMultiplier { get; }
        public abstract float TimeSlowDuration { get; }
        public abstract float ShieldBubbleDuration { get; }
        public abstract float MultiplierPerPickup { get; }
        public abstract float ScorePerScoreCube { get; }
        public abstract float ScorePerSecond { get; }
        public abstract bool IsScoreCubeMagnetActive { get; }
        public abstract bool IsMultiplierMagnetActive { get; }

        public abstract void SetBackgroundColor(Color c);
        public abstract void SetBackgroundStarVisible(bool isStarOn);

        public abstract int BombRange();
        
        public abstract DifficultyDefinition GetDifficulty();

        public abstract bool DoesSpawnScoreCube();
        public abstract bool DoesSpawnMultiplier();
        public abstract bool DoesSpawnShield();
        public abstract bool DoesSpawnTimeSlow();
        public abstract bool DoesSpawnBomb();
    }
}
