/*
 * Writes a MessageDescriptionExtension as XML. The public entry point starts the document and
 * emits the root element in the empty namespace. A private writer then emits that element, copying
 * each XmlElement from Any as child content. A null root is written as a nil element, and a
 * subclass instance is rejected because no xsi:type is written.
 */
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
namespace Ion.Services.Web.OnVif.Serializers.MessageDescriptionExtension {
    /// <summary>
    ///   <para>Provides a concrete implementation of the <see cref="T:System.Xml.Serialization.XmlSerializationWriter" /> class.</para>
    /// </summary>
    public class XmlSerializationWriterMessageDescriptionExtension : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>Serializes the specified object and writes the XML document to a file using the specified <see cref="T:System.Xml.Serialization.XmlSerializationWriter" />. </summary>
        /// <param name="o">The object that you want to serialize.</param>
        public void Write3_MessageDescriptionExtension(object o) {
            // Started before the null check, so a null input still produces a document.
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteNullTagLiteral("MessageDescriptionExtension", "");
                return;
            }
            this.TopLevelElement();
            this.Write2_MessageDescriptionExtension("MessageDescriptionExtension", "", ((OnVif.Common.MessageDescriptionExtension)(o)), false, false);
        }

        private void Write2_MessageDescriptionExtension(string n, string ns, OnVif.Common.MessageDescriptionExtension o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The entry point passes needType false, so only an exact MessageDescriptionExtension
            // is accepted.
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.MessageDescriptionExtension))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("MessageDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_1 != null))
            {
                int ia_1 = 0;
                // Elements are written in array order, with no attributes on the wrapper element.
                for (ia_1 = 0; (ia_1 < a_1.Length); ia_1 = (ia_1 + 1))
                {
                    System.Xml.XmlElement elem = ((System.Xml.XmlElement)(a_1[ia_1]));
                    if (((elem != null)
                                || (a_1[ia_1] == null)))
                    {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(elem)), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        /// <summary>
        /// No callbacks are registered; writing is done by the explicit methods.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}
