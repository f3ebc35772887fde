using System;

namespace Ion.Services.Web.OnVif.DeviceIO
{
	using System;
	using System.Text;
	using System.Xml.Serialization;
	using System.Linq;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=serialportmanager.count&format=noformat")]
	public class GetSerialPorts : OnVifBase, System.Xml.Serialization.IXmlSerializable
	{
		public override OnVifAccess GetAccessLevel
		{
			get
			{
				return OnVifAccess.readsystem;
			}
		}
		public override string SerializeFromGetRequest(Core.HttpRequestArgs args)
		{
			GetSerialPortsResponse response = new GetSerialPortsResponse();
			
			response.SerialPort = OnVifHelper.GetIoInstance().GetSerialPorts.ToArray();
			OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetSerialPorts, OnVifService.Serialize(response));
			return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetSerialPorts);
		}
		
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class GetSerialPortsResponse {
    
		private SerialPort[] serialPortField;
    
		[System.Xml.Serialization.XmlElementAttribute("SerialPort")]
		public SerialPort[] SerialPort {
			get {
				return this.serialPortField;
			}
			set {
				this.serialPortField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params={0}.baudrate,{0}.parity,{0}.stopbits,{0}.mode,{0}.databits&format=noformat")]
	public class GetSerialPortConfiguration : OnVifBase, System.Xml.Serialization.IXmlSerializable
	{
		
		private string serialPortTokenField;

		public override OnVifAccess GetAccessLevel
		{
			get
			{
				return OnVifAccess.readsystem;
			}
		}

		public override Uri GetIonApiRequest(Core.HttpContext context)
		{
			UriBuilder ub = new UriBuilder(base.GetIonApiRequest(context));
			IonApiMappingRequestAttribute[] attributes = GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) as IonApiMappingRequestAttribute[];
			if (attributes != null && attributes.Length > 0)
			{
				ub.Query = String.Format(attributes[0].Query, serialPortTokenField != null ? Uri.EscapeDataString(serialPortTokenField) : null);
			}
			return ub.Uri;
		}

		public override string SerializeFromGetRequest(Core.HttpRequestArgs args)
		{
			GetSerialPortConfigurationResponse response = new GetSerialPortConfigurationResponse();
			SerialPort serialPort = OnVifHelper.GetIoInstance().GetSerialPort(serialPortTokenField);
			Core.HttpComponent httpComponent = args.GetHttpComponent(serialPortTokenField);
			if (serialPort != null)
			{
				response.SerialPortConfiguration = new SerialPortConfiguration();
				response.SerialPortConfiguration.BaudRate = Convert.ToInt32(httpComponent.GetAttribute("baudrate").PropertyDescription.Value);
				response.SerialPortConfiguration.ParityBit = (ParityBit)Enum.Parse(typeof(ParityBit), Convert.ToString(httpComponent.GetAttribute("parity").PropertyDescription.Value));
				response.SerialPortConfiguration.StopBit = (float)Convert.ToDouble(httpComponent.GetAttribute("stopbits").PropertyDescription.Value);

				string mode = Convert.ToString(httpComponent.GetAttribute("mode").PropertyDescription.Value);
				if (mode == Ion.Services.Ports.ModeSupportedValues.Rs232)
				{
					response.SerialPortConfiguration.type = SerialPortType.RS232;
				}
				else if (mode == Ion.Services.Ports.ModeSupportedValues.Rs422)
				{
					response.SerialPortConfiguration.type = SerialPortType.RS422FullDuplex;
				}
				else if (mode == Ion.Services.Ports.ModeSupportedValues.Rs485_2)
				{
					response.SerialPortConfiguration.type = SerialPortType.RS485HalfDuplex;
				}
				else if (mode == Ion.Services.Ports.ModeSupportedValues.Rs485_4)
				{
					response.SerialPortConfiguration.type = SerialPortType.RS485FullDuplex;
				}

				response.SerialPortConfiguration.CharacterLength = Convert.ToInt32(httpComponent.GetAttribute("databits").PropertyDescription.Value);
			}
			return OnVifService.Serialize(response);
		}
		
		public string SerialPortToken {
			get {
				return this.serialPortTokenField;
			}
			set {
				this.serialPortTokenField = value;
			}
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "SerialPortToken")
				{
					this.serialPortTokenField = reader.ReadString();
				}
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class GetSerialPortConfigurationResponse {
    
		private SerialPortConfiguration serialPortConfigurationField;
    
		public SerialPortConfiguration SerialPortConfiguration {
			get {
				return this.serialPortConfigurationField;
			}
			set {
				this.serialPortConfigurationField = value;
			}
		}
	}


	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
	public class SetSerialPortConfiguration : OnVifBase
    {
		private SerialPortConfiguration serialPortConfigurationField;
    
		private bool forcePersistanceField;

		public SerialPortConfiguration SerialPortConfiguration {
			get {
				return this.serialPortConfigurationField;
			}
			set {
				this.serialPortConfigurationField = value;
			}
		}

		public bool ForcePersistance {
			get {
				return this.forcePersistanceField;
			}
			set {
				this.forcePersistanceField = value;
			}
		}

		public override string TranslateRequest()
		{
			StringBuilder parameters = new StringBuilder();
			m_MustSave = forcePersistanceField;
			if (OnVifHelper.GetIoInstance().GetSerialPort(serialPortConfigurationField.token) != null)
			{
				parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "baudrate", serialPortConfigurationField.BaudRate, Environment.NewLine);
				parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "databits", serialPortConfigurationField.CharacterLength, Environment.NewLine);
				parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "stopbits", serialPortConfigurationField.StopBit, Environment.NewLine);
                parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "parity", serialPortConfigurationField.ParityBit, Environment.NewLine);
				if (serialPortConfigurationField.type == SerialPortType.RS232)
				{
					parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "mode", Ion.Services.Ports.ModeSupportedValues.Rs232, Environment.NewLine);
				}
				else if (serialPortConfigurationField.type == SerialPortType.RS422FullDuplex)
				{
					parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "mode", Ion.Services.Ports.ModeSupportedValues.Rs422, Environment.NewLine);
				}
				else if (serialPortConfigurationField.type == SerialPortType.RS485FullDuplex)
				{
					parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "mode", Ion.Services.Ports.ModeSupportedValues.Rs485_4, Environment.NewLine);
				}
				else if (serialPortConfigurationField.type == SerialPortType.RS485HalfDuplex)
				{
					parameters.AppendFormat("{0}.{1}={2}{3}", serialPortConfigurationField.token, "mode", Ion.Services.Ports.ModeSupportedValues.Rs485_2, Environment.NewLine);
				}
				m_NeedToReplacePayload = true;
			}
			return GenerateSetParamsPayload(parameters.ToString());
		}

		public override string SerializeFromActionRequest(string ionApiPayload, Core.HttpRequestArgs args)
		{
			return SerializeXmlResponse(new SetSerialPortConfigurationResponse(), 1024);
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class SetSerialPortConfigurationResponse : System.Xml.Serialization.IXmlSerializable
	{
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			throw new NotImplementedException();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SetSerialPortConfigurationResponse", "http://www.onvif.org/ver10/deviceIO/wsdl");
			writer.WriteEndElement();
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	[IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params={0}.baudrate,{0}.parity,{0}.stopbits,{0}.mode,{0}.databits&possiblevalues=true&format=noformat")]
	public class GetSerialPortConfigurationOptions : OnVifBase, System.Xml.Serialization.IXmlSerializable
	{
		private string serialPortTokenField;

		public override OnVifAccess GetAccessLevel
		{
			get
			{
				return OnVifAccess.readsystem;
			}
		}

		public override Uri GetIonApiRequest(Core.HttpContext context)
		{
			UriBuilder ub = new UriBuilder(base.GetIonApiRequest(context));
			IonApiMappingRequestAttribute[] attributes = GetType().GetCustomAttributes(typeof(IonApiMappingRequestAttribute), true) as IonApiMappingRequestAttribute[];
			if (attributes != null && attributes.Length > 0)
			{
				ub.Query = String.Format(attributes[0].Query, serialPortTokenField != null ? Uri.EscapeDataString(serialPortTokenField) : null);
			}
			return ub.Uri;
		}

		public override string SerializeFromGetRequest(Core.HttpRequestArgs args)
		{
			GetSerialPortConfigurationOptionsResponse response = new GetSerialPortConfigurationOptionsResponse();
			if (OnVifHelper.GetIoInstance().GetSerialPort(serialPortTokenField) != null)
			{
				Core.HttpComponent httpComponent = args.GetHttpComponent(serialPortTokenField);
				response.SerialPortOptions = new SerialPortConfigurationOptions();
				Core.HttpAttribute httpAttribute = httpComponent.GetAttribute("baudrate");
				string[] possibleValues = httpAttribute.PropertyDescription.PossibleValues.Split(httpAttribute.PropertyDescription.PossibleValueSeparator);
				response.SerialPortOptions.BaudRateList = new int[possibleValues.Length];
				for (int index = 0; index < possibleValues.Length; index++)
				{
					response.SerialPortOptions.BaudRateList[index] = Convert.ToInt32(possibleValues[index]);
				}
				httpAttribute = httpComponent.GetAttribute("databits");
				possibleValues = httpAttribute.PropertyDescription.PossibleValues.Split(httpAttribute.PropertyDescription.PossibleValueSeparator);
				response.SerialPortOptions.CharacterLengthList = new int[possibleValues.Length];
				for (int index = 0; index < possibleValues.Length; index++)
				{
					response.SerialPortOptions.CharacterLengthList[index] = Convert.ToInt32(possibleValues[index]);
				}
				httpAttribute = httpComponent.GetAttribute("parity");
				possibleValues = httpAttribute.PropertyDescription.PossibleValues.Split(httpAttribute.PropertyDescription.PossibleValueSeparator);
				response.SerialPortOptions.ParityBitList = new ParityBit[possibleValues.Length];
				for (int index = 0; index < possibleValues.Length; index++)
				{
					response.SerialPortOptions.ParityBitList[index] = (ParityBit)Enum.Parse(typeof(ParityBit), possibleValues[index]);
				}
				httpAttribute = httpComponent.GetAttribute("stopbits");
				possibleValues = httpAttribute.PropertyDescription.PossibleValues.Split(httpAttribute.PropertyDescription.PossibleValueSeparator);
				response.SerialPortOptions.StopBitList = new float[possibleValues.Length];
				for (int index = 0; index < possibleValues.Length; index++)
				{
					response.SerialPortOptions.StopBitList[index] = (float)Convert.ToDouble(possibleValues[index]);
				}
			}
			return OnVifService.Serialize(response);
		}
		
		public string SerialPortToken
		{
			get {
				return this.serialPortTokenField;
			}
			set {
				this.serialPortTokenField = value;
			}
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new NotImplementedException();
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "SerialPortToken")
				{
					this.serialPortTokenField = reader.ReadString();
				}
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new NotImplementedException();
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class GetSerialPortConfigurationOptionsResponse {
    
		private SerialPortConfigurationOptions serialPortOptionsField;
    
		public SerialPortConfigurationOptions SerialPortOptions {
			get {
				return this.serialPortOptionsField;
			}
			set {
				this.serialPortOptionsField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class SendReceiveSerialCommand {
    
		private SerialData serialDataField;
    
		private string timeOutField;
    
		private string dataLengthField;
    
		private string delimiterField;

		public SerialData SerialData {
			get {
				return this.serialDataField;
			}
			set {
				this.serialDataField = value;
			}
		}
        
		[System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
		public string TimeOut {
			get {
				return this.timeOutField;
			}
			set {
				this.timeOutField = value;
			}
		}
        
		[System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
		public string DataLength {
			get {
				return this.dataLengthField;
			}
			set {
				this.dataLengthField = value;
			}
		}
        
		public string Delimiter {
			get {
				return this.delimiterField;
			}
			set {
				this.delimiterField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/deviceIO/wsdl")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsNullable=false)]
	public class SendReceiveSerialCommandResponse {
    
		private SerialData serialDataField;
    
		public SerialData SerialData {
			get {
				return this.serialDataField;
			}
			set {
				this.serialDataField = value;
			}
		}
	}
}
