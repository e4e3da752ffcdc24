using System;

namespace JalvaTor.ZalsaLio.Forms.abstractForm
{
    /// <summary>
    /// Names the concrete type the designer creates in place of the abstract form it marks (see
    /// GeneralConcreteClassProvider). It has no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConcreteClassAttribute : Attribute
    {
        private Type concreteType;

        public Type ConcreteType
        {
            get { return concreteType; }
        }

        public ConcreteClassAttribute(Type concreteType)
        {
            this.concreteType = concreteType;
        }
    }
}
