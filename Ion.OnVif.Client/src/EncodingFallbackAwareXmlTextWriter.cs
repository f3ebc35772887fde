/*
 * An XmlTextWriter over a caller-supplied TextWriter that supplies its own Settings,
 * WriteStartElement and WriteString, plus a private string check. Loading the type runs CcHZl53jD
 * and then ResourceResolver.Initialize.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Ion.OnVif.Client;

internal class EncodingFallbackAwareXmlTextWriter : XmlTextWriter
{
  public EncodingFallbackAwareXmlTextWriter(TextWriter writer) : base(writer)
  {
  }

  public override XmlWriterSettings Settings
  {
    [MethodImpl(MethodImplOptions.NoInlining)] get => null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override void WriteStartElement(string prefix, string localName,
                                         string ns)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override void WriteString(string value)
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool ContainsInvalidXmlChar(string value) => true;

  [MethodImpl(MethodImplOptions.NoInlining)]
  static EncodingFallbackAwareXmlTextWriter()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    // Initialize subscribes the resource handler only on its first call, so repeats from the other
    // types' static constructors add nothing.
    EmbeddedResources.ResourceResolver.Initialize();
  }
}
