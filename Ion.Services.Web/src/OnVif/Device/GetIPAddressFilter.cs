using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device
{
  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetIPAddressFilterResponse
  {
    private IPAddressFilter iPAddressFilterField;

    public IPAddressFilter IPAddressFilter
    {
      get => this.iPAddressFilterField;
      set => this.iPAddressFilterField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class SetIPAddressFilter
  {
    private IPAddressFilter iPAddressFilterField;

    public IPAddressFilter IPAddressFilter
    {
      get => this.iPAddressFilterField;
      set => this.iPAddressFilterField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class AddIPAddressFilter
  {
    private IPAddressFilter iPAddressFilterField;

    public IPAddressFilter IPAddressFilter
    {
      get => this.iPAddressFilterField;
      set => this.iPAddressFilterField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class RemoveIPAddressFilter
  {
    private IPAddressFilter iPAddressFilterField;

    public IPAddressFilter IPAddressFilter
    {
      get => this.iPAddressFilterField;
      set => this.iPAddressFilterField = value;
    }
  }
}
