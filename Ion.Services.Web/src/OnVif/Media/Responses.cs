/*
 * Defines empty reply types for the ver10 media namespace. Each class implements IXmlSerializable
 * by hand, so XmlSerializer calls its ReadXml and WriteXml instead of mapping properties. No class
 * carries any state. Reading passes XmlMember.ReadContent a callback that skips whatever node it
 * receives, and writing emits one empty element named after the class. Each literal element name
 * in WriteXml must stay in step with its class name. The XmlRoot attributes use the class names as
 * root names because none of them sets ElementName. GetSchema returns null throughout, the value
 * the IXmlSerializable contract asks for.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media
{
    /// <summary>
    /// Root element AddVideoSourceConfigurationResponse in the ver10 media namespace; IsNullable =
    /// false keeps the serializer from emitting xsi:nil for a null instance.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddVideoSourceConfigurationResponse : IXmlSerializable
    {
        /// <summary>
        /// Null is what the IXmlSerializable contract asks GetSchema to return; nothing in these
        /// types supplies a schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Content is discarded: the callback skips each node it is handed, so a reply with
            // extra children still reads as an empty object.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddVideoSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // With nothing written between start and end, XmlWriter closes this as a self-closing
            // element and declares the ver10 media namespace if it is not already in scope.
            writer.WriteStartElement("AddVideoSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Renaming this class changes the root name the XmlRoot attribute implies but not the literal
    /// in WriteXml, so both must be edited together.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddVideoEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Children are skipped rather than parsed, so no field on this object reflects
            // anything received.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddVideoEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("AddVideoEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Holds no properties; only the presence of the element matters, both when read and when
    /// written.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddAudioSourceConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddAudioSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // The element name and namespace are literals; a typo here would write a root that no
            // longer matches this type's XmlRoot mapping.
            writer.WriteStartElement("AddAudioSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Like its siblings, this type defines only the three IXmlSerializable members and no data.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddAudioEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Whatever the element contains, including unknown children, leaves no trace in the
            // object.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddAudioEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("AddAudioEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Maps an empty AddAudioOutputConfigurationResponse element in the ver10 media namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddAudioOutputConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddAudioOutputConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Emits an element with no attributes and no children, which XmlWriter writes in its
            // short form ending with a slash.
            writer.WriteStartElement("AddAudioOutputConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Same skip-on-read, empty-on-write pattern as the audio and video types above.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddPTZConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The lambda receives the reader as child and skips the node it is positioned on.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddPTZConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("AddPTZConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// With no state, an instance read from XML and a freshly constructed one write identical
    /// output.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class AddMetadataConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole AddMetadataConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Writes no attributes of its own; any prefix comes from the writer's namespace
            // handling.
            writer.WriteStartElement("AddMetadataConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The remove types mirror the add types above: same namespace, same empty content.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveVideoSourceConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Skipping each child moves the reader past content this type has no members for.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveVideoSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("RemoveVideoSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The root name comes from the class name because XmlRoot sets only the namespace and
    /// nullability.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveVideoEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveVideoEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Start and end are written back to back, so the element is empty whatever the
            // instance holds.
            writer.WriteStartElement("RemoveVideoEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Carries no token or other data; callers learn only that the element was present.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveAudioSourceConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Unexpected children are skipped, not rejected.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveAudioSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("RemoveAudioSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty RemoveAudioEncoderConfigurationResponse mapping in the ver10 media namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveAudioEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveAudioEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // This namespace literal must match the one in the XmlRoot attribute, or writing and
            // reading disagree on the element's namespace.
            writer.WriteStartElement("RemoveAudioEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The implicit parameterless constructor is what lets XmlSerializer create an instance before
    /// calling ReadXml.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveAudioOutputConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveAudioOutputConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Produces the same output on every call, as there is no state to vary it.
            writer.WriteStartElement("RemoveAudioOutputConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty type mapped the same way as the other remove types.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemovePTZConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Skipped children are not kept anywhere, so nothing can be read back from this object
            // afterwards.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemovePTZConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("RemovePTZConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// No members beyond the three IXmlSerializable methods.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class RemoveMetadataConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole RemoveMetadataConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Self-closing element with the class name in the ver10 media namespace.
            writer.WriteStartElement("RemoveMetadataConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The set types follow the same empty pattern as the add and remove types.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetVideoSourceConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // A reply with children still deserializes; those children are skipped and lost.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetVideoSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetVideoSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Maps SetVideoEncoderConfigurationResponse; no properties exist to carry returned values.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetVideoEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetVideoEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Hard-coded name; keep it identical to the class name that XmlRoot uses for the root.
            writer.WriteStartElement("SetVideoEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A class of the same name exists in the Media2 namespace and uses the ver20 XML namespace
    /// instead of this ver10 one.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetAudioSourceConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetAudioSourceConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Writes the ver10 namespace, whereas the Media2 type of the same name writes ver20.
            writer.WriteStartElement("SetAudioSourceConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Also has a same-named Media2 counterpart; the C# namespace keeps the two apart.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetAudioEncoderConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The namespace of child nodes is never checked, since each child is skipped
            // regardless.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetAudioEncoderConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetAudioEncoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty SetMetadataConfigurationResponse mapping, with a ver20 twin in the Media2 namespace.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetMetadataConfigurationResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetMetadataConfigurationResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // No attributes are written, so attributes present on a read element are not
            // reproduced.
            writer.WriteStartElement("SetMetadataConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Maps the empty SetSynchronizationPointResponse element.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class SetSynchronizationPointResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Any content is skipped child by child.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole SetSynchronizationPointResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SetSynchronizationPointResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty reply type; the stop counterpart follows as its own class.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class StartMulticastStreamingResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Nothing from the element's children is read; each is skipped.
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole StartMulticastStreamingResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("StartMulticastStreamingResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Empty type mapped like StartMulticastStreamingResponse.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class StopMulticastStreamingResponse : IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlMember.ReadContent(reader, child => child.Skip());
        }

        /// <summary>
        /// Writes the whole StopMulticastStreamingResponse element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Emits an empty element in the ver10 media namespace, like the others in this
            // namespace block.
            writer.WriteStartElement("StopMulticastStreamingResponse", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteEndElement();
        }
    }
}
