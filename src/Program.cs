/*
 * Starts the desktop client once per machine, applies the culture and resources, records the
 * version in the registry, and opens the starter form. Main sets the order: settings and culture
 * come before the resource manager that uses them, and the arm handler is attached before the
 * message loop starts. When the user picks an arm, its settings get defaults and its act numbering
 * is reset once the stored year has passed. Exceptions that reach Main's catch are logged by
 * message only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

using log4net;
using log4net.Config;

using JalvaTor.ZalsaLio.Forms;
using JalvaTor.ZalsaLio.util.helper;
using JalvaTor.ZalsaLio.util;
using JalvaTor.Framework.util;
using JalvaTor.Framework.service;
using JalvaTor.Framework.model;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.exception;

namespace JalvaTor.ZalsaLio
{
	static class Program
	{
		/// <summary>
		/// Mutex key; the Global prefix added in Main makes the lock visible across all user
		/// sessions, so a copy started in another session is refused too.
		/// </summary>
		static string appGuid = "228F0F35-B136-428a-904C-AD7A51647958";
		private static readonly ILog log = LogManager.GetLogger(typeof(FrmStarter));
        public static AppSettings appSettings;

		/// <summary>
		/// The main entry point for application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			XmlConfigurator.Configure();
			try
			{
				// The mutex stays held for the whole message loop, because Run blocks inside this
				// using block.
				using (System.Threading.Mutex mutex = new System.Threading.Mutex(false, "Global\\" + appGuid))
				{
					// WaitOne with a zero timeout tests without waiting; false means another
					// process owns the mutex, so this copy warns and exits.
					if (!mutex.WaitOne(0, false))
					{
						MessageBox.Show("Приложение уже запущено.", "Предупреждение");
						return;
					}

					appSettings = AppSettings.Instance;

					GlobalContextService.SetAssemblyName(Assembly.GetExecutingAssembly().FullName);
					GlobalContextService.SetAssembly(Assembly.GetExecutingAssembly());

					// The culture comes from settings and is applied to the thread before the
					// resource manager is built with it, so formatting and localized strings
					// agree.
					CultureInfo culture = SetCultureInfo(appSettings.Culture);
					IGlobalResourceManager globalResourceManager = new GlobalResourceManager(culture);
					GlobalContextService.SetGlobalResourseManager(globalResourceManager);

					// Both calls must come before any window is created, because
					// SetCompatibleTextRenderingDefault throws once a window exists.
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
                    RegistryWriteVersion();
					FrmStarter frmStarter = new FrmStarter();
					// Subscribed before Run so the arm chosen on the starter form reaches
					// OnSetCurrentArm.
					frmStarter.SetCurrentArm += new FrmStarter.SetCurrentArmEventHandler(OnSetCurrentArm);
                    Application.Run(frmStarter);
				}
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}
        }

        /// <summary>
        /// A null arm aborts with an error key. Otherwise default settings are filled in first, and
        /// then the act numbering is checked against its stored year.
        /// </summary>
        private static void OnSetCurrentArm(object sender, JalvaTor.ZalsaLio.Forms.events.ChooseEventArgs<Arm> e)
        {
            Arm newCurrentArm = e.ChoosenModel;
            if (newCurrentArm == null)
            {
                throw new AppException("error_current_armundefined");
            }

            ArmSettingsHelper.InitDefaultArmSettings(newCurrentArm.ArmSettings, newCurrentArm);
            // Zero means no year is recorded and nothing is reset; a stored year one below the
            // current year triggers ResetRange, and the current year leaves numbering as is.
            if (ArmSettingsHelper.RangeModifyYear != 0)
            {
                // Год продления устарел, необходимо обнулить нумерацию актов
                if (ArmSettingsHelper.RangeModifyYear < DateTime.Now.Year)
                {
                    ArmSettingsHelper.ResetRange(newCurrentArm.ArmSettings, newCurrentArm);
                }
            }
        }

		/// <summary>
		/// Applies the culture to formatting and UI lookup on the calling thread only; an unknown
		/// culture name throws.
		/// </summary>
		private static CultureInfo SetCultureInfo(string culture)
		{
			CultureInfo cultureInfo = new CultureInfo(culture);
			System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
			System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;

			return cultureInfo;
		}
        /// <summary>
        /// Получить версию АРМ
        /// </summary>
        public static string GetArmVersion()
        {
            string[] parts = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');
            if (parts.Length < 2)
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            return parts[0] + "." + parts[1];
        }

        public static string GetApplicationName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name.ToLower();
        }

        /// <summary>
        /// Points the Firebird alias GZEXPdb at Data\DBGZEXP.FDB next to the executable. It
        /// replaces every line whose alias name is GZEXPdb, or appends one if none exists. Any missing
        /// key, path or file makes it return without changes.
        /// </summary>
        public static void changeAlias()
        {
            RegistryKey rkApp;

            try
            {
                // Any exception while opening the Firebird instances key ends the method silently,
                // as does a missing key below.
                rkApp = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Firebird Project\\Firebird Server\\Instances");
            }
            catch (Exception)
            {
                return;
            }

            if (rkApp == null)
            {
                return;
            }

            // DefaultInstance holds the server install folder; an empty or absent value leaves
            // nothing to edit.
            string fbInstallationPath = (string)rkApp.GetValue("DefaultInstance");

            if (String.IsNullOrEmpty(fbInstallationPath))
            {
                return;
            }

            DirectoryInfo dir = new DirectoryInfo(fbInstallationPath);
            if (!dir.Exists)
            {
                return;
            }

            FileInfo fileAliasesConf = new FileInfo(dir.FullName + "aliases.conf");
            if (!fileAliasesConf.Exists)
            {
                return;
            }

            // Read in code page 1251, the encoding it is written back in below.
            string[] linesAliasesConf = File.ReadAllLines(fileAliasesConf.FullName, System.Text.Encoding.GetEncoding(1251));
            List<string> linesAliasesConfNew = new List<string>();
            bool hasReferenceGZEXP = false;

            // The text before the first '=' decides a match: "GZEXPdb = C:\old.fdb" and a bare
            // "GZEXPdb" line both match, while "GZEXPdb2 = x" or "#GZEXPdb = x" is kept unchanged.
            foreach (string fileLine in linesAliasesConf)
            {
                // Only the line whose alias name is GZEXPdb itself is replaced.
                if (fileLine.Split('=')[0].Trim() == "GZEXPdb")
                {
                    linesAliasesConfNew.Add("GZEXPdb = "
                                          + Path.GetDirectoryName(Application.ExecutablePath)
                                          + "\\Data\\DBGZEXP.FDB");
                    hasReferenceGZEXP = true;
                }
                else
                {
                    linesAliasesConfNew.Add(fileLine);
                }
            }

            // When no line matched, one alias line is appended, so the alias exists after the
            // rewrite.
            if (!hasReferenceGZEXP)
            {
                linesAliasesConfNew.Add("GZEXPdb = "
                                      + Path.GetDirectoryName(Application.ExecutablePath)
                                      + "\\Data\\DBGZEXP.FDB");
            }

            if (linesAliasesConfNew.Count > 0)
            {
                linesAliasesConf = new string[linesAliasesConfNew.Count];
                linesAliasesConfNew.CopyTo(linesAliasesConf);
                File.WriteAllLines(fileAliasesConf.FullName, linesAliasesConf, System.Text.Encoding.GetEncoding(1251));
            }
        }

        /// <summary>
        /// Записать версию приложения в реестре
        /// </summary>
        private static void RegistryWriteVersion()
        {
            RegistryKey rkApp;
            try
            {
                // Opened writable; any exception while opening ends the method, and an absent key
                // is skipped below, so writing the version does not stop startup.
                rkApp = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Quabelix\\GZEXP", true);
            }
            catch (Exception)
            {
                return;
            }

            if (rkApp != null)
            {
                // Stores only major.minor from GetArmVersion and closes the key right after.
                rkApp.SetValue("Version", GetArmVersion());
                rkApp.Close();
            }
        }
    }
}
