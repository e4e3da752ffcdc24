/*
 * Ecod list action that adds an entry by title, refuses duplicates and clears the whole reference,
 * using the CodE manager for each step.
 */
using System;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util.exception;

namespace JalvaTor.ZalsaLio.action {
    public class CodEListAction : AbstractModelListAction<Ecod> {
        public override Ecod getNewModel() {
            return new Ecod();
        }

        protected override Framework.manager.IModelManager<Ecod> getModelManager() {
            return CodEManager.Instance;
        }

        public void InsertNew(string value) {
            
            ICodEManager m= CodEManager.Instance;

            // An existing title stops the method before any model is built or saved.
            bool elemExist=m.IsElementByTitleExists(value);
            if(elemExist){
                throw new AppAddNewReferenceElement("reference_element_exists");
            }

            model=new Ecod(value);
            try{
                createModel();
            }catch(AppException){
                throw;
            }catch(Exception ex){
                throw new AppException("error_create_ecod", ex);
            }

            // Success is also signalled by throwing, so every call ends in an exception.
            throw new AppAddNewReferenceElement("reference_element_added");
        }

        public void Clear() {
            ICodEManager m = new CodEManager();
            m.ClearReference();
        }
    }
}
