/*
 * Wraps an arbitrary .NET object in a Java.Lang.Object subclass, exposing it read-only.
 */
namespace SolmeVik.HREmployeeMobile
{
    using Java.Lang;

    public class JavaHolder : Object
    {
        public readonly object Instance;
        public JavaHolder(object instance)
        {
            this.Instance = instance;
        }
    }
}
