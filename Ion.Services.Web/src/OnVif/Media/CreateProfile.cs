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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=text&internal=true", false)]
    public class CreateProfile : OnVifBase, IXmlSerializable
    {
        private string nameField;
        private string tokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }
        
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            CreateProfileResponse response = new CreateProfileResponse();
            response.Profile = OnVifHelper.GetMediaInstance().CreateProfile(this.nameField, this.tokenField);
            
            return this.SerializeXmlResponse(response, 8192);
        }
        
        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public string Token
        {
            get { return this.tokenField; }
            set { this.tokenField = value; }
        }


        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "Token")
                    {
                        this.tokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "Name")
                    {
                        this.nameField = reader.ReadString();
                    }
                }
            }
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
    public class CreateProfileResponse : IXmlSerializable
    {
        private Ion.Services.Web.OnVif.Common.Profile profileField;

        public Ion.Services.Web.OnVif.Common.Profile Profile
        {
            get
            {
                return this.profileField;
            }
            set
            {
                this.profileField = value;
            }
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("CreateProfileResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteAttributeString("xmlns", "tt", null, "http://www.onvif.org/ver10/schema");
            writer.WriteAttributeString("xmlns", "tds", null, "http://www.onvif.org/ver10/device/wsdl");
            writer.WriteStartElement("Profile");
            this.profileField.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }

}
