using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.GameSettings;

namespace Assets.Scripts.RingSpawnManager
{
    /// <summary>
    ///  Spawn Managers use a given map to know where to place the obstacle and pick up objects 
    /// </summary>
    public class ControlledContinuousRingSpawnManager : ContinuousRingSpawnManager
    {
        /// <summary>
        /// One string per ring and one character per lane: '1' obstacle, '2' score, '3' multiplier,
        /// '4' shield, '5' time slow, '6' bomb. Any other character leaves the lane empty.
        /// </summary>
        private List<string> map;
        private int currentMapIndex;

        public ControlledContinuousRingSpawnManager(Track track, List<string> map) : base(track)
        {
            this.map = map;
        }

        public override void Update()
        {
            // Check end of game condition
            if (LastRing != null)
            {
                // While the map lasts, new rings keep LastRing ahead of the despawn point. So this
                // fires only after the final ring has passed, and it ends the run.
                if (LastRing.transform.position.z < GeneralSettings.Track.DespawnTriggerZPosition)
                {
                    GameController.GetInstance().SetGameOver();
                    return;
                }
            }
            // Check when to spawn a new ring
            if ((LastRing != null && LastRing.transform.position.z > SpawnTriggerZPosition) || map.Count == 0)
            {
                return;
            }
            // Do not generate when the map ends
            if (currentMapIndex >= map.Count)
            {
                return;
            }

            TrackEntityRing newTrackRing = CreateNewRing(LastRing);

            // Move the tutorial map to the correct position, only do once
            if (LastRing == null)
            {
                // Only the first ring is moved. Later rings are spaced from the ring before them.
                newTrackRing.MoveToZPosition(InitialSpawnZPosition);
            }

            // Make sure the enumerate won't exceed the length
            string currentRing = map[currentMapIndex];
            currentMapIndex++;
            // Rows that are not exactly six characters long place nothing on the ring.
            for (int i = 0; i < 6 && currentRing.Length == 6; i++)
            {
                char item = currentRing[i];
                // Init the prefab to the "no item' status
                GameObject newPrefab = null;
                TrackEntity trackEntity = null;
                // Convert and place the objects for each lane
                if (item == '1')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.ObstaclePrefab);
                    trackEntity = newPrefab.GetComponent<TrackObstacle>();
                }
                else if (item == '2')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.ScoreCubePrefab);
                    trackEntity = newPrefab.GetComponent<TrackScorePickup>();
                }
                else if (item == '3')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.MulitplierPrefab);
                    trackEntity = newPrefab.GetComponent<TrackMultiplierPickup>();
                }
                else if (item == '4')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.ShieldPrefab);
                    trackEntity = newPrefab.GetComponent<TrackShieldPickup>();
                }
                else if (item == '5')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.TimeSlowPrefab);
                    trackEntity = newPrefab.GetComponent<TrackTimeSlowPickup>();
                }
                else if (item == '6')
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.BombPrefab);
                    trackEntity = newPrefab.GetComponent<TrackBombPickup>();
                }
                if (trackEntity != null)
                {
                    // Map columns are shifted by three lanes, so column 0 rotates to lane 3 and
                    // column 4 to lane 1.
                    trackEntity.RotateToLane((i + 3) % 6);
                    newTrackRing.AddTrackEntity(i, trackEntity);
                }
            }
            if (LastRing != null)
            {
                // The previous ring's left/right obstacle state is set only once it is no longer
                // the newest ring, and it is given the ring before it.
                LastRing.SetAllObstaclesLeftRightActiveState(OneBeforeLastRing);
            }
            // Shift before overwriting, or OneBeforeLastRing would equal LastRing.
            OneBeforeLastRing = LastRing;
            LastRing = newTrackRing;
        }
    }
}
