/*
 * Shakes an object up and down around the y position it had at Start. The offset flips sign every
 * frame while its size shrinks linearly to zero. StartShaking sets the starting offset and derives
 * the decay rate from the duration it is given.
 */
using Assets.Scripts.GameSettings;
using System;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class VerticleDecayingShaking : MonoBehaviour
    {
        private float startingYPos;
        private float amplitude;
        private float amplitudeDecayRate;

        // Use this for initialization
        void Start()
        {
            startingYPos = transform.position.y;
        }

        // Update is called once per frame
        void Update()
        {
            if (amplitude != 0f)
            {
                Vector3 newPosition = transform.position;
                // The current amplitude is applied before it decays, so the first frame shows the
                // full offset.
                newPosition.y = startingYPos + amplitude;

                float newAbsAmplitude = Math.Abs(amplitude) - amplitudeDecayRate * Time.deltaTime;
                if (newAbsAmplitude <= 0)
                {
                    // Once the size would reach zero, the object snaps exactly back to its
                    // starting height and further updates do nothing.
                    amplitude = 0;
                    newPosition.y = startingYPos;
                }
                else
                {
                    // Flipping the sign each frame makes the object bounce. For example, with
                    // amplitude 0.5, rate 1 and a 0.1 second frame, the shown offsets are 0.5,
                    // then -0.4, then 0.3.
                    amplitude = -1 * (Math.Sign(amplitude) * newAbsAmplitude);
                }

                transform.position = newPosition;
            }
        }

        public void StartShaking(float amplitude, float duration)
        {
            this.amplitude = amplitude;
            // The rate makes the offset's size reach zero after the given duration. For example,
            // 0.5 over 0.25 seconds decays at 2 per second.
            this.amplitudeDecayRate = Math.Abs(amplitude / duration);
        }
    }
}
