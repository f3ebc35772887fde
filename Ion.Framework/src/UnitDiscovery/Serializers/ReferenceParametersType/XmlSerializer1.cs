namespace Ion.Framework.UnitDiscovery.Serializers.ReferenceParametersType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializer1 - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Pairs the ReferenceParametersType reader and writer for the base XmlSerializer.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderReferenceParametersType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterReferenceParametersType();
        }
    }
}
