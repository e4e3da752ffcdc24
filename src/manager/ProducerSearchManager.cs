/*
 * Manages ProducerSearch entities through one shared instance and adds a lookup that runs in a
 * session supplied by the caller.
 */
using System;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using NHibernate;
using NHibernate.Type;
using JalvaTor.ZalsaLio.util;
using JalvaTor.ZalsaLio.util.xml;
using JalvaTor.ZalsaLio.models;
using log4net;

namespace JalvaTor.ZalsaLio.manager
{
    public class ProducerSearchManager : OrmModelManager<ProducerSearch>, IProducerSearchManager
    {
        static public ProducerSearchManager Instance
        {
            get { return Nested.ProducerSearchManager; }
        }

        public override System.Type getModelClass()
        {
            return typeof(ProducerSearch);
        }

        public ProducerSearch FindModelByIdInSession(ISession session, object id)
        {
            // The id is converted to the declared type of Id (Int32), so the string "42" and the
            // long 42 both load row 42; a value that cannot be converted throws.
            object typedId = Convert.ChangeType(id,
             typeof(ProducerSearch).GetProperty("Id").PropertyType);
            return session.Get<ProducerSearch>(typedId);
        }

        private class Nested
        {
            static internal readonly ProducerSearchManager ProducerSearchManager = new ProducerSearchManager();
        }
    }
}
