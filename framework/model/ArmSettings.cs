using System.Collections.Generic;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The settings of a workplace by name, as ArmManager loads and saves them.
    /// </summary>
    public class ArmSettings
    {
        private readonly List<ArmSetting> rows = new List<ArmSetting>();

        internal List<ArmSetting> Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// The value, or null when the setting is absent.
        /// </summary>
        public string GetString(string name)
        {
            ArmSetting row = rows.Find(r => r.Name == name);
            return row == null ? null : row.Value;
        }

        /// <summary>
        /// The value as a number, 0 when absent or not a number.
        /// </summary>
        public int GetInt(string name)
        {
            int value;
            return int.TryParse(GetString(name), out value) ? value : 0;
        }

        public void SetValue(string name, object value)
        {
            ArmSetting row = rows.Find(r => r.Name == name);
            if (row == null)
            {
                row = new ArmSetting { Name = name };
                rows.Add(row);
            }
            row.Value = value == null ? null : value.ToString();
        }
    }
}
