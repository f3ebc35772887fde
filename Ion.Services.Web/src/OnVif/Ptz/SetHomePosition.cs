using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Ptz
{
    #region Messages
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/io.ion", "action=ptz&source={0}&command=sethomeposition&format=text", true)]
    public class SetHomePosition : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private string profileTokenField;

	    /// <remarks/>
	    public string ProfileToken
	    {
		    get
		    {
			    return profileTokenField;
		    }
		    set
		    {
			    profileTokenField = value;
		    }
	    }

	    public override OnVifAccess GetAccessLevel
	    {
		    get
		    {
			    return OnVifAccess.actuate;
		    }
	    }

	    #region implemented abstract members of OnVifBase
	    public override Uri GetIonApiRequest(Core.HttpContext context)
	    {
		    UriBuilder ionUri = new UriBuilder(base.GetIonApiRequest(context));

		    IonApiMappingRequestAttribute[] attributes = this.GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) as IonApiMappingRequestAttribute[];

		    if (attributes != null && attributes.Length > 0)
		    {
			    string sourceToken = null;
				PTZConfiguration ptzConfiguration = null;
				Profile deviceProfile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
				if (deviceProfile != null)
				{
					if (deviceProfile.VideoSourceConfiguration != null)
						sourceToken = deviceProfile.VideoSourceConfiguration.token;
					ptzConfiguration = deviceProfile.PTZConfiguration;
				}
				else
				{
					MediaProfile mediaDeviceProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
					if (mediaDeviceProfile != null && mediaDeviceProfile.Configurations != null && mediaDeviceProfile.Configurations.VideoSource != null)
					{
						sourceToken = mediaDeviceProfile.Configurations.VideoSource.token;
						ptzConfiguration = mediaDeviceProfile.Configurations.PTZ;
					}
				}
				if (!string.IsNullOrEmpty(sourceToken))
			    {
				    if(ptzConfiguration == null)
				    {
					    // The device profile doesn't have PTZ configuration
					    throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.PTZNotSupported, SoapFaultDetail.PTZNotSupported);
				    }

					ionUri.Query = string.Format(attributes[0].Query, sourceToken);
			    }
		    }
		
		    return ionUri.Uri;
	    }

	    public override string TranslateRequest()
	    {
		    m_MustSave = false;
		    return string.Empty;
	    }

	    public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
	    {
		    return SerializeXmlResponse(new SetHomePositionResponse(), 1024);
	    }
	    #endregion

	    /// <remarks/>
	    public System.Xml.Schema.XmlSchema GetSchema()
	    {
		    return null;
	    }

	    /// <remarks/>
	    public void ReadXml(System.Xml.XmlReader reader)
	    {
		    while (reader.Read())
		    {
			    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "ProfileToken")
				    profileTokenField = reader.ReadString();
		    }
	    }

	    /// <remarks/>
	    public void WriteXml(System.Xml.XmlWriter writer)
	    {
		    throw new NotSupportedException();
	    }
    }
    #endregion
}
