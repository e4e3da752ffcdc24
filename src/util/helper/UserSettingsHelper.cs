/*
 * Loads a user's stored settings, fills unset page size and grid font size with defaults, saves
 * them and sets the user as the current context user.
 */
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.service;

namespace JalvaTor.ZalsaLio.util.helper
{
    public static class UserSettingsHelper
    {
        public static UserProfile InitDefaultUserSettings(this UserSettings userSettings, UserProfile user)
        {
            IUserProfileManager manager = UserProfileManager.Instance;
            manager.LoadUserSettings(user);

            // Zero means unset: page size becomes 50 items and grid font size 7.
            if (user.UserSettings.ItemCountOnPage == 0)
            {
                //Инициализация количнства записей на странице
                user.UserSettings.ItemCountOnPage = 50;
            }
            if (user.UserSettings.GridFontSize == 0f)
            {
                user.UserSettings.GridFontSize = 7f;
            }
            // Settings are saved even when no default was applied.
            manager.SaveUserSettings(user);

            GlobalContextService.SetCurrentUser(user);
            // Returns the same user object that was passed in, now updated.
            return user;
        }
    }
}
