using System;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// One filter of a list: a field, a condition and a value. A null value switches the filter off.
    /// </summary>
    public class Expression
    {
        private readonly Condition fieldCondition;
        private readonly string fieldName;
        private readonly bool ignoreCase;

        /// <param name="fieldCondition">Comparison.</param>
        /// <param name="fieldName">Property of the model.</param>
        /// <param name="isOr">Kept for callers; filters are always joined with AND.</param>
        /// <param name="ignoreCase">Equality ignores letter case.</param>
        /// <param name="sqlProjection">Kept for callers; SQLPROJECTION filters are left out of queries.</param>
        /// <param name="expValue">Value, or null for none.</param>
        public Expression(Condition fieldCondition, string fieldName, bool isOr, bool ignoreCase, object sqlProjection, object expValue)
        {
            this.fieldCondition = fieldCondition;
            this.fieldName = fieldName;
            this.ignoreCase = ignoreCase;
            ExpValue = expValue;
        }

        public object ExpValue { get; set; }

        public Condition FieldCondition
        {
            get { return fieldCondition; }
        }

        public string FieldName
        {
            get { return fieldName; }
        }

        public bool IgnoreCase
        {
            get { return ignoreCase; }
        }

        /// <summary>
        /// HQL condition on alias.FieldName with the named parameter FieldName (FieldName + "From"
        /// for GTE, FieldName + "To" for LTE). The value is bound as it is.
        /// </summary>
        public static string produceCriterionForNative(Expression e, string alias)
        {
            string field = alias + "." + e.FieldName;
            string param = ":" + e.FieldName;
            switch (e.FieldCondition)
            {
                case Condition.EQ:
                    return e.IgnoreCase ? "lower(" + field + ") = lower(" + param + ")" : field + " = " + param;
                case Condition.EqIgnoreCase:
                    return "lower(" + field + ") = lower(" + param + ")";
                case Condition.NEQ:
                    return field + " <> " + param;
                case Condition.GTE:
                    return field + " >= " + param + "From";
                case Condition.LTE:
                    return field + " <= " + param + "To";
                case Condition.IN:
                    return field + " in (" + param + ")";
                case Condition.Ilike:
                    return "lower(" + field + ") like lower(" + param + ")";
                default:
                    return field + " like " + param;
            }
        }
    }
}
