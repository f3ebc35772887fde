namespace Ion.Services.Web.OnVif.Media2
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Media.Common;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Web.OnVif;
    using Ion.Soap.Common;
    using System.Collections.Generic;

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetVideoEncoderInstances", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params={0}.*.enabled&format=noformat", true)]
    public class GetVideoEncoderInstances : OnVifBase, IXmlSerializable
    {
        private string configurationTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetVideoEncoderInstancesResponse response = new GetVideoEncoderInstancesResponse();

            IServiceManager sm = ServiceManager.GetInstance();

            int totalNumber = 0;
            int h264 = 0;
            int h265 = 0;
            int jpeg = 0;
            if (String.IsNullOrEmpty(configurationTokenField))
            {
                h264 = 1;
                totalNumber = 3;
            }
            else
            {
                sm.GetPropertySubComponentNames(configurationTokenField, "h264_", true).ForEach(x => 
                    {
                        var pd = sm.GetPropertyDescription(configurationTokenField + "." + x + ".enabled");
                        if (pd != null && Convert.ToBoolean(pd.Value) && x.StartsWith("h264"))
                        {
                            h264++;
                            totalNumber++;
                        }
                    });
                sm.GetPropertySubComponentNames(configurationTokenField, "h265_", true).ForEach(x => 
                    {
                        var pd = sm.GetPropertyDescription(configurationTokenField + "." + x + ".enabled");
                        if (pd != null && Convert.ToBoolean(pd.Value) && x.StartsWith("h265"))
                        {
                            h265++;
                            totalNumber++;
                        }
                    });
                sm.GetPropertySubComponentNames(configurationTokenField, "mjpeg_", true).ForEach(x => 
                    {
                        var pd = sm.GetPropertyDescription(configurationTokenField + "." + x + ".enabled");
                        if (pd != null && Convert.ToBoolean(pd.Value) && x.StartsWith("mjpeg"))
                        {
                            jpeg++;
                            totalNumber++;
                        }
                    });
            }

            response.Info = new EncoderInstanceInfo();
            List<EncoderInstance> codecs = new List<EncoderInstance>();
            if (h265 > 0)
            {
                codecs.Add(new EncoderInstance(){Encoding="H265", Number=h265});
            }
            if (h264 > 0)
            {
                codecs.Add(new EncoderInstance(){Encoding="H264", Number=h264});
            }
            if (jpeg > 0)
            {
                codecs.Add(new EncoderInstance(){Encoding="JPEG", Number=jpeg});
            }
            response.Info.Codec = codecs.ToArray();
            response.Info.Total = totalNumber;

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken
        {
            get { return this.configurationTokenField; }
            set { this.configurationTokenField = value; }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "ConfigurationToken")
                {
                    configurationTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetVideoEncoderInstancesResponse", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class GetVideoEncoderInstancesResponse
    {
        private EncoderInstanceInfo infoField;

        public EncoderInstanceInfo Info
        {
            get { return this.infoField; }
            set { this.infoField = value; }
        }
    }
}
