using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using BinaryData = Ion.Services.Web.OnVif.Common.BinaryData;

namespace Ion.Services.Web.OnVif.Device
{
  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetAccessPolicyResponse
  {
    private Ion.Services.Web.OnVif.Common.BinaryData policyFileField;

    public BinaryData PolicyFile
    {
      get => this.policyFileField;
      set => this.policyFileField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class SetAccessPolicy
  {
    private Ion.Services.Web.OnVif.Common.BinaryData policyFileField;

    public BinaryData PolicyFile
    {
      get => this.policyFileField;
      set => this.policyFileField = value;
    }
  }
}
