/*
 * Grows a mesh every frame while fading its material's alpha linearly to zero over Duration
 * seconds, then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Effects
{
    public class Ripple : MonoBehaviour
    {
        public float Duration;
        public float ExpandVelocity;

        private MeshRenderer meshRen;
        private float alphaPerSecond;

        private Color oldColor;
        void Update()
        {
            // Scale is multiplied once per frame, so an ExpandVelocity above 1 grows the ripple
            // and one below 1 shrinks it.
            transform.localScale = transform.localScale*ExpandVelocity;

            float alphaDecay = alphaPerSecond * Time.deltaTime;
            if(meshRen.material.color.a - alphaDecay <= 0)
            {
                Destroy(gameObject);
            }
            // The colour is rebuilt from the RGB stored at Start, so only the alpha changes.
            meshRen.material.color = new Color(oldColor.r, oldColor.g, oldColor.b, meshRen.material.color.a - alphaDecay);
        }

        void Start()
        {
            meshRen = GetComponent<MeshRenderer>();
            // For example, an alpha of 0.8 with a Duration of 2 fades by 0.4 per second.
            alphaPerSecond = meshRen.material.color.a / Duration;

            oldColor = meshRen.material.color;
        }
    }
}
