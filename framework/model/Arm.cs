using System.Collections.Generic;
using System.Reflection;
using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Expert's workplace of a certification office.
    /// </summary>
    [Class(Table = "ARM", NameType = typeof(Arm), Lazy = false)]
    public class Arm : AbstractModel
    {
        private readonly ArmSettings armSettings = new ArmSettings();

        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        /// <summary>
        /// Number of the workplace within its office.
        /// </summary>
        [Property(0, Column = "IDX")]
        public virtual int Idx { get; set; }

        [ManyToOne(ClassType = typeof(Belmevel), Column = "BELMEVEL", Fetch = FetchMode.Join)]
        public virtual Belmevel Belmevel { get; set; }

        /// <summary>
        /// Key of the certificate packages sent to this workplace.
        /// </summary>
        [Property(0, Column = "ARMKEY", Length = 100)]
        public virtual string ArmKey { get; set; }

        [Bag(0, Name = "ArmSyncInfos", Inverse = true, Lazy = CollectionLazy.False, OrderBy = "ID DESC")]
        [Key(1, Column = "ARM")]
        [OneToMany(2, ClassType = typeof(ArmSyncInfo))]
        public virtual IList<ArmSyncInfo> ArmSyncInfos { get; set; }

        /// <summary>
        /// Settings loaded by ArmManager.LoadArmSettings.
        /// </summary>
        public virtual ArmSettings ArmSettings
        {
            get { return armSettings; }
        }

        /// <summary>
        /// Identification of the workplace towards the central server.
        /// </summary>
        public virtual ArmIcod ArmIcod
        {
            get { return new ArmIcod(new IcodInfo(Id, ArmKey, Belmevel == null ? null : Belmevel.Title)); }
        }

        /// <summary>
        /// Major.minor version of the running program.
        /// </summary>
        public virtual string ArmVersion
        {
            get
            {
                System.Version version = ProgramVersion();
                return version.Major + "." + version.Minor;
            }
        }

        public virtual string ArmFullVersion
        {
            get { return ProgramVersion().ToString(); }
        }

        private static System.Version ProgramVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return assembly.GetName().Version;
        }

        public override string getDescription()
        {
            return (Belmevel == null ? "" : Belmevel.Title + ", ") + "АРМ " + Idx;
        }
    }
}
