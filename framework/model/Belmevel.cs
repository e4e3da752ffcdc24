using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Certification office; its workplaces (Arm) belong to it.
    /// </summary>
    [Class(Table = "BELMEVEL", NameType = typeof(Belmevel), Lazy = false)]
    public class Belmevel : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>
        /// Office number, three digits of a reference number.
        /// </summary>
        [Property(0, Column = "IDX")]
        public virtual int Idx { get; set; }

        [Property(0, Column = "TITLE", Length = 500)]
        public virtual string Title { get; set; }

        public override string getDescription()
        {
            return Title + "(" + Idx + ")";
        }
    }
}
