/*
 * Drives the player star each frame. It bobs the star on a cosine curve, scales its shadow by the
 * resulting height, and shows the shield bubble while the GameController reports the shield buff.
 * It also spins the star toward a requested angle at a capped speed. RotateToDegree and
 * ResetStarRotation only set the pending turn, and Update consumes it in per-frame steps.
 */
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    ///  Manage player object
    /// </summary>
    public class PlayerStarController : MonoBehaviour
    {
        // Star movement values
        public float Amplitude;
        public float PeriodConstant;

        // Required Objects
        public GameObject PlayerShadow;
        public GameObject PlayerShieldBubble;

        // Rotation Transform
        public float MaxSpinningVelocity;
        /// <summary>
        /// Running total of degrees applied through RotateStar; remainRotation is measured against
        /// it.
        /// </summary>
        private float currentRotation;
        private float remainRotation;

        public void RotateToDegree(float degree)
        {
            // Stores current minus target, and Update rotates by the negative of this value; for
            // example, current 60 and target 120 give -60, so the star turns +60 over the
            // following frames.
            remainRotation = currentRotation - degree;
        }

        public void ResetStarRotation()
        {
            // Sets the target to 0 degrees, so Update unwinds all accumulated rotation.
            remainRotation = currentRotation;
        }

        /// <summary>
        /// Rotate the star along its axis
        /// </summary>
        private void RotateStar(float degree)
        {
            currentRotation += degree;
            transform.Rotate(new Vector3(1, 0, 0), degree);
        }

        // Use this for initialization
        void Start()
        {
            PlayerShieldBubble.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            // Check shield status
            if (GameController.GetInstance().IsBuffActive(PlayerBuff.Shield))
            {
                PlayerShieldBubble.SetActive(true);
            }
            else
            {
                PlayerShieldBubble.SetActive(false);
            }

            // Update position
            float x = Amplitude * Mathf.Cos(Time.timeSinceLevelLoad * PeriodConstant);
            // The local height is 1.4 plus a cosine swing of up to ±Amplitude; x holds the
            // vertical offset, not an X coordinate.
            transform.localPosition = new Vector3(0, x + 1.4f, -2.9f);
            // The shadow shrinks as the star rises, using world height: at y 1.3 the scale is 0.5,
            // and at y 2.6 it is 0. The Y scale of 0.0001 keeps the shadow flat.
            float newScale = 1.3f / transform.position.y - 0.5f;
            PlayerShadow.transform.localScale = new Vector3(newScale, 0.0001f, newScale);

            // Update rotation
            float rotationDegree = MaxSpinningVelocity * Time.deltaTime;
            if (remainRotation != 0)
            {
                // A remainder smaller than this frame's step is finished exactly so the star does
                // not overshoot; otherwise the remainder moves toward zero by one step, e.g. 50
                // with step 20 goes 50, 30, 10, 0.
                if (Mathf.Abs(remainRotation) < rotationDegree)
                {
                    RotateStar(-remainRotation);
                    remainRotation = 0;
                }
                else
                {
                    if (remainRotation > 0)
                    {
                        RotateStar(-rotationDegree);
                        remainRotation -= rotationDegree;
                    }
                    else
                    {
                        RotateStar(rotationDegree);
                        remainRotation += rotationDegree;
                    }
                }
            }
        }
    }
}
