/*
 * Holds the prefab references used by the ring spawners and exposes the most recently started
 * instance through a static accessor that persists across scene loads.
 */
using UnityEngine;
using Assets.Scripts.TrackObjects;

namespace Assets.Scripts
{
    public class PrefabManager : MonoBehaviour
    {
        public GameObject ObstaclePrefab;
        public GameObject ScoreCubePrefab;
        public GameObject MulitplierPrefab;
        public GameObject ShieldPrefab;
        public GameObject TimeSlowPrefab;
        public GameObject BombPrefab;
        public GameObject BombExplosionPrefab;

        private static PrefabManager instance = null;

        public static PrefabManager GetInstance()
        {
            return instance;
        }

        // Use this for initialization
        private void Start()
        {
            // A newer manager replaces the previous one, whose object is destroyed. GetInstance
            // returns null until some manager's Start has run.
            if (instance != null)
            {
                Destroy(instance.gameObject);
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
