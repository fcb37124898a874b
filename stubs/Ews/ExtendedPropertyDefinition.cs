// Stand-in for the EWS client library.
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A MAPI property, given by its tag or by its name within a property set; two definitions of
    /// the same property are equal.
    /// </summary>
    public sealed record ExtendedPropertyDefinition
    {
        private readonly int? _tag;
        private readonly DefaultExtendedPropertySet? _propertySet;
        private readonly string _name;
        private readonly MapiPropertyType _mapiType;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            _tag = tag;
            _mapiType = mapiType;
        }

        public ExtendedPropertyDefinition(DefaultExtendedPropertySet propertySet, string name, MapiPropertyType mapiType)
        {
            _propertySet = propertySet;
            _name = name;
            _mapiType = mapiType;
        }

        internal XElement ToXml(object value)
            => new XElement(
                "Property",
                _tag.HasValue ? new XAttribute("Tag", $"0x{_tag:X4}") : new XAttribute("Set", _propertySet),
                _name == null ? null : new XAttribute("Name", _name),
                new XAttribute("Type", _mapiType),
                value);
    }
}
