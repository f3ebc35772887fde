/*
 * Extension methods on LINQ to XML elements. One copies an element into a new XmlDocument and
 * returns its root. The other two reorder an element tree in place, recursively, by element name
 * or by id attribute.
 */
namespace Ion.Framework.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    public static class XElementExtensions
    {
        public static XmlElement ToXmlElement(this XElement element)
        {
            // With no resolver, external resources referenced by the markup are not fetched while
            // loading.
            XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };

            using (var xmlReader = element.CreateReader())
            {
                xmlDocument.Load(element.CreateReader());
            }

            return xmlDocument.DocumentElement;
        }

        public static void Sort(this XElement source, bool sortAttributes = true)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if(sortAttributes)
            {
                // Attributes are ordered by their full name="value" text. Removing and re-adding
                // them puts them in that order.
                List<XAttribute> sortedAttributeList = source.Attributes().OrderBy (a => a.ToString ()).ToList ();
                sortedAttributeList.ForEach (a => a.Remove ());
                sortedAttributeList.ForEach (a => source.Add(a));
            }
            

            List<XElement> sortedElementList = source.Elements().OrderBy(e => e.Name.ToString()).ToList();

            // RemoveNodes also drops the text, comments and other non-element nodes of an element
            // that has children. Only the child elements come back, each sorted first. Equal names
            // keep their previous order because OrderBy is stable.
            if (source.HasElements)
            {
                source.RemoveNodes();
                (sortedElementList).ForEach(c => Sort(c, sortAttributes));
                (sortedElementList).ForEach(c => source.Add(c));
            }
        }

        public static void SortById(this XElement source, bool sortAttributes = true)
        {
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (sortAttributes)
            {
                List<XAttribute> sortedAttributeList = source.Attributes().OrderBy(a => a.ToString()).ToList();
                sortedAttributeList.ForEach(a => a.Remove());
                sortedAttributeList.ForEach(a => source.Add(a));
            }

            // Every child element must have an id attribute, or the null attribute throws here.
            // Ordering uses the text id="...", so values compare as strings, e.g. "10" before "9".
            List<XElement> sortedElementList = source.Elements().OrderBy(e => e.Attribute("id").ToString()).ToList();

            if (source.HasElements)
            {
                source.RemoveNodes();
                (sortedElementList).ForEach(c => SortById(c, sortAttributes));
                (sortedElementList).ForEach(c => source.Add(c));
            }
        }
    }
}
