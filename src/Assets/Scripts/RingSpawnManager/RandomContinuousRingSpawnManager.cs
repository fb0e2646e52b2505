/*
 * Generates rings at random for continuous mode. In each Update where the newest ring has reached
 * the spawn trigger, it creates one ring and places a random number of obstacles in distinct
 * lanes. It then clears lanes so that any lane open in the previous ring but blocked in the new
 * one gets a neighbour open in both rings, or is reopened itself. Next it refreshes the previous
 * ring's obstacle states and fills the new ring's open lanes with pickups chosen by the mode
 * settings. The first ring is moved to the initial Z, and the two ring references shift forward at
 * the end.
 */
using UnityEngine;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.Utility;
using Assets.Scripts.GameSettings;

namespace Assets.Scripts.RingSpawnManager
{
    public class RandomContinuousRingSpawnManager : ContinuousRingSpawnManager
    {
        public RandomContinuousRingSpawnManager(Track track) : base(track) { }

        public override void Update()
        {
            // Check whether the last ring has moved far enough to spawn a new one
            if (LastRing != null)
            {
                // Not yet time to spawn a new ring
                if (LastRing.transform.position.z > SpawnTriggerZPosition)
                {
                    return;
                }
            }

            // Spawn new ring
            TrackEntityRing newTrackRing = CreateNewRing(LastRing);

            // Init the new track ring
            // Step 1: Create at least 1 gaps for the player to pass through
            int max = GameController.GetInstance().ModeSpecificSettings.GetDifficulty().LanesCoveredPerObstacleGroup;
            // The obstacle count ranges from 0 to max inclusive; for example, max 3 gives 0 to 3
            // obstacles, and 0 leaves the ring without obstacles.
            int gappedLaneGroupCount = GlobalRandom.GetNextRandomNumber() % (max + 1);
            for (int i = 1; i <= gappedLaneGroupCount; i++)
            {
                // Place an obstacle at a random lane
                int randomLane;
                // Rerolls until it finds an open lane, so obstacles never share a lane. The loop
                // can only end while an open lane remains, which requires max to be at most 6.
                do
                {
                    randomLane = GlobalRandom.GetNextRandomNumber() % 6;
                } while (!newTrackRing.IsLaneOpen(randomLane));
                GameObject newPrefab = Object.Instantiate(PrefabManagerInstance.ObstaclePrefab);
                TrackObstacle newTrackObstacle = newPrefab.GetComponent<TrackObstacle>();
                newTrackObstacle.RotateToLane(randomLane);
                newTrackRing.AddTrackEntity(randomLane, newTrackObstacle);
            }
            if (LastRing != null)
            {
                for (int lane = 0; lane < 6; lane++)
                {
                    // Only lanes that were open in the previous ring and are blocked in the new
                    // one need a check, because a player there must move sideways.
                    if (!LastRing.IsLaneOpen(lane) || newTrackRing.IsLaneOpen(lane))
                    {
                        continue;
                    }

                    int leftLane = TrackEntityRing.GetLeftLane(lane);
                    int rightLane = TrackEntityRing.GetRightLane(lane);

                    bool isLeftAccessible = newTrackRing.IsLaneOpen(leftLane);
                    bool isRightAccessible = newTrackRing.IsLaneOpen(rightLane);

                    if (LastRing != null)
                    {
                        // A neighbour counts as an escape only when it is open in both the
                        // previous and the new ring.
                        isLeftAccessible &= LastRing.IsLaneOpen(leftLane);
                        isRightAccessible &= LastRing.IsLaneOpen(rightLane);
                    }

                    if (isLeftAccessible || isRightAccessible)
                    {
                        continue;
                    }

                    // Unreachable lane! Need to clear this or an adjacent lane 
                    if (!isLeftAccessible && !isRightAccessible)
                    {
                        // r is 0–4: 0–1 clears the left neighbour, 2–3 the right neighbour, and 4
                        // the blocked lane itself, so each side is twice as likely as the lane.
                        int r = GlobalRandom.GetNextRandomNumber() % 5;
                        int clearLane = lane;
                        if (r < 2)
                        {
                            clearLane = leftLane;
                        }
                        else if (r < 4)
                        {
                            clearLane = rightLane;
                        }
                        // Clearing the same lane in both rings leaves it open in each, which
                        // restores a route for this lane; later clearings only open lanes, so the
                        // route stays.
                        newTrackRing.ClearLane(clearLane);
                        if (LastRing != null)
                        {
                            LastRing.ClearLane(clearLane);
                        }
                    }
                }
            }
            if (LastRing != null && OneBeforeLastRing != null)
            {
                // Runs after the clearing above, so it sees the previous ring's final lanes.
                LastRing.SetAllObstaclesLeftRightActiveState(OneBeforeLastRing);
            }

            // Step 2: add pickups to the open lanes
            for (int lane = 0; lane < 6; lane++)
            {
                if (!newTrackRing.IsLaneOpen(lane))
                {
                    continue;
                }
                GameObject newPrefab = null;
                TrackEntity trackEntity = null;
                // Create prefab according to the percentage of each types
                if (GameController.GetInstance().ModeSpecificSettings.DoesSpawnScoreCube())
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.ScoreCubePrefab);
                    trackEntity = newPrefab.GetComponent<TrackScorePickup>();
                }
                else if (GameController.GetInstance().ModeSpecificSettings.DoesSpawnMultiplier())
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.MulitplierPrefab);
                    trackEntity = newPrefab.GetComponent<TrackMultiplierPickup>();
                }
                else if (GameController.GetInstance().ModeSpecificSettings.DoesSpawnShield())
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.ShieldPrefab);
                    trackEntity = newPrefab.GetComponent<TrackShieldPickup>();
                }
                else if (GameController.GetInstance().ModeSpecificSettings.DoesSpawnTimeSlow())
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.TimeSlowPrefab);
                    trackEntity = newPrefab.GetComponent<TrackTimeSlowPickup>();
                }
                else if (GameController.GetInstance().ModeSpecificSettings.DoesSpawnBomb())
                {
                    newPrefab = Object.Instantiate(PrefabManagerInstance.BombPrefab);
                    trackEntity = newPrefab.GetComponent<TrackBombPickup>();
                }
                if (trackEntity != null)
                {
                    trackEntity.RotateToLane(lane);
                    newTrackRing.AddTrackEntity(lane, trackEntity);
                }
            }
            // Only the first ring is moved to the initial Z; later rings keep the spacing from
            // CreateNewRing.
            if (LastRing == null)
            {
                newTrackRing.MoveToZPosition(GeneralSettings.Track.InitialSpawnZPosition);
            }

            // Update references
            OneBeforeLastRing = LastRing;
            LastRing = newTrackRing;
        }
    }
}
