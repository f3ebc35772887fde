namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks />
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetSimCardDetailsResponse", Namespace = "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
    public class GetSimCardDetailsResponse : IXmlSerializable
    {
        /// <remarks />
        private SimCard simCardField;

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SimCard SimCard
        {
            get
            {
                return this.simCardField;
            }
            set
            {
                this.simCardField = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" /> method.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" /> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized.</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("GetSimCardDetailsResponse", "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl");
            writer.WriteStartElement("SimCard", "http://cloudpartner.example/ver10/deviceconnectionstatus/wsdl");
            if ((this.simCardField != null))
            {
                this.simCardField.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
