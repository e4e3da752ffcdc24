using NHibernate.Mapping.Attributes;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Sync state of a workplace: the id of the last certificate change received from the server.
    /// </summary>
    [Class(Table = "ARM_SYNC_INFO", NameType = typeof(ArmSyncInfo), Lazy = false)]
    public class ArmSyncInfo : AbstractModel
    {
        [Id(0, Name = "Id", Column = "ID", TypeType = typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id { get; set; }

        [ManyToOne(ClassType = typeof(Arm), Column = "ARM", Fetch = FetchMode.Select)]
        public virtual Arm Arm { get; set; }

        [Property(0, Column = "LASTCHANGEID")]
        public virtual int LastChangeId { get; set; }

        public override string getDescription()
        {
            return "(" + LastChangeId + ")";
        }
    }
}
