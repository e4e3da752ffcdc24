/*
 * Maps one ARM_FILE_VERSION row, recording which arm received which file name at which version
 * number.
 */
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// The version of a reference file a workplace has received.
    /// </summary>
    [Class(Table = "ARM_FILE_VERSION", NameType = typeof(ArmFileVersion), Lazy = false)]
    public class ArmFileVersion : AbstractModel
    {
        /// <summary>
        /// The increment generator below takes the highest stored ID plus one, within this process.
        /// </summary>
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(ClassType = typeof(Arm), Column = "ARM", Fetch = FetchMode.Select)]
        public virtual Arm Arm { get; set; }

        [Property(0, Column = "FILENAME", Length = 100)]
        public virtual string FileName { get; set; }

        [Property(0, Column = "VERSION")]
        public virtual int Version { get; set; }

        public override string getDescription()
        {
            // For FileName "a.xml" and Version 3 this gives "a.xml(3)".
            return FileName + "(" + Version + ")";
        }
    }
}
