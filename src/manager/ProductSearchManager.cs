/*
 * Manages ProductSearch rows through one shared instance, which is kept in a nested class's static
 * field; FindModelByIdInSession loads a row in the caller's session.
 */
using System;
using JalvaTor.Framework.manager;
using NHibernate;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    public class ProductSearchManager : OrmModelManager<ProductSearch>, IProductSearchManager
    {
        static public ProductSearchManager Instance
        {
            get { return Nested.ProductSearchManager; }
        }

        public override System.Type getModelClass()
        {
            return typeof(ProductSearch);
        }

        public ProductSearch FindModelByIdInSession(ISession session, object id)
        {
            // Converts the id to the Id property's type, so a long 5 or the string "5" becomes int
            // 5 before Get; text that is not a number makes ChangeType throw.
            object typedId = Convert.ChangeType(id,
             typeof(ProductSearch).GetProperty("Id").PropertyType);
            return session.Get<ProductSearch>(typedId);
        }

        private class Nested
        {
            static internal readonly ProductSearchManager ProductSearchManager = new ProductSearchManager();
        }
    }
}
