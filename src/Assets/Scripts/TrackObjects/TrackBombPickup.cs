/*
 * When the player touches it, it clears the system on the pickup's side (left if its X is
 * negative). If the Bomb upgrade is level 5 or higher it grants a shield bubble for the Arcade
 * duration. It then plays the bomb effect and a screen flash, and runs AfterCollision.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public class TrackBombPickup : TrackPickup
    {
        void OnTriggerEnter(Collider sender)
        {
            if(sender.tag == GeneralSettings.Tags.PlayerTag)
            {
                GameController gameController = GameController.GetInstance();
                gameController.ClearSystem(transform.position.x < 0);
                if (GameSaveManager.GetInstance().GetUpgradeProgress(UpgradableItems.Bomb) >= 5)
                {
                    gameController.AddBuff(PlayerBuff.Shield, ArcadeModeSettings.GetInstance().ShieldBubbleDuration);
                }

                EffectController effectController = EffectController.GetInstance();
                effectController.BombEffect(transform.position);
                effectController.ScreenFlash(string.Empty);

                AfterCollision();
            }
        }
    }
}
