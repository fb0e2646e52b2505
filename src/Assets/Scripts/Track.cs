/*
 * Holds the rings on the track in spawn order and moves them all each frame at the difficulty's
 * speed, scaled by the time-slow buff. Rings are destroyed from the front once they pass the
 * despawn Z. The list is created in Start, so rings can only be added after Start has run.
 */
using Assets.Scripts.GameSettings;
using Assets.Scripts.TrackObjects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class Track : MonoBehaviour
    {
        public GameObject TrackBase;

        private IList<TrackEntityRing> trackEntityRingList;

        public void AddTrackEntityRing(TrackEntityRing ring)
        {
            trackEntityRingList.Add(ring);
        }

        public void ClearRings(bool obstacleOnly)
        {
            // Only the first BombRange rings in the list are cleared, which are the oldest.
            for(int i = 0; i < GameController.GetInstance().ModeSpecificSettings.BombRange() && i < trackEntityRingList.Count; ++i)
            {
                TrackEntityRing ring = trackEntityRingList[i];
                ring.ClearEntities(obstacleOnly);
            }
        }

        public void Rotate(float angles)
        {
            this.transform.RotateAround(this.transform.position, new Vector3(0, 0, 1), angles);
        }

        void Start()
        {
            trackEntityRingList = new List<TrackEntityRing>();
        }

        void Update()
        {
            float currentMovementSpeed;
            foreach(TrackEntityRing ring in trackEntityRingList)
            {
                currentMovementSpeed = GameController.GetInstance().ModeSpecificSettings.GetDifficulty().TrackMovementSpeed;
                if (GameController.GetInstance().IsBuffActive(PlayerBuff.TimeSlowm))
                {
                    // With speed 10, multiplier 0.5 and a 0.02 s frame, each ring moves 0.1.
                    currentMovementSpeed *= GameController.GetInstance().ModeSpecificSettings.TimeSlowMultiplier;
                }
                ring.Move(currentMovementSpeed * Time.deltaTime);
            }

            // The scan stops at the first ring still in range, which relies on older rings coming
            // earlier in the list. The --i keeps the index on the element that slid into the
            // removed slot.
            for(int i = 0; i < trackEntityRingList.Count; ++i)
            {
                TrackEntityRing ring = trackEntityRingList[i];
                if (ring.transform.position.z <= GeneralSettings.Track.DespawnTriggerZPosition)
                {
                    ring.Dispose();
                    trackEntityRingList.Remove(ring);
                    --i;
                }
                else
                {
                    break;
                }
            }
        }
    }
}
