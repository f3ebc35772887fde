/*
 * Response body for GetScopes; each Scope is written as a repeated Scopes element with no wrapper,
 * holding its URI and whether it is fixed or configurable.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetScopesResponse
    {
        [XmlElement("Scopes")]
        public Scope[] Scopes { get; set; }
    }
}
