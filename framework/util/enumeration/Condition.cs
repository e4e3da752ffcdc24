namespace JalvaTor.Framework.util.enumeration
{
    /// <summary>
    /// Comparison of an expression's field with its value.
    /// </summary>
    public enum Condition
    {
        /// <summary>Equal.</summary>
        EQ,
        /// <summary>Equal, letter case ignored.</summary>
        EqIgnoreCase,
        /// <summary>Not equal.</summary>
        NEQ,
        /// <summary>Greater or equal (native parameter FieldName + "From").</summary>
        GTE,
        /// <summary>Less or equal (native parameter FieldName + "To").</summary>
        LTE,
        /// <summary>One of the values of a list.</summary>
        IN,
        /// <summary>SQL like with the value as the whole pattern.</summary>
        LIKE,
        /// <summary>SQL like anywhere in the field; wildcards in the value pass through.</summary>
        Like,
        /// <summary>Like, letter case ignored.</summary>
        Ilike,
        /// <summary>The field contains the value.</summary>
        CONTAINS,
        /// <summary>Raw SQL text; left out of generated queries.</summary>
        SQLPROJECTION
    }
}
