using NHibernate;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    /// <summary>
    /// The ProducerSearch rows of certificates, changed in the caller's session.
    /// </summary>
    public interface IProducerSearchManager
    {
        ProducerSearch FindModelByIdInSession(ISession session, object id);

        void createModelInTransactionQuiet(ISession session, ProducerSearch model);

        void updateModelInTransaction(ISession session, ProducerSearch model);

        void eraseModelInTransactionQuiet(ISession session, ProducerSearch model);
    }
}
