using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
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
  [IonApiMappingRequest( "/services/configuration.ion", "sel=paramlist&params=system.ipaddressv4,system.discoveryenabled&format=noformat" )]
  public class GetZeroConfiguration : OnVifBase, IXmlSerializable
  {
    public override OnVifAccess GetAccessLevel => OnVifAccess.readsystem;

    public override string SerializeFromGetRequest( HttpRequestArgs args )
    {
      IServiceManager instance = ServiceManager.GetInstance();
      GetZeroConfigurationResponse data = new GetZeroConfigurationResponse()
      {
        ZeroConfiguration = new NetworkZeroConfiguration()
        {
          InterfaceToken = "networkinterface_1"
        }
      };
      if ( instance.GetPropertyDescription( "system.ipaddressv4" )?.Value is string ipAddress )
        data.ZeroConfiguration.Addresses = new string[1] { ipAddress };
      object discoveryEnabled = instance.GetPropertyDescription( "system.discoveryenabled" )?.Value;
      if ( discoveryEnabled is bool enabled )
        data.ZeroConfiguration.Enabled = enabled;
      OnVifHelper.GetInstance().SetCachedOnVifResponse( OnVifCommands.GetZeroConfiguration, OnVifService.Serialize( data ) );
      return OnVifHelper.GetInstance().GetCachedOnVifResponse( OnVifCommands.GetZeroConfiguration );
    }

    public XmlSchema GetSchema() => null;

    public void ReadXml( XmlReader reader )
    {
    }

    public void WriteXml( XmlWriter writer ) => throw new NotSupportedException();
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  public class GetZeroConfigurationResponse
  {
    private NetworkZeroConfiguration zeroConfigurationField;

    public NetworkZeroConfiguration ZeroConfiguration
    {
      get => this.zeroConfigurationField;
      set => this.zeroConfigurationField = value;
    }
  }

  [GeneratedCode("xsd", "4.0.30319.17929")]
  [Serializable]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
  [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
  [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=noformat", true)]
  public class SetZeroConfiguration : OnVifBase, IXmlSerializable
  {
    private string interfaceTokenField;
    private bool enabledField;

    public override OnVifAccess GetAccessLevel => OnVifAccess.writesystem;

    public override string TranslateRequest()
    {
      var str = new System.Text.StringBuilder();
      str.AppendFormat( "system.discoveryenabled={0}{1}", this.enabledField, Environment.NewLine );
      return this.GenerateSetParamsPayload( str.ToString() );
    }

    public override string SerializeFromActionRequest( string ionApiPayload, HttpRequestArgs args )
    {
      var httpComponent = args.GetHttpComponent( "system" );
      if ( httpComponent != null )
      {
        var attribute = httpComponent.GetAttribute( "discoveryenabled" );
        if ( attribute != null && attribute.PropertyDescription != null )
        {
          var status = attribute.PropertyDescription.Status;
          if ( status != AttributeStatus.invalid && status != AttributeStatus.ok && status != AttributeStatus.noaccess )
          {
            throw new SoapException( SoapErrorCode.Sender,
              SoapErrorSubCode.InvalidArgs,
              SoapErrorSubSubCode.SettingsInvalid,
              SoapFaultDetail.InvalidTimeZone );
          }
        }
      }

      var res = new SetZeroConfigurationResponse();
      OnVifHelper.GetInstance().ResetCachedOnVifResponse( OnVifCommands.GetZeroConfiguration );
      return this.SerializeXmlResponse( res, 1024 );
    }

    public string InterfaceToken
    {
      get => this.interfaceTokenField;
      set => this.interfaceTokenField = value;
    }

    public bool Enabled
    {
      get => this.enabledField;
      set => this.enabledField = value;
    }

    public XmlSchema GetSchema() => null;

    public void ReadXml( XmlReader reader )
    {
      while ( reader.Read() )
      {
        if ( reader.NodeType == XmlNodeType.Element )
        {
          if ( reader.LocalName == nameof( this.InterfaceToken ) )
            this.interfaceTokenField = reader.ReadString();
          else if ( reader.LocalName == nameof( this.Enabled ) )
            this.enabledField = Convert.ToBoolean( reader.ReadString() );
        }
      }
    }

    public void WriteXml( XmlWriter writer ) => throw new NotSupportedException();
  }
}
