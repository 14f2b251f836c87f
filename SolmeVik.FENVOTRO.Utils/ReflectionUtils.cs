using System;
using System.Linq;
using System.Reflection;

namespace SolmeVik.FENVOTRO.Utils
{
    public class ReflectionUtils
    {
        /// <summary>
        /// Finds a type by its assembly ("X" or "X.dll") and name; the name may be full or simple, and a type of
        /// that simple name in another loaded assembly is taken when the named one has none.
        /// </summary>
        public static Type GetType(string assemblyName, string typeName)
        {
            // Null becomes empty, and every ".dll" is removed; for example, "Foo.Core.dll" becomes
            // "Foo.Core".
            assemblyName = (assemblyName + string.Empty).Replace(".dll", string.Empty);
            Assembly assembly = null;
            // A failed load is ignored; the search over already loaded assemblies then takes over.
            try { assembly = Assembly.Load(assemblyName); } catch { }

            // typeName may be relative to the assembly name, as in "Foo.Core" + "." +
            // "Models.Item".
            var type = assembly?.GetType(typeName) ?? assembly?.GetType(assemblyName + "." + typeName);
            if (type != null)
                return type;

            // not in the named assembly: search every loaded one
            var simpleName = typeName.Substring(typeName.LastIndexOf('.') + 1);
            // The named assembly is searched first, so its types win ties. An assembly that fails
            // to load some of its types still contributes the ones that did load.
            var types = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == assemblyName ? 0 : 1)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .ToList();

            // The first match wins, in this order: exact full name, then the name prefixed with
            // the assembly name, then any top-level public type with that simple name. Null when
            // nothing matches.
            return types.FirstOrDefault(t => t.FullName == typeName)
                ?? types.FirstOrDefault(t => t.FullName == assemblyName + "." + typeName)
                ?? types.FirstOrDefault(t => t.Name == simpleName && !t.IsNested && t.IsPublic);
        }

        public static object CreateInstance(Type type, params object[] args)
        {
            // The constructor is picked by the runtime types of args; Activator throws
            // MissingMethodException when none fits.
            return Activator.CreateInstance(type, args);
        }

        public static object GetPropertyValue(object obj, string propertyName)
        {
            // A null object or an unknown property name gives null.
            var property = obj?.GetType().GetProperty(propertyName);
            return property?.GetValue(obj, null);
        }

        /// <summary>
        /// Properties are matched by name. A pair that is not convertible is skipped silently, not
        /// reported.
        /// </summary>
        public static void CopyPropertyValues(object source, object destination)
        {
            foreach (var property in source.GetType().GetProperties().Where(p => p.CanRead))
            {
                var target = destination.GetType().GetProperty(property.Name);
                if (target == null || !target.CanWrite || target.GetIndexParameters().Length > 0 || property.GetIndexParameters().Length > 0)
                    continue;

                var value = property.GetValue(source, null);
                var targetType = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                // A mismatched value is converted only when both sides are IConvertible; for
                // example, int 5 into a long? property becomes 5L. A null is not written into a
                // non-nullable value type, which keeps its current value.
                if (value != null && !target.PropertyType.IsInstanceOfType(value))
                {
                    if (!(value is IConvertible) || !typeof(IConvertible).IsAssignableFrom(targetType))
                        continue;
                    value = Convert.ChangeType(value, targetType);
                }
                else if (value == null && targetType.IsValueType && targetType == target.PropertyType)
                    continue;

                target.SetValue(destination, value, null);
            }
        }

        /// <summary>Copies the property values as CopyPropertyValues does, keeping the destination's own PkId.</summary>
        public static void CopyPropertyValuesWithoutPkId(object source, object destination)
        {
            // PkId is read before the copy and written back after it, so the source's key never
            // replaces the destination's.
            var pkId = destination.GetType().GetProperty("PkId");
            var value = pkId?.GetValue(destination, null);
            CopyPropertyValues(source, destination);
            if (pkId != null && pkId.CanWrite)
                pkId.SetValue(destination, value, null);
        }

        public static object InvokeMethod(object obj, string methodName, object[] args)
        {
            // The method is found by name only. An overloaded name throws AmbiguousMatchException,
            // and a missing one throws NullReferenceException.
            return obj.GetType().GetMethod(methodName).Invoke(obj, args);
        }
    }
}
