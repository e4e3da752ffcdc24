using System;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmSyncInfoManager
    {
        ArmSyncInfo GetLastArmSyncInfo(Arm arm);
    }

    /// <summary>
    /// Stores the sync state of the workplaces.
    /// </summary>
    public class ArmSyncInfoManager : OrmModelManager<ArmSyncInfo>, IArmSyncInfoManager
    {
        public override Type getModelClass()
        {
            return typeof(ArmSyncInfo);
        }

        /// <summary>
        /// The arm's newest sync state, or null.
        /// </summary>
        public ArmSyncInfo GetLastArmSyncInfo(Arm arm)
        {
            return SessionManager.GetSession()
                .CreateQuery("from ArmSyncInfo s where s.Arm = :arm order by s.Id desc")
                .SetParameter("arm", arm)
                .SetMaxResults(1)
                .UniqueResult<ArmSyncInfo>();
        }
    }
}
