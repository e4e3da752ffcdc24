/*
 * Sets up a framework list action for Contragent rows of a single Sign value. The constructor
 * stores the sign, builds the filter expressions from it and sorts by Title, and
 * ContragentManager's singleton supplies the rows.
 */
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.action
{
    /// <summary>
    /// List action of the counterparties of one kind (Sign: 1 customers, 0 senders), sorted by title.
    /// </summary>
    public class ContragentListAction : AbstractModelListAction<Contragent>
    {
        private readonly uint sign;

        public ContragentListAction(uint sign)
        {
            // The sign has to be assigned before setDefaultExpressions runs, because the override
            // copies it into the Sign filter.
            this.sign = sign;
            setDefaultExpressions();
            this.setSort("Title", true, true);
        }

        public override Contragent getNewModel()
        {
            return new Contragent();
        }

        protected override IModelManager<Contragent> getModelManager()
        {
            return ContragentManager.Instance;
        }

        protected override void setDefaultExpressions()
        {
            base.setDefaultExpressions();
            getExpression("Sign").ExpValue = sign;
        }
    }
}
