/*
 * On player contact, grants the TimeSlowm buff for the mode's TimeSlowDuration. Track scales ring
 * speed by TimeSlowMultiplier while it lasts.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    public class TrackTimeSlowPickup : TrackPickup
    {
        void OnTriggerEnter(Collider sender)
        {
            if(sender.tag == GeneralSettings.Tags.PlayerTag)
            {
                GameController.GetInstance().AddBuff(PlayerBuff.TimeSlowm, GameController.GetInstance().ModeSpecificSettings.TimeSlowDuration);
                AfterCollision();
            }
        }
    }
}
