// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System.Collections.Generic;
using System.IO;

namespace FastReport.Export
{
    /// <summary>A file format that Report.Export writes the prepared pages in.</summary>
    public abstract class ExportBase
    {
        internal abstract void Write(IList<PreparedPage> pages, Stream stream);
    }
}
