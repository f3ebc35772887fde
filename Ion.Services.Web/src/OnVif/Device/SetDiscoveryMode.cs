/*
 * Reads and writes the WS-Discovery mode held in system.discoveryenabled. GetDiscoveryMode maps
 * that property to Discoverable or NonDiscoverable. SetDiscoveryMode turns its request into a
 * setparams payload for the configuration service in TranslateRequest. Its
 * SerializeFromActionRequest resets GetDiscoveryMode's stored response and returns an empty
 * acknowledgement.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns whether WS-Discovery answers probes (system.discoveryenabled).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.discoveryenabled&format=noformat", false)]
    public class GetDiscoveryMode : OnVifBase
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // A missing property counts as enabled, so discovery is reported as Discoverable by
            // default.
            bool enabled = Convert.ToBoolean(ServiceManager.GetInstance().GetPropertyDescription("system.discoveryenabled")?.Value ?? true);
            return OnVifService.Serialize(new GetDiscoveryModeResponse { DiscoveryMode = enabled ? DiscoveryMode.Discoverable : DiscoveryMode.NonDiscoverable });
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetDiscoveryModeResponse
    {
        public DiscoveryMode DiscoveryMode { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetDiscoveryMode : OnVifBase
    {
        public DiscoveryMode DiscoveryMode { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            // Raised on every translation, whatever mode is requested.
            m_MustSave = true;
            StringBuilder builder = new StringBuilder();
            // Discoverable writes true and any other mode writes false, each line ending in
            // Environment.NewLine; NonDiscoverable gives "system.discoveryenabled=false" followed
            // by the platform's line break.
            builder.AppendFormat("system.discoveryenabled={0}{1}", DiscoveryMode == DiscoveryMode.Discoverable ? "true" : "false", Environment.NewLine);
            return GenerateSetParamsPayload(builder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // The ION payload is not inspected here; the reset targets only GetDiscoveryMode's
            // entry.
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetDiscoveryMode);
            return SerializeXmlResponse(new SetDiscoveryModeResponse());
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class SetDiscoveryModeResponse
    {
    }
}
