/*
 * Turns a SetNetworkInterfaces request object into XML through the XmlSerializationWriter base
 * class. Write23_SetNetworkInterfaces is the entry point. It starts the document and hands the
 * object to a chain of private writers, each emitting one element for one type and calling the
 * writer for each nested type, down to link settings, IPv4/IPv6 addresses and the Dot3/Dot11
 * extension data. Enum fields go through small switch methods that return the schema text for each
 * member. Every nested call in this class passes isNullable and needType as false, so null
 * children are left out and subclasses are rejected rather than tagged with xsi:type.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfaces
{
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Device;
    using System.Globalization;

    /// <summary>
    /// Holds no fields of its own; every method writes through the base class's writer, so the
    /// element order in the output is exactly the order of the calls below.
    /// </summary>
    public class XmlSerializationWriterSetNetworkInterfaces : XmlSerializationWriter
    {
      /// <summary>
      /// Public entry point. A null argument still yields a document holding only an empty
      /// SetNetworkInterfaces element in the device namespace. Otherwise the cast requires a
      /// SetNetworkInterfaces instance (an unrelated type throws InvalidCastException), and Write22
      /// then rejects subclasses.
      /// </summary>
      public void Write23_SetNetworkInterfaces(object o)
      {
        // WriteStartDocument runs before the null check, so the null path also starts the document
        // before writing its single empty tag.
        WriteStartDocument();
        if (o == null)
        {
          WriteEmptyTag(@"SetNetworkInterfaces", @"http://www.onvif.org/ver10/device/wsdl");
          return;
        }
        TopLevelElement();
        Write22_SetNetworkInterfaces(@"SetNetworkInterfaces", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetNetworkInterfaces)o), false, false);
      }

      /// <summary>
      /// Writes the request wrapper: InterfaceToken, then NetworkInterface. Both are in the device
      /// WSDL namespace, while everything inside NetworkInterface uses the schema namespace.
      /// </summary>
      void Write22_SetNetworkInterfaces(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetNetworkInterfaces o, bool isNullable, bool needType)
      {
        // Shared pattern across the element writers: a null object writes a nil element only when
        // isNullable is true. Callers here always pass false, so a null child simply produces no
        // element.
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        // With needType false the runtime type must match exactly. A subclass instance throws
        // through CreateUnknownTypeException instead of being written without its extra members.
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkInterfaces)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
        // InterfaceToken is free text, so it goes through the escaping WriteElementString rather
        // than the Raw variant used for XmlConvert results.
        WriteElementString(@"InterfaceToken", @"http://www.onvif.org/ver10/device/wsdl", ((global::System.String)o.@InterfaceToken));
        Write21_Item(@"NetworkInterface", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration)o.@NetworkInterface), false, false);
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes NetworkInterfaceSetConfiguration in a fixed order: open attributes, then Enabled,
      /// Link, MTU, IPv4, IPv6 and Extension. Moving a call moves that element in the output.
      /// </summary>
      void Write21_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfiguration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"NetworkInterfaceSetConfiguration", @"http://www.onvif.org/ver10/schema");
        {
          // AnyAttr entries are written right after WriteStartElement because attributes can only
          // be added while the start tag is still open. After a child element has been written,
          // that tag is closed.
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        // Enabled is optional. It is written only when EnabledSpecified is true, whatever Enabled
        // holds. Enabled=false with EnabledSpecified=false emits nothing, while
        // EnabledSpecified=true emits <Enabled>false</Enabled>.
        if (o.@EnabledSpecified)
        {
          WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Enabled)));
        }
        // Link, IPv4, IPv6 and Extension have no Specified flag; each is left out only when its
        // property is null.
        Write4_Item(@"Link", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting)o.@Link), false, false);
        // MTU follows the same Specified rule. With MTUSpecified true and MTU 1500, XmlConvert
        // gives the invariant text 1500, written raw because digits need no escaping. This method
        // does no range check, so -1 would be written as -1.
        if (o.@MTUSpecified)
        {
          WriteElementStringRaw(@"MTU", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@MTU)));
        }
        Write6_Item(@"IPv4", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration)o.@IPv4), false, false);
        Write9_Item(@"IPv6", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration)o.@IPv6), false, false);
        Write20_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension)o.@Extension), false, false);
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes the first extension level in this order: wildcard child elements, one Dot3 element
      /// per Dot3Configuration entry, one Dot11 element per Dot11Configuration entry, and last a
      /// nested Extension handled by Write19.
      /// </summary>
      void Write20_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"NetworkInterfaceSetConfigurationExtension", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                // Each wildcard XmlElement is copied through WriteElementLiteral with any set to
                // true, so it keeps its own name and namespace rather than the empty name passed
                // here.
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        {
          // Arrays map to repeated sibling elements with no wrapper. A two-entry Dot3 array yields
          // two consecutive Dot3 elements, and a null or empty array yields none. A null entry
          // inside the array is dropped by Write10's null check.
          global::Ion.Services.Web.OnVif.Common.Dot3Configuration[] a = (global::Ion.Services.Web.OnVif.Common.Dot3Configuration[])o.@Dot3;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              Write10_Dot3Configuration(@"Dot3", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot3Configuration)a[ia]), false, false);
            }
          }
        }
        {
          global::Ion.Services.Web.OnVif.Common.Dot11Configuration[] a = (global::Ion.Services.Web.OnVif.Common.Dot11Configuration[])o.@Dot11;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              Write18_Dot11Configuration(@"Dot11", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11Configuration)a[ia]), false, false);
            }
          }
        }
        // The second-level extension is written last, after all Dot3 and Dot11 entries.
        Write19_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2)o.@Extension), false, false);
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes NetworkInterfaceSetConfigurationExtension2, which carries only wildcard child
      /// elements. An instance whose Any is null or empty still produces an empty Extension
      /// element, since the start and end tags are written regardless.
      /// </summary>
      void Write19_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2 o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkInterfaceSetConfigurationExtension2)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"NetworkInterfaceSetConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes one Dot11 entry in this order: attributes, SSID, Mode, Alias, Priority, Security,
      /// then wildcard children. Extra elements therefore follow the known ones.
      /// </summary>
      void Write18_Dot11Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11Configuration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11Configuration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot11Configuration", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        {
          global::System.Byte[] a = (global::System.Byte[])((global::System.Byte[])o.@SSID);
          // SSID is a byte array, turned into hexadecimal text by the base class's
          // FromByteArrayHex and written raw because hex digits need no escaping. Unlike the
          // optional fields, SSID has no Specified check here.
          WriteElementStringRaw(@"SSID", @"http://www.onvif.org/ver10/schema", FromByteArrayHex(a));
        }
        // Mode is required and goes through Write11. An undefined Dot11StationMode value therefore
        // stops serialization at this point with an exception.
        WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write11_Dot11StationMode(((global::Ion.Services.Web.OnVif.Common.Dot11StationMode)o.@Mode)));
        WriteElementString(@"Alias", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Alias));
        WriteElementString(@"Priority", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Priority));
        // Security is nested through Write17; a null Security property means no Security element.
        Write17_Dot11SecurityConfiguration(@"Security", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration)o.@Security), false, false);
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes Dot11SecurityConfiguration in this order: attributes, Mode, optional Algorithm,
      /// PSK, Dot1X and Extension.
      /// </summary>
      void Write17_Dot11SecurityConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot11SecurityConfiguration", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write12_Dot11SecurityMode(((global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode)o.@Mode)));
        // Algorithm appears only when AlgorithmSpecified is true. The enum is converted only
        // inside this branch, so an undefined Algorithm value with the flag false does not throw.
        if (o.@AlgorithmSpecified)
        {
          WriteElementString(@"Algorithm", @"http://www.onvif.org/ver10/schema", Write13_Dot11Cipher(((global::Ion.Services.Web.OnVif.Common.Dot11Cipher)o.@Algorithm)));
        }
        // PSK is nested through Write15 and omitted when null.
        Write15_Dot11PSKSet(@"PSK", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11PSKSet)o.@PSK), false, false);
        // Dot1X is a plain string and uses the escaping writer.
        WriteElementString(@"Dot1X", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Dot1X));
        Write16_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension)o.@Extension), false, false);
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes the security extension: open attributes first, then wildcard child elements. Unlike
      /// the network-interface extensions, it has no further nested Extension.
      /// </summary>
      void Write16_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot11SecurityConfigurationExtension", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes a PSK set in this order: attributes, Key as hex text, Passphrase, then the PSK
      /// extension.
      /// </summary>
      void Write15_Dot11PSKSet(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11PSKSet o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11PSKSet)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot11PSKSet", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        {
          global::System.Byte[] a = (global::System.Byte[])((global::System.Byte[])o.@Key);
          // Key is encoded the same way as SSID in Write18, through FromByteArrayHex and the Raw
          // writer, with no Specified check.
          WriteElementStringRaw(@"Key", @"http://www.onvif.org/ver10/schema", FromByteArrayHex(a));
        }
        // Passphrase is a string, so it goes through the escaping writer.
        WriteElementString(@"Passphrase", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Passphrase));
        Write14_Dot11PSKSetExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension)o.@Extension), false, false);
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes the PSK extension, which holds only wildcard child elements.
      /// </summary>
      void Write14_Dot11PSKSetExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot11PSKSetExtension", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Maps each Dot11Cipher member to its schema text, which here equals the member name. A
      /// value matching no case, for example 42 when no member has that value, is widened to Int64,
      /// formatted with the invariant culture as 42, and passed to CreateInvalidEnumValueException,
      /// whose result is thrown.
      /// </summary>
      string Write13_Dot11Cipher(global::Ion.Services.Web.OnVif.Common.Dot11Cipher v)
      {
        string s = null;
        switch (v)
        {
          case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.CCMP: s = @"CCMP"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.TKIP: s = @"TKIP"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Any: s = @"Any"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11Cipher.Extended: s = @"Extended"; break;
          default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11Cipher");
        }
        return s;
      }

      /// <summary>
      /// Same pattern for Dot11SecurityMode with five cases; any other value throws.
      /// </summary>
      string Write12_Dot11SecurityMode(global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode v)
      {
        string s = null;
        switch (v)
        {
          case global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode.None: s = @"None"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode.WEP: s = @"WEP"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode.PSK: s = @"PSK"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Dot1X: s = @"Dot1X"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11SecurityMode.Extended: s = @"Extended"; break;
          default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11SecurityMode");
        }
        return s;
      }

      /// <summary>
      /// Adhoc maps to Ad-hoc with a hyphen, so the XML text differs from the C# member name.
      /// Renaming the member leaves the output unchanged, but editing this string changes it.
      /// </summary>
      string Write11_Dot11StationMode(global::Ion.Services.Web.OnVif.Common.Dot11StationMode v)
      {
        string s = null;
        switch (v)
        {
          case global::Ion.Services.Web.OnVif.Common.Dot11StationMode.Adhoc: s = @"Ad-hoc"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11StationMode.Infrastructure: s = @"Infrastructure"; break;
          case global::Ion.Services.Web.OnVif.Common.Dot11StationMode.Extended: s = @"Extended"; break;
          default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11StationMode");
        }
        return s;
      }

      /// <summary>
      /// Writes one Dot3 entry, which has no named fields in this writer: only open attributes and
      /// wildcard child elements. An entry with neither still produces an empty Dot3 element.
      /// </summary>
      void Write10_Dot3Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Dot3Configuration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Dot3Configuration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"Dot3Configuration", @"http://www.onvif.org/ver10/schema");
        {
          global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
              WriteXmlAttribute(attr, o);
            }
          }
        }
        {
          global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.@Any;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              if (((global::System.Xml.XmlElement)a[ia]) != null || (a[ia] == null))
              {
                WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
              }
              else
                throw CreateInvalidAnyTypeException(a[ia]);
            }
          }
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Writes IPv6 settings in the order Enabled, AcceptRouterAdvert, Manual addresses, DHCP.
      /// Enabled, AcceptRouterAdvert and DHCP are each gated by their own Specified flag.
      /// </summary>
      void Write9_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPv6NetworkInterfaceSetConfiguration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"IPv6NetworkInterfaceSetConfiguration", @"http://www.onvif.org/ver10/schema");
        if (o.@EnabledSpecified)
        {
          WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Enabled)));
        }
        if (o.@AcceptRouterAdvertSpecified)
        {
          WriteElementStringRaw(@"AcceptRouterAdvert", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AcceptRouterAdvert)));
        }
        {
          global::Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a = (global::Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])o.@Manual;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              // Each Manual address becomes its own Manual element, in array order.
              Write7_PrefixedIPv6Address(@"Manual", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)a[ia]), false, false);
            }
          }
        }
        // Unlike IPv4, DHCP here is an enum converted by Write8, and the conversion runs only when
        // DHCPSpecified is true.
        if (o.@DHCPSpecified)
        {
          WriteElementString(@"DHCP", @"http://www.onvif.org/ver10/schema", Write8_IPv6DHCPConfiguration(((global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration)o.@DHCP)));
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Maps IPv6DHCPConfiguration to Auto, Stateful, Stateless or Off; any other value throws
      /// through CreateInvalidEnumValueException.
      /// </summary>
      string Write8_IPv6DHCPConfiguration(global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration v)
      {
        string s = null;
        switch (v)
        {
          case global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Auto: s = @"Auto"; break;
          case global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateful: s = @"Stateful"; break;
          case global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Stateless: s = @"Stateless"; break;
          case global::Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.Off: s = @"Off"; break;
          default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration");
        }
        return s;
      }

      /// <summary>
      /// Writes one IPv6 address as Address, then PrefixLength. PrefixLength has no Specified flag
      /// and is always written: 64 becomes &lt;PrefixLength&gt;64&lt;/PrefixLength&gt;, with no
      /// range check here.
      /// </summary>
      void Write7_PrefixedIPv6Address(string n, string ns, global::Ion.Services.Web.OnVif.Common.PrefixedIPv6Address o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"PrefixedIPv6Address", @"http://www.onvif.org/ver10/schema");
        WriteElementString(@"Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Address));
        WriteElementStringRaw(@"PrefixLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@PrefixLength)));
        WriteEndElement(o);
      }

      /// <summary>
      /// IPv4 settings in this order: optional Enabled, any number of Manual addresses, then
      /// optional DHCP. Here DHCP is written as a boolean, unlike the IPv6 enum.
      /// </summary>
      void Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPv4NetworkInterfaceSetConfiguration)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"IPv4NetworkInterfaceSetConfiguration", @"http://www.onvif.org/ver10/schema");
        if (o.@EnabledSpecified)
        {
          WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Enabled)));
        }
        {
          global::Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[] a = (global::Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])o.@Manual;
          if (a != null)
          {
            for (int ia = 0; ia < a.Length; ia++)
            {
              Write5_PrefixedIPv4Address(@"Manual", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)a[ia]), false, false);
            }
          }
        }
        if (o.@DHCPSpecified)
        {
          WriteElementStringRaw(@"DHCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@DHCP)));
        }
        WriteEndElement(o);
      }

      /// <summary>
      /// Same layout as Write7 for IPv4. A PrefixLength of 24 is written as 24, and this method
      /// does no range check on the value.
      /// </summary>
      void Write5_PrefixedIPv4Address(string n, string ns, global::Ion.Services.Web.OnVif.Common.PrefixedIPv4Address o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"PrefixedIPv4Address", @"http://www.onvif.org/ver10/schema");
        WriteElementString(@"Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Address));
        WriteElementStringRaw(@"PrefixLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@PrefixLength)));
        WriteEndElement(o);
      }

      /// <summary>
      /// Link settings have no Specified flags. AutoNegotiation, Speed and Duplex are always
      /// written when Link is non-null, so an unset Speed appears as &lt;Speed&gt;0&lt;/Speed&gt;.
      /// </summary>
      void Write4_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting o, bool isNullable, bool needType)
      {
        if ((object)o == null)
        {
          if (isNullable) WriteNullTagLiteral(n, ns);
          return;
        }
        if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting)) throw CreateUnknownTypeException(o);
        WriteStartElement(n, ns, o, false, null);
        if (needType) WriteXsiType(@"NetworkInterfaceConnectionSetting", @"http://www.onvif.org/ver10/schema");
        WriteElementStringRaw(@"AutoNegotiation", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AutoNegotiation)));
        WriteElementStringRaw(@"Speed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@Speed)));
        // Duplex goes through Write3, which throws for values other than Full and Half.
        WriteElementString(@"Duplex", @"http://www.onvif.org/ver10/schema", Write3_Duplex(((global::Ion.Services.Web.OnVif.Common.Duplex)o.@Duplex)));
        WriteEndElement(o);
      }

      /// <summary>
      /// Two-case map. The exception text formats the number with the invariant culture, so the
      /// message does not vary with the current culture.
      /// </summary>
      string Write3_Duplex(global::Ion.Services.Web.OnVif.Common.Duplex v)
      {
        string s = null;
        switch (v)
        {
          case global::Ion.Services.Web.OnVif.Common.Duplex.Full: s = @"Full"; break;
          case global::Ion.Services.Web.OnVif.Common.Duplex.Half: s = @"Half"; break;
          default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Duplex");
        }
        return s;
      }

      /// <summary>
      /// Required override of the base class; this writer registers no callbacks, since each type
      /// it handles has its own Write method above.
      /// </summary>
      protected override void InitCallbacks()
      {
      }
    }
}
