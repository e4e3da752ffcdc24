using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.settings;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// A user of the program with roles and settings.
    /// </summary>
    [Class(Table = "USER_PROFILE", NameType = typeof(UserProfile), Lazy = false)]
    public class UserProfile : AbstractModel
    {
        private UserSettings userSettings = new UserSettings();

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [Property(0, Column = "LOGIN", Length = 100)]
        public virtual string Login { get; set; }

        /// <summary>
        /// Names of UserRoleTitle members, separated by commas.
        /// </summary>
        [Property(0, Column = "ROLES", Length = 500)]
        public virtual string Roles { get; set; }

        /// <summary>
        /// UserSettings as XML, written by UserProfileManager.SaveUserSettings.
        /// </summary>
        [Property(0, Column = "SETTINGS", Length = 100000)]
        public virtual string Settings { get; set; }

        public virtual UserSettings UserSettings
        {
            get { return userSettings; }
            set { userSettings = value; }
        }

        public override string getDescription()
        {
            return Login;
        }
    }
}
