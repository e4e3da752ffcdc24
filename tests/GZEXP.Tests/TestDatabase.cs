using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using JalvaTor.ZalsaLio.Forms;
using JalvaTor.ZalsaLio.util;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GZEXP.Tests
{
    /// <summary>
    /// The test database (gzexp_test, made from db/schema.sql): the program's context as Main sets
    /// it (settings, resource manager, the program's models), emptied tables, and plain SQL to
    /// arrange and read rows.
    /// </summary>
    public static class TestDatabase
    {
        static TestDatabase()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GlobalContextService.SetAssembly(typeof(FrmStarter).Assembly);
            GlobalContextService.SetGlobalResourseManager(new GlobalResourceManager(new CultureInfo("ru-RU")));
            typeof(FrmStarter).Assembly.GetType("JalvaTor.ZalsaLio.Program").GetField("appSettings").SetValue(null, AppSettings.Instance);
            // The program opens its templates beside the executable, which here is the test host.
            string templates = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Templates");
            Directory.CreateDirectory(templates);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates")))
            {
                File.Copy(file, Path.Combine(templates, Path.GetFileName(file)), true);
            }
        }

        /// <summary>
        /// Empties every table and closes the program's session.
        /// </summary>
        public static void Reset()
        {
            JalvaTor.Framework.manager.NHibernateSessionManager.Instance.CloseSession();
            Execute(@"do $$ declare t text; begin
                for t in select tablename from pg_tables where schemaname = 'public' loop
                    execute 'truncate table ' || quote_ident(t) || ' cascade'; end loop; end $$");
        }

        public static void Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
            {
                command.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        private static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(AppSettings.Instance.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Values are bound to @p0, @p1, ...
        /// </summary>
        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i]);
            }
            return command;
        }
    }
}
