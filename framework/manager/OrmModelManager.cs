/*
 * Gives each model manager its persistence through the shared NHibernateSessionManager.
 * createModel, updateModel and eraseModel run in inTransaction, which begins or joins a
 * transaction, flushes and commits. On failure it rolls back, closes the session and throws
 * AppException with a message key. The InTransaction variants instead work inside a session the
 * caller owns, and getList turns Expression and SortField lists into NHibernate criteria, paged by
 * a Scroller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Expression = JalvaTor.Framework.util.Expression;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Stores the models of one class through NHibernate.
    /// </summary>
    public abstract class OrmModelManager<T> : IModelManager<T> where T : AbstractModel
    {
        public NHibernateSessionManager SessionManager
        {
            get { return NHibernateSessionManager.Instance; }
        }

        /// <summary>
        /// The mapped class that findModelById and the criteria query; it must have an Id property.
        /// </summary>
        public abstract Type getModelClass();

        public virtual T createModel(T model)
        {
            return inTransaction(session => session.Save(model), model, "error_model_create");
        }

        public virtual T updateModel(T model)
        {
            return updateModelWithoutValidate(model);
        }

        public virtual T updateModelWithoutValidate(T model)
        {
            return inTransaction(session => session.Update(model), model, "error_model_update");
        }

        public void eraseModel(T model)
        {
            inTransaction(session => session.Delete(model), model, "error_model_erase");
        }

        /// <summary>
        /// The model with that id, or null.
        /// </summary>
        public T findModelById(object id)
        {
            try
            {
                // The id is converted to the type of the class's Id property, so the string "42"
                // becomes the int 42 for an int key. Get then gives null when no row has that key.
                object key = Convert.ChangeType(id, getModelClass().GetProperty("Id").PropertyType);
                return (T)SessionManager.GetSession().Get(getModelClass(), key);
            }
            catch (Exception ex)
            {
                SessionManager.CloseSession();
                throw new AppException("error_model_find", ex);
            }
        }

        /// <summary>
        /// Saves the model in the caller's session and transaction.
        /// </summary>
        public T createModelInTransaction(ISession session, T model)
        {
            // Nothing is flushed or committed here; the caller's transaction decides when the row
            // reaches the database.
            session.Save(model);
            return model;
        }

        /// <summary>
        /// As createModelInTransaction; a failure is logged, not thrown.
        /// </summary>
        public void createModelInTransactionQuiet(ISession session, T model)
        {
            // Any exception is logged by quiet under this manager's type and is not passed on.
            quiet(() => session.Save(model));
        }

        public void updateModelInTransaction(ISession session, T model)
        {
            session.Update(model);
        }

        public void eraseModelInTransactionQuiet(ISession session, T model)
        {
            quiet(() => session.Delete(model));
        }

        /// <summary>
        /// The rows matching every expression whose value is set (SQLPROJECTION ones left out),
        /// sorted, and paged by the scroller: RowCount 0 or less, or no scroller, gives all rows.
        /// A start past the last page is moved back to the start of the last page.
        /// </summary>
        public Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> expressions, ICollection<SortField> sorts)
        {
            if (scroller == null)
            {
                scroller = new Scroller<T>(0, 0);
            }
            try
            {
                ISession session = SessionManager.GetSession();
                if (scroller.GetAllRowCount)
                {
                    // The count runs on its own criteria, with the same restrictions but no order
                    // or paging, so AllRowCount is the full number of matches.
                    object total = createCriteria(session, expressions).SetProjection(Projections.RowCount()).UniqueResult();
                    scroller.AllRowCount = Convert.ToInt32(total);
                }
                ICriteria criteria = createCriteria(session, expressions);
                if (sorts != null)
                {
                    foreach (SortField sort in sorts)
                    {
                        criteria.AddOrder(sort.isAsc() ? Order.Asc(sort.FieldName) : Order.Desc(sort.FieldName));
                    }
                }
                if (scroller.RowCount > 0)
                {
                    // Finds the first row of the last page. With AllRowCount 45 and RowCount 20,
                    // (45 - 1) / 20 = 2 and 2 * 20 = 40, so a StartPos of 60 becomes 40; with no
                    // rows the start is 0. It uses whatever AllRowCount the scroller holds,
                    // whether or not it was counted above.
                    int lastPageStart = Math.Max(0, scroller.AllRowCount - 1) / scroller.RowCount * scroller.RowCount;
                    int start = Math.Max(0, Math.Min(scroller.StartPos, lastPageStart));
                    // The adjusted start is written back, so the caller sees the position of the
                    // page actually returned.
                    scroller.StartPos = start;
                    criteria.SetFirstResult(start);
                    criteria.SetMaxResults(scroller.RowCount);
                }
                else
                {
                    scroller.StartPos = 0;
                }
                scroller.RetList = criteria.List<T>();
                return scroller;
            }
            catch (Exception ex)
            {
                SessionManager.CloseSession();
                throw new AppException("error_model_list", ex);
            }
        }

        private ICriteria createCriteria(ISession session, ICollection<Expression> expressions)
        {
            ICriteria criteria = session.CreateCriteria(getModelClass());
            if (expressions != null)
            {
                foreach (Expression expression in expressions)
                {
                    // A null value means the filter is not set, so it is skipped. SQLPROJECTION
                    // expressions are never turned into restrictions here.
                    if (expression.ExpValue != null && expression.FieldCondition != Condition.SQLPROJECTION)
                    {
                        criteria.Add(getCriterion(expression));
                    }
                }
            }
            return criteria;
        }

        private static ICriterion getCriterion(Expression expression)
        {
            string field = expression.FieldName;
            object value = expression.ExpValue;
            switch (expression.FieldCondition)
            {
                case Condition.EQ:
                    // EQ follows the expression's IgnoreCase flag, while EqIgnoreCase always
                    // compares without case.
                    return expression.IgnoreCase ? Restrictions.Eq(field, value).IgnoreCase() : Restrictions.Eq(field, value);
                case Condition.EqIgnoreCase:
                    return Restrictions.Eq(field, value).IgnoreCase();
                case Condition.NEQ:
                    return Restrictions.Not(Restrictions.Eq(field, value));
                case Condition.GTE:
                    return Restrictions.Ge(field, value);
                case Condition.LTE:
                    return Restrictions.Le(field, value);
                case Condition.IN:
                    // IN expects the value to be an ICollection. Any other value fails the cast,
                    // and getList then throws AppException.
                    return Restrictions.In(field, (ICollection)value);
                case Condition.LIKE:
                    // LIKE passes the value as given, so any wildcards must already be in it.
                    // Ilike and every other condition match the text anywhere, as in %value%.
                    return Restrictions.Like(field, value);
                case Condition.Ilike:
                    return Restrictions.InsensitiveLike(field, value.ToString(), MatchMode.Anywhere);
                default:
                    return Restrictions.Like(field, value.ToString(), MatchMode.Anywhere);
            }
        }

        private T inTransaction(Action<ISession> work, T model, string errorKey)
        {
            try
            {
                ISession session = SessionManager.GetSession();
                // Joins a transaction that a caller already began, so the commit below also ends
                // that caller's transaction.
                SessionManager.BeginTransaction();
                work(session);
                // Flush sends the pending insert, update or delete before the commit, so database
                // errors arise inside this try.
                session.Flush();
                SessionManager.CommitTransaction();
                return model;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                // The session is closed after a failure, so the next GetSession opens a new one
                // instead of reusing the failed session.
                SessionManager.CloseSession();
                throw new AppException(errorKey, ex);
            }
        }

        private void quiet(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(GetType()).Error(ex.Message, ex);
            }
        }
    }
}
