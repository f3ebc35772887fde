namespace Ion.Framework.UnitDiscovery.Serializers.RelatesToType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializer1 - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Pairs the RelatesTo reader and writer so the base XmlSerializer uses these classes
        /// instead of generating its own.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderRelatesToType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterRelatesToType();
        }
    }
}
