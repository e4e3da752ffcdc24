/*
 * Resolves localized strings by alias from two embedded resource sets, a framework one and this
 * assembly's own, for a culture fixed at construction. The constructor stores the culture and then
 * builds both case-insensitive managers, so GetString works straight after construction. Each
 * lookup tries the framework resources first and falls back to this assembly's resources.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;

using JalvaTor.Framework.util;

namespace JalvaTor.ZalsaLio.util
{
    public class GlobalResourceManager:IGlobalResourceManager
    {
        private ResourceManager _currentResourseManager; 
        private ResourceManager _frmwrkResourseManager; 
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        public GlobalResourceManager(CultureInfo culture)
        {
            _culture = culture;
            InitManager();
        }

        private void InitManager()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            _currentResourseManager = new ResourceManager("JalvaTor.ZalsaLio.Properties.Resources", assembly);
            _currentResourseManager.IgnoreCase = true;

            // The framework resources are read from whichever assembly defines DateUtil.
            Assembly assemblyFrmwrk = Assembly.GetAssembly(typeof(DateUtil));
            _frmwrkResourseManager = new ResourceManager("JalvaTor.Framework.Properties.Resources", assemblyFrmwrk);
            _frmwrkResourseManager.IgnoreCase = true;

        }

        public string GetString(string alias)
        {
            string result;

            try
            {
                result = _frmwrkResourseManager.GetString(alias, _culture);

                // An empty string counts as missing, so an empty framework entry falls through; if
                // both miss, the alias itself comes back, e.g. GetString("Foo") yields "Foo".
                if ((String.IsNullOrEmpty(result)))
                {
                    result = _currentResourseManager.GetString(alias, _culture);

                    if ((String.IsNullOrEmpty(result)))
                    {
                        return alias;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from either lookup also returns the alias unchanged.
                return alias;
            }
            return result;
        }

        private string BeforeGetString(string alias)
        {
            string result;
            // Maps dotted aliases to underscored keys, e.g. "menu.file" becomes "menu_file".
            result = alias.Replace(".", "_");
            return result;
        }
    }
}
