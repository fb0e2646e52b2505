using UnityEngine;

namespace Assets.Scripts.GameSettings
{
    /// <summary>
    /// One level of a mode: its name, track speed (negative, toward the player), score multiplier,
    /// how many lanes a ring's obstacles may cover, background colour and whether stars show.
    /// </summary>
    public class DifficultyDefinition
    {
        public string levelName;

        public DifficultyDefinition(string levelName, float trackMovementSpeed, float levelScoreMultiplier, int lanesCoveredPerObstacleGroup, Color levelBackgroundColor, bool isStarOn)
        {
            this.levelName = levelName;
            this.TrackMovementSpeed = trackMovementSpeed;
            this.LevelScoreMultiplier = levelScoreMultiplier;
            this.LanesCoveredPerObstacleGroup = lanesCoveredPerObstacleGroup;
            this.LevelBackgroundColor = levelBackgroundColor;
            this.IsStarOn = isStarOn;
        }

        public float TrackMovementSpeed { get; set; }

        public float LevelScoreMultiplier { get; private set; }

        public int LanesCoveredPerObstacleGroup { get; private set; }

        public Color LevelBackgroundColor { get; set; }

        public bool IsStarOn { get; set; }
    }
}
