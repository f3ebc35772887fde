/*
 * Turns a Media2 GetServiceCapabilitiesResponse object into XML in the ONVIF media namespace by
 * walking its object graph depth first. Write6 starts the document and hands the root to Write5,
 * which delegates its Capabilities child to Write4, which in turn calls Write2 for profile
 * capabilities and Write3 for streaming capabilities. Each nested writer does the same steps in
 * order: handle null, reject subclasses unless an xsi:type is wanted, open the element, write
 * attributes, write child elements, then close. An optional boolean attribute is written only when
 * its matching Specified flag is true.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetServiceCapabilitiesResponse
{
  using System;
  using System.Xml.Serialization;

  
  public class XmlSerializationWriterGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationWriter
  {
    public void Write6_GetServiceCapabilitiesResponse(object o)
    {
      this.WriteStartDocument();
      // A null response still yields an empty root element, so the output document is never left
      // without one.
      if ((o == null))
      {
        this.WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/media/wsdl");
        return;
      }
      TopLevelElement();
      // The cast throws if o is some other type, so callers must pass a
      // GetServiceCapabilitiesResponse or null.
      this.Write5_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse)(o)), false, false);
    }

    void Write5_GetServiceCapabilitiesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse o, bool isNullable, bool needType)
    {
      if ((object)o == null) {
        if (isNullable) this.WriteNullTagLiteral(n, ns);
        return;
      }
      // With needType false no xsi:type is written, so a subclass instance would be unreadable as
      // its own type; it is rejected with an exception instead.
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetServiceCapabilitiesResponse)) throw this.CreateUnknownTypeException(o);
      this.WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
      // isNullable is false here, so a null Capabilities is left out entirely rather than written
      // as a nil element.
      this.Write4_Capabilities2(@"Capabilities", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.Common.Capabilities2)o.@Capabilities), false, false);
      this.WriteEndElement(o);
    }

    void Write4_Capabilities2(string n, string ns, global::Ion.Services.Web.OnVif.Media2.Common.Capabilities2 o, bool isNullable, bool needType)
    {
      if ((object)o == null) {
        if (isNullable) this.WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.Common.Capabilities2)) throw this.CreateUnknownTypeException(o);
      this.WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType(@"Capabilities2", @"http://www.onvif.org/ver20/media/wsdl");
      // Each attribute is gated by its Specified flag, not by its value: SnapshotUri true with
      // SnapshotUriSpecified false writes nothing, while false with the flag set writes
      // SnapshotUri="false".
      if (o.@SnapshotUriSpecified) {
        WriteAttribute("SnapshotUri", @"", System.Xml.XmlConvert.ToString((Boolean)o.@SnapshotUri));
      }
      if (o.@RotationSpecified) {
        WriteAttribute("Rotation", @"", System.Xml.XmlConvert.ToString((Boolean)o.@Rotation));
      }
      if (o.@VideoSourceModeSpecified) {
        WriteAttribute("VideoSourceMode", @"", System.Xml.XmlConvert.ToString((Boolean)o.@VideoSourceMode));
      }
      if (o.@OSDSpecified) {
        WriteAttribute("OSD", @"", System.Xml.XmlConvert.ToString((Boolean)o.@OSD));
      }
      if (o.@TemporaryOSDTextSpecified) {
        WriteAttribute("TemporaryOSDText", @"", System.Xml.XmlConvert.ToString((Boolean)o.@TemporaryOSDText));
      }
      if (o.@MaskSpecified) {
        WriteAttribute("Mask", @"", System.Xml.XmlConvert.ToString((Boolean)o.@Mask));
      }
      if (o.@SourceMaskSpecified) {
        WriteAttribute("SourceMask", @"", System.Xml.XmlConvert.ToString((Boolean)o.@SourceMask));
      }
      // All attributes, known and wildcard, must be written before any child element is started,
      // because an attribute can no longer be added once element content begins.
      global::System.Xml.XmlAttribute[] anyAttr = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (anyAttr != null) {
        for (int i = 0; i < anyAttr.Length; i++) {
          global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)anyAttr[i]);
          this.WriteXmlAttribute(attr, o);
        }
      }
      // Children are written in a fixed order: ProfileCapabilities, then StreamingCapabilities,
      // then any wildcard elements; changing this order changes the element sequence in the
      // output.
      this.Write2_ProfileCapabilities1(@"ProfileCapabilities", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.Common.ProfileCapabilities1)o.@ProfileCapabilities), false, false);
      this.Write3_StreamingCapabilities(@"StreamingCapabilities", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.Common.StreamingCapabilities)o.@StreamingCapabilities), false, false);
      global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])o.@Any);
      if (a != null) {
        for (int ia = 0; ia < a.Length; ia++) {
          // The empty name with the last argument true writes each stored XmlElement under its own
          // name and namespace.
          this.WriteElementLiteral(((global::System.Xml.XmlNode)a[ia]), "", null, false, true);
        }
      }
      this.WriteEndElement(o);
    }

    void Write3_StreamingCapabilities(string n, string ns, global::Ion.Services.Web.OnVif.Media2.Common.StreamingCapabilities o, bool isNullable, bool needType)
    {
      if ((object)o == null) {
        if (isNullable) this.WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.Common.StreamingCapabilities)) throw this.CreateUnknownTypeException(o);
      this.WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType(@"StreamingCapabilities", @"http://www.onvif.org/ver20/media/wsdl");
      if (o.@RTSPStreamingSpecified) {
        WriteAttribute("RTSPStreaming", @"", System.Xml.XmlConvert.ToString((Boolean)o.@RTSPStreaming));
      }
      if (o.@RTPMulticastSpecified) {
        WriteAttribute("RTPMulticast", @"", System.Xml.XmlConvert.ToString((Boolean)o.@RTPMulticast));
      }
      if (o.@RTP_RTSP_TCPSpecified) {
        WriteAttribute("RTP_RTSP_TCP", @"", System.Xml.XmlConvert.ToString((Boolean)o.@RTP_RTSP_TCP));
      }
      if (o.@NonAggregateControlSpecified) {
        WriteAttribute("NonAggregateControl", @"", System.Xml.XmlConvert.ToString((Boolean)o.@NonAggregateControl));
      }
      // Unlike the boolean attributes, RTSPWebSocketUri has no Specified flag and is passed
      // straight from the property.
      WriteAttribute("RTSPWebSocketUri", @"", ((global::System.String)o.@RTSPWebSocketUri));
      if (o.@AutoStartMulticastSpecified) {
        WriteAttribute("AutoStartMulticast", @"", System.Xml.XmlConvert.ToString((Boolean)o.@AutoStartMulticast));
      }
      global::System.Xml.XmlAttribute[] anyAttr = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (anyAttr != null) {
        for (int i = 0; i < anyAttr.Length; i++) {
          global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)anyAttr[i]);
          this.WriteXmlAttribute(attr, o);
        }
      }
      global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])o.@Any);
      if (a != null) {
        for (int ia = 0; ia < a.Length; ia++) {
          this.WriteElementLiteral(((global::System.Xml.XmlNode)a[ia]), "", null, false, true);
        }
      }
      this.WriteEndElement(o);
    }

    void Write2_ProfileCapabilities1(string n, string ns, global::Ion.Services.Web.OnVif.Media2.Common.ProfileCapabilities1 o, bool isNullable, bool needType)
    {
      if ((object)o == null) {
        if (isNullable) this.WriteNullTagLiteral(n, ns);
        return;
      }
      if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.Common.ProfileCapabilities1)) throw this.CreateUnknownTypeException(o);
      this.WriteStartElement(n, ns, o, false, null);
      if (needType) WriteXsiType(@"ProfileCapabilities", @"http://www.onvif.org/ver20/media/wsdl");
      if (o.@MaximumNumberOfProfilesSpecified) {
        // The integer is formatted with XmlConvert, giving culture-independent digits such as "5".
        WriteAttribute("MaximumNumberOfProfiles", @"", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@MaximumNumberOfProfiles)));
      }
      {
        // The string array becomes one space-separated list attribute: {"A", "B"} gives
        // ConfigurationsSupported="A B". A null array omits the attribute, while an empty array
        // writes it with an empty value.
        global::System.String[] values = ((global::System.String[])o.@ConfigurationsSupported);
        if (values != null) {
          {
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
            sb.Append(@"");
            for (int ia = 0; ia < values.Length; ia++) {
              global::System.String s = values[ia];
              if (ia > 0) sb.Append(" ");
              
              sb.Append(s);
            }
            WriteAttribute(@"ConfigurationsSupported", @"", sb.ToString());
          }
        }
      }
      global::System.Xml.XmlAttribute[] anyAttr = ((global::System.Xml.XmlAttribute[])o.@AnyAttr);
      if (anyAttr != null) {
        for (int i = 0; i < anyAttr.Length; i++) {
          global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)anyAttr[i]);
          this.WriteXmlAttribute(attr, o);
        }
      }
      global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])o.@Any);
      if (a != null) {
        for (int ia = 0; ia < a.Length; ia++) {
          this.WriteElementLiteral(((global::System.Xml.XmlNode)a[ia]), "", null, false, true);
        }
      }
      this.WriteEndElement(o);
    }

    /// <summary>
    /// No callbacks are registered, since every type here is handled by the methods above.
    /// </summary>
    protected override void InitCallbacks()
    {
    }
  }
}
