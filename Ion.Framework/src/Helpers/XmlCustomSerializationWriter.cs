/*
 * Subclasses XmlSerializationWriter so that its protected date formatting and Writer property can
 * be used publicly; InitCallbacks registers nothing.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Framework.Helpers
{
    #pragma warning disable 1591

    public class XmlCustomSerializationWriter : System.Xml.Serialization.XmlSerializationWriter
    {
        public static string FromDateTime(DateTime dt)
        {
            return XmlSerializationWriter.FromDateTime(dt);
        }

        public XmlWriter Writer { get => base.Writer; set => base.Writer = value; }

        protected override void InitCallbacks()
        {
        }
    }

    #pragma warning restore 1591
}
