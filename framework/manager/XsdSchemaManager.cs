using System;
using System.IO;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IXsdSchemaManager
    {
        XsdSchema GetXsdSchemaByFileName(string fileName);
    }

    /// <summary>
    /// The schemas of the sync files: the files of the Schemas folder beside the program.
    /// </summary>
    public class XsdSchemaManager : IXsdSchemaManager
    {
        /// <summary>
        /// The schema of that file name, or null when there is none.
        /// </summary>
        public XsdSchema GetXsdSchemaByFileName(string fileName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schemas", Path.GetFileName(fileName));
            return File.Exists(path) ? new XsdSchema(fileName, File.ReadAllText(path)) : null;
        }
    }
}
