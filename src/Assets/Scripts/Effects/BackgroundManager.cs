using Assets.Scripts.GameSettings;
using Assets.Scripts.Utility;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    /// <summary>
    /// Colours the background and keeps background stars coming, each of a random size.
    /// </summary>
    public class BackgroundManager : MonoBehaviour
    {
        public GameObject BackgroundStarPrefab;

        private static BackgroundManager instance;
        private float timeUntilNextStar;

        public static BackgroundManager GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Read by every BackgroundStar to show or hide itself.
        /// </summary>
        public bool IsStarActive { get; set; }

        public void SetBackgroundColor(Color color)
        {
            Camera.main.backgroundColor = color;
        }

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            SetBackgroundColor(GeneralSettings.Effects.DefaultBackgroundColor);
        }

        private void Update()
        {
            timeUntilNextStar -= Time.deltaTime;
            if (timeUntilNextStar <= 0)
            {
                timeUntilNextStar = GeneralSettings.UI.BackgroundStarSpawnInterval;
                GameObject star = Instantiate(BackgroundStarPrefab);
                star.transform.SetParent(this.transform, false);
                // Between half and one and a half times the prefab's size and speed.
                star.GetComponent<BackgroundStar>().SetSizeModifier(GlobalRandom.GetNextRandomNumber(50, 151) / 100f);
            }
        }
    }
}
