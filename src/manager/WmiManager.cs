/*
 * Keeps the WMI code reference table in the database through NHibernate, using a lazily built
 * singleton. Codes can be read by title mask or by exact code. The table can be replaced in bulk
 * from a list or from a received XML reference file. Both replace paths first delete every row and
 * then insert the new ones, so the table is empty or partly filled while they run. The file path
 * then records the received file version for the given arm.
 */
using NHibernate;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.events;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util.xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalvaTor.ZalsaLio.manager
{
    public class WmiManager : OrmModelManager<Wmicod>, IWmiManager
    {
        /// <summary>
        /// The nested static constructor runs on first use of Instance, so the runtime builds the
        /// singleton lazily and once.
        /// </summary>
        private static class Nested
        {
            internal static readonly WmiManager WmiManager;
            static Nested()
            {
                WmiManager = new WmiManager();
            }
        }

        /// <summary>
        /// Hides the base Instance with new, so callers get this concrete type.
        /// </summary>
        public new static WmiManager Instance
        {
            get { return Nested.WmiManager; }
        }

        public override Type getModelClass()
        {
            return typeof(Wmicod);
        }

        /// <summary>
        /// Needs an open session; the HQL delete removes every Wmicod row, and the flush sends it
        /// before the caller commits.
        /// </summary>
        private void DeleteAllRows(ISession session)
        {
            if (session == null || !session.IsOpen)
            {
                throw new AppException("error_wmi_deleteallrows");
            }
            try
            {
                session.Delete("FROM Wmicod");
                session.Flush();
            }
            catch (Exception e)
            {
                throw new AppException("error_wmi_deleteallrows", e);
            }
        }

        /// <summary>
        /// The deletion commits in its own transaction before any insert, and each record commits
        /// separately. A failure on the third of five records rolls back only that one; the
        /// deletion and the first two stay. The session is closed in every case.
        /// </summary>
        public void InsertNewData(IList<Wmicod> list)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }

                SessionManager.BeginTransaction();
                DeleteAllRows(session);
                SessionManager.CommitTransaction();

                foreach (Wmicod wmi in list)
                {
                    SessionManager.BeginTransaction();
                    createModelInTransaction(session, wmi);
                    SessionManager.CommitTransaction();
                }
            }
            catch (Exception e)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("error_system", e);
            }
            finally
            {
                SessionManager.CloseSession();

            }
        }

        public IList<Wmicod> GetWmiByTitleMask(string title)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.Like, "Title", false, false, null, title));
            IList<Wmicod> wmiCodList = getList(null, expressions, null).RetList;
            return wmiCodList;
        }

        /// <summary>
        /// Case-insensitive exact match on Code; with several matches the first one returned is
        /// used, and no match gives null.
        /// </summary>
        public Wmicod GetWmiByCode(string code)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(JalvaTor.Framework.util.enumeration.Condition.EqIgnoreCase, "Code", false, false, null, code));
            IList<Wmicod> wmiCodList = getList(null, expressions, null).RetList;

            if (wmiCodList != null && wmiCodList.Count > 0)
            {
                return wmiCodList[0];
            }
            return null;
        }

        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            // The stream is read whole as UTF-8; empty content returns before anything is deleted.
            StreamReader streamReader = new StreamReader(e.Content, Encoding.UTF8);
            string strContent = streamReader.ReadToEnd();
            if (string.IsNullOrEmpty(strContent))
            {
                return;
            }

            try
            {
                // An empty or null parse result returns before ClearReference, so existing codes
                // stay when the file yields nothing.
                IList<Wmicod> wmiCodeList = XmlParser.ParseWmi(strContent, "wmi.xsd");
                if (wmiCodeList == null || wmiCodeList.Count == 0)
                {
                    return;
                }

                // На основе нового списка справочных данных необходимо собрать справочники
                ClearReference();
                foreach (Wmicod wmi in wmiCodeList)
                {
                    // Когда записей Wmi все равновного произойдет ошибка при вставки по уникальному ключу.
                    // Пропускаем данную ошибку, и продолжаем заливать справочник.
                    try
                    {
                        // A duplicate is skipped on purpose, so it cannot stop the rest from
                        // loading; any other failure stops the load before the version is saved.
                        createModel(wmi);
                    }
                    catch (Exception ex) when (ex.GetBaseException() is Npgsql.PostgresException pg && pg.SqlState == "23505")
                    {
                    }
                }

                // Обновить версию документа
                SaveReferenceFileVersion(arm, e.FileVersion);

            }
            catch (AppParseException ape)
            {
                throw ape;
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception ex)
            {
                // Parse and application errors pass through unchanged; anything else is wrapped
                // under error_update_reference_wmi.
                throw new AppException("error_update_reference_wmi", ex);
            }
        }

        /// <summary>
        /// Does nothing when the arm has no version record for this file name. Otherwise a text
        /// version such as "12" is parsed to 12 and saved, and a non-numeric value fails with a key
        /// ending in the file name.
        /// </summary>
        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager versionManager = ArmFileVersionManager.Instance;
            ArmFileVersion wmiFileVersion = versionManager.GetArmFileVersion(arm, fileVersion.name);
            if (wmiFileVersion == null)
            {
                return;
            }

            try
            {
                wmiFileVersion.Version = Int32.Parse(fileVersion.version);
                versionManager.updateModel(wmiFileVersion);
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        /// <summary>
        /// Runs its own transaction on the session and closes the session after the commit; on a
        /// non-application error it rolls back and closes through SessionManager before wrapping.
        /// </summary>
        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                session.Delete("FROM Wmicod wmi");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception e)
            {
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", e);
            }
        }
    }
}
