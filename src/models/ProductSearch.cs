using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// The goods of a certificate for the search: its id, the titles and codes of its items.
    /// </summary>
    [Class(Table = "PRODUCT_SEARCH", NameType = typeof(ProductSearch), Lazy = false)]
    public class ProductSearch : AbstractModel
    {
        public ProductSearch()
        {
        }

        public ProductSearch(int id, string title, string code)
        {
            Id = id;
            Title = title;
            Code = code;
        }

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        public virtual int Id { get; set; }

        [Property(0, Column = "TITLE", Length = 100000)]
        public virtual string Title { get; set; }

        [Property(0, Column = "CODE", Length = 100000)]
        public virtual string Code { get; set; }

        public override string getDescription()
        {
            return "(" + Id + ")";
        }
    }
}
