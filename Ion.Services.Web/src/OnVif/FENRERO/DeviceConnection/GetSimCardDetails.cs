namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetSimCardDetails", Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetSimCardDetails : OnVifBase, IXmlSerializable
    {
        /// <remarks />
        private string simCardTokenField;

        /// <remarks />
        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        /// <summary>
        /// Serializes from get request.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>A string with the serialized XML.</returns>
        /// <exception cref="Ion.Soap.Common.SoapException">No configured carrier matches the SIM card.</exception>
        public override string SerializeFromGetRequest(Core.HttpRequestArgs args)
        {
            var serviceManager = (Ion.Framework.Core.IServiceManager)Ion.Framework.Core.ServiceManager.GetInstance();

            var CarrierDetailsSupported = serviceManager.GetPropertyInstanceNames("cellcarrier_").Select(c =>

                new MobileCarrierDetails {
                    CarrierToken = c,
                    Name = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.name").Value),
                    Mcc = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.mcc").Value),
                    Mnc = $"{serviceManager.GetPropertyDescription($"{c}.mnc").Value}",
                    ApnsSupported = serviceManager.GetPropertySubComponentNames(c, "apn_").Select(x =>

                        new AccessPointName() {
                            Name = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.{x}.name").Value),
                            Apn = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.{x}.apn").Value),
                            Username = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.{x}.username").Value),
                            Password = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.{x}.password").Value),
                            Proxy = Convert.ToString(serviceManager.GetPropertyDescription($"{c}.{x}.proxy").Value),
                            PortSpecified = Convert.ToUInt16(serviceManager.GetPropertyDescription($"{c}.{x}.port").Value) != 0,
                            Port = Convert.ToUInt16(serviceManager.GetPropertyDescription($"{c}.{x}.port").Value)
                        }).ToArray()
                }).ToArray();

            var res = new GetSimCardDetailsResponse();
            res.SimCard = new SimCard();
            res.SimCard.Carrier = new MobileCarrier();
            res.SimCard.SelectedApn = new AccessPointName();

            // Copy the request SimCardToken
            res.SimCard.SimCardToken = this.SimCardToken;

            // Populate the RM based on requested SimCardToken
            var ConfiguredInfo = serviceManager.GetPropertyDescription($"system.{this.SimCardToken}.simnumber");
            res.SimCard.Iccid = Convert.ToString(ConfiguredInfo.Value);

            res.SimCard.Imsi = Convert.ToString(serviceManager.GetPropertyDescription($"system.{this.SimCardToken}.imsi").Value);

            var mnc = $"{serviceManager.GetPropertyDescription($"system.{this.SimCardToken}.mnc").Value}";
            var mcc = Convert.ToString(serviceManager.GetPropertyDescription($"system.{this.SimCardToken}.mcc").Value);
            var selectedApnName = Convert.ToString(serviceManager.GetPropertyDescription($"system.{this.SimCardToken}.preferredapn").Value);

            // From configuration find a carrier matching based on mnc and mmc
            var configurationCarrier = CarrierDetailsSupported.Where(x => x.Mnc == mnc && x.Mcc == mcc).FirstOrDefault();
            if (configurationCarrier == null)
            {
                throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Receiver,
                    Soap.Common.SoapErrorSubCode.InvalidArgVal,
                    Soap.Common.SoapErrorSubSubCode.Unknown,
                    Soap.Common.SoapFaultDetail.SettingsInvalid);
            }

            // Copy the carrier information to the response
            res.SimCard.Carrier.CarrierToken = configurationCarrier.CarrierToken;
            res.SimCard.Carrier.Name = configurationCarrier.Name;
            res.SimCard.Carrier.Mcc = configurationCarrier.Mcc;
            res.SimCard.Carrier.Mnc = configurationCarrier.Mnc;

            // Find the APN name in the matched Carrier and populate the response
            var SelectedApn = configurationCarrier.ApnsSupported.Where(x => x.Name == selectedApnName).FirstOrDefault();
            if (SelectedApn != null)
            {
                res.SimCard.SelectedApn = SelectedApn;
            }

            return OnVifService.Serialize(res);
        }

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SimCardToken
        {
            get
            {
                return this.simCardTokenField;
            }
            set
            {
                this.simCardTokenField = value;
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
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "SimCardToken")
                {
                    this.simCardTokenField = reader.ReadString();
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
    }
}
