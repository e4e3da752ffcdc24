using System;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Base of every model the managers store.
    /// </summary>
    public abstract class AbstractModel
    {
        /// <summary>
        /// Short text that names the row.
        /// </summary>
        public abstract string getDescription();

        /// <summary>
        /// Member-wise copy: references (collections, owners) are shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
