/*
 * Collects property descriptions, readable by name or by enumeration, and a list of property names
 * each added with an alternate name.
 */
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IMediaObjects
    {
        void AddPropDesc(PropertyDescription propDesc);
        PropertyDescription GetPropDesc(string name);
        System.Collections.Generic.IEnumerator<PropertyDescription> GetPropertyDescEnumerator();
        void AddPropertyName(string propertyName, string alternateName);
        PropertyNameList GetPropertyNameList();
    }
}
