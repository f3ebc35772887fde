#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Ion.Services.Web.Core;
using Ion.Services.Cloud.Common;
using System.Xml.Serialization;
using Ion.Services.Core.Common;
using System.Xml.Schema;
using System.Xml;
using Ion.Framework.Core;
using Ion.Framework.Service;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.OnVif;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

#endregion

namespace Ion.Services.Web.OnVif.Media
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetServiceCapabilities : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetServiceCapabilitiesResponse response = new GetServiceCapabilitiesResponse();

            // // Populate the Capabilities response for this service
            response.Capabilities = new Ion.Services.Web.OnVif.Common.Capabilities1();

            response.Capabilities.ProfileCapabilities = new ProfileCapabilities1();
            response.Capabilities.ProfileCapabilities.MaximumNumberOfProfiles = OnVifHelper.GetMediaInstance().MaximumNumberOfProfiles;
            response.Capabilities.ProfileCapabilities.MaximumNumberOfProfilesSpecified = true;

            response.Capabilities.Rotation = false;
            response.Capabilities.RotationSpecified = true;

            response.Capabilities.SnapshotUri = true;
            response.Capabilities.SnapshotUriSpecified = true;

            response.Capabilities.StreamingCapabilities = new StreamingCapabilities();
            bool multiCastAvailable = true;
            PropertyDescription prop = ServiceManager.GetInstance().GetPropertyDescription("system.disablemulticaststreaming");
            if (prop != null)
            {
                multiCastAvailable = !Convert.ToBoolean(prop.Value);
            }
            else
            {
                prop = ServiceManager.GetInstance().GetPropertyDescription("system.multicaststartport");
                if ((prop != null) && (Convert.ToInt32(prop.Value) >= 65535))
                {
                    multiCastAvailable = false;
                }
            }

            response.Capabilities.StreamingCapabilities.RTPMulticast = multiCastAvailable;
            response.Capabilities.StreamingCapabilities.RTPMulticastSpecified = true;

            response.Capabilities.StreamingCapabilities.RTP_TCP = false;
            response.Capabilities.StreamingCapabilities.RTP_TCPSpecified = true;

            response.Capabilities.StreamingCapabilities.RTP_RTSP_TCP = true;
            response.Capabilities.StreamingCapabilities.RTP_RTSP_TCPSpecified = true;

            response.Capabilities.StreamingCapabilities.NonAggregateControl = false;
            response.Capabilities.StreamingCapabilities.NonAggregateControlSpecified = true;

            return OnVifService.Serialize(response, OnVifCommands.GetServiceCapabilitiesMedia);
        }

        
        public XmlSchema GetSchema()
        {
            throw (new NotImplementedException());
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetServiceCapabilitiesResponse
    {
        private Ion.Services.Web.OnVif.Common.Capabilities1 capabilitiesField;


        public Ion.Services.Web.OnVif.Common.Capabilities1 Capabilities
        {
            get { return this.capabilitiesField; }
            set { this.capabilitiesField = value; }
        }
    }

}
