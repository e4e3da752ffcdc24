/*
 * Carries the single model picked in a choice event, fixed at construction and read-only to
 * handlers.
 */
using System;
namespace JalvaTor.ZalsaLio.Forms.events
{
    public class ChooseEventArgs<MODEL> : EventArgs
    {
        private MODEL choosenModel;

        public MODEL ChoosenModel
        {
            get { return choosenModel; }
        }

        public ChooseEventArgs(MODEL model)
        {
            choosenModel = model;
        }
    }
}
