using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetNetworkDefaultGatewayResponse
  {
    private NetworkGateway networkGatewayField;

    public NetworkGateway NetworkGateway
    {
      get => this.networkGatewayField;
      set => this.networkGatewayField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
  public class SetNetworkDefaultGateway : OnVifBase
  {
    private string[] iPv4AddressField;
    private string[] iPv6AddressField;

    public override OnVifAccess GetAccessLevel => OnVifAccess.writesystem;

    public override string TranslateRequest()
    {
      var str = new StringBuilder();
      m_MustSave = true;
      if ( this.iPv4AddressField != null && this.iPv4AddressField.Length != 0 )
      {
        string[] strArray = this.iPv4AddressField[0].Split( new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries );
        if ( !System.Net.IPAddress.TryParse( this.iPv4AddressField[0], out var _ ) || strArray.Length != 4 )
          throw new SoapException( SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.ServiceNotSupported, SoapFaultDetail.ServiceNotSupported );
        str.AppendFormat( "system.gatewayv4={0}{1}", this.iPv4AddressField[0], Environment.NewLine );
      }
      return this.GenerateSetParamsPayload( str.ToString(), true );
    }

    public override string SerializeFromActionRequest( string ionApiPayload, HttpRequestArgs args )
    {
      OnVifHelper.GetInstance().ResetCachedOnVifResponse( OnVifCommands.GetNetworkDefaultGateway );
      return this.SerializeXmlResponse( new SetNetworkDefaultGatewayResponse(), 1024 );
    }

    [XmlElement("IPv4Address", DataType = "token")]
    public string[] IPv4Address
    {
      get => this.iPv4AddressField;
      set => this.iPv4AddressField = value;
    }

    [XmlElement("IPv6Address", DataType = "token")]
    public string[] IPv6Address
    {
      get => this.iPv6AddressField;
      set => this.iPv6AddressField = value;
    }
  }
}
