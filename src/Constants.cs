/*
 * Exposes the Facebook permission lists through a global Constants class.
 */
using Assets.Scripts.GameSettings;

public static class Constants
{
    public static class FacebookConstants
    {
        /// <summary>
        /// Read once at type initialization, so unlike the GeneralSettings getters every reader
        /// shares this one list.
        /// </summary>
        public static System.Collections.Generic.List<string> FBReadPermissions = GeneralSettings.FacebookSettings.FacebookReadPermissions;
        public static System.Collections.Generic.List<string> FBPublishPermissions = GeneralSettings.FacebookSettings.FacebookPublishPermissions;
    }
}
