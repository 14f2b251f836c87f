/*
 * Plain data holders with no validation: SmartCellModel pairs a property name, format string and
 * caption with a SmartRgbColor; SmartControlModel pairs a name and caption with an untyped control
 * object; SmartRgbColor stores three float channels. Every accessor carries
 * MethodImplOptions.NoInlining, so the JIT keeps each get and set as a real call.
 */
namespace SolmeVik.FENVOTRO.Utils.Model
{
    using System.Runtime.CompilerServices;

    public class SmartCellModel
    {
        public string PropertyName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        public string Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        public string Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        /// <summary>
        /// Holds a reference to a mutable SmartRgbColor, so changing R, G or B through it affects
        /// every cell that shares that instance.
        /// </summary>
        public SmartRgbColor Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }
    }
}

namespace SolmeVik.FENVOTRO.Utils.Model
{
    using System.Runtime.CompilerServices;

    public class SmartControlModel
    {
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        public string Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        /// <summary>
        /// Typed as object, so callers must cast it back to the concrete control type; nothing here
        /// checks what is stored.
        /// </summary>
        public object Control
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }
    }
}

namespace SolmeVik.FENVOTRO.Utils.Model
{
    using System.Runtime.CompilerServices;

    public class SmartRgbColor
    {
        /// <summary>
        /// Stores each channel exactly as given, with no range check or clamping, so negative
        /// values or NaN are kept.
        /// </summary>
        public SmartRgbColor(float r, float g, float b)
        {
            R = r;
            G = g;
            B = b;
        }

        public float R
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        public float G
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }

        public float B
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get;
            [MethodImpl(MethodImplOptions.NoInlining)]
			set;
        }
    }
}
