namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAnalyticsConfigurationsResponse {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "8.0.2007.1")]
    public class XmlSerializationWriterGetAnalyticsConfigurationsResponse : global::System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write84_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetAnalyticsConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write83_Item("GetAnalyticsConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse)(o)), false, false);
        }

        private void Write83_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a = ((global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(o.Configurations));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    Write82_VideoAnalyticsConfiguration("Configurations", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration)(a[i])), false, false);
                }
            }
            WriteEndElement(o);
        }

        private void Write82_VideoAnalyticsConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("VideoAnalyticsConfiguration", "http://www.onvif.org/ver10/schema");
            WriteAttribute("token", "", ((global::System.String)(o.token)));
            global::System.Xml.XmlAttribute[] a1 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    global::System.Xml.XmlAttribute a2 = ((global::System.Xml.XmlAttribute)(a1[i]));
                    {
                        WriteXmlAttribute(a2, o);
                    }
                }
            }
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((global::System.String)(o.Name)));
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            Write57_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            Write81_RuleEngineConfiguration("RuleEngineConfiguration", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration)(o.RuleEngineConfiguration)), false, false);
            global::System.Xml.XmlElement[] a3 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a3 != null)) {
                for (int i = 0; (i < a3.Length); i = (i + 1)) {
                    if (((a3[i] != null) 
                                || (a3[i] == null))) {
                        WriteElementLiteral(a3[i], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a3[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write81_RuleEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RuleEngineConfiguration", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    global::System.Xml.XmlAttribute a1 = ((global::System.Xml.XmlAttribute)(a[i]));
                    {
                        WriteXmlAttribute(a1, o);
                    }
                }
            }
            global::Ion.Services.Web.OnVif.Common.Config[] a2 = ((global::Ion.Services.Web.OnVif.Common.Config[])(o.Rule));
            if ((a2 != null)) {
                for (int i = 0; (i < a2.Length); i = (i + 1)) {
                    Write9_Config("Rule", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)(a2[i])), false, false);
                }
            }
            Write80_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        private void Write80_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RuleEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    if (((a[i] != null) 
                                || (a[i] == null))) {
                        WriteElementLiteral(a[i], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write9_Config(string n, string ns, global::Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Config)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((global::System.String)(o.Name)));
            WriteAttribute("Type", "", FromXmlQualifiedName(o.Type));
            Write8_ItemList("Parameters", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            WriteEndElement(o);
        }
        
        private void Write8_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemList)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ItemList", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    global::System.Xml.XmlAttribute a1 = ((global::System.Xml.XmlAttribute)(a[i]));
                    {
                        WriteXmlAttribute(a1, o);
                    }
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a2 = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a2 != null)) {
                for (int i = 0; (i < a2.Length); i = (i + 1)) {
                    Write5_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a2[i])), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a3 = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a3 != null)) {
                for (int i = 0; (i < a3.Length); i = (i + 1)) {
                    Write6_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)(a3[i])), false, false);
                }
            }
            Write7_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }

        private void Write7_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ItemListExtension", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    if (((a[i] != null) 
                                || (a[i] == null))) {
                        WriteElementLiteral(a[i], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write6_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((global::System.String)(o.Name)));
            if (((o.Any != null) 
                        || (o.Any == null))) {
                WriteElementLiteral(o.Any, "", null, false, true);
            }
            else {
                throw CreateInvalidAnyTypeException(o.Any);
            }
            WriteEndElement(o);
        }

        private void Write5_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((global::System.String)(o.Name)));
            WriteAttribute("Value", "", ((global::System.String)(o.Value)));
            WriteEndElement(o);
        }

        private void Write57_AnalyticsEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    global::System.Xml.XmlAttribute a1 = ((global::System.Xml.XmlAttribute)(a[i]));
                    {
                        WriteXmlAttribute(a1, o);
                    }
                }
            }
            global::Ion.Services.Web.OnVif.Common.Config[] a2 = ((global::Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a2 != null)) {
                for (int i = 0; (i < a2.Length); i = (i + 1)) {
                    Write9_Config("AnalyticsModule", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)(a2[i])), false, false);
                }
            }
            Write56_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        private void Write56_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AnalyticsEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    if (((a[i] != null) 
                                || (a[i] == null))) {
                        WriteElementLiteral(a[i], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}
