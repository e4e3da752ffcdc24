/*
 * Keeps the Okcod reference table by replacing its whole contents with a received UTF-8 XML file,
 * then saving that file's version for the given Arm. UpdateReference parses the XML against
 * okcod.xsd and calls ClearReference to delete every row in its own committed transaction. It then
 * inserts the parsed records one by one and records the version through ArmFileVersionManager.
 * FindByCode and GetAllOkCode read the table back, the latter with raw SQL on COD_OK. One shared
 * instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.util;
using JalvaTor.Framework.events;
using JalvaTor.Framework.model;
using NHibernate;
using NHibernate.Type;
using JalvaTor.ZalsaLio.util;
using System.IO;
using JalvaTor.ZalsaLio.util.xml;
using JalvaTor.ZalsaLio.models;
using log4net;
using JalvaTor.Framework.action;

namespace JalvaTor.ZalsaLio.manager
{
    public class OkcodManager : OrmModelManager<Okcod>, IOkcodManager
    {
        static public OkcodManager Instance
        {
            get { return Nested.OkcodManager; }
        }

        public override System.Type getModelClass()
        {
            return typeof(Okcod);
        }

        public void UpdateReference(Arm arm, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e)
        {
            StreamReader sr = new StreamReader(e.Content, System.Text.Encoding.UTF8);
            string xmlstr = sr.ReadToEnd();

            // Empty content leaves both the table and the stored version untouched.
            if (String.IsNullOrEmpty(xmlstr))
                return;

            try
            {
                IList<Okcod> okcods = XmlParser.ParseOkcod(xmlstr, "okcod.xsd");
                // A null or empty parse result returns before clearing, so the existing rows are
                // kept.
                if (okcods == null || okcods.Count == 0)
                    return;
                // The deletion is already committed when inserts begin, so a failure during the
                // inserts leaves the table without its old rows.
                ClearReference();
                foreach (Okcod ok in okcods)
                {
                    try
                    {
                        // A duplicate record is skipped so the rest still load; any other failure
                        // stops the load before the version is recorded.
                        this.createModel(ok);
                    }
                    catch (Exception ex) when (ex.GetBaseException() is Npgsql.PostgresException pg && pg.SqlState == "23505")
                    {
                    }
                }
                // The version is recorded even if duplicate records were skipped.
                SaveReferenceFileVersion(arm, e.FileVersion);
            }
            catch (AppParseException d)
            {
                throw d;
            }
            catch (AppException d)
            {
                throw d;
            }
            catch (Exception ex)
            {
                // Failures other than AppException, such as stream or database errors, are wrapped
                // under the error_update_reference_okcod key.
                throw new AppException("error_update_reference_okcod", ex);
            }
        }

        private void SaveReferenceFileVersion(Arm arm, FileVersion fileVersion)
        {
            IArmFileVersionManager avm = ArmFileVersionManager.Instance;
            // If there is no version row for this file name, no version is stored and no error is
            // raised.
            ArmFileVersion armFileVersion = avm.GetArmFileVersion(arm, fileVersion.name);
            if (armFileVersion == null)
                return;
            try
            {
                // The version arrives as a string: "12" is stored as 12, while a non-numeric value
                // throws and is wrapped under a key built from the file name.
                armFileVersion.Version = Int32.Parse(fileVersion.version);
                avm.updateModel(armFileVersion);
            }
            catch (AppException d)
            {
                throw d;
            }
            catch (Exception ex)
            {
                throw new AppException("error_save_fileversion_reference_" + fileVersion.name, ex);
            }
        }

        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                // The HQL delete removes every Okcod entity, and the flush sends the deletes
                // before the commit.
                session.Delete("FROM Okcod okcod");
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();
            }
            catch (AppException d)
            {
                throw d;
            }
            catch (Exception ex)
            {
                // Only failures other than AppException roll back and close the session here; an
                // AppException is rethrown as it is.
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", ex);
            }
        }

        public Okcod FindByCode(string code)
        {
            try
            {
                ICollection<Expression> expressions = new List<Expression>();
                expressions.Add(new Expression(Framework.util.enumeration.Condition.EQ, 
                    "Code", false, false, null, code));
                // When several rows share a code, the first one in the returned list is used.
                IList<Okcod> okCods = this.getList(null, expressions, null).RetList;
                if (okCods != null && okCods.Count > 0)
                    return okCods[0];
            }
            catch (Exception ex)
            {
                // Errors are only printed, and the method returns null, the same as when nothing
                // matches.
                Console.WriteLine(ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Возвращает все ОК коды из справочника
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetAllOkCode()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                string sql = "select c.CODE, c.TITLE from COD_OK as c ";
                IList<object[]> objs = SessionManager.GetSession().CreateSQLQuery(sql).List<object[]>();
                foreach (object[] row in objs)
                {
                    // Rows with a null code are skipped. A repeated code makes Add throw, and the
                    // empty catch swallows it, so the result holds only the rows read before the
                    // duplicate.
                    if (row != null && row[0] != null)
                        dict.Add(row[0] as String, row[1] as String);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The session is closed after every call, whether or not the query succeeded.
                SessionManager.CloseSession();
            }

            return dict;
        }

        private class Nested
        {
            static internal readonly OkcodManager OkcodManager = new OkcodManager();
        }
    }
}
