/*
 * Single shared ORM manager for Ecod rows. It adds a check for whether a title exists, and a bulk
 * delete that empties the whole reference inside one transaction and reports any failure as an
 * AppException.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    /// <summary>
    /// Manager of the package type codes (COD_E_PACKAGETYPE).
    /// </summary>
    public class CodEManager : OrmModelManager<Ecod>, ICodEManager
    {
        public static CodEManager Instance
        {
            get { return Nested.CodEManager; }
        }

        /// <summary>
        /// Holder with an empty static constructor, so the instance is created on the first read of
        /// Instance and no earlier.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly CodEManager CodEManager = new CodEManager();
        }

        public override Type getModelClass()
        {
            return typeof(Ecod);
        }

        public bool IsElementByTitleExists(string title)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQ, "Title", false, false, null, title));
            // True when at least one row has exactly this Title; the whole matching list is
            // fetched just to be counted.
            return getList(null, expressions, null).RetList.Count > 0;
        }

        public void ClearReference()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                // NHibernate loads every Ecod returned by this query and deletes each one. Flush
                // sends the deletes before commit, and any exception rolls back and is rethrown
                // wrapped as "system_error".
                session.Delete("FROM Ecod ecod");
                session.Flush();
                SessionManager.CommitTransaction();
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                throw new AppException("system_error", ex);
            }
        }
    }
}
