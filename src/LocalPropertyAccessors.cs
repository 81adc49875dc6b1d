using System;
using System.Reflection;
using System.Xml.Serialization;

namespace SolriRo
{
    /// <summary>
    /// Using .NET's ordinary reflection process of
    /// getting a property value will cause it to return
    /// the "canonical" property value. The "canonical"
    /// property value cannot be set, however, because
    /// it creates a copy of the object at
    /// the time the "canonical" is evaluated and returned.
    /// The end result is that some properties of a class can
    /// no be set via normal reflection techniques.
    /// This class provide a way to properly set and get
    /// properties on a class for the "canonical" objects
    /// to reflect. This class is also empowered with a generic
    /// to protect an more gracefully handle the process
    /// of manipulating the object as needed.
    /// </summary>

    public class LocalPropertyAccessors
    {

        /// <summary>
        ///  "Binding flags" literals used for this class during
        ///  reflection and for setting and getting properties.
        /// </summary>
        private const BindingFlags ALL_FLAGS =
            BindingFlags.Instance |
            BindingFlags.Static |
            BindingFlags.Public |
            BindingFlags.NonPublic;


        // ========================= Private Fields ========================

        private PropertyInfo pInfo;
        private Object instance;

        // ======================== Public Constructors =====================

        /// <param name="target"> Associated object </param>
        /// <param name="property"> Name of property on object </param>
        public LocalPropertyAccessors(
            Object target,
            PropertyInfo property)
        {
            if (property == null)
                throw new System.ArgumentException("property");

            instance = target;
            pInfo = property;
        }



        // ========================= Public Methods ========================

        /// <summary>
        /// Set the reflected property
        /// </summary>
        /// <param name="val"> Value to set the property to on the reflected object </param>
        public void Set(Object val)
        {
            pInfo.GetSetMethod().Invoke(instance, new Object[] { val });
        }


        /// <summary>
        /// Gets the reflected property.
        /// </summary>
        /// <returns> The requested property.</returns>
        public Object Get()
        {
            Object obj = null;
            try
            {
                MethodInfo pGetter = pInfo.GetGetMethod();
                if (pGetter != null)
                {
                    if (!(
                        pGetter.ReturnType.IsPrimitive ||
                        pGetter.ReturnType.IsArray ||
                        pGetter.ReturnType.IsGenericType ||
                        pGetter.ReturnType.Equals(typeof(String)) ||
                        pGetter.ReturnType.Equals(typeof(Decimal))
                        ))
                    {
                        obj = pGetter.Invoke(instance, null);
                    }
                }

            }
            catch (InvalidCastException)
            {
                throw new System.ArgumentException("The generic type T does not match the type of the property.");
            }
            return (obj);
        }

        public Object GetCopy()
        {
            Object obj = null;
            try
            {
                MethodInfo pGetter = pInfo.GetGetMethod();
                if (pGetter != null)
                {
                    obj = pGetter.Invoke(instance, null);
                }


            }
            catch (InvalidCastException)
            {
                throw new System.ArgumentException("The generic type T does not match the type of the property.");
            }
            return (obj);
        }
        
        /// <summary>
        /// Gets the reflected property.
        /// Explicitly casts to desired type.
        /// </summary>
        /// <typeparam name="T">Type to expect as a property value.</typeparam>
        /// <returns> The requested property </returns>
        public T Get<T>()
        {
            Object obj = Get();

            return ((T)obj);
        }

    }
}
