using System;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util.attribute
{
    /// <summary>
    /// Marks a model property as a list filter: the list action keeps an expression under the
    /// property's name with this condition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CriterionElementAttribute : Attribute
    {
        public Condition value { get; set; }
    }
}
