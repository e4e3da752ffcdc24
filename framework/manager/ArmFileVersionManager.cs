/*
 * Looks up and stores ArmFileVersion rows through the shared NHibernate session. One singleton
 * instance serves the program, and GetArmFileVersion finds the row for an arm and a file name with
 * an HQL query.
 */
using System;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmFileVersionManager : IModelManager<ArmFileVersion>
    {
        ArmFileVersion GetArmFileVersion(Arm arm, string fileName);
    }

    /// <summary>
    /// Stores the versions of the reference files each workplace has received.
    /// </summary>
    public class ArmFileVersionManager : OrmModelManager<ArmFileVersion>, IArmFileVersionManager
    {
        public static ArmFileVersionManager Instance
        {
            // Nested's empty static constructor keeps the instance from being built until Instance
            // is first read.
            get { return Nested.ArmFileVersionManager; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly ArmFileVersionManager ArmFileVersionManager = new ArmFileVersionManager();
        }

        public override Type getModelClass()
        {
            return typeof(ArmFileVersion);
        }

        /// <summary>
        /// The arm's row for the file, or null.
        /// </summary>
        public ArmFileVersion GetArmFileVersion(Arm arm, string fileName)
        {
            // UniqueResult gives null when no row matches and throws when more than one does, so
            // at most one row per arm and file name is expected.
            return SessionManager.GetSession()
                .CreateQuery("from ArmFileVersion v where v.Arm = :arm and v.FileName = :fileName")
                .SetParameter("arm", arm)
                .SetParameter("fileName", fileName)
                .UniqueResult<ArmFileVersion>();
        }
    }
}
