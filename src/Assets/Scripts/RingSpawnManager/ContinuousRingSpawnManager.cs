/*
 * Base for the continuous-mode ring spawners. It stores the track, reads spacing and trigger
 * positions from settings, and provides CreateNewRing. CreateNewRing builds an empty
 * TrackEntityRing, registers it with the track, and places it one spacing beyond the given ring.
 * Subclasses override Update and keep LastRing and OneBeforeLastRing current, so each new ring is
 * placed relative to the newest one.
 */
using UnityEngine;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.GameSettings;

namespace Assets.Scripts.RingSpawnManager
{
    /// <summary>
    ///  Generic spawn manager implementations for continuous mode 
    /// </summary>
    public abstract class ContinuousRingSpawnManager : IContinuousRingSpawnManager
    {
        public ContinuousRingSpawnManager(Track track)
        {
            CurrentTrack = track;
        }

        protected Track CurrentTrack { get; set; }
        protected PrefabManager PrefabManagerInstance
        {
            get { return PrefabManager.GetInstance(); }
        }
        /// <summary>
        /// Newest and second-newest rings; subclasses shift these forward after each spawn.
        /// </summary>
        protected TrackEntityRing LastRing { get; set; }
        protected TrackEntityRing OneBeforeLastRing { get; set; }
        /// <summary>
        /// Numbers ring object names and increases by one per CreateNewRing call.
        /// </summary>
        protected int CurrentRingNumber { get; set; }
        protected float DistanceBetweenObstacleRings
        {
            get
            {
                return GeneralSettings.Track.DistanceBetweenObstacleRings;
            }
        }
        protected float SpawnTriggerZPosition
        {
            get
            {
                return GeneralSettings.Track.SpawnTriggerZPosition;
            }
        }
        protected float InitialSpawnZPosition
        {
            get
            {
                // Rhythm mode starts its first ring at the rhythm settings' position instead of
                // the general track value.
                return GameModeManager.CurrentGameMode ==
                    GameModes.Rhythm ?
                    RhythmModeSettings.GetInstance().StartingZPosition :
                    GeneralSettings.Track.InitialSpawnZPosition;
            }
        }

        public virtual void Update() { }

        protected TrackEntityRing CreateNewRing(TrackEntityRing lastRing)
        {
            // Spawn new ring
            GameObject newRing = new GameObject();
            newRing.name = "Track Entity Ring " + CurrentRingNumber;
            CurrentRingNumber++;
            newRing.AddComponent<TrackEntityRing>();
            TrackEntityRing newTrackRing = newRing.GetComponent<TrackEntityRing>();
            // Parented with worldPositionStays false and zeroed locally, so the ring starts at the
            // track origin before its Z is set below.
            newRing.transform.SetParent(CurrentTrack.transform, false);
            CurrentTrack.AddTrackEntityRing(newTrackRing);
            newRing.transform.localPosition = new Vector3(0, 0, 0);

            // Set position
            Vector3 ringPosition = newRing.transform.position;
            // With no previous ring, the base is the spawn trigger Z. For example, a previous ring
            // at z 40 with spacing 10 puts the new ring at z 50, while X and Y keep the track
            // origin's world values.
            float spawnPosition = lastRing != null ? lastRing.transform.position.z : SpawnTriggerZPosition;
            newRing.transform.position = new Vector3(ringPosition.x, ringPosition.y, spawnPosition + DistanceBetweenObstacleRings);

            return newTrackRing;
        }
    }
}
