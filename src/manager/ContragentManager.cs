/*
 * Single shared ORM manager for Contragent; getModelClass tells the base class which mapped type
 * it handles.
 */
using System;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.manager
{
    /// <summary>
    /// Manager of the counterparties (CONTRAGENT).
    /// </summary>
    public class ContragentManager : OrmModelManager<Contragent>
    {
        public static ContragentManager Instance
        {
            get { return Nested.ContragentManager; }
        }

        /// <summary>
        /// The empty static constructor defers creating the instance until Instance is first read.
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }

            internal static readonly ContragentManager ContragentManager = new ContragentManager();
        }

        public override Type getModelClass()
        {
            return typeof(Contragent);
        }
    }
}
