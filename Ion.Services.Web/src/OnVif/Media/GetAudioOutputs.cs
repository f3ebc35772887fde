#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=audiooutput_*:*.enabled&format=noformat")]
    public class GetAudioOutputs : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetAudioOutputsResponse response = new GetAudioOutputsResponse();

            List<Ion.Services.Web.OnVif.Common.AudioOutput> list = new List<Ion.Services.Web.OnVif.Common.AudioOutput>();
            
            foreach (HttpComponent deviceParam in args.HttpComponentList)
            {
                Ion.Services.Web.OnVif.Common.AudioOutput audioOutput = new Ion.Services.Web.OnVif.Common.AudioOutput();
                audioOutput.token = deviceParam.FullName;
                list.Add(audioOutput);
            }

            response.AudioOutputs = list.ToArray();

            return OnVifService.Serialize(response, OnVifCommands.GetAudioOutputs);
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
    public class GetAudioOutputsResponse
    {
        private Ion.Services.Web.OnVif.Common.AudioOutput[] audioOutputsField;


        [XmlElement("AudioOutputs")]
        public Ion.Services.Web.OnVif.Common.AudioOutput[] AudioOutputs
        {
            get { return this.audioOutputsField; }
            set { this.audioOutputsField = value; }
        }
    }
}
