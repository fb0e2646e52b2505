/*
 * One track ring with lanes 0 to 5, wrapping so that 0 and 5 are neighbours, each holding at most
 * one entity in a dictionary keyed by lane. A lane is open unless its entity is tagged as an
 * obstacle. Obstacle side indicators are set by comparing this ring with the previous one.
 */
using System.Collections.Generic;
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public class TrackEntityRing : MonoBehaviour
    {
        private IDictionary<int, TrackEntity> trackEntityList;

        public TrackEntityRing()
            :base()
        {
            trackEntityList = new Dictionary<int, TrackEntity>();
        }

        public static int GetLeftLane(int laneID)
        {
            // Wraps around: the left of 0 is 5, and GetRightLane maps 5 back to 0.
            return (laneID == 0) ? 5 : (laneID - 1);
        }

        public static int GetRightLane(int laneID)
        {
            return (laneID == 5) ? 0 : (laneID + 1);
        }

        public void MoveToZPosition(float targetZPosition)
        {
            this.gameObject.transform.localPosition = new Vector3(0f, 0f, targetZPosition);
        }

        public TrackEntity GetTrackEntityOnLane(int laneID)
        {
            TrackEntity result;
            return trackEntityList.TryGetValue(laneID, out result) ? result : null;
        }

        public void AddTrackEntity(int lane, TrackEntity entity)
        {
            // Reparented with worldPositionStays false, so its local pose is kept relative to the
            // ring. A second entity for the same lane overwrites the first entry.
            entity.transform.SetParent(this.transform, false);
            if (!trackEntityList.ContainsKey(lane))
            {
                trackEntityList.Add(lane, entity);
            }
            else
            {
                trackEntityList[lane] = entity;
            }
        }

        public void ClearLane(int laneID)
        {
            TrackEntity target;
            if(!trackEntityList.TryGetValue(laneID, out target))
            {
                return;
            }
            // Deactivated first because Destroy only takes effect at the end of the frame.
            target.gameObject.SetActive(false);
            Destroy(target.gameObject);
            trackEntityList.Remove(laneID);
        }

        public bool IsLaneOpen(int lane)
        {
            TrackEntity target;
            if (!trackEntityList.TryGetValue(lane, out target))
            {
                return true;
            }

            // Pickups and other non-obstacle entities leave the lane open.
            return target.tag != GeneralSettings.Tags.TrackObstacleTag;
        }

        public void Move(float distance)
        {
            this.transform.Translate(new Vector3(0f, 0f, distance));
        }

        public void SetAllObstaclesLeftRightActiveState(TrackEntityRing previousRing)
        {
            // With no previous ring nothing is lit, not even for neighbours in this ring.
            if(previousRing == null)
            {
                return;
            }

            for (int i = 0; i < 6; ++i)
            {
                if (IsLaneOpen(i))
                {
                    continue;
                }

                TrackObstacle trackObstacle = (TrackObstacle)trackEntityList[i];

                // A side is lit when the neighbouring lane is blocked here or in the previous
                // ring. With obstacles on lanes 0 and 5, lane 0 lights its left side and lane 5
                // lights its right.
                if (!IsLaneOpen(TrackEntityRing.GetLeftLane(i)) || !previousRing.IsLaneOpen(TrackEntityRing.GetLeftLane(i)))
                {
                    trackObstacle.SetLeftInactive();
                }

                if (!IsLaneOpen(TrackEntityRing.GetRightLane(i)) || !previousRing.IsLaneOpen(TrackEntityRing.GetRightLane(i)))
                {
                    trackObstacle.SetRightInactive();
                }
            }
        }

        public void ClearEntities(bool obstacleOnly)
        {
            foreach(KeyValuePair<int, TrackEntity> kvp in trackEntityList)
            {
                if(obstacleOnly && kvp.Value.tag != GeneralSettings.Tags.TrackObstacleTag)
                {
                    continue;
                }
                else
                {
                    // Only hides entities. They stay in the dictionary and keep their tag, so
                    // IsLaneOpen still reports their lanes as closed.
                    kvp.Value.gameObject.SetActive(false);
                }
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<int, TrackEntity> kvp in trackEntityList)
            {
                Destroy(kvp.Value.gameObject);
            }

            Destroy(this.gameObject);
        }
    }
}
