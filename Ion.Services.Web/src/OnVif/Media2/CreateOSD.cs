using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2
{
	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class CreateOSD : OnVifBase
    {
        private OSDConfiguration oSDField;

        public override String TranslateRequest()
        {
            StringBuilder sb = new StringBuilder();
            m_MustSave = true;

            if (this.oSDField.Type != OSDType.Text)
            {
                throw new SoapException("CreateOSD", SoapErrorCode.Sender, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            bool available = false;
            OnVifHelper.GetMediaInstance().GetOSDConfigurations.ForEach(x =>
            {
                if (x.VideoSourceConfigurationToken.Value == oSDField.VideoSourceConfigurationToken.Value)
                {
                    if (!x.IsEnabled)
                    {
                        available = true;
                    }
                }
            });

            if (!available)
            {
                throw new SoapException("CreateOSD", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.MaxOSDs, SoapFaultDetail.MaxOSDs);
            }

            String ionChannelPath = this.oSDField.VideoSourceConfigurationToken.Value;

            if (this.oSDField.TextString.Type == "Plain")
            {
                sb.AppendFormat("{0}.text.string1={1}{2}", ionChannelPath, (this.oSDField.TextString.PlainText ?? String.Empty).Replace("\r", " ").Replace("\n", " "), Environment.NewLine);
            }
            else if (this.oSDField.TextString.Type == "Time")
            {
                sb.AppendFormat("{0}.text.string1=%t{1}", ionChannelPath, Environment.NewLine);
            }
            else if (this.oSDField.TextString.Type == "DateAndTime")
            {
                sb.AppendFormat("{0}.text.string1=%d{1}", ionChannelPath, Environment.NewLine);
            }

            if (this.oSDField.Position != null
                && this.oSDField.Position.Type == "Custom")
            {
                PropertyDescription pos = ServiceManager.GetInstance().GetPropertyDescription(ionChannelPath + ".text.string1position");

                float posX = 0;
                float posY = 0;

                if (pos != null)
                {
                    if (this.oSDField.Position != null
                        && this.oSDField.Position.Pos != null)
                    {
                        String[] posParts = Convert.ToString(pos.Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        if (posParts.Length == 2)
                        {
                            posX = Convert.ToSingle(posParts[0]);
                            posY = Convert.ToSingle(posParts[1]);
                        }

                        if (this.oSDField.Position.Pos.xSpecified)
                        {
                            posX = (this.oSDField.Position.Pos.x + 1) / 2;
                        }

                        if (this.oSDField.Position.Pos.ySpecified)
                        {
                            posY = ((this.oSDField.Position.Pos.y - 1) / -2);
                        }
                    }

                    sb.AppendFormat(String.Format("{0}.text.string1position={1},{2}{3}", ionChannelPath, posX, posY, Environment.NewLine));
                }
            }


            if (this.oSDField.TextString.FontSizeSpecified)
            {
                if (this.oSDField.TextString.FontSize > 10
                    & this.oSDField.TextString.FontSize < 20)
                {
                    sb.AppendFormat("{0}.text.string1size=medium{1}", ionChannelPath, Environment.NewLine);
                }
                else if (this.oSDField.TextString.FontSize > 20)
                {
                    sb.AppendFormat("{0}.text.string1size=large{1}", ionChannelPath, Environment.NewLine);
                }
            }

            sb.AppendFormat("{0}.text.enabled=true{1}", ionChannelPath, Environment.NewLine);

            return this.GenerateSetParamsPayload(sb.ToString());
        }

        public override String SerializeFromActionRequest(String ionApiPayload, HttpRequestArgs args)
		{
			if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
			{
				throw new SoapException("CreateOSD", SoapErrorCode.Sender, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
			}
            String osdToken = this.oSDField.VideoSourceConfigurationToken.Value + ".osd";

            OnVifHelper.GetMediaInstance().UpdateOSDConfiguration(osdToken);

			CreateOSDResponse response = new CreateOSDResponse();
			response.OSDToken = osdToken;
			return this.SerializeXmlResponse(response, 1024);
		}

		public OSDConfiguration OSD
		{
			get
			{
				return this.oSDField;
			}
			set
			{
				this.oSDField = value;
			}
		}
	}

    [GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class DeleteOSD : OnVifBase, IXmlSerializable
    {
        private String oSDTokenField;

		public String OSDToken
		{
			get
			{
				return this.oSDTokenField;
			}
			set
			{
				this.oSDTokenField = value;
			}
		}

        private OSDConfiguration m_OSD;

        public override String TranslateRequest()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            m_MustSave = true;


            if (String.IsNullOrEmpty(this.oSDTokenField))
            {
                throw new SoapException("DeleteOSD", SoapErrorCode.Sender, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            m_OSD = OnVifHelper.GetMediaInstance().GetOSDConfiguration(this.oSDTokenField);

            if (m_OSD == null)
            {
                throw new SoapException("DeleteOSD", SoapErrorCode.Sender, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }
            sb.AppendFormat("{0}.text.enabled=false{1}", m_OSD.VideoSourceConfigurationToken.Value, Environment.NewLine);

            

            return this.GenerateSetParamsPayload(sb.ToString());
        }

		public XmlSchema GetSchema()
		{
			return null;
		}

        public override String SerializeFromActionRequest(String ionApiPayload, HttpRequestArgs args)
		{
			if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
			{
				throw new SoapException("DeleteOSD", SoapErrorCode.Sender, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
			}

            m_OSD.IsEnabled = false;

			DeleteOSDResponse response = new DeleteOSDResponse();
			return this.SerializeXmlResponse(response, 1024);
		}

		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						{
							switch (reader.LocalName)
							{
								case "OSDToken":
                                    this.oSDTokenField = reader.ReadString();
									break;
							}
							break;
						}
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class GetMasks
	{
		private String tokenField;
		private String configurationTokenField;

		public String Token
		{
			get
			{
				return this.tokenField;
			}
			set
			{
				this.tokenField = value;
			}
		}

		public String ConfigurationToken
		{
			get
			{
				return this.configurationTokenField;
			}
			set
			{
				this.configurationTokenField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class GetMasksResponse
	{
		private Media2.Common.Mask[] masksField;

		[XmlElement("Masks")]
		public Media2.Common.Mask[] Masks
		{
			get
			{
				return this.masksField;
			}
			set
			{
				this.masksField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class SetMask
	{
		private Media2.Common.Mask maskField;

		public Media2.Common.Mask Mask
		{
			get
			{
				return this.maskField;
			}
			set
			{
				this.maskField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class SetMaskResponse
	{
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class GetMaskOptions
	{
		private String configurationTokenField;

		public String ConfigurationToken
		{
			get
			{
				return this.configurationTokenField;
			}
			set
			{
				this.configurationTokenField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class GetMaskOptionsResponse
	{
		private Media2.Common.MaskOptions optionsField;

		public Media2.Common.MaskOptions Options
		{
			get
			{
				return this.optionsField;
			}
			set
			{
				this.optionsField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class CreateMask
	{
		private Media2.Common.Mask maskField;

		public Media2.Common.Mask Mask
		{
			get
			{
				return this.maskField;
			}
			set
			{
				this.maskField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class CreateMaskResponse
	{
		private String tokenField;

		public String Token
		{
			get
			{
				return this.tokenField;
			}
			set
			{
				this.tokenField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class DeleteMask
	{
		private String tokenField;

		public String Token
		{
			get
			{
				return this.tokenField;
			}
			set
			{
				this.tokenField = value;
			}
		}
	}

	[GeneratedCode("xsd", "4.0.30319.18020")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
	[XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
	public class DeleteMaskResponse
	{
	}
}
