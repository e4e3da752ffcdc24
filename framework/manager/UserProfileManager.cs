/*
 * Stores UserProfile models and converts their settings to and from XML with one shared
 * XmlSerializer for UserSettings. SaveUserSettings writes the XML into Settings and stores the
 * profile at once through updateModel. Roles are read from comma-separated text.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.manager
{
    public interface IUserProfileManager
    {
        void LoadUserSettings(UserProfile user);

        void SaveUserSettings(UserProfile user);

        bool IsHasRole(UserProfile user, UserRoleTitle role);
    }

    /// <summary>
    /// Stores the users; their settings are XML in USER_PROFILE.SETTINGS.
    /// </summary>
    public class UserProfileManager : OrmModelManager<UserProfile>, IUserProfileManager
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(UserSettings));

        public static UserProfileManager Instance
        {
            get { return Nested.UserProfileManager; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly UserProfileManager UserProfileManager = new UserProfileManager();
        }

        public override Type getModelClass()
        {
            return typeof(UserProfile);
        }

        /// <summary>
        /// Reads the user's stored settings; none stored gives empty settings.
        /// </summary>
        public void LoadUserSettings(UserProfile user)
        {
            // Null or empty Settings gives a new UserSettings, while text that does not fit
            // UserSettings makes Deserialize throw.
            user.UserSettings = string.IsNullOrEmpty(user.Settings)
                ? new UserSettings()
                : (UserSettings)serializer.Deserialize(new StringReader(user.Settings));
        }

        public void SaveUserSettings(UserProfile user)
        {
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, user.UserSettings);
            user.Settings = writer.ToString();
            updateModel(user);
        }

        public bool IsHasRole(UserProfile user, UserRoleTitle role)
        {
            return !string.IsNullOrEmpty(user.Roles)
                && user.Roles.Split(',').Any(r => r.Trim() == role.ToString());
        }
    }
}
