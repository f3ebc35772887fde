/*
 * Exposes an asset archiver over HTTP: the four configuration commands (param list, set, reload,
 * save) pass each request component whose name begins with "assetarchiver" to the archiver service
 * inside a transaction, and three extra endpoints are registered in VTable. The archiver service
 * is looked up once in the constructor. When it is missing, the extra endpoints are not
 * registered, the "assetarchiver" component reports itself unsupported, and event subscription is
 * skipped. Span queries take an optional date range from the query string and return an XML
 * fragment of Span, Asset and Relations elements. Span deletion reads Guid elements from a POSTed
 * XML body and deletes each span on its own.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Ion.Services.AssetArchiver
{
    /// <summary>
    /// Asset archiver http service
    /// </summary>
    [DisplayName("Http Asset Archiver Service")]
    [Description("Http Asset Archiver Service")]
    [ServiceIdentifier("assetarchiver")]
    public class HttpAssetArchiverService : HttpService
    {
        /// <summary>
        /// The literal T and Z are quoted, so they are written as-is. Values are formatted without
        /// any time zone conversion, so callers must pass times that are already UTC.
        /// </summary>
        const string ASSET_TIME_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

        #region Member Variables

        /// <summary>
        /// Null when no IAssetArchiverService is registered; the overrides and the span endpoints
        /// check for null before using it.
        /// </summary>
        readonly IAssetArchiverService m_AssetArchiverService;
        readonly ILogger m_Logger = IonLogger.GetInstance();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public HttpAssetArchiverService()
        {
            // Resolved once here, so a service registered after this object is built is not picked
            // up.
            m_AssetArchiverService = ServiceManager.GetInstance().GetService<IAssetArchiverService>();

            if (m_AssetArchiverService != null)
            {
                // These three routes exist only when the archiver service was found; otherwise
                // requests to them get no handler from this class.
                VTable.Add("getspanassetsinfo", GetSpanAssetsInfo);
                VTable.Add("deletespanassets", DeleteSpanAssets);
                VTable.Add("autouploadpendingstatus", AutoUploadPendingStatus);
            }
        }

        #endregion

        #region Overridden

        /// <summary>
        /// IsConfigurationComponentSupported
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // Check if it is the asset archiver service and is available to decide support (Always true for the rest of HTTP components)
            if (string.Compare(name, "assetarchiver", true) == 0 && m_AssetArchiverService is null)
                return false;

            // Every component except an unavailable "assetarchiver" is reported as supported.
            return true;
        }

        /// <summary>
        /// ParamList
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            // The four configuration overrides differ only in the action constant they pass to
            // Execute.
            return Execute(args, HttpConfigurationTargetConstants.ParamList);
        }

        /// <summary>
        /// SetParams
        /// </summary>
        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(args, HttpConfigurationTargetConstants.SetParams);
        }

        /// <summary>
        /// ReloadParams
        /// </summary>
        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(args, HttpConfigurationTargetConstants.ReloadParams);
        }

        /// <summary>
        /// SaveParams
        /// </summary>
        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// ProcessEventRegistration
        /// </summary>
        /// <param name="register">register</param>
        public override void ProcessEventRegistration(bool register)
        {
            // Without the service there is nothing to subscribe to, so both registration and
            // unregistration do nothing.
            if (m_AssetArchiverService != null)
            {
                // Event registration
                if (register)
                {
                    m_AssetArchiverService.OnEventFired += m_GenericEventHandler;
                }

                // Event unregistration
                else
                {
                    m_AssetArchiverService.OnEventFired -= m_GenericEventHandler;
                }
            }
        }

        /// <summary>
        /// OnEventFired
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="topicName">topic name</param>
        /// <param name="e">e</param>
        public override void OnEventFired(string sender, string topicName, EventArgs e)
        {
            // Validate argument is EventManagerArgs
            if (e.GetType() != typeof(EventManagerArgs))
            {
                // Only logs the mismatch. The check compares exact types, so a subclass of
                // EventManagerArgs is also logged as an error.
                m_Logger.Log(TraceModule.HTTP_SERVICE, TraceLevel.ERROR, $"HttpAssetArchiverService: OnEventFired. Argument must be a \"EventManagerArgs\". Received Object Type \"{e.GetType()}\"");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// For xml output the raw component payload is passed through
        /// HttpComponent.RegroupComponents; HTML and text output are returned unchanged. When no
        /// archiver component was requested, the payload is an empty string.
        /// </summary>
        private string Execute(HttpRequestArgs args, string action)
        {
            var payload = new StringBuilder();

            payload.Append(ExecuteAssetArchiverService(args, action));

            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
            {
                return HttpComponent.RegroupComponents(payload.ToString());
            }

            // else both HTML and TEXT
            return payload.ToString();
        }

        /// <summary>
        /// The prefix match ignores case, so a component named "AssetArchiver.Foo" is handled here,
        /// while any component without the prefix is ignored.
        /// </summary>
        private string ExecuteAssetArchiverService(HttpRequestArgs args, string action)
        {
            // Get all components supported by asset archiver service
            var components = args.HttpComponentList.Where(httpComp => httpComp.Name.StartsWith("assetarchiver", true, System.Globalization.CultureInfo.InvariantCulture)).ToList();

            // The service is validated only when at least one matching component exists, so a
            // request without archiver components never fails on a missing service.
            if (components.Any())
            {
                // Validate the service and its state before creating transaction 
                // This is to catch problems early on to return meaningful error messages
                base.ValidateService(m_AssetArchiverService);

                // Create the tranaction and add components with their proper value (if applicable to command type i.e. setparams)
                var t = new HttpTransaction(args);
                // Enlisting carries each component's value into the transaction for commands such
                // as setparams.
                foreach (var c in components) { t.Enlist(c); }

                return ExecuteTransactionalConfigurationAction(t, action, m_AssetArchiverService);
            }

            // else 
            return string.Empty;
        }

        /// <summary>
        /// A missing or blank bound becomes DateTime.MinValue or DateTime.MaxValue, so a request
        /// with neither bound queries an open-ended range. AssumeUniversal with AdjustToUniversal
        /// reads a time that has no offset as UTC and converts a time that has an offset to UTC.
        /// </summary>
        static void ParseQueryDateRange(HttpRequestArgs args, out DateTime start, out DateTime end)
        {
            try
            {
                // Ensure dates can be parsed correctly
                start = string.IsNullOrWhiteSpace(args["start"]) ? DateTime.MinValue : DateTime.Parse(args["start"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
                end = string.IsNullOrWhiteSpace(args["end"]) ? DateTime.MaxValue : DateTime.Parse(args["end"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);

                start = start.ToUniversalTime();
                end = end.ToUniversalTime();

                // Ensure start is earlier than end
                if (start > end)
                {
                    // Reversed bounds are swapped rather than rejected. For example, start=10:00
                    // and end=08:00 become the range 08:00 to 10:00.
                    var tmp = end;
                    end = start;
                    start = tmp;
                }
            }
            catch
            {
                // Any parse failure, whether in start or in end, becomes the same
                // invalid-query-string error with code 101.
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Writes one Span element with its attributes, then one Asset child for each item in
        /// AllAssets that is an IAssetFile. Items of any other type are skipped, so the AssetCount
        /// attribute, which comes from the span, can differ from the number of Asset children.
        /// </summary>
        static void WriteSpanElement(System.Xml.XmlWriter xmlWriter, ISpanAssets span)
        {
            xmlWriter.WriteStartElement("Span");

            xmlWriter.WriteAttributeString("SessionGuid", span.SessionGuid.ToString());
            xmlWriter.WriteAttributeString("DisplayName", span.DisplayName);
            xmlWriter.WriteAttributeString("AssetCount", span.AssetCount.ToString());
            xmlWriter.WriteAttributeString("StartTimeUtc", span.StartTimeUtc.ToString(ASSET_TIME_FORMAT));
            xmlWriter.WriteAttributeString("EndTimeUtc", span.EndTimeUtc.ToString(ASSET_TIME_FORMAT));

            foreach (var assetFile in span.AllAssets.OfType<IAssetFile>())
            {
                WriteAssetElement(xmlWriter, assetFile);
            }

            xmlWriter.WriteEndElement();
        }

        static void WriteAssetElement(System.Xml.XmlWriter xmlWriter, IAssetFile assetFile)
        {
            // Only the file name part of the path is kept, then escaped so it can sit in a URL
            // path. For example, "clip 1.mp4" becomes "clip%201.mp4".
            var filename = Uri.EscapeDataString(System.IO.Path.GetFileName(assetFile.Path));

            xmlWriter.WriteStartElement("Asset");

            xmlWriter.WriteAttributeString("id", assetFile.AssetGuid.ToString());

            // Attribute DisplayName
            var displayName = assetFile.DisplayName;
            // If the asset has no display name, Video, Image and PACKAGE assets take the first
            // EVENTID relation GUID when that relation exists and otherwise keep the empty name.
            // Every other type falls back to its asset GUID.
            if (string.IsNullOrEmpty(displayName))
            {
                // Asset types Video, Snapshot, Package:  use EventId (if available)
                if (assetFile.Type == AssetType.Video || assetFile.Type == AssetType.Image || assetFile.Type == AssetType.PACKAGE)
                {
                    // Attempt reading the EventId from relationship if available
                    var relations = assetFile.Relations?.FirstOrDefault(r => r.Key == AssetRelation.EVENTID).Value;
                    // When EVENTID is absent, FirstOrDefault returns a default pair whose Value is
                    // null, so the display name is left as it was.
                    if (relations != null)
                        displayName = relations.FirstOrDefault().ToString();
                }
                else
                    displayName = assetFile.AssetGuid.ToString();
            }
            xmlWriter.WriteAttributeString("DisplayName", displayName);

            // Relative url for both span streaming and chunked streaming asset retrieval
            xmlWriter.WriteAttributeString("ref", $"/assetsstore/{assetFile.AssetGuid}/{filename}");

            xmlWriter.WriteAttributeString("Type", assetFile.Type.ToString());
            xmlWriter.WriteAttributeString("Format", assetFile.Format.ToString());
            xmlWriter.WriteAttributeString("Size", assetFile.Size.ToString());
            xmlWriter.WriteAttributeString("StartTimeUtc", assetFile.StartDateUtc.ToString(ASSET_TIME_FORMAT));
            xmlWriter.WriteAttributeString("EndTimeUtc", assetFile.EndDateUtc.ToString(ASSET_TIME_FORMAT));
            xmlWriter.WriteAttributeString("Properties", assetFile.Properties.ToString());

            // The Relations element is written only when the dictionary has at least one entry.
            if (assetFile.Relations != null && assetFile.Relations.Count > 0)
            {
                WriteAssetRelations(xmlWriter, assetFile.Relations);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Each relation kind becomes a child element named after the enum value, holding one Guid
        /// element per GUID. Kinds with a null or empty list are skipped, so the Relations element
        /// can still end up empty.
        /// </summary>
        static void WriteAssetRelations(System.Xml.XmlWriter xmlWriter, Dictionary<AssetRelation, List<Guid>> relations)
        {
            xmlWriter.WriteStartElement("Relations");
            foreach (var r in relations)
            {
                if (r.Value == null || r.Value.Count == 0)
                    continue;

                xmlWriter.WriteStartElement(r.Key.ToString());
                foreach (var guid in r.Value)
                {
                    xmlWriter.WriteElementString("Guid", guid.ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region Exposed

        /// <summary>
        /// Gets details of all the spans and assets between a date range provided via query string
        /// </summary>
        public string GetSpanAssetsInfo(HttpContext context, HttpRequestArgs args)
        {
            if (m_AssetArchiverService is null)
                throw new IonException("E_SERVICE_NOT_AVAILABLE", 503);

            // Any User-level caller may read span details; deletion requires Poweruser.
            ValidateSecurity(args, IonRole.User);

            // The range is parsed before the service is queried, so a malformed date fails without
            // touching the archiver.
            ParseQueryDateRange(args, out var start, out var end);
            var spanAssets = m_AssetArchiverService.QuerySpanAssets(start, end);

            var sb = new StringBuilder();

            var settings = new System.Xml.XmlWriterSettings()
            {
                ConformanceLevel = System.Xml.ConformanceLevel.Fragment,
                Indent = true,
                OmitXmlDeclaration = true,
                // GUID are Ascii but media main library defines Unicode encoding, therefore enforcing Unicode encoding
                Encoding = new UTF8Encoding(false)
            };

            // The using block disposes the writer, which flushes any buffered output into sb
            // before sb.ToString is called below.
            using (var xw = System.Xml.XmlWriter.Create(sb, settings))
            {
                xw.WriteStartElement("Spans");

                foreach (var span in spanAssets)
                {
                    // Remove empty spans and ensure it is a valid collection
                    if (span.AssetCount == 0 || span.AllAssets is null)
                        continue;

                    WriteSpanElement(xw, span);
                }

                xw.WriteEndElement();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Deletes the spans and all associated assets in the body
        /// </summary>
        public string DeleteSpanAssets(HttpContext context, HttpRequestArgs args)
        {
            if (m_AssetArchiverService is null)
                throw new IonException("E_SERVICE_NOT_AVAILABLE", 503);

            // The role is checked before the HTTP method, so an unauthorised caller gets the
            // security error even on a non-POST request.
            ValidateSecurity(args, IonRole.Poweruser);

            if (context.Request.Method != "POST")
                throw new IonException("E_HTTP_METHOD_NOT_ALLOWED", 405);

            // Read spans to delete from the body
            List<Guid> spans = new List<Guid>();
            try
            {
                using (var sr = new System.IO.StreamReader(context.Request.Body))
                {
                    var body = sr.ReadToEnd();

                    // Ignore empty body requests
                    if (!string.IsNullOrWhiteSpace(body))
                    {
                        // Collects Guid elements at any depth in the body. Values that are not
                        // valid GUIDs are dropped without an error, and duplicates are kept, so
                        // the same span can be deleted twice.
                        spans = XDocument.Parse(body)
                            .Descendants("Guid")
                            .Select(n => Guid.TryParse(n.Value, out Guid span) ? (Guid?)span : null)
                            .Where(g => g.HasValue)
                            .Select(g => g.Value)
                            .ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure to read the body or an XML parse error is reported to the client as
                // 400 invalid body.
                m_Logger.Log(TraceModule.ASSET_ARCHIVER, TraceLevel.ERROR, "HttpMediaService::DeleteSpanAssets: Error parsing XML body. " + ex.Message);
                throw new IonException("E_REQUEST_INVALID_BODY", 400);
            }

            m_Logger.Log(TraceModule.ASSET_ARCHIVER, TraceLevel.DEBUG, $"HttpMediaService::DeleteSpanAssets: Received request to delete {spans.Count} spans.");

            // Process each span delete individually
            foreach (var span in spans)
            {
                try
                {
                    m_AssetArchiverService.DeleteSpanAsset(span);
                    m_Logger.Log(TraceModule.ASSET_ARCHIVER, TraceLevel.INFO, $"Successfully deleted span asset {span}");
                }
                catch (Exception ex)
                {
                    m_Logger.Log(TraceModule.ASSET_ARCHIVER, TraceLevel.ERROR, $"Failed to delete span asset {span}: {ex.Message}");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the asset uploader's queue status for administrators. The diagnostics service is
        /// looked up on every call, so the endpoint does not depend on the archiver service beyond
        /// being registered with it.
        /// </summary>
        public string AutoUploadPendingStatus(HttpContext context, HttpRequestArgs args)
        {
            // This is an admin endpoint.
            ValidateSecurity(args, IonRole.Administrator);

            var uploader = ServiceManager.GetInstance().GetService<IAssetUploaderDiagnostics>();
            if (uploader == null)
                throw new IonException("E_SERVICE_NOT_AVAILABLE", 503);

            bool includeQueue = false;
            // bool.TryParse ignores case, so "true" in any case turns on queue details. A missing
            // or unparseable "details" value leaves it false.
            _ = bool.TryParse(args["details"]?.ToLower(), out includeQueue);

            return uploader.GetAssetsUploadQueueStatus(includeQueue);
        }

        #endregion
    }
}
