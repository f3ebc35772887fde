namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Ion.Framework.Core;
    using Ion.Services.Core.Common;
    using Ion.Soap.Common;
    using Ion.Services.Web.Core;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("SetMobileCarrierDetails", Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetMobileCarrierDetails : OnVifBase, IXmlSerializable
    {
        /// <remarks />
        private MobileCarrierDetails carrierDetailsField;

        /// <summary>
        /// Translates the request.
        /// </summary>
        /// <returns>The translated string</returns>
        public override string TranslateRequest()
        {
            var res = new StringBuilder();

            this.m_MustSave = true;

            return GenerateSetParamsPayload(res.ToString());
        }

        /// <summary>
        /// Serializes from action request.
        /// </summary>
        /// <param name="ionApiPayload">The ion API payload.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>A string with the serialized XML.</returns>
        /// <exception cref="Ion.Soap.Common.SoapException">The request arguments are invalid.</exception>
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            var HelperObj = Ion.Services.Web.OnVifHelper.GetInstance();
            if (!HelperObj.ValidateRequestArgs(args))
            {
                throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Receiver,
                    Soap.Common.SoapErrorSubCode.InvalidArgVal,
                    Soap.Common.SoapErrorSubSubCode.SettingsInvalid,
                    Soap.Common.SoapFaultDetail.ConfigModify);
            }

            var serviceManager = (Ion.Framework.Core.IServiceManager)Ion.Framework.Core.ServiceManager.GetInstance();

            // Gain a reference to the SystemService object, which has access to modify cell carrier settings
            var systemService = serviceManager.GetService("SystemService") as ISystemService;

            // Create a carrier info object to send to the system service 
            var carrierInfo = new CellCarrierInfo {
                Name = this.CarrierDetails.Name,
                Mcc = Convert.ToInt32(this.CarrierDetails.Mcc),
                Mnc = this.CarrierDetails.Mnc
            };

            List<ApnInfo> apnInfos = this.CarrierDetails.ApnsSupported.Select(apn => {
                return new ApnInfo() {
                    Apn = apn.Apn ?? string.Empty,
                    Name = apn.Name ?? string.Empty,
                    Username = apn.Username ?? string.Empty,
                    Password = apn.Password ?? string.Empty,
                    Proxy = apn.Proxy ?? string.Empty,
                    Port = apn.PortSpecified ? Convert.ToUInt16(apn.Port) : (ushort)0
                };
            }).ToList();

            // Set the cell carrier settings through the system service using the given carrier token
            // A new CarrierToken will be created if one was not specified
            string CarrierToken = systemService.SetCellCarrier(this.CarrierDetails.CarrierToken, carrierInfo, apnInfos);

            // Get the response
            var res = new SetMobileCarrierDetailsResponse();

            // respond with the stored carrier settings
            res.CarrierDetails = new MobileCarrierDetails();

            // define carrier token
            res.CarrierDetails.CarrierToken = CarrierToken;

            res.CarrierDetails.Name = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.name").Value);

            res.CarrierDetails.Mcc = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.mcc").Value);

            res.CarrierDetails.Mnc = $"{serviceManager.GetPropertyDescription($"{CarrierToken}.mnc").Value:D2}";

            res.CarrierDetails.ApnsSupported = serviceManager.GetPropertySubComponentNames(CarrierToken, "apn_").Select(x =>

                new AccessPointName() {
                    Name = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.name").Value),
                    Apn = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.apn").Value),
                    Username = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.username").Value),
                    Password = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.password").Value),
                    Proxy = Convert.ToString(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.proxy").Value),
                    PortSpecified = Convert.ToUInt16(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.port").Value) != 0,
                    Port = Convert.ToUInt16(serviceManager.GetPropertyDescription($"{CarrierToken}.{x}.port").Value)
                }).ToArray();

            return OnVifService.Serialize(res);
        }

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MobileCarrierDetails CarrierDetails
        {
            get
            {
                return this.carrierDetailsField;
            }
            set
            {
                this.carrierDetailsField = value;
            }
        }

        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <returns>Schema.</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "CarrierDetails")
                {
                    this.carrierDetailsField = new MobileCarrierDetails();
                    this.carrierDetailsField.ReadXml(reader.ReadSubtree());
                }
            }
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public void WriteXml(XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Class CellCarrierInfo.
        /// Implements the <see cref="Ion.Services.Core.Common.ICarrierInfo" />
        /// </summary>
        /// <seealso cref="Ion.Services.Core.Common.ICarrierInfo" />
        private class CellCarrierInfo : ICarrierInfo
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the Mcc.
            /// </summary>
            /// <value>The Mcc.</value>
            public int Mcc { get; set; }

            /// <summary>
            /// Gets or sets the Mnc.
            /// </summary>
            /// <value>The Mnc.</value>
            public string Mnc { get; set; }
        }

        /// <summary>
        /// Class ApnInfo.
        /// Implements the <see cref="Ion.Services.Core.Common.IApnInfo" />
        /// </summary>
        /// <seealso cref="Ion.Services.Core.Common.IApnInfo" />
        private class ApnInfo : IApnInfo
        {
            /// <summary>
            /// Gets or sets the APN.
            /// </summary>
            /// <value>The APN.</value>
            public string Apn { get; set; }

            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            /// <value>The password.</value>
            public string Password { get; set; }

            /// <summary>
            /// Gets or sets the port.
            /// </summary>
            /// <value>The port.</value>
            public ushort Port { get; set; }

            /// <summary>
            /// Gets or sets the proxy.
            /// </summary>
            /// <value>The proxy.</value>
            public string Proxy { get; set; }

            /// <summary>
            /// Gets or sets the username.
            /// </summary>
            /// <value>The username.</value>
            public string Username { get; set; }
            /// <summary>
            /// Gets or sets the Mcc.
            /// </summary>
            /// <value>The Mcc.</value>
            public int Mcc { get; set; }
            /// <summary>
            /// Gets or sets the Mnc.
            /// </summary>
            /// <value>The Mnc.</value>
            public string Mnc { get; set; }

        }
    }
}
