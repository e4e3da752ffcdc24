using System.Configuration;

namespace JalvaTor.Framework.settings
{
    /// <summary>
    /// Application settings from the program's .config file: appSettings Culture, CountryIssued and SyncServer,
    /// connection string "GZEXP".
    /// </summary>
    public class AppSettings
    {
        public static AppSettings Instance
        {
            get { return Nested.AppSettings; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly AppSettings AppSettings = new AppSettings();
        }

        private AppSettings()
        {
            Culture = ConfigurationManager.AppSettings["Culture"] ?? "ru-RU";
            CountryIssued = ConfigurationManager.AppSettings["CountryIssued"];
            SyncServer = ConfigurationManager.AppSettings["SyncServer"];
            ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings["GZEXP"];
            ConnectionString = connection == null ? null : connection.ConnectionString;
        }

        /// <summary>
        /// Culture name, such as "ru-RU".
        /// </summary>
        public string Culture { get; private set; }

        public string CountryIssued { get; private set; }

        /// <summary>
        /// Address of the central server the certificates are synced with.
        /// </summary>
        public string SyncServer { get; private set; }

        /// <summary>
        /// Npgsql connection string of the program's database.
        /// </summary>
        public string ConnectionString { get; private set; }
    }
}
