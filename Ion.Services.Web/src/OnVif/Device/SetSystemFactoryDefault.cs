/*
 * Maps the factory-default device call onto the configuration service's reset action and returns
 * an empty reply. The only decision is made in GetIonApiRequest: a Hard reset adds
 * resetnetwork=true to the mapped query, and any other type sends the base request unchanged.
 */
using System;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Resets the settings to the factory defaults (action=resettofactory); a hard reset also resets the network settings.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=resettofactory", true)]
    public class SetSystemFactoryDefault : OnVifBase
    {
        public FactoryDefaultType FactoryDefault { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.unrecoverable; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            Uri uri = base.GetIonApiRequest(context);
            // A null base URI is returned as it is, with no parameter added.
            if (uri != null && FactoryDefault == FactoryDefaultType.Hard)
            {
                UriBuilder builder = new UriBuilder(uri);
                // UriBuilder.Query yields the query with its leading '?', which is trimmed before
                // appending so the result has no doubled '?'. For example, action=resettofactory
                // becomes action=resettofactory&resetnetwork=true.
                builder.Query = builder.Query.TrimStart('?') + "&resetnetwork=true";
                uri = builder.Uri;
            }
            return uri;
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            return SerializeXmlResponse(new SetSystemFactoryDefaultResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetSystemFactoryDefaultResponse
    {
    }
}
