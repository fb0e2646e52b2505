/*
 * On player contact, grants a Shield buff for the mode's ShieldBubbleDuration; TrackObstacle
 * consumes it.
 */
using Assets.Scripts.GameSettings;
using Assets.Scripts.Effects;

namespace Assets.Scripts.TrackObjects
{
    public class TrackShieldPickup : TrackPickup
    {
        void OnTriggerEnter(UnityEngine.Collider sender)
        {
            if (sender.tag == GeneralSettings.Tags.PlayerTag)
            {
                GameController.GetInstance().AddBuff(PlayerBuff.Shield, GameController.GetInstance().ModeSpecificSettings.ShieldBubbleDuration);

                AfterCollision();
            }
        }
    }
}
