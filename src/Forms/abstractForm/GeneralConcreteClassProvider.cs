using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalvaTor.ZalsaLio.Forms.abstractForm
{
    /// <summary>
    /// Lets the designer open a form derived from an abstract form: asked for the abstract type
    /// (the nearest type marked with ConcreteClass), it answers with the type the attribute names.
    /// Every other type is left to the Form provider.
    /// </summary>
    public class GeneralConcreteClassProvider : TypeDescriptionProvider
    {
        public GeneralConcreteClassProvider()
            : base(TypeDescriptor.GetProvider(typeof(Form)))
        {
        }

        /// <summary>
        /// The concrete type for objectType when objectType itself is the marked abstract type;
        /// otherwise null.
        /// </summary>
        private static Type FindConcreteType(Type objectType)
        {
            for (Type type = objectType; type != null; type = type.BaseType)
            {
                object[] attributes = type.GetCustomAttributes(typeof(ConcreteClassAttribute), false);
                if (attributes.Length > 0)
                {
                    Type concreteType = ((ConcreteClassAttribute)attributes[0]).ConcreteType;
                    return (type == objectType && concreteType != objectType) ? concreteType : null;
                }
            }
            return null;
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            Type concreteType = FindConcreteType(objectType);
            if (concreteType != null)
            {
                return concreteType;
            }
            return base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            Type concreteType = FindConcreteType(objectType);
            if (concreteType != null)
            {
                objectType = concreteType;
            }
            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }
}
