using JalvaTor.Framework.model;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.ZalsaLio.models
{
    /// <summary>
    /// The goods search rows (PRODUCT_SEARCH) as the goods query reads them: the goods titles of
    /// a certificate and their codes as criteria.
    /// </summary>
    [Class(Table = "PRODUCT_SEARCH", NameType = typeof(CertificateSearch), Lazy = false)]
    public class CertificateSearch : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        public virtual int Id { get; set; }

        [Property(0, Column = "TITLE")]
        public virtual string GoodTitle { get; set; }

        [Property(0, Column = "CODE")]
        public virtual string Criteria { get; set; }

        public override string getDescription()
        {
            return "(" + Id + ")";
        }
    }
}
