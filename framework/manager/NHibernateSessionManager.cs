/*
 * Holds the one session, its current transaction and a lazily built session factory for the whole
 * process. Managers call GetSession and BeginTransaction, then CommitTransaction or
 * RollbackTransaction, and call CloseSession after a failure. The transaction field is cleared
 * whenever the session is replaced or a transaction ends, so BeginTransaction never reuses a
 * finished one. GlobalContextService.SetAssembly must run before the first session is opened,
 * because the mappings are read only once.
 */
using System.Reflection;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using AppSettings = JalvaTor.Framework.settings.AppSettings;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// The program's one NHibernate session and its transaction. The mappings come from the
    /// mapping attributes of the framework's models and of the program's (GlobalContextService's
    /// assembly); the database is PostgreSQL through Npgsql, as AppSettings names it.
    /// </summary>
    public sealed class NHibernateSessionManager
    {
        private ISessionFactory sessionFactory;
        private ISession session;
        private ITransaction transaction;

        public static NHibernateSessionManager Instance
        {
            get { return Nested.NHibernateSessionManager; }
        }

        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly NHibernateSessionManager NHibernateSessionManager = new NHibernateSessionManager();
        }

        private NHibernateSessionManager()
        {
        }

        private ISessionFactory SessionFactory
        {
            get
            {
                // The factory is built on first use and cached, so AppSettings' connection string
                // and the program's assembly are read at that moment only.
                if (sessionFactory == null)
                {
                    Configuration cfg = new Configuration();
                    cfg.SetProperty(Environment.Dialect, "NHibernate.Dialect.PostgreSQL83Dialect");
                    cfg.SetProperty(Environment.ConnectionDriver, typeof(PostgreSqlDriver).AssemblyQualifiedName);
                    cfg.SetProperty(Environment.ConnectionString, AppSettings.Instance.ConnectionString);
                    Assembly framework = typeof(AbstractModel).Assembly;
                    cfg.AddInputStream(HbmSerializer.Default.Serialize(framework));
                    Assembly program = GlobalContextService.GetAssembly();
                    // The program's models are added only when its assembly is set and differs
                    // from the framework's, so the framework's mappings are not added twice.
                    if (program != null && program != framework)
                    {
                        cfg.AddInputStream(HbmSerializer.Default.Serialize(program));
                    }
                    sessionFactory = cfg.BuildSessionFactory();
                }
                return sessionFactory;
            }
        }

        /// <summary>
        /// The open session; a new one when there is none or it was closed.
        /// </summary>
        public ISession GetSession()
        {
            if (session == null || !session.IsOpen)
            {
                session = SessionFactory.OpenSession();
                // A new session has no transaction yet, so any transaction left from the old
                // session is dropped.
                transaction = null;
            }
            return session;
        }

        /// <summary>
        /// Begins a transaction on the session unless one is active.
        /// </summary>
        public void BeginTransaction()
        {
            // An active transaction is kept, so a caller already inside one takes part in it, and
            // the next CommitTransaction ends it.
            if (transaction == null || !transaction.IsActive)
            {
                transaction = GetSession().BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            ITransaction current = transaction;
            // The field is cleared before Commit, so a commit that throws still leaves no
            // transaction behind.
            transaction = null;
            if (current != null && current.IsActive)
            {
                current.Commit();
            }
        }

        public void RollbackTransaction()
        {
            ITransaction current = transaction;
            transaction = null;
            if (current != null && current.IsActive)
            {
                current.Rollback();
            }
        }

        public void CloseSession()
        {
            if (session != null && session.IsOpen)
            {
                session.Close();
            }
            session = null;
            transaction = null;
        }
    }
}
