/*
 * Keeps the most recently awakened EffectController in a static field, which GetInstance returns
 * and which is null until an instance has run Awake. It makes effects on request: a text flash
 * parented under this controller, and an explosion copied from PrefabManager's template and given
 * its origin.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Effects
{
    /// <summary>
    /// Shows the play scene's screen flashes and bomb explosions.
    /// </summary>
    public class EffectController : MonoBehaviour
    {
        public GameObject ScreenFlashPrefab;

        private static EffectController instance;

        public static EffectController GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The flash removes itself after GeneralSettings.Effects.ScreenFlashDuration.
        /// </summary>
        public void ScreenFlash(string text)
        {
            GameObject flash = Instantiate(ScreenFlashPrefab);
            flash.transform.SetParent(this.transform, false);
            flash.GetComponent<Text>().text = text;
        }

        public void BombEffect(Vector3 origin)
        {
            GameObject explosion = Instantiate(PrefabManager.GetInstance().BombExplosionPrefab);
            explosion.GetComponent<BombExplosion>().SetOrigin(origin);
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
