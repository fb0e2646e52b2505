/*
 * Base for track objects; RotateToLane turns one about the origin's Z axis, 60 degrees per lane
 * ID.
 */
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public abstract class TrackEntity : MonoBehaviour
    {
        public void RotateToLane(int laneID)
        {
            this.gameObject.transform.RotateAround(new Vector3(0, 0, 0), Vector3.forward, laneID * 60);
        }
    }
}
