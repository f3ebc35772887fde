/*
 * Two metadata recorder service contracts: the first queries each provider as text or XML, and the
 * second returns typed records with paging, deletes date ranges, exports, and starts or stops
 * recording.
 */
using System;
using System.Xml.Linq;

namespace Ion.Framework
{
    public interface IMetadataRecorderService
    {
        System.Collections.Generic.IEnumerable<XElement> XElementQuery(MetadataProvider provider, DateTime startDate, DateTime endDate, string xpathFragment);

        string Query(MetadataProvider provider, bool details);
        string Query(MetadataProvider provider, bool details, MetadataOutputFormat format);

        string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, bool details, MetadataOutputFormat format);
        /// <summary>
        /// Successive overloads add an output format, a date range, a field list and an XPath
        /// fragment, and the fullest form takes all of them.
        /// </summary>
        string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, bool details, MetadataOutputFormat format, string[] fields);
        string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, string xpathFragment, bool details, MetadataOutputFormat format);
        string Query(MetadataProvider provider, DateTime startDate, DateTime endDate, string xpathFragment, bool details, MetadataOutputFormat format, string[] fields);
    }

    public interface IMetadataRecorderService2
    {
        /// <summary>
        /// skip and limit page the results; the defaults of 0 and Int32.MaxValue start from the
        /// first record with no cap, while skip 20 with limit 10 asks for records 21 to 30.
        /// </summary>
        System.Collections.Generic.IEnumerable<IMetadataRecord2> Query(MetadataProvider provider, DateTime startDate, DateTime endDate, int skip = 0, int limit = Int32.MaxValue);

        //Delete by provider
        int Delete(MetadataProvider provider, DateTime startDate, DateTime endDate);
        //Delete all
        int Delete(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Exports metadata for the given providers between two dates to a path, optionally
        /// compressed, and reports the outcome as a bool.
        /// </summary>
        bool ExportMetadata(Guid sessionGuid, MetadataProvider providers, DateTime startDate, DateTime endDate, string exportPath, bool compressed);

        // Metadata Recorder2 Service operations
        void StartRecording();
        void StopRecording();
    }   
    
}
