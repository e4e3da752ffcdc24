namespace JalvaTor.ZalsaLio.Properties
{
    /// <summary>
    /// The program's resources (Properties/Resources.resx) by name.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new System.Resources.ResourceManager("JalvaTor.ZalsaLio.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// Image of the list's Excel export (a blank placeholder).
        /// </summary>
        internal static System.Drawing.Bitmap excel_32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("excel_32"); }
        }
    }
}
