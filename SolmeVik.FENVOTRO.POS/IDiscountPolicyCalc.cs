/*
 * Declares a property-only contract that pairs one discount policy line with twenty-four object
 * slots, N1 to N24, and four string slots, D1 to D4. It has no methods, so any calculation or
 * ordering belongs to the implementing class.
 */
namespace SolmeVik.FENVOTRO.POS
{
    public interface IDiscountPolicyCalc
    {
        IDiscountPolicyLine DiscountPolicyLine { get; set; }

        /// <summary>
        /// The N slots are typed as object, so value types are boxed and readers must cast them
        /// back; this contract enforces no type or range.
        /// </summary>
        object N1 { get; set; }

        object N2 { get; set; }

        object N3 { get; set; }

        object N4 { get; set; }

        object N5 { get; set; }

        object N6 { get; set; }

        object N7 { get; set; }

        object N8 { get; set; }

        object N9 { get; set; }

        object N10 { get; set; }

        object N11 { get; set; }

        object N12 { get; set; }

        object N13 { get; set; }

        object N14 { get; set; }

        object N15 { get; set; }

        object N16 { get; set; }

        object N17 { get; set; }

        object N18 { get; set; }

        object N19 { get; set; }

        object N20 { get; set; }

        object N21 { get; set; }

        object N22 { get; set; }

        object N23 { get; set; }

        object N24 { get; set; }

        /// <summary>
        /// The D slots are plain settable strings with no constraint declared here.
        /// </summary>
        string D1 { get; set; }

        string D2 { get; set; }

        string D3 { get; set; }

        string D4 { get; set; }
    }
}
