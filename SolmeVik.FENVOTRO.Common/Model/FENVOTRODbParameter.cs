/*
 * Holds a value with a name and a type name as a data contract whose serialized member names are
 * fixed to Value, Name and TypeName.
 */
using System.Runtime.Serialization;
namespace SolmeVik.FENVOTRO.Common.Model
{
    [DataContract]
    public class FENVOTRODbParameter
    {
        [DataMember(Name = "Value")]
        public object Value { get; set; }
        [DataMember(Name = "Name")]
        public string Name { get; set; }
        [DataMember(Name = "TypeName")]
        public string TypeName { get; set; }
    }
}
