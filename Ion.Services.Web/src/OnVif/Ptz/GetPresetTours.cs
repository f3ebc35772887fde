using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion",
        "sel=paramlist&params=ptz.enabled&format=noformat", false)]
    public class GetPresetTours : OnVifBase, IXmlSerializable
    {
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        /// <summary>
        /// Answers a GET request with an empty list of preset tours.
        /// </summary>
        /// <param name="args">The HttpRequestArgs structure contains more information about the Ion Api operation.</param>
        /// <returns>A serialized Web Service response object.</returns>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetPresetToursResponse response = new GetPresetToursResponse();
            response.PresetTour = new PresetTour[0];

            return OnVifService.Serialize(response);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get
            {
                return this.profileTokenField;
            }
            set
            {
                this.profileTokenField = value;
            }
        }

        /// <remarks/>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if ((reader.NodeType == System.Xml.XmlNodeType.Element) &&
                    (reader.LocalName == "ProfileToken"))
                {
                    this.profileTokenField = reader.ReadString();
                }
            }
        }

        /// <remarks/>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GetPresetToursResponse
    {

        private PresetTour[] presettourField;

        /// <remarks/>
        [XmlElementAttribute("PresetTour")]
        public PresetTour[] PresetTour
        {
            get
            {
                return this.presettourField;
            }
            set
            {
                this.presettourField = value;
            }
        }
    }
}
