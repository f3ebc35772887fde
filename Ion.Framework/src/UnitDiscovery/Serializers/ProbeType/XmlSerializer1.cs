namespace Ion.Framework.UnitDiscovery.Serializers.ProbeType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    ///<para>
    /// XmlSerializer1 - supporting code for XML serialization of
    /// the Probe method.<br/>
    ///</para>
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Pairs the Probe reader and writer so the base XmlSerializer uses them.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderProbeType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterProbeType();
        }
    }
}
