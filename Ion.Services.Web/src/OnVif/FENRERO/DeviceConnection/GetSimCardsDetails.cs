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
    [System.Xml.Serialization.XmlRootAttribute("GetSimCardsDetails", Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetSimCardsDetails : OnVifBase, IXmlSerializable
    {
        /// <remarks />
        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        /// <summary>
        /// Serializes from get request.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>A string with the serialized XML.</returns>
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

            var res = new GetSimCardsDetailsResponse();

            res.SimCard = serviceManager.GetPropertySubComponentNames("system", "sim_").Select(s => {

                var simCard = new SimCard();
                simCard.Carrier = new MobileCarrier();
                simCard.SelectedApn = null;

                // Copy the request SimCardToken
                simCard.SimCardToken = s;

                // Populate the RM based on requested SimCardToken
                var ConfiguredInfo = serviceManager.GetPropertyDescription($"system.{s}.simnumber");
                simCard.Iccid = Convert.ToString(ConfiguredInfo.Value);

                simCard.Imsi = Convert.ToString(serviceManager.GetPropertyDescription($"system.{s}.imsi").Value);

                var mnc = $"{serviceManager.GetPropertyDescription($"system.{s}.mnc").Value:D2}";

                var mcc = Convert.ToString(serviceManager.GetPropertyDescription($"system.{s}.mcc").Value);

                var selectedApnName = Convert.ToString(serviceManager.GetPropertyDescription($"system.{s}.preferredapn").Value);

                // From configuration find a carrier matching based on mnc and mmc
                var configurationCarrier = CarrierDetailsSupported.Where(x => x.Mnc == mnc && x.Mcc == mcc).FirstOrDefault();
                if (configurationCarrier != null)
                {
                    // Copy the carrier information to the response
                    simCard.Carrier.CarrierToken = configurationCarrier.CarrierToken;
                    simCard.Carrier.Name = configurationCarrier.Name;
                    simCard.Carrier.Mcc = configurationCarrier.Mcc;
                    simCard.Carrier.Mnc = configurationCarrier.Mnc;

                    // Find the APN name in the matched Carrier and populate the response
                    var SelectedApn = configurationCarrier.ApnsSupported.Where(x => x.Name == selectedApnName).FirstOrDefault();
                    if (SelectedApn != null)
                    {
                        simCard.SelectedApn = SelectedApn;
                    }
                }

                return simCard;

            }
            ).Where(x => !String.IsNullOrEmpty(x.Carrier.CarrierToken)).ToArray();

            return OnVifService.Serialize(res);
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
