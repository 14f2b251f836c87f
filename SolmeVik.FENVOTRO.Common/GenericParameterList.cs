/*
 * Wraps GenericParameter items for XML as "genericParameterList", writing each item as a repeated
 * "list" element followed by a "size" element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

namespace SolmeVik.FENVOTRO.Common
{
    [XmlType(TypeName = "genericParameterList", Namespace = "http://solmevik/")]
    public class GenericParameterList
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0, ElementName = "list", IsNullable = true)]
        public List<GenericParameter> List { get; set; }

        /// <summary>
        /// Set on its own; nothing here keeps it equal to List.Count.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1, ElementName = "size")]
        public int Size { get; set; }
    }
}
