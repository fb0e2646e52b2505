/*
 * Obstacle on a track lane: touching it ends the game unless a shield is active, in which case the
 * obstacle is hidden. TrackEntityRing turns on LeftIndicator and RightIndicator when a
 * neighbouring lane is also blocked.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using Assets.Scripts.UI;
using Assets.Scripts.Utility;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public class TrackObstacle : TrackEntity
    {
        public GameObject LeftIndicator, RightIndicator;
        public Material OpenLaneMaterial, CloseLaneMaterial;

        public void SetLeftInactive()
        {
            LeftIndicator.gameObject.SetActive(true);
        }

        public void SetRightInactive()
        {
            RightIndicator.gameObject.SetActive(true);
        }

        void OnTriggerEnter(Collider sender)
        {
            GameController gameController = GameController.GetInstance();
            if (sender.tag == GeneralSettings.Tags.PlayerTag)
            {
                if (gameController.IsBuffActive(PlayerBuff.Shield))
                {
                    // Below Shield level 15 the shield is cut to a half-second remainder, so it
                    // lasts only briefly after this hit. At 15 it stays as it was.
                    if (GameSaveManager.GetInstance().GetUpgradeProgress(UpgradableItems.Shield) < 15)
                    {
                        gameController.RemoveBuff(PlayerBuff.Shield);
                        gameController.AddBuff(PlayerBuff.Shield, 0.5f);
                    }
                    this.gameObject.SetActive(false);
                }
                else
                {
                    gameController.SetGameOver();
                }
            }
        }
    }
}
