/*
 * Loads and saves the ARM_SETTING rows of an arm through the shared NHibernate session.
 * LoadArmSettings replaces arm.ArmSettings.Rows with the stored rows, and SaveArmSettings writes
 * them all back in one transaction. On failure both close the session and throw AppException, so
 * the next call starts with a fresh session.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.manager
{
    public interface IArmManager
    {
        void LoadArmSettings(Arm arm);

        void SaveArmSettings(Arm arm);
    }

    /// <summary>
    /// Stores the workplaces and their settings (ARM_SETTING rows).
    /// </summary>
    public class ArmManager : OrmModelManager<Arm>, IArmManager
    {
        public static ArmManager Instance
        {
            get { return Nested.ArmManager; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly ArmManager ArmManager = new ArmManager();
        }

        public override Type getModelClass()
        {
            return typeof(Arm);
        }

        /// <summary>
        /// Replaces the arm's settings in place with those stored.
        /// </summary>
        public void LoadArmSettings(Arm arm)
        {
            try
            {
                // The query runs before the rows are cleared, so a failing query leaves the arm's
                // rows as they were. Ordering by Id returns them in the order they were saved,
                // since ids come from the increment generator.
                IList<ArmSetting> rows = SessionManager.GetSession()
                    .CreateQuery("from ArmSetting s where s.Arm = :arm order by s.Id")
                    .SetParameter("arm", arm)
                    .List<ArmSetting>();
                arm.ArmSettings.Rows.Clear();
                arm.ArmSettings.Rows.AddRange(rows);
            }
            catch (Exception ex)
            {
                SessionManager.CloseSession();
                throw new AppException("error_load_armsettings", ex);
            }
        }

        /// <summary>
        /// Stores every setting of the arm, adding the new ones.
        /// </summary>
        public void SaveArmSettings(Arm arm)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                foreach (ArmSetting row in arm.ArmSettings.Rows)
                {
                    // Sets the owner on each row, so rows added to the list without one are stored
                    // against this arm.
                    row.Arm = arm;
                    // Id 0 marks a row never stored, and Save assigns its id. Merge copies a
                    // stored row's state into the session, even when that row was loaded by
                    // another session.
                    if (row.Id == 0)
                    {
                        session.Save(row);
                    }
                    else
                    {
                        session.Merge(row);
                    }
                }
                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("error_save_armsettings", ex);
            }
        }
    }
}
