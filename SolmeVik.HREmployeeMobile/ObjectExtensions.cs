namespace SolmeVik.HREmployeeMobile
{
    using System;

    public static class ObjectExtensions
    {
        /// <summary>
        /// Returns the .NET object from a Java.Lang.Object created with .ToJavaObject(). It'll complain if your object is already a .NET object.
        /// </summary>
        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
            {
                return default;
            }

            if (!(value is JavaHolder holder))
            {
                throw new InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");
            }

            // The wrapper is disposed even if the cast throws, so value must not be used
            // afterwards.
            try
            {
                return (TObject)holder.Instance;
            }
            finally
            {
                value.Dispose();
            }
        }

        /// <summary>
        /// Returns a Java.Lang.Object wrapper for .NET objects which can be sent through Intent extras
        /// </summary>
        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // Null references give null, but value-type defaults such as 0 are still wrapped.
            if (Equals(value, default(TObject)) && typeof(TObject).IsValueType == false)
            {
                return null;
            }

            var holder = new JavaHolder(value);
            return holder;
        }
    }
}
