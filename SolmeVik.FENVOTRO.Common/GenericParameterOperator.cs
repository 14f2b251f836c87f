/*
 * Lists comparison operators plus the Asc and Desc sort directions, with explicit values 0 to 9.
 */
using System.Xml.Serialization;
using SolmeVik.FENVOTRO.Common.Enums;

namespace SolmeVik.FENVOTRO.Common
{
    /// <summary>
    /// XmlType sets the XML type name and namespace that XmlSerializer uses for this enum.
    /// </summary>
    [XmlType(Namespace = "http://solmevik/", TypeName = "genericParameterOperator")]
    public enum GenericParameterOperator
    {
        Equal = 0,
        NotEqual = 1,
        Between = 2,
        NotBetween = 3,
        Less = 4,
        Greater = 5,
        LessOrEqual = 6,
        GreaterOrEqual = 7,
        Asc = 8,
        Desc = 9,
    }
}
