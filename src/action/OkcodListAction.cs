/*
 * List action over Okcod rows sorted by Code, with no extra filter. getNewModel supplies blank
 * rows, and OkcodManager's singleton supplies the data.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.action
{
    /// <summary>
    /// List action of the OK codes, sorted by code.
    /// </summary>
    public class OkcodListAction : AbstractModelListAction<Okcod>
    {
        public OkcodListAction()
        {
            this.setSort("Code", true, true);
        }

        public override Okcod getNewModel()
        {
            return new Okcod();
        }

        protected override IModelManager<Okcod> getModelManager()
        {
            return OkcodManager.Instance;
        }
    }
}
