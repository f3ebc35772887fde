/*
 * Records GPS metadata as a serializable DataObject whose settings are tied to an XML provider
 * file paired with a schema name. Enable and retention settings are published through Property
 * attributes to MetadataRecorderService. The four Query overloads all end in InternalQuery. When
 * no XPath fragment is given they fill in "/trkpt", and when no field list is given they pass
 * null. ComputeRetentionTime turns a start time into a whole-day count, and OnGpsDataUpdate writes
 * each incoming position to the debug trace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Ion.Common;
using System.Xml.XPath;
using Ion.Framework.Service;
using System.Xml.Linq;
using Ion.Framework;
namespace Ion.Services.Core.Data {
    [Serializable, XmlDataProvider("GpsRecorderConfiguration.xml", "configuration.xsd")]
    public sealed class GpsRecorder : Ion.Framework.Service.DataObject, IDisposable, IMetadataRecorder, IRecordingStorageInitialize {
        /// <summary>
        /// Only the parameterless constructor calls RegisterDataObject; the overload taking a
        /// configuration does not.
        /// </summary>
        public GpsRecorder() {
            RegisterDataObject();
        }
        public GpsRecorder(GpsRecorderConfiguration configuration) {
        }
        private void RegisterDataObject() {
        }
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public override bool Enabled {
            get {
                return true;
            }
            set {
            }
        }
        [Property(ComponentAttributeName = "#.retention", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public uint Retention {
            get {
                return new uint();
            }
            set {
            }
        }
        [Property(ComponentAttributeName = "#.retentiontype", PossibleValues = "days", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public RetentionType RetentionType {
            get {
                return RetentionType.STORAGEPERCENTAGE;
            }
            set {
            }
        }
        [Property(ComponentAttributeName = "#.strictretentiontime", ReadAccess = PropertyAccessLevel.User, HttpServiceName = "system", ServiceName = "MetadataRecorderService", IsCodeDefined = true)]
        public bool StrictRetentionTime {
            get {
                return false;
            }
            set {
            }
        }
        public bool Start() {
            return true;
        }
        public bool Stop() {
            return true;
        }
        public override void Dispose() {
        }
        /// <summary>
        /// This is the shortest form: it uses the default "/trkpt" fragment and no field filter,
        /// going through the four-argument overload.
        /// </summary>
        public string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format) {
            return Query(startDate, endDate, format, null);
        }
        /// <summary>
        /// An omitted XPath fragment becomes "/trkpt" here before everything reaches InternalQuery.
        /// </summary>
        public string Query(DateTime startDate, DateTime endDate, MetadataOutputFormat format, string[] fields) {
            return InternalQuery(startDate, endDate, "/trkpt", format, fields);
        }
        /// <summary>
        /// A caller-supplied XPath fragment replaces the default "/trkpt", while fields stays null.
        /// </summary>
        public string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format) {
            return Query(startDate, endDate, xpathFragment, format, null);
        }
        public string Query(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format, string[] fields) {
            return InternalQuery(startDate, endDate, xpathFragment, format, fields);
        }
        /// <summary>
        /// arg is typed object but must hold a boxed DateTime; anything else fails the cast two
        /// steps below.
        /// </summary>
        private uint ComputeRetentionTime(object arg) {
            uint result;
            result = 0U;
            var startTime = (DateTime)arg;
            // Counts started days: elapsed time in days plus one, truncated by the uint cast. A
            // start 36 hours before now gives 1.5 + 1 = 2.5, which truncates to 2. A start at this
            // instant gives 1. Now is converted to UTC but startTime is used as given, so it is
            // expected in UTC.
            result = (uint)((DateTime.Now.ToUniversalTime() - startTime).TotalDays + 1.0);
            return result;
        }
        private void WriteTrackpoint(StreamWriter sw, XElement elem) {
        }
        private string InternalQuery(DateTime startDate, DateTime endDate, string xpathFragment, MetadataOutputFormat format, string[] fields) {
            return null;
        }
        private IEnumerable<XElement> InternalXPathQuery(string xpath, DateTime startDate, DateTime endDate) {
            yield break;
        }
        private bool WritePositionsToFileThreadStopHandler(int threadId, Exception e) {
            return true;
        }
        private void WritePositionsToFile() {
        }
        private void OnGpsDataUpdate(IGpsPosition position) {
            // Null positions are dropped without any trace output.
            if(position != null) {
                // InvariantCulture keeps the decimal point fixed whatever the system locale. The
                // order is altitude, speed and heading, then latitude and longitude.
                Trace.IonLogDebug(String.Format(CultureInfo.InvariantCulture, "OnGpsDataUpdate({0},{1},{2},{3},{4})", position.Altitude, position.Speed, position.Heading, position.Latitude, position.Longitude));
            }
        }
        private void ConfigureRecordingPath() {
        }
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage) {
        }
        private void ArchiveConfiguration_OnActiveArchiveChanged(RecorderType recorderType) {
        }
        private void ArchiveConfiguration_OnArchiveConfigurationChanged(RecorderType recorderType) {
        }
    }
}
