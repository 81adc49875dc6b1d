/*
 * Copies state between objects by reflection: CopyFrom walks the source's public properties, skips
 * any marked XmlIgnore, and either recurses into a nested object held by both sides or assigns the
 * source value directly. LocalPropertyAccessors does the reads and writes, and its Get returns
 * null for primitive, array, generic, string and decimal properties, which is what sends those to
 * direct assignment.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SolriRo
{
    public class ReflectionExtensions
    {

        public static bool IsSerializable(PropertyInfo property)
        {
            if (property == null)
                return false;

            object[] attributes = property.GetCustomAttributes(false);

            foreach (Object attrib in attributes)
            {
                if (attrib is XmlIgnoreAttribute)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Copy all data from one class on another by recursively invoking all accesors on the member data.
        /// </summary>
        /// <param name="instance">Class to copy to.</param>
        /// <param name="from">Class to copy data from.</param>

        public static void CopyFrom(Object instance, Object from) {
            if (from == null || instance == null)
                return;

            // Properties come from the source's type; if the target is not of a type that declares
            // one, the invoke throws and the empty catch skips that property, as it does for a
            // property with no public setter.
            foreach (PropertyInfo property in from.GetType().GetProperties())
            {
                if (IsSerializable(property))
                {
                    try
                    {
                        LocalPropertyAccessors fromProperty = new LocalPropertyAccessors(from, property);
                        LocalPropertyAccessors instanceProperty = new LocalPropertyAccessors(instance, property);

                        Boolean copiedRecursively = false;
                        Object objToSet = instanceProperty.Get();
                        Object objToGetFrom = fromProperty.Get();

                        // Example: an Address property set on both sides is filled in place,
                        // keeping the target's own Address object, while a string property reads
                        // as null here and falls through to Set.
                        if (objToSet != null && objToGetFrom != null)
                        {
                            CopyFrom(objToSet, objToGetFrom);
                            copiedRecursively = true; 
                        }

                        if (!copiedRecursively)
                            instanceProperty.Set(fromProperty.GetCopy());

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
    }
}
