using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params={0}.enabled,{0}.maxpanspeed,{0}.maxtiltspeed,{0}.maxzoomspeed,{0}.internalcontrolprotocol&format=noformat")]
    public class GetConfiguration : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string pTZConfigurationTokenField;

        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "PTZConfigurationToken")
                        this.pTZConfigurationTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
        #endregion

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            var result = new UriBuilder(base.GetIonApiRequest(context));

            IonApiMappingRequestAttribute[] attributes = ((this.GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true)) as IonApiMappingRequestAttribute[]);
            if ((attributes != null) && (attributes.Length > 0))
            {
                result.Query = string.Format(attributes[0].Query, this.pTZConfigurationTokenField);
            }
            
            return result.Uri;
        }

        public override String SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetConfigurationResponse response = new GetConfigurationResponse();

            if (this.pTZConfigurationTokenField != null)
            {
                OnVifHelper.GetPtzInstance().UpdatePtzConfiguration(this.pTZConfigurationTokenField);
                response.PTZConfiguration = OnVifHelper.GetPtzInstance().GetPtzConfiguration(this.pTZConfigurationTokenField);
            }

            return OnVifService.Serialize(response);
        }

        /// <remarks/>
        public string PTZConfigurationToken
        {
            get
            {
                return this.pTZConfigurationTokenField;
            }
            set
            {
                this.pTZConfigurationTokenField = value;
            }
        }
    }
}
