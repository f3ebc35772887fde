/*
 * Queries recorded metadata between two dates, as formatted text or as XML elements, optionally
 * narrowed by an XPath fragment and a field list.
 */
using System;
using System.Xml.Linq;

namespace Ion.Framework
{
	public interface IMetadataRecorder
	{
        /// <summary>
        /// Gets or sets whether the recorder service is enabled.
        /// </summary>
        bool ServiceEnabled { get; set; }

        string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format);
        
        string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format, string[] fields);

        string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format);

        string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format, string[] fields);

        /// <summary>
        /// Returns XElement items instead of formatted text.
        /// </summary>
        System.Collections.Generic.IEnumerable<XElement> XElementQuery(DateTime startDate, DateTime endDate, string xpathFragment);
    }
}
