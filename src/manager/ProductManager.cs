/*
 * Single shared ORM manager for Product rows. It can test whether a title is already present, and
 * Clear wipes the whole goods reference in one transaction, rolling back and wrapping any failure
 * in an AppException.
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
    /// Manager of the goods reference (PRODUCT).
    /// </summary>
    public class ProductManager : OrmModelManager<Product>, IProductManager
    {
        public static ProductManager Instance
        {
            get { return Nested.ProductManager; }
        }

        /// <summary>
        /// Lazy holder: the empty static constructor makes the instance get built on first access
        /// to Instance.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly ProductManager ProductManager = new ProductManager();
        }

        public override Type getModelClass()
        {
            return typeof(Product);
        }

        public bool IsElementByTitleExists(string title)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.EQ, "Title", false, false, null, title));
            // A single equality condition on Title; any returned row means the title is taken.
            return getList(null, expressions, null).RetList.Count > 0;
        }

        public void Clear()
        {
            try
            {
                ISession session = SessionManager.GetSession();
                SessionManager.BeginTransaction();
                // Each Product matched by the query is loaded and deleted, and the flush pushes
                // the deletes out before the commit. If any step throws, the transaction is rolled
                // back.
                session.Delete("FROM Product product");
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
