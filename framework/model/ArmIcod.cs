/*
 * Holds an arm's id, key and belmevelName, wrapped in an ArmIcod. Both classes take their values
 * only through their constructors, and the values cannot be changed afterwards.
 */
namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Identification of a workplace towards the central server.
    /// </summary>
    public class ArmIcod
    {
        public ArmIcod(IcodInfo icodInfo)
        {
            IcodInfo = icodInfo;
        }

        public IcodInfo IcodInfo { get; private set; }
    }

    public class IcodInfo
    {
        public IcodInfo(int armId, string armKey, string belmevelName)
        {
            this.armId = armId;
            this.armKey = armKey;
            this.belmevelName = belmevelName;
        }

        public readonly int armId;
        public readonly string armKey;
        public readonly string belmevelName;
    }
}
