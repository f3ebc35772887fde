namespace Ion.Services.Web.OnVif.Media2
{
  
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class GetProfilesResponse
    {
        private Common.MediaProfile[] profilesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Profiles")]
        public Common.MediaProfile[] Profiles {
            get {
                return this.profilesField;
            }
            set {
                this.profilesField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var serializer = new Common.Serializers.GetProfilesResponse.GetProfilesResponseSerializer();

            serializer.Serialize(writer, this);
        }
    }
}
