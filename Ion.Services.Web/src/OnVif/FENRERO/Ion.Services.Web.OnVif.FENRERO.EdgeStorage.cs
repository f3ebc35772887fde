namespace Ion.Services.Web.OnVif.FENRERO
{
    #pragma warning disable 1591
    namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage
    {
        using System;
        using System.Xml.Serialization;
    
    
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class EventBasedRecordingType : IXmlSerializable
        {
        
            private System.Xml.XmlElement[] anyField;
        
            private int preRecordingDurationField;
        
            private bool preRecordingDurationFieldSpecified;
        
            private int postRecordingDurationField;
        
            private bool postRecordingDurationFieldSpecified;
        
            private int recordingDurationField;
        
            private bool recordingDurationFieldSpecified;
        
            private EventTypesType[] eventTypesField;
        
            private System.Xml.XmlAttribute[] anyAttrField;

            /// <remarks/>
            [System.Xml.Serialization.XmlAnyElementAttribute()]
            public System.Xml.XmlElement[] Any
            {
                get
                {
                    return this.anyField;
                }
                set
                {
                    this.anyField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public int PreRecordingDuration
            {
                get
                {
                    return this.preRecordingDurationField;
                }
                set
                {
                    this.preRecordingDurationField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PreRecordingDurationSpecified
            {
                get
                {
                    return this.preRecordingDurationFieldSpecified;
                }
                set
                {
                    this.preRecordingDurationFieldSpecified = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public int PostRecordingDuration
            {
                get
                {
                    return this.postRecordingDurationField;
                }
                set
                {
                    this.postRecordingDurationField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool PostRecordingDurationSpecified
            {
                get
                {
                    return this.postRecordingDurationFieldSpecified;
                }
                set
                {
                    this.postRecordingDurationFieldSpecified = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public int RecordingDuration
            {
                get
                {
                    return this.recordingDurationField;
                }
                set
                {
                    this.recordingDurationField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RecordingDurationSpecified
            {
                get
                {
                    return this.recordingDurationFieldSpecified;
                }
                set
                {
                    this.recordingDurationFieldSpecified = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public EventTypesType[] EventTypes
            {
                get
                {
                    return this.eventTypesField;
                }
                set
                {
                    this.eventTypesField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAnyAttributeAttribute()]
            public System.Xml.XmlAttribute[] AnyAttr
            {
                get
                {
                    return this.anyAttrField;
                }
                set
                {
                    this.anyAttrField = value;
                }
            }
            
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == "EventBasedType")
                        {
                            if (reader.MoveToAttribute("PreRecordingDuration"))
                            {
                                preRecordingDurationField = Convert.ToInt32(reader.Value);
                                preRecordingDurationFieldSpecified = true;
                                
                            }
                            if (reader.MoveToAttribute("PostRecordingDuration"))
                            {
                                postRecordingDurationField = Convert.ToInt32(reader.Value);
                                postRecordingDurationFieldSpecified = true;
                            }
                            if (reader.MoveToAttribute("RecordingDuration"))
                            {
                                recordingDurationField = Convert.ToInt32(reader.Value);
                                recordingDurationFieldSpecified = true;
                            }
                            if (reader.MoveToAttribute("Name"))
                            {
                                string[] names = reader.Value.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                                if (names != null && names.Length > 0)
                                {
                                    eventTypesField = new EventTypesType[names.Length];
                                    for (int i=0; i<names.Length; i++)
                                    {
                                        eventTypesField[i] = (EventTypesType)Enum.Parse(typeof(EventTypesType), names[i]);
                                    }
                                }
                            }
                            reader.MoveToElement();
                        }
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("EventBased", "http://fenrero.com/wsdl/ver10/edgestorage/schema");
                writer.WriteStartElement("EventBasedType", "http://fenrero.com/wsdl/ver10/edgestorage/schema");

                if (this.PreRecordingDurationSpecified)
                {
                    writer.WriteAttributeString("PreRecordingDuration", preRecordingDurationField.ToString());
                }
                if (this.PostRecordingDurationSpecified)
                {
                    writer.WriteAttributeString("PostRecordingDuration", postRecordingDurationField.ToString());
                }
                if (this.RecordingDurationSpecified)
                {
                    writer.WriteAttributeString("RecordingDuration", recordingDurationField.ToString());
                }
                if (eventTypesField != null)
                {
                    writer.WriteAttributeString("EventTypes", string.Join(",", eventTypesField));
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class ContinuousRecordingType : IXmlSerializable
        {
        
            private System.Xml.XmlElement[] anyField;
        
            private System.Xml.XmlAttribute[] anyAttrField;
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAnyElementAttribute()]
            public System.Xml.XmlElement[] Any
            {
                get
                {
                    return this.anyField;
                }
                set
                {
                    this.anyField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlAnyAttributeAttribute()]
            public System.Xml.XmlAttribute[] AnyAttr
            {
                get
                {
                    return this.anyAttrField;
                }
                set
                {
                    this.anyAttrField = value;
                }
            }
            
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("Continuous", "http://fenrero.com/wsdl/ver10/edgestorage/schema");
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class RecordingTypeType : IXmlSerializable
        {
        
            private ContinuousRecordingType continuousField;
        
            private EventBasedRecordingType eventBasedField;

            /// <remarks/>
            public ContinuousRecordingType Continuous
            {
                get
                {
                    return this.continuousField;
                }
                set
                {
                    this.continuousField = value;
                }
            }
        
            /// <remarks/>
            public EventBasedRecordingType EventBased
            {
                get
                {
                    return this.eventBasedField;
                }
                set
                {
                    this.eventBasedField = value;
                }
            }
            
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Continuous")
                        {
                            continuousField = new ContinuousRecordingType();
                            continuousField.ReadXml(reader.ReadSubtree());
                        }
                        else if(reader.LocalName == "EventBased")
                        {
                            eventBasedField = new EventBasedRecordingType();
                            eventBasedField.ReadXml(reader.ReadSubtree());
                        }
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("RecordingTypes", "http://fenrero.com/wsdl/ver10/edgestorage/schema");
                if (continuousField != null)
                {
                    continuousField.WriteXml(writer);
                }
                if (eventBasedField != null)
                {
                    eventBasedField.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class RecordingPolicyType : IXmlSerializable
        {
        
            private RotationType rotationField;
        
            private int rotationDaysField;
        
            private bool rotationDaysFieldSpecified;

            /// <remarks/>
            public RotationType Rotation
            {
                get
                {
                    return this.rotationField;
                }
                set
                {
                    this.rotationField = value;
                }
            }
        
            /// <remarks/>
            public int RotationDays
            {
                get
                {
                    return this.rotationDaysField;
                }
                set
                {
                    this.rotationDaysField = value;
                }
            }
        
            /// <remarks/>
            [System.Xml.Serialization.XmlIgnoreAttribute()]
            public bool RotationDaysSpecified
            {
                get
                {
                    return this.rotationDaysFieldSpecified;
                }
                set
                {
                    this.rotationDaysFieldSpecified = value;
                }
            }
            
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Rotation")
                        {
                            rotationField = (RotationType)Enum.Parse(typeof(RotationType), reader.ReadString());
                        }
                        else if (reader.LocalName == "RotationDays")
                        {
                            rotationDaysField = Convert.ToInt32(reader.ReadString());
                            rotationDaysFieldSpecified = true;
                        }
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("RecordingPolicy", "http://fenrero.com/wsdl/ver10/edgestorage/schema");

                writer.WriteElementString("Rotation", rotationField.ToString());
                if(rotationDaysFieldSpecified)
                {
                    writer.WriteElementString("RotationDays", rotationDaysField.ToString());
                }
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class RecordingConfig : IXmlSerializable
        {
        
            private string storageNameField;
        
            private bool recordingEnabledField;
        
            private RecordingPolicyType recordingPolicyField;
        
            private RecordingTypeType recordingTypesField;

            /// <remarks/>
            public string StorageName
            {
                get
                {
                    return this.storageNameField;
                }
                set
                {
                    this.storageNameField = value;
                }
            }
        
            /// <remarks/>
            public bool RecordingEnabled
            {
                get
                {
                    return this.recordingEnabledField;
                }
                set
                {
                    this.recordingEnabledField = value;
                }
            }
        
            /// <remarks/>
            public RecordingPolicyType RecordingPolicy
            {
                get
                {
                    return this.recordingPolicyField;
                }
                set
                {
                    this.recordingPolicyField = value;
                }
            }
        
            /// <remarks/>
            public RecordingTypeType RecordingTypes
            {
                get
                {
                    return this.recordingTypesField;
                }
                set
                {
                    this.recordingTypesField = value;
                }
            }
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == "StorageName")
                        {
                            storageNameField = reader.ReadString();
                        }
                        else if (reader.LocalName == "RecordingEnabled")
                        {
                            recordingEnabledField = Convert.ToBoolean(reader.ReadString());
                        }
                        else if (reader.LocalName == "RecordingPolicy")
                        {
                            recordingPolicyField = new RecordingPolicyType();
                            recordingPolicyField.ReadXml(reader.ReadSubtree());
                        }
                        else if (reader.LocalName == "RecordingTypes")
                        {
                            recordingTypesField = new RecordingTypeType();
                            recordingTypesField.ReadXml(reader.ReadSubtree());
                        }
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("RecordingConfig", "http://fenrero.com/wsdl/ver10/edgestorage/schema");
                writer.WriteElementString("StorageName", storageNameField);
                writer.WriteElementString("RecordingEnabled",recordingEnabledField?"true":"false");
                if (recordingPolicyField != null)
                {
                    recordingPolicyField.WriteXml(writer);
                }
                if (recordingTypesField != null)
                {
                    recordingTypesField.WriteXml(writer);
                }
                writer.WriteEndElement();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
        public class RecordingConfigType: IXmlSerializable
        {
        
            private RecordingConfig recordingConfigField;

            /// <remarks/>
            public RecordingConfig RecordingConfig
            {
                get
                {
                    return this.recordingConfigField;
                }
                set
                {
                    this.recordingConfigField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (reader.LocalName == "Configuration")
                        {
                            recordingConfigField = new RecordingConfig();
                            recordingConfigField.ReadXml(reader.ReadSubtree());
                        }
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("Configuration", "http://fenrero.com/wsdl/ver10/edgestorage");

                recordingConfigField.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

    }
    #pragma warning restore 1591
}
