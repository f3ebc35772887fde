/*
 * Serves the device web server's files: it decides which request URIs it claims, which of them
 * need authentication, and how each one maps to a file that is then streamed to the client.
 * CanHandle claims a URI, PreProcessRequest sets AuthenticationRequired on the request, and
 * Process routes the request. Process handles the store listing pages, license activation, the
 * root redirect, the media library, certificate requests, the media, snapshot and asset stores,
 * oem files and temporary web files, and leaves everything else to the base FileModule. Most
 * routes end in ProcessRedirectStorageFile, which picks the MIME type, can convert an archived
 * clip to MP4, and passes a stream to SendGenericFileFormats for chunked, paced sending. The
 * thread-static MP4 flag is set in Process and read later by ProcessRedirectStorageFile on the
 * same thread, so within one request those two calls must run in that order.
 */
using HttpServer;
using HttpServer.HttpModules;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Http.Exceptions;
using Ion.Framework.Logging;
using Ion.Framework.VideoArchive;
using Ion.Integration;
using Ion.Services.AssetArchiver.Common;
using Ion.Services.AssetArchiver.Common.Assets;
using Ion.Services.Core.Cellular;
using Ion.Services.Media.Recorder;
using Ion.Services.Media.SnapshotRecorder;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Adds device-specific routes on top of FileModule; CanHandle, Process and GetPath each fall
    /// back to the base class when none of their own rules match.
    /// </summary>
    public class AltetixFileModule : FileModule
    {
        /// <summary>
        /// Folder under the web directory that holds OEM custom pages; CanHandle looks for files
        /// below it, and the root redirect in Process points the browser into it.
        /// </summary>
        const string c_CustomWeb = "custom";

        /// <summary>
        /// Shared logger, used only to record exceptions caught while a stored file is being sent.
        /// </summary>
        readonly ILogger m_Logger;
        /// <summary>
        /// Looked up by name from the service manager; the cast throws if that service is of
        /// another type. It is consulted for ChangingPassword before archived files are served, and
        /// for IsDownloadAllowed and GetDecryptedStream when asf files are sent.
        /// </summary>
        readonly RecorderService m_Recorder;
        // Per request: set by the thread that serves it, as the modules serve requests on many threads.
        [ThreadStatic]
        private static bool m_Mp4FileRequested;

        // Files are sent in chunks of this many bytes, paced to m_FileSendBandwidth (kbit/s).
        private int m_FileSendChunkSize = 64 * 1024;
        /// <summary>
        /// Can be changed through InstanceBandwidth; it is read again on every
        /// SendGenericFileFormats call, so a change affects later sends from this module instance.
        /// </summary>
        private int m_FileSendBandwidth = 100000;
 

        /// <summary>
        /// Filled in by either constructor from BoardInfoWrapper; the Unknown initializer only
        /// holds until the constructor body runs.
        /// </summary>
        private readonly BoardInfoBoardType m_Board =
            BoardInfoBoardType.Unknown;

        /// <summary>
        /// Filled in by the constructors; GetPath compares it with the enum default to decide
        /// whether a favicon with no OEM location gives Not Found or falls through to the base path
        /// mapping.
        /// </summary>
        private readonly BoardInfoOemId m_Oem =
            BoardInfoOemId.Unknown;

        /// <summary>
        /// Passes useLastModifiedHeader to the base class; otherwise it does the same board, OEM,
        /// logger and recorder setup as the two-argument constructor.
        /// </summary>
        public AltetixFileModule(string baseUri, string basePath, bool useLastModifiedHeader)
            : base(baseUri, basePath, useLastModifiedHeader)
        {
            m_Board = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);
            m_Oem = BoardInfoWrapper.GetOemId();

            m_Logger = IonLogger.GetInstance();
            m_Recorder = (RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
        }

        public AltetixFileModule(string baseUri, string basePath)
            : base(baseUri, basePath)
        {
            m_Board = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);
            m_Oem = BoardInfoWrapper.GetOemId();

            m_Logger = IonLogger.GetInstance();
            m_Recorder = (RecorderService)ServiceManager.GetInstance().GetService("RecorderService");
        }

        /// <summary>
        /// Returns true for URIs this module serves itself and defers to FileModule otherwise. The
        /// checks run in order and the first match wins, so a rule placed earlier shadows every
        /// rule after it.
        /// </summary>
        public override bool CanHandle(Uri uri)
        {
            // Matches on PathAndQuery, so only the root path with this query is declined; the
            // check has to come before the empty-path rule below, which would otherwise claim the
            // root.
            if (uri.PathAndQuery.StartsWith("/?tampering=on")) return false;
            // Hack to update the build hash if the xml under build info was incorrect at the startup.
            BoardInfoWrapper.GetFirmwareBuildHash();

            // RemoveEmptyEntries makes "/" yield an empty array and "//a/" yield ["a"], so the
            // indexing below can rely on the segment count.
            string[] pathItems = uri.AbsolutePath.Split(new char[] { '/' },
                                                        StringSplitOptions.RemoveEmptyEntries);

            // The root is claimed so that Process can redirect it to the html5 index page or the
            // OEM page.
            if (pathItems.Length == 0)
            {
                return true;
            }

            if (pathItems.Length == 1)
            {
                // The third argument to string.Compare is ignoreCase, so "FAVICON.ICO" also
                // matches.
                if (string.Compare(pathItems[0], "favicon.ico", true)==0 || string.Compare(pathItems[0], "favicon.png", true) == 0)
                {
                    return true;
                }
            }

            if (pathItems.Length == 1 && string.Compare(pathItems[0].ToLower(), "mediastore.html") == 0)
            {

                return true;
            }

            if (pathItems.Length == 1 && string.Compare(pathItems[0].ToLower(), "snapshotstore.html") == 0)
            {

                return true;
            }

            // pathItems[0] is safe to read here because the empty case has already returned; any
            // path under html5, at any depth, is claimed.
            if (string.Compare(pathItems[0], "html5", true) == 0)
            {
                return true;
            }

            // This is a suffix test on the single segment, so "x.license.activation" matches as
            // well as "license.activation".
            if (pathItems.Length == 1 && pathItems[0].EndsWith("license.activation", true, CultureInfo.InvariantCulture))
                return true;

            // These branches form an else-if chain: a two-segment medialibrary or csr request that
            // fails its extension test does not reach the deeper-path rules below and goes
            // directly to base.CanHandle.
            if (pathItems.Length == 2 && string.Compare(pathItems[0], "medialibrary", true) == 0)
            {
                // Only the text before the first '?' in the segment is tested.
                string file = pathItems[1].Split("?".ToCharArray())[0];
                // The extension test has no dot, so "photojpg" matches just as "photo.jpg" does;
                // the ignoreCase argument makes the ToLower calls redundant.
                if (file.ToLower().EndsWith("jpg", true, CultureInfo.InvariantCulture)  ||
                    file.ToLower().EndsWith("jpeg", true, CultureInfo.InvariantCulture) ||
                    file.ToLower().EndsWith("gif", true, CultureInfo.InvariantCulture)  ||
                    file.ToLower().EndsWith("png", true, CultureInfo.InvariantCulture)  ||
                    file.ToLower().EndsWith("mpg", true, CultureInfo.InvariantCulture)  ||
                    file.ToLower().EndsWith("mpeg", true, CultureInfo.InvariantCulture) || 
                    file.ToLower().EndsWith("mp4", true, CultureInfo.InvariantCulture) )
                {
                    return true;
                }
            }

            else if (pathItems.Length == 2 && string.Compare(pathItems[0], "csr", true) == 0)
            {
                // Claims /csr/<name> when the name ends in "csr", without checking yet whether the
                // file exists; Process returns false later if it does not.
                if (pathItems[1].Split("?".ToCharArray())[0].ToLower().EndsWith("csr", true, CultureInfo.InvariantCulture))
                {
                    return true;
                }
            }
            else if (pathItems.Length > 1)
            {
                // Only runs when an OEM web page is configured. Each segment is lowercased and
                // appended under the custom folder, and the method returns as soon as the combined
                // path is an existing file. For example, /a/b.html tests custom/a, which is a
                // directory, and then custom/a/b.html.
                if (!String.IsNullOrEmpty(OEMHelper.GetInstance().OEMWebPage))
                {
                    string altetixHtmlPath = Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, c_CustomWeb);
                    foreach (string path in pathItems)
                    {
                        altetixHtmlPath = Path.Combine(altetixHtmlPath, path.ToLower());
                        if (Directory.Exists(altetixHtmlPath) == false)
                        {
                            // If the path exists in the iononesHtmlPath location, load that data
                            if (File.Exists(altetixHtmlPath))
                            {
                                return true;
                            }
                        }
                    }
                }

                // Store keywords can sit at any depth, but they are claimed only when this module
                // instance was created with the matching base URI prefix, so the store modules and
                // the general module divide these paths between them.
                foreach (string item in pathItems)
                {
                    if (string.Compare(item, "mediastore", true) == 0 && m_BaseUri.StartsWith("/mediastore/", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    if (string.Compare(item, "assetsstore", true) == 0 && m_BaseUri.StartsWith("/assetsstore/", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }

                    if (string.Compare(item, "snapshotstore", true) == 0 && m_BaseUri.StartsWith("/snapshotstore/", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                    // An "oem" segment anywhere in the path claims the request when the last
                    // segment ends in jpg, png or xml, again without a dot.
                    if (string.Compare(item, "oem", true) == 0)
                    {
                        if (pathItems[pathItems.Length - 1].EndsWith("jpg", true, CultureInfo.InvariantCulture) ||
                            pathItems[pathItems.Length - 1].EndsWith("png", true, CultureInfo.InvariantCulture) ||
                            pathItems[pathItems.Length - 1].EndsWith("xml", true, CultureInfo.InvariantCulture))
                        {
                            return true;
                        }
                    }
                }

                // Temporary web files are keyed by the full path and query string; any non-empty
                // stored path claims the request.
                if (!string.IsNullOrEmpty(WebTempStorage.GetFile(uri.PathAndQuery)))
                {
                    return true;
                }
            }

            return base.CanHandle(uri);
        }

        /// <summary>
        /// Sets AuthenticationRequired on the request before it is processed. Each exemption below
        /// returns at once, so the first rule that matches decides. The path is lowercased here, so
        /// the string comparisons below work the same with or without their ignoreCase argument.
        /// </summary>
        public override void PreProcessRequest(IHttpRequest request, IHttpClientContext context)
        {
            string[] pathItems = request.Uri.LocalPath.ToLower().Split(new char[] { '/' },
                                                               StringSplitOptions.RemoveEmptyEntries);
            if (pathItems.Length == 1)
            {
                if (string.Compare(pathItems[0], "favicon.ico", true) == 0 || string.Compare(pathItems[0], "favicon.png", true) == 0)
                {
                    // Subscreen users should be able to load the tab icon image
                    // for the parent browser to be able to display the correct
                    // icon without having any form of authentication cookies.
                    request.AuthenticationRequired = false;
                    return;
                }
            }

            // These exemptions need at least two segments, which means a request for the bare
            // folder /oem still falls through to the default rules.
            if (pathItems.Length >= 2)
            {
                if (string.Compare(pathItems[0], "oem", true) == 0 ||
                    string.Compare(pathItems[0], "webimages", true) == 0)
                {
                    // Subscreen users should be able to load the tab icon which is on the oem directory.
                    // Web images should be available as well.
                    request.AuthenticationRequired = false;
                    return;
                }

                if (string.Compare(pathItems[0], "medialibrary", true) == 0)
                {
                    // Web images should be available as well.
                    request.AuthenticationRequired = false;
                    return;
                }

            }

            // The joystick control files are matched by suffix on the last segment at any depth,
            // so "/x/ionjoystick.cab" is exempt.
            if (pathItems.Length != 0 && (pathItems[pathItems.Length - 1].EndsWith("joystick.cab") || pathItems[pathItems.Length - 1].EndsWith("joystick.js") || pathItems[pathItems.Length - 1].EndsWith("ionjoystick.cab")))
            {
                request.AuthenticationRequired = false;
                return;
            }

            // Every html5 path returns from this block. Only the listed second segments are made
            // anonymous; other html5 paths, such as /html5/settings.html, return without setting
            // the flag and keep whatever value the request already had.
            if (pathItems != null && pathItems.Length != 0)
            {
                if (string.Compare(pathItems[0], "html5", true) == 0)
                {
                    // Check for authentication exclusions given a folder
                    if (pathItems.Length > 1 && (
                        // html5/assets/*
                        (string.Compare(pathItems[1], "assets", true) == 0) ||
                        // html5/app/**/* (Angular components will be available without authentication
                        // and will perform an Authentication check on components if applicable)
                        (string.Compare(pathItems[1], "app", true) == 0) ||
                        // html5/lib/**/* (libraries - i.e. AngularJS library will be available without authentication)
                        (string.Compare(pathItems[1], "lib", true) == 0) ||
                        // html5/sass/**/* (css files)
                        (string.Compare(pathItems[1], "sass", true) == 0) ||
                        // html5/fonts/**/*
                        (string.Compare(pathItems[1], "fonts", true) == 0) ||
                        // html5/maps/**/*
                        (string.Compare(pathItems[1], "maps", true) == 0) ||
                        // html5/scripts/**/* (additional scripts to be loaded before some of the components)
                        (string.Compare(pathItems[1], "scripts", true) == 0) ||
                        // html5/styles/**/* (new css files to be added here)
                        (string.Compare(pathItems[1], "styles", true) == 0) ||
                        // html5/themes/**/* (themes directory)
                        (string.Compare(pathItems[1], "themes", true) == 0)  ||
                        // html5/languages/**/*
                        (string.Compare(pathItems[1], "languages", true) == 0)    ||
                        // html5/bower_components/**/* (bower_components)
                        (string.Compare(pathItems[1], "bower_components", true) == 0) ||
                        // html5/index.html (the base file to be loaded)
                        (string.Compare(pathItems[1], "index.html", true) == 0)))
                    {
                        // Even /html5/app/private.js is exempt, because the whole second-level
                        // folder is open; the components themselves are expected to perform any
                        // authentication checks.
                        request.AuthenticationRequired = false;
                    }
                    return;
                }
            }

            // Hack to update the build hash if the xml under build info was incorrect at the startup.
            BoardInfoWrapper.GetFirmwareBuildHash();

            // The exact root "/" needs authentication only when an OEM override is active and an
            // OEM page is set, since in that case Process redirects to the custom page. Every
            // other path that reaches this point requires authentication.
            if (request.Uri.LocalPath == "/")
            {
                if (OEMHelper.GetInstance().IsOEMOverrided)
                {
                    if (!string.IsNullOrEmpty(OEMHelper.GetInstance().OEMWebPage))
                    {
                        request.AuthenticationRequired = true;
                    }
                    else
                    {
                        request.AuthenticationRequired = false;
                    }
                    
                }
                else
                {
                    request.AuthenticationRequired = false;
                }
            }
            else
            {
                request.AuthenticationRequired = true;
            }

        }

        /// <summary>
        /// Routes a claimed request to its handler and returns whether a response was produced. The
        /// lowercased path is used for fixed-name comparisons, while pathItems keep their original
        /// case because they become file names.
        /// </summary>
        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            // The flag is per thread, so it is reset at the start of each request; otherwise a
            // value left by an earlier MP4 request served on the same thread would reach
            // ProcessRedirectStorageFile.
            m_Mp4FileRequested = false;
            string path = request.Uri.AbsolutePath.ToLower();
            string[] pathItems = request.Uri.AbsolutePath.Split(new char[] { '/' },
                                                       StringSplitOptions.RemoveEmptyEntries);

            // Hack to update the build hash if the xml under build info was incorrect at the startup.
            BoardInfoWrapper.GetFirmwareBuildHash();

            if (string.Compare(path, "/mediastore.html", true) == 0)
            {
                StringBuilder sb = new StringBuilder();
                ProcessMediaStorePage(request, sb);
                // ContentLength is set from the character count; ASCII encoding produces one byte
                // per character, so the header matches the bytes sent as long as the page is plain
                // ASCII.
                response.ContentLength = sb.Length;
                response.ContentType = "text/html";
                response.SendHeaders();
                response.SendBody(Encoding.ASCII.GetBytes(sb.ToString()), 0, sb.Length);
                return true;
            }

            if (string.Compare(path, "/snapshotstore.html", true) == 0)
            {
                StringBuilder sb = new StringBuilder();
                ProcessSnapshotStorePage(request, sb);
                response.ContentLength = sb.Length;
                response.ContentType = "text/html";
                response.SendHeaders();
                response.SendBody(Encoding.ASCII.GetBytes(sb.ToString()), 0, sb.Length);
                return true;
            }

            if (path.EndsWith("license.activation", true, CultureInfo.InvariantCulture))
            {

                // LicenseManager supplies the path of the activation package, and its text is
                // returned as plain text with the same character-count length.
                string data = File.ReadAllText(LicenseManager.GetInstance().GetLicensingActivationInfoPackage());

                // Add headers
                response.ContentLength = data.Length;
                response.ContentType = "text/plain";
                response.SendHeaders();

                response.SendBody(Encoding.ASCII.GetBytes(data), 0, data.Length);

                // Finished
                return true;
            }

            if (path == "/")
            {
                var oemId = BoardInfoWrapper.GetOemId();

                // If anything in the redirect throws, the empty catch drops the exception and the
                // request continues through the checks below, ending in base.Process.
                try
                {
                    if (OEMHelper.GetInstance().IsOEMOverrided && !string.IsNullOrEmpty(OEMHelper.GetInstance().OEMWebPage))
                    {
                        // The OEM page is served from the custom folder, and the redirect keeps
                        // the scheme, host and port of the original request.
                        UriBuilder ubRbk = new UriBuilder(request.Uri) { Path = c_CustomWeb + "/" + OEMHelper.GetInstance().OEMWebPage };
                        response.Redirect(ubRbk.Uri, false); // Don't terminate the connection
                        response.SendHeaders();
                        return true; // Redirected
                    }
                    else
                    {
                        var ub = new UriBuilder(request.Uri) { Path = "html5/index.html" };
                        response.Redirect(ub.Uri, false); // Don't terminate the connection
                        response.SendHeaders();
                        return true; // Redirected
                    }
                    
                }
                catch { }
            }

             // Process special WebLibrary path requests.
            if (pathItems.Length == 2 && string.Compare(pathItems[0], "medialibrary", true) == 0)
            {
                // The file name is joined to the private data store directory for this fixed GUID
                // before URL decoding, so the decoding applies to the whole combined path, as in
                // "My%20Logo.png" becoming "My Logo.png".
                string file = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("DCE3FF24-05DF-4C91-9C37-9B0017BCB423"), false).FullName;
                file = Path.Combine(file, pathItems[1].Split("?".ToCharArray())[0]);
                file = System.Web.HttpUtility.UrlDecode(file);
                if (File.Exists(file))
                {
                    ProcessRedirectStorageFile(file, request, response, session);
                }
                else
                {
                    // When the library file is missing, a placeholder image from webimages is sent
                    // instead, so this branch always reports the request as handled.
                    file = Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, "webimages");
                    file = Path.Combine(file, "ImageNotAvailable.jpg");
                    ProcessRedirectStorageFile(file, request, response, session);
                }
                return true;
            }
            else if (pathItems.Length == 2 && string.Compare(pathItems[0], "csr", true) == 0)
            {
                // Certificate requests resolve inside the user certificate directory; a missing
                // file returns false without anything being sent.
                string file = EnvironmentInfo.GetUserCertificateDirectory().FullName;
                file = Path.Combine(file, pathItems[1].Split("?".ToCharArray())[0]);
                file = System.Web.HttpUtility.UrlDecode(file);
                if (File.Exists(file))
                {
                    ProcessRedirectStorageFile(file, request, response, session);
                }
                else
                {
                    return false;
                }
                return true;
            }
            else if (pathItems.Length > 1)
            {
                for (int i = 0; i < pathItems.Length; i++)
                {
                    // When a cellular data plan is active, the local_endpoint request header
                    // decides whether recorded clips may be sent; if not, nothing is sent and
                    // false is returned.
                    if (string.Compare(pathItems[i], "mediastore", true) == 0)
                    {
                        //Chenge These based on the mediastore request
                        if (CellularDataPlan.Current != null &&
                            !CellularDataPlan.Current.IsAllowedRecordedClip(request.Headers["local_endpoint"]))
                            return false;

                        StringBuilder sb = new StringBuilder();

                        // All the segments after the keyword are URL-decoded and joined with '/',
                        // and then the trailing slash is removed; for example
                        // /mediastore/cam1/clip.mp4 becomes "cam1/clip.mp4".
                        i++;
                        for (; i < pathItems.Length; i++)
                        {
                            sb.AppendFormat("{0}/", System.Web.HttpUtility.UrlDecode(pathItems[i]));
                        }
                        sb.Remove(sb.Length - 1, 1);

                        // Mp4 will only support clips that are not in the snapshot index
                        m_Mp4FileRequested = FileModule.GetFileExtension(sb.ToString()) == "mp4" ? true : false;
                        if (m_Mp4FileRequested)
                        {
                            sb.Remove(sb.Length - 3, 3);
                            sb.Append("asf");
                        }

                        IArchiveIndex vaIndex = VideoArchiveIndex.GetInstance();
                        // ArchiveFileExist returns the stored relative name or null. The base
                        // paths are tried in order and the first existing file is served; while a
                        // password change is in progress the response is 503 instead.
                        var originalFileName = vaIndex.ArchiveFileExist(sb.ToString());
                        if (originalFileName != null)
                        {
                            foreach (string basePath in vaIndex.ArchiveBasePathList)
                            {
                                string fullPath = Path.Combine(basePath, originalFileName);
                                if (File.Exists(fullPath))
                                {
                                    if (!m_Recorder.ChangingPassword)
                                        ProcessRedirectStorageFile(fullPath, request, response, session);
                                    else
                                    {
                                        response.Status = HttpStatusCode.ServiceUnavailable;
                                        response.SendHeaders();
                                    }

                                    return true;
                                }
                            }

                            // The name is in the index but no base path holds the file, so the
                            // request is reported as not handled.
                            return false;
                        }
                    }
                    else if (string.Compare(pathItems[i], "oem", true) == 0)
                    {
                        // The segment after "oem" is first looked up directly in the product oem
                        // directory. After that, all remaining segments are joined under the app
                        // OEM override directory. If neither file exists, i is not advanced and
                        // the loop goes on to check the following segments.
                        if (pathItems.Length > i + 1)
                        {
                            string fileName = pathItems[i + 1];

                            string file = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, "oem");
                            file = Path.Combine(file, fileName);

                            if (File.Exists(file))
                            {
                                ProcessRedirectStorageFile(file, request, response, session);
                                // Finished
                                return true;
                            }

                            string oemWebPath = EnvironmentInfo.GetAppOemOverrideDirectory().FullName;

                            for (int j = i + 1; j < pathItems.Length; j++)
                                oemWebPath = Path.Combine(oemWebPath, pathItems[j]);

                            if (File.Exists(oemWebPath))
                            {
                                ProcessRedirectStorageFile(oemWebPath, request, response, session);
                                // Finished
                                return true;
                            }
                        }
                    }
                    else if (string.Compare(pathItems[i], "snapshotstore", true) == 0)
                    {
                        //Chenge These based on the mediastore request
                        if (CellularDataPlan.Current != null &&
                            !CellularDataPlan.Current.IsAllowedRecordedClip(request.Headers["local_endpoint"]))
                            return false;

                        // This works like the mediastore branch but without the MP4 mapping, so
                        // the per-thread flag stays false and the file is served in its stored
                        // format.
                        StringBuilder sb = new StringBuilder();

                        i++;
                        for (; i < pathItems.Length; i++)
                        {
                            sb.AppendFormat("{0}/", System.Web.HttpUtility.UrlDecode(pathItems[i]));
                        }
                        sb.Remove(sb.Length - 1, 1);
                        ISnapshotIndex svaIndex = SnapshotIndex.GetInstance();
                        var originalFileName = svaIndex.SnapshotFileExist(sb.ToString());
                        if (originalFileName != null)
                        {
                            foreach (string basePath in svaIndex.ArchiveBasePathList)
                            {
                                string fullPath = Path.Combine(basePath, originalFileName);
                                if (File.Exists(fullPath))
                                {
                                    if (!m_Recorder.ChangingPassword)
                                        ProcessRedirectStorageFile(fullPath, request, response, session);
                                    else
                                    {
                                        response.Status = HttpStatusCode.ServiceUnavailable;
                                        response.SendHeaders();
                                    }

                                    return true;
                                }
                            }

                            return false;
                        }
                    }
                    else if (string.Equals(pathItems[i], "assetsstore", StringComparison.OrdinalIgnoreCase))
                    {
                        String assetIdText = null;

                        // Uri.Segments keeps the trailing slashes and starts with "/", so for
                        // /assetsstore/<id>/ it is ["/", "assetsstore/", "<id>/"]; index 2 is read
                        // no matter where the keyword appeared in the path.
                        if (request.Uri.Segments.Length > 2)
                        {
                            assetIdText = request.Uri.Segments[2].TrimEnd(new char[] { '/' });
                        }

                        Guid assetId;

                        // A missing or malformed id is answered with 400, and true is returned, so
                        // no other module is tried.
                        if (String.IsNullOrEmpty(assetIdText) || !Guid.TryParse(assetIdText, out assetId))
                        {
                            response.Status = HttpStatusCode.BadRequest;
                            response.SendHeaders();

                            return true;
                        }

                        // The asset archiver service resolves the id to a file; a null result or a
                        // missing file leads to the 404 below.
                        IAssetFile assetFile =
                            ServiceManager.GetInstance().GetService<IAssetArchiverService>().QueryAsset(assetId);

                        if (assetFile != null && File.Exists(assetFile.Path))
                        {
                            if (m_Recorder.ChangingPassword)
                            {
                                response.Status = HttpStatusCode.ServiceUnavailable;
                                response.SendHeaders();
                                return true;
                            }

                            ProcessRedirectStorageFile(assetFile.Path, request, response, session);

                            return true;
                        }

                        // We did not find the signed file, return not found.
                        response.Status = HttpStatusCode.NotFound;
                        response.SendHeaders();

                        return true;
                    }
                }

                // This is reached only when no keyword branch returned; temporary web files are
                // looked up by path and query, the same key that CanHandle uses.
                string altetixFile = WebTempStorage.GetFile(request.Uri.PathAndQuery);
                if (!string.IsNullOrEmpty(altetixFile))
                {
                    ProcessRedirectStorageFile(altetixFile, request, response, session);
                    return true;
                }
            }

            // Finished
            return base.Process(request, response, session);
        }

        /// <summary>
        /// Writes an HTML page into sb that links every archived clip. It queries each search index
        /// for all entries over the full date range and expects each entry to be a VideoTimeRange,
        /// since Cast throws otherwise.
        /// </summary>
        public void ProcessMediaStorePage(IHttpRequest request, StringBuilder sb)
        {
            BoardInfoString boardName = new BoardInfoString();
            // The OEM name is filled into boardName through the ref argument and used as the page
            // heading.
            BoardInfoWrapper.GetOemName(ref boardName);

            sb.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            sb.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.AppendLine("<head></head>");
            sb.Append("<h2>");
            sb.Append(boardName.ToString());
            sb.Append(" Media Store Browser</h2>");
            sb.AppendLine("<body topmargin=\"50\" leftmargin=\"50\">");
            List<string> validDirs = VideoArchiveIndex.GetInstance().ArchiveBasePathList;
            var mediaIndices = VideoArchiveIndex.GetArchiveIndexSearchInstance();
            List<IArchiveEntry> clips = new List<IArchiveEntry>();
            mediaIndices.ForEach(x => clips.AddRange(x.QueryForEntries("*", VideoArchiveIndexSearch.ArchiveQueryKey + ":*",
                                                   DateTime.MinValue, DateTime.MaxValue)));

            // The links always use http and the host and port the client used for this request.
            string baseUrl = string.Format("http://{0}/mediastore", request.Uri.Authority);
            foreach (VideoTimeRange range in clips.Cast<VideoTimeRange>())
            {
                foreach (string basePath in validDirs)
                {
                    if (range.FullPath.StartsWith(basePath))
                    {
                        // Replace removes every occurrence of basePath in the full path, not only
                        // the leading one.
                        var subPath = range.FullPath.Replace(basePath, "").Replace('\\', '/');
                        sb.AppendLine(string.Format("<a href=\"{0}\">{1}</a>", string.Concat(baseUrl, subPath), subPath));
                        sb.AppendLine("<br/>");
                        break;
                    }
                }
            }
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
        }

        /// <summary>
        /// Builds the same kind of listing for snapshots, but from the single snapshot index,
        /// expecting each entry to be a SnapshotInputDateFile; the links point at /snapshotstore.
        /// </summary>
        public void ProcessSnapshotStorePage(IHttpRequest request, StringBuilder sb)
        {
            BoardInfoString boardName = new BoardInfoString();
            BoardInfoWrapper.GetOemName(ref boardName);

            sb.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            sb.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.AppendLine("<head></head>");
            sb.Append("<h2>");
            sb.Append(boardName.ToString());
            sb.Append(" Snapshot Store Browser</h2>");
            sb.AppendLine("<body topmargin=\"50\" leftmargin=\"50\">");
            ISnapshotIndex svaIndex =  SnapshotIndex.GetInstance();
            List<string> validDirs = svaIndex.ArchiveBasePathList;
            List<IArchiveEntry> SnapshotInputDateFiles = svaIndex.QueryForEntries("*", VideoArchiveIndexSearch.ArchiveQueryKey + ":*", DateTime.MinValue, DateTime.MaxValue);

            string baseUrl = string.Format("http://{0}/snapshotstore", request.Uri.Authority);
            foreach (SnapshotInputDateFile snapshot in SnapshotInputDateFiles.Cast<SnapshotInputDateFile>())
            {
                foreach (string basePath in validDirs)
                {
                    if (snapshot.FullPath.StartsWith(basePath))
                    {
                        var subPath = snapshot.FullPath.Replace(basePath, "").Replace('\\', '/');
                        sb.AppendLine(string.Format("<a href=\"{0}\">{1}</a>", string.Concat(baseUrl, subPath), subPath));
                        sb.AppendLine("<br/>");
                        break;
                    }
                }
            }
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
        }

    

        /// <summary>
        /// Sends the file at path as the response. The content type comes from the extension,
        /// archived clips can be converted to MP4 or decrypted, and the temporary MP4 file is
        /// removed at the end.
        /// </summary>
        public void ProcessRedirectStorageFile(string path, IHttpRequest request, IHttpResponse response,
                                               IHttpSession session)
        {
            Mp4Converter.Mp4File mp4File = null;
            try
            {
                string ext = GetFileExtension(path).ToLower() ??
                             throw new InternalServerException("Failed to find file extension");

                // For an MP4 request the path still names the asf source, so the extension is
                // forced to mp4 to choose the MP4 content type.
                if (m_Mp4FileRequested)
                {
                    ext = "mp4";
                }

                // Only extensions that appear in the base class MimeTypes table are served; any
                // other type throws ForbiddenException.
                if (base.MimeTypes.ContainsKey(ext))
                {
                    response.ContentType = base.MimeTypes[ext];
                }
                else
                {
                    throw new ForbiddenException("Forbidden file type: " + ext);
                }

                response.AddHeader("Content-transfer-encoding", "binary");

                // Allow file access
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // For ordinary files the length is known now, so the headers go out at once;
                    // for MP4 they wait until the conversion reports the output length.
                    if (!m_Mp4FileRequested)
                    {
                        // Add headers
                        response.ContentLength = fileStream.Length;
                        response.SendHeaders();
                    }

                    // No body is sent for the "Headers" method or for a NotModified status; in the
                    // non-MP4 case the headers have already been sent above.
                    if (request.Method != "Headers" && response.Status != HttpStatusCode.NotModified)
                    {
                        if (m_Mp4FileRequested)
                        {
                            //Make the file and send stream

                            mp4File = Mp4Converter.ConvertMp4FileFromAsfFiles(new[] { path }, null);

                            using (var mp4Stream = new FileStream(mp4File.Path, FileMode.Open, FileAccess.Read))
                            {
                                response.ContentLength = mp4File.FileLength;
                                response.SendHeaders();
                                SendGenericFileFormats(response, mp4Stream); 
                            }

                        }
                        else if (ext == "asf")
                        {
                            // Stored asf files are sent through the recorder's decrypted stream,
                            // and only while downloads are allowed; otherwise the headers, with
                            // the file's length, are sent but no body.
                            if (m_Recorder.IsDownloadAllowed)
                            {
                                //just do a send file stream
                                using (Stream asfStreamStream = m_Recorder.GetDecryptedStream(path))
                                {
                                    SendGenericFileFormats(response, asfStreamStream);
                                }
                            }
                        }
                        else
                        {
                            SendGenericFileFormats(response, fileStream);
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                throw;
            }
            catch (Exception dle)
            {
                m_Logger.Log(TraceModule.TraceWebService, TraceLevel.Exception, "Exception on file {0}: {1}", path,
                             dle);
            }
            finally
            {
                // mp4File is null unless a conversion ran, so the delete only happens after MP4
                // requests, including ones that failed partway.
                mp4File?.DeleteFile();
            }
        }

        /// <summary>
        /// Copies the stream to the response chunk by chunk and sleeps between chunks so the send
        /// rate stays near m_FileSendBandwidth. If either argument is null, nothing is sent.
        /// </summary>
        private void SendGenericFileFormats(IHttpResponse response, Stream stream)
        {
            if (response != null && stream != null)
            {
                byte[] buffer = new byte[m_FileSendChunkSize];
                // desiredWait is the number of milliseconds one chunk should take, because
                // bandwidth / 8 gives bytes per millisecond when the bandwidth is in kbit/s. With
                // the defaults, 65536 / 12500 + 0.5 = 5.74, which truncates to 5 ms; a bandwidth
                // of 8000 gives 65536 / 1000 + 0.5 = 66 ms, about 1 MB/s.
                int count = stream.Read(buffer, 0, m_FileSendChunkSize);

                // Try to accurately break the data into appropriate chunks by time
                int desiredWait =
                    (int)
                    ((m_FileSendChunkSize / (float) (m_FileSendBandwidth / 8)) + 0.5);

                int start = Environment.TickCount;

                while (count > 0)
                {
                    response.SendBody(buffer, 0, count);

                    int end = Environment.TickCount;
                    // Math.Max keeps a negative difference, such as when Environment.TickCount
                    // wraps around, from producing a sleep longer than desiredWait.
                    int timeTaken = Math.Max(0, end - start);
                    if (timeTaken < desiredWait)
                    {
                        Thread.Sleep(desiredWait - timeTaken);
                    }
                    start = end;

                    count = stream.Read(buffer, 0, m_FileSendChunkSize);
                }
            }
        }

        /// <summary>
        /// The bandwidth in kbit/s for this module instance, shared by all requests it serves; it
        /// is read again at the start of each send.
        /// </summary>
        public int InstanceBandwidth
        {
            get => m_FileSendBandwidth;
            set => m_FileSendBandwidth = value;
        }

        /// <summary>
        /// Maps a favicon request to the OEM tab icon file; for every other path, and when no OEM
        /// icon file is found, it uses the base class mapping of the original URI.
        /// </summary>
        protected override string GetPath(Uri uri)
        {
            string[] pathItems = uri.AbsolutePath.ToLower().Split(new char[] { '/' },
                                                       StringSplitOptions.RemoveEmptyEntries);

            if (pathItems.Length == 1)
            {
                if (string.Compare(pathItems[0], "favicon.ico", true) == 0 || string.Compare(pathItems[0], "favicon.png", true) == 0)
                {
                    if (string.Compare(pathItems[0], "favicon.ico", true) == 0)
                    {
                        // The configured icon path replaces the segments, so the checks below look
                        // at the icon's location rather than at the requested name.
                        pathItems = OEMHelper.GetInstance().TabIconIco.Split(new char[] { '/' },
                                                               StringSplitOptions.RemoveEmptyEntries);
                    }

                    if (string.Compare(pathItems[0], "favicon.png", true) == 0)
                    {
                        pathItems = OEMHelper.GetInstance().TabIconPng.Split(new char[] { '/' },
                                                               StringSplitOptions.RemoveEmptyEntries);
                    }

                    // For an icon under "oem", the second segment is tried in the OEM override
                    // directory, and then all remaining segments are joined under the app OEM
                    // override directory; if neither exists, the base mapping is used.
                    if (pathItems.Length > 1 && pathItems[0] == "oem")
                    {
                        string altetixFile = Path.Combine(EnvironmentInfo.GetOemOverrideDirectory().FullName, pathItems[1]);
                        if (File.Exists(altetixFile))
                        {
                            return altetixFile;
                        }
                        else
                        {
                            string oemWebPath = EnvironmentInfo.GetAppOemOverrideDirectory().FullName;

                            for (int j = 1; j < pathItems.Length; j++)
                                oemWebPath = Path.Combine(oemWebPath, pathItems[j]);

                            if (File.Exists(oemWebPath))
                            {
                                return oemWebPath;
                            }
                        }
                    }
                    else if (m_Oem != default(BoardInfoOemId))
                    {
                        throw new NotFoundException("Not Found");
                    }
                }
            }


            return base.GetPath(uri);
        }
    }
}
