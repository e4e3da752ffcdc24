/*
 * Names a property and a direction; getList adds Order.Asc when isAsc is true and Order.Desc
 * otherwise.
 */
namespace JalvaTor.Framework.util
{
    /// <summary>
    /// Sort of a list by one field.
    /// </summary>
    public class SortField
    {
        public enum Order
        {
            ASC,
            DESC
        }

        public SortField(string fieldName, Order order)
        {
            FieldName = fieldName;
            Orders = order;
        }

        public string FieldName { get; private set; }

        /// <summary>
        /// Settable, so a list's sort can be reversed without creating a new SortField.
        /// </summary>
        public Order Orders { get; set; }

        public bool isAsc()
        {
            return Orders == Order.ASC;
        }
    }
}
