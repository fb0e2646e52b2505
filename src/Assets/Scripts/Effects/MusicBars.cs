/*
 * Sets the animator's playback speed from the time the track takes to travel between obstacle
 * rings, so the bars animate faster as the track moves faster.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class MusicBars : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            float distanceBetweenRings = GeneralSettings.Track.DistanceBetweenObstacleRings;
            float speed = GameController.GetInstance().ModeSpecificSettings.GetDifficulty().TrackMovementSpeed;

            // Abs keeps the interval positive even if the movement speed is negative.
            float secondsBetweenRings = Mathf.Abs(distanceBetweenRings / speed);

            var anim = this.GetComponent<Animator>();

            // For example, rings 10 apart at speed 20 are 0.5 seconds apart, which gives an
            // animator speed of 0.75 / 0.5 = 1.5.
            anim.speed = 0.75f / secondsBetweenRings;
        }
    }
}
