// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;

namespace FastReport.Data
{
    /// <summary>How registered business objects are read: properties always, public fields with AllowFields.</summary>
    [Flags]
    public enum BOConverterFlags
    {
        None = 0,
        AllowFields = 1
    }
}
