/*
 * Lists Wmicod records through the shared WmiManager instance, sorted by Title from construction
 * on; it supplies no new-model template, and Clear does nothing.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.action
{
    public class WmiListAction : AbstractModelListAction<Wmicod>
    {
        public override Wmicod getNewModel()
        {
            return null;
        }

        protected override IModelManager<Wmicod> getModelManager()
        {
            return WmiManager.Instance;
        }

        public void Clear()
        {
        }

        public WmiListAction()
        {
            this.setSort("Title", true, true);
        }

    }
}
