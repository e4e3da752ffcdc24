using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Framework.action
{
    /// <summary>
    /// Works on one current model through the model's manager.
    /// </summary>
    public abstract class AbstractModelAction<T> where T : AbstractModel
    {
        protected T model;

        /// <summary>
        /// A new, unsaved model.
        /// </summary>
        public abstract T getNewModel();

        protected abstract IModelManager<T> getModelManager();

        public T getModel()
        {
            return model;
        }

        public void setModel(T model)
        {
            this.model = model;
        }

        /// <summary>
        /// Makes the stored model with that id current; null when there is none.
        /// </summary>
        public void setModelById(object id)
        {
            model = getModelManager().findModelById(id);
        }

        public T createModel()
        {
            model = getModelManager().createModel(model);
            return model;
        }

        public T updateModel()
        {
            model = getModelManager().updateModel(model);
            return model;
        }
    }
}
