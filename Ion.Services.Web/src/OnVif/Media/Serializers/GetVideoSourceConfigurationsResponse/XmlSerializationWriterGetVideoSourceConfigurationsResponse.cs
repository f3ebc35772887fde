/*
 * Writes a GetVideoSourceConfigurationsResponse object graph as XML through the
 * XmlSerializationWriter base class. Write75_Item is the public entry: it starts the document and
 * hands the root to Write74_Item, which writes one Configurations element per array entry. Each
 * entry then descends through VideoSourceConfiguration, its Bounds rectangle and its Extension
 * chain of Rotate, RotateExtension and a second extension; each private method opens its element,
 * writes attributes, then child elements in a fixed order, and closes it. The root element uses
 * the media wsdl namespace, while configuration content uses the schema namespace. Each element
 * writer returns without output for a null object, because every caller passes isNullable false,
 * and throws when needType is false and the runtime type is a subclass.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourceConfigurationsResponse
{

public class XmlSerializationWriterGetVideoSourceConfigurationsResponse : global::System.Xml.Serialization.XmlSerializationWriter
{
    /// <summary>
    /// A null argument yields an empty root element instead of an exception. A non-null argument
    /// must be a GetVideoSourceConfigurationsResponse, or the cast below throws.
    /// </summary>
    public void Write75_Item(object o)
    {
        WriteStartDocument();
        if (o == null)
        {
            WriteEmptyTag(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
            return;
        }
        // Marks the next element as the top-level one before it is written.
        TopLevelElement();
        Write74_Item(@"GetVideoSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse)o), false, false);
    }
    
    /// <summary>
    /// Writes the response element itself. Its only caller passes isNullable and needType as false,
    /// so a null response produces nothing here and a subtype is rejected.
    /// </summary>
    private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        // An exact type match is required, so an instance of a derived class throws here rather
        // than being written without its extra members.
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
        {
            global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[] configurations = (global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])((global::Ion.Services.Web.OnVif.Media.GetVideoSourceConfigurationsResponse)o).Configurations;
            // A null Configurations array and an empty one both produce a response element with no
            // children.
            if (configurations != null)
            {
                // Entries become repeated sibling Configurations elements with no wrapping list
                // element. A null entry is skipped because Write73 is called with isNullable
                // false.
                for (int i = 0; i < ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])configurations).Length; i++)
                {
                    Write73_VideoSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration[])configurations)[i], false, false);
                }
            }
        }
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes one configuration in this order: the token attribute, any extra attributes, then
    /// Name, UseCount, SourceToken, Bounds, the arbitrary elements and Extension. Attributes must
    /// come before the first child element, which is why they are written first.
    /// </summary>
    private void Write73_VideoSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfiguration", @"http://www.onvif.org/ver10/schema");
        // The token goes in the empty namespace, so it is an unqualified attribute on the element.
        WriteAttribute(@"token", @"", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@token);
        {
            global::System.Xml.XmlAttribute[] attributes = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).AnyAttr;
            if (attributes != null)
            {
                for (int i = 0; i < ((global::System.Xml.XmlAttribute[])attributes).Length; i++)
                {
                    global::System.Xml.XmlAttribute attribute = ((global::System.Xml.XmlAttribute[])attributes)[i];
                    {
                        // Each collected extra attribute is copied onto the current element as it
                        // stands.
                        WriteXmlAttribute(attribute, o);
                    }
                }
            }
        }
        WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@Name);
        // XmlConvert formats the int without regard to culture, so 1234 becomes "1234" with no
        // group separators. The raw write skips escaping because digits and a sign need none.
        WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@UseCount));
        WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@SourceToken);
        // Bounds and Extension are passed with isNullable false, so a null value omits the element
        // entirely instead of writing a nil marker.
        Write67_IntRectangle(@"Bounds", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@Bounds, false, false);
        global::System.Xml.XmlElement[] elements = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).Any;
        if (elements != null)
        {
            for (int i = 0; i < ((global::System.Xml.XmlElement[])elements).Length; i++)
            {
                if (((((global::System.Xml.XmlElement[])elements)[i] != null) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlElement)) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlNode))
                    throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement[])elements)[i]);
                // With no name supplied and the any flag set, each arbitrary element is written
                // out as a node under its own name and namespace.
                WriteElementLiteral((((global::System.Xml.XmlElement[])elements)[i] as global::System.Xml.XmlNode), @"", null, false, true);
            }
        }
        Write72_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfiguration)o).@Extension, false, false);
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes the first extension level: Rotate, then the nested second extension. Each is left out
    /// when it is null.
    /// </summary>
    private void Write72_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfigurationExtension", @"http://www.onvif.org/ver10/schema");
        Write70_Rotate(@"Rotate", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o).@Rotate, false, false);
        Write71_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension)o).@Extension, false, false);
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Writes the innermost extension, which carries only arbitrary child elements copied out as
    /// nodes.
    /// </summary>
    private void Write71_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2 o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"VideoSourceConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
        {
            global::System.Xml.XmlElement[] elements = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoSourceConfigurationExtension2)o).Any;
            if (elements != null)
            {
                for (int i = 0; i < ((global::System.Xml.XmlElement[])elements).Length; i++)
                {
                    if (((((global::System.Xml.XmlElement[])elements)[i] != null) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlElement)) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlNode))
                        throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement[])elements)[i]);
                    WriteElementLiteral((((global::System.Xml.XmlElement[])elements)[i] as global::System.Xml.XmlNode), @"", null, false, true);
                }
            }
        }
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Mode is written every time. Degree is written only when DegreeSpecified is true, because a
    /// float member cannot be null on its own.
    /// </summary>
    private void Write70_Rotate(string n, string ns, global::Ion.Services.Web.OnVif.Common.Rotate o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Rotate))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Rotate", @"http://www.onvif.org/ver10/schema");
        {
            global::System.Xml.XmlAttribute[] attributes = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.Rotate)o).AnyAttr;
            if (attributes != null)
            {
                for (int i = 0; i < ((global::System.Xml.XmlAttribute[])attributes).Length; i++)
                {
                    global::System.Xml.XmlAttribute attribute = ((global::System.Xml.XmlAttribute[])attributes)[i];
                    {
                        WriteXmlAttribute(attribute, o);
                    }
                }
            }
        }
        WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write68_RotateMode(((global::Ion.Services.Web.OnVif.Common.Rotate)o).@Mode));
        // For example, Degree 90 with DegreeSpecified false produces no Degree element at all.
        if (((global::Ion.Services.Web.OnVif.Common.Rotate)o).@DegreeSpecified) {
            // XmlConvert formats the float invariantly, so 90.5 is written as "90.5" in any
            // locale.
            WriteElementStringRaw(@"Degree", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Single)((global::Ion.Services.Web.OnVif.Common.Rotate)o).@Degree));
        }
        Write69_RotateExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Rotate)o).@Extension, false, false);
        WriteEndElement(o);
    }
    
    /// <summary>
    /// RotateExtension holds only arbitrary elements, which are written the same way as the other
    /// wildcard lists.
    /// </summary>
    private void Write69_RotateExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RotateExtension o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RotateExtension))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"RotateExtension", @"http://www.onvif.org/ver10/schema");
        {
            global::System.Xml.XmlElement[] elements = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.RotateExtension)o).Any;
            if (elements != null)
            {
                for (int i = 0; i < ((global::System.Xml.XmlElement[])elements).Length; i++)
                {
                    if (((((global::System.Xml.XmlElement[])elements)[i] != null) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlElement)) && !(((global::System.Xml.XmlElement[])elements)[i] is global::System.Xml.XmlNode))
                        throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement[])elements)[i]);
                    WriteElementLiteral((((global::System.Xml.XmlElement[])elements)[i] as global::System.Xml.XmlNode), @"", null, false, true);
                }
            }
        }
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Maps the enum value to its schema text; for example, RotateMode.AUTO becomes "AUTO".
    /// </summary>
    private string Write68_RotateMode(global::Ion.Services.Web.OnVif.Common.RotateMode v)
    {
        string s = null;
        switch (v)
        {
            case global::Ion.Services.Web.OnVif.Common.RotateMode.OFF: s = @"OFF";
            break;
            case global::Ion.Services.Web.OnVif.Common.RotateMode.ON: s = @"ON";
            break;
            case global::Ion.Services.Web.OnVif.Common.RotateMode.AUTO: s = @"AUTO";
            break;
            // A value outside the three named members, such as an integer cast to RotateMode,
            // throws. The message carries the number formatted in the invariant culture.
            default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RotateMode");
        }
        return s;
    }
    
    /// <summary>
    /// Writes the rectangle as four unqualified integer attributes with no children. For example,
    /// x=0, y=0, width=1920, height=1080 gives x="0" y="0" width="1920" height="1080".
    /// </summary>
    private void Write67_IntRectangle(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRectangle o, bool isNullable, bool needType)
    {
        if ((object)o == null)
        {
            if (isNullable) WriteNullTagLiteral(n, ns);
            return;
        }
        if (!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRectangle))) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"IntRectangle", @"http://www.onvif.org/ver10/schema");
        WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).@x));
        WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).@y));
        WriteAttribute(@"width", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).@width));
        WriteAttribute(@"height", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.IntRectangle)o).@height));
        WriteEndElement(o);
    }
    
    /// <summary>
    /// Left empty; this writer registers no type callbacks.
    /// </summary>
    protected override void InitCallbacks()
    {
    }
}
}
