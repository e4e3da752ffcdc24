using System.Collections.Generic;

namespace JalvaTor.Framework.settings
{
    /// <summary>
    /// A user's settings, stored as XML in USER_PROFILE.SETTINGS.
    /// </summary>
    public class UserSettings
    {
        public UserSettings()
        {
            FormSettingsList = new List<FormSettings>();
        }

        /// <summary>
        /// Rows on a page of the certificate list.
        /// </summary>
        public int ItemCountOnPage { get; set; }

        public float GridFontSize { get; set; }

        public List<FormSettings> FormSettingsList { get; set; }

        /// <summary>
        /// The settings of the named form, or null.
        /// </summary>
        public FormSettings GetFormSettings(string name)
        {
            return FormSettingsList.Find(s => s.Name == name);
        }

        /// <summary>
        /// Stores the form's settings, replacing those under the same name.
        /// </summary>
        public void AddFormSettings(FormSettings formSettings)
        {
            FormSettingsList.RemoveAll(s => s.Name == formSettings.Name);
            FormSettingsList.Add(formSettings);
        }
    }

    public class FormSettings
    {
        public FormSettings()
        {
            GridSettingsList = new List<GridSettings>();
            FieldValues = new List<FieldValue>();
        }

        public FormSettings(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public List<GridSettings> GridSettingsList { get; set; }

        /// <summary>
        /// Values of the form's fields by field name.
        /// </summary>
        public List<FieldValue> FieldValues { get; set; }

        public GridSettings GetGridSettings(string name)
        {
            return GridSettingsList.Find(s => s.Name == name);
        }

        public void AddGridSettings(GridSettings gridSettings)
        {
            GridSettingsList.RemoveAll(s => s.Name == gridSettings.Name);
            GridSettingsList.Add(gridSettings);
        }

        /// <summary>
        /// The stored value of the field, or null.
        /// </summary>
        public string GetFieldValue(string fieldName)
        {
            FieldValue field = FieldValues.Find(f => f.Name == fieldName);
            return field == null ? null : field.Value;
        }

        public void SetFieldValue(string fieldName, string value)
        {
            FieldValues.RemoveAll(f => f.Name == fieldName);
            FieldValues.Add(new FieldValue { Name = fieldName, Value = value });
        }
    }

    public class FieldValue
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class GridSettings
    {
        public GridSettings()
        {
            ColumnSettingsList = new List<ColumnSettings>();
        }

        public GridSettings(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public int RowHeadersWidth { get; set; }

        public List<ColumnSettings> ColumnSettingsList { get; set; }
    }

    public class ColumnSettings
    {
        public ColumnSettings()
        {
        }

        public ColumnSettings(string name, bool visible, int displayIndex, int index, int width)
        {
            Name = name;
            Visible = visible;
            DisplayIndex = displayIndex;
            Index = index;
            Width = width;
        }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int DisplayIndex { get; set; }

        /// <summary>
        /// Index of the column in the grid's Columns.
        /// </summary>
        public int Index { get; set; }

        public int Width { get; set; }
    }
}
