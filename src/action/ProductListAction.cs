/*
 * Manages the product reference list: it adds a product by title only when no product with that
 * title exists, and it can clear the whole list.
 */
using System;
using JalvaTor.Framework.action;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.exception;
using JalvaTor.ZalsaLio.util.exception;

namespace JalvaTor.ZalsaLio.action
{
    public class ProductListAction : AbstractModelListAction<JalvaTor.ZalsaLio.models.Product>
    {
        public override Product getNewModel()
        {
            return new Product();
        }

        protected override IModelManager<Product> getModelManager()
        {
            return ProductManager.Instance;
        }

        /// <summary>
        /// Reports both outcomes by throwing AppAddNewReferenceElement, with
        /// reference_element_exists before any insert and reference_element_added after createModel
        /// succeeds, so callers must catch it even on success.
        /// </summary>
        public void InsertNew(string value)
        {
            IProductManager manager = ProductManager.Instance;
            bool isElementExsits = manager.IsElementByTitleExists(value);
            if (isElementExsits)
            {
                throw new AppAddNewReferenceElement("reference_element_exists");
            }
            model = new Product(value);
            try
            {
                createModel();
            }
            catch (AppException ae)
            {
                throw ae;
            }
            catch (Exception e)
            {
                // Errors other than AppException are wrapped under error_create_good; an
                // AppException passes through unchanged.
                throw new AppException("error_create_good", e);
            }
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear()
        {
            IProductManager manager = new ProductManager();
            manager.Clear();
        }
    }
}
