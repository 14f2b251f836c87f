/*
 * Describes one keyed parameter for XML serialization as the type "genericParameter", writing each
 * property as an unqualified child element in the fixed order set by Order. A parameter carries
 * its data in DateValue, Value or ListValue, alongside an operator and a ValueType string.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml.Schema;

namespace SolmeVik.FENVOTRO.Common
{
    [XmlType(TypeName = "genericParameter", Namespace = "http://solmevik/")]
    public class GenericParameter
    {
        /// <summary>
        /// With IsNullable set, a null date is written as an element marked xsi:nil instead of
        /// being left out.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0, ElementName = "dateValue", IsNullable = true)]
        public Nullable<DateTime> DateValue { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1, ElementName = "key")]
        public string Key { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own "listValue" element, with no wrapper
        /// element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 2, ElementName = "listValue", IsNullable = true)]
        public List<object> ListValue { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 3, ElementName = "parameterOperator")]
        public GenericParameterOperator ParameterOperator { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 4, ElementName = "value")]
        public object Value { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 5, ElementName = "valueType")]
        public string ValueType { get; set; }
    }
}
