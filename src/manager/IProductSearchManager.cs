using NHibernate;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    /// <summary>
    /// The ProductSearch rows of certificates, changed in the caller's session.
    /// </summary>
    public interface IProductSearchManager
    {
        ProductSearch FindModelByIdInSession(ISession session, object id);

        void createModelInTransactionQuiet(ISession session, ProductSearch model);

        void updateModelInTransaction(ISession session, ProductSearch model);

        void eraseModelInTransactionQuiet(ISession session, ProductSearch model);
    }
}
