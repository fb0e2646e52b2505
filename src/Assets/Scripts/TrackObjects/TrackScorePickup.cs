/*
 * Adds ScorePerScoreCube to the score when the player touches it, or when the player's magnet
 * collider does while the score cube magnet is active. It then runs AfterCollision.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public class TrackScorePickup : TrackPickup
    {
        void OnTriggerEnter(Collider sender)
        {
            ModeSpecificGameSettings gameSettings = GameController.GetInstance().ModeSpecificSettings;
            if (sender.tag == GeneralSettings.Tags.PlayerTag ||
                (sender.tag == GeneralSettings.Tags.PlayerMagnetColliderTag && gameSettings.IsScoreCubeMagnetActive) )
            {
                float score = gameSettings.ScorePerScoreCube;
                GameController.GetInstance().AddScore(score);

                AfterCollision();
            }
        }
    }
}
