/*
 * Maps one ARM_SETTING row: a name of up to 100 characters and a value of up to 2000, owned by one
 * arm. ArmManager loads and saves these rows as a list.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// One named setting of a workplace.
    /// </summary>
    [Class(Table = "ARM_SETTING", NameType = typeof(ArmSetting), Lazy = false)]
    public class ArmSetting : AbstractModel
    {
        /// <summary>
        /// Id stays 0 until the row is saved, and SaveArmSettings uses this to choose Save over
        /// Merge.
        /// </summary>
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(ClassType = typeof(Arm), Column = "ARM", Fetch = FetchMode.Select)]
        public virtual Arm Arm { get; set; }

        [Property(0, Column = "NAME", Length = 100)]
        public virtual string Name { get; set; }

        [Property(0, Column = "VALUE", Length = 2000)]
        public virtual string Value { get; set; }

        public override string getDescription()
        {
            return Name + "=" + Value;
        }
    }
}
