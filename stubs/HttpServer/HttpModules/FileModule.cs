// Stand-in for the embedded web-server library: the module that serves the files of a directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using Ion.Framework.Http;
using Ion.Framework.Http.Exceptions;

namespace HttpServer.HttpModules
{
    /// <summary>
    /// Serves the files of a directory under a base URI: /base/dir/file.ext is the file
    /// basePath/dir/file.ext, sent with the content type its extension has in MimeTypes; files of
    /// other extensions are forbidden.
    /// </summary>
    public class FileModule : HttpModule
    {
        /// <summary>
        /// The URI path the files are served under, for example "/mediastore/".
        /// </summary>
        protected readonly string m_BaseUri;

        /// <summary>
        /// The directory served.
        /// </summary>
        protected readonly string m_BasePath;

        private readonly bool m_UseLastModifiedHeader;
        private readonly Dictionary<string, string> m_MimeTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public FileModule(string baseUri, string basePath)
            : this(baseUri, basePath, false)
        {
        }

        /// <param name="baseUri">The URI path the files are served under.</param>
        /// <param name="basePath">The directory served.</param>
        /// <param name="useLastModifiedHeader">Whether Last-Modified is sent and If-Modified-Since
        /// answered with 304 Not Modified.</param>
        public FileModule(string baseUri, string basePath, bool useLastModifiedHeader)
        {
            m_BaseUri = baseUri;
            m_BasePath = basePath;
            m_UseLastModifiedHeader = useLastModifiedHeader;
        }

        /// <summary>
        /// Content type by file extension (without the dot).
        /// </summary>
        public IDictionary<string, string> MimeTypes
        {
            get { return m_MimeTypes; }
        }

        /// <summary>
        /// Adds the content types of the common web files.
        /// </summary>
        public void AddDefaultMimeTypes()
        {
            m_MimeTypes["txt"] = "text/plain";
            m_MimeTypes["htm"] = "text/html";
            m_MimeTypes["html"] = "text/html";
            m_MimeTypes["css"] = "text/css";
            m_MimeTypes["js"] = "application/javascript";
            m_MimeTypes["jpg"] = "image/jpeg";
            m_MimeTypes["jpeg"] = "image/jpeg";
            m_MimeTypes["png"] = "image/png";
            m_MimeTypes["gif"] = "image/gif";
            m_MimeTypes["bmp"] = "image/bmp";
            m_MimeTypes["ico"] = "image/x-icon";
            m_MimeTypes["pdf"] = "application/pdf";
            m_MimeTypes["zip"] = "application/zip";
            m_MimeTypes["gz"] = "application/gzip";
            m_MimeTypes["tar"] = "application/x-tar";
            m_MimeTypes["wav"] = "audio/wav";
            m_MimeTypes["mpg"] = "video/mpeg";
            m_MimeTypes["mpeg"] = "video/mpeg";
        }

        /// <summary>
        /// The extension of a file name or URI, without the dot; null when it has none.
        /// </summary>
        public static string GetFileExtension(string uri)
        {
            int slash = Math.Max(uri.LastIndexOf('/'), uri.LastIndexOf('\\'));
            int dot = uri.LastIndexOf('.');
            return dot > slash && dot < uri.Length - 1 ? uri.Substring(dot + 1) : null;
        }

        public override bool CanHandle(Uri uri)
        {
            string path = GetPath(uri);
            return path != null && File.Exists(path);
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            string path = GetPath(request.Uri);
            if (path == null || !File.Exists(path))
            {
                return false;
            }

            string extension = GetFileExtension(path);
            string contentType;
            if (extension == null || !m_MimeTypes.TryGetValue(extension, out contentType))
            {
                throw new ForbiddenException("Forbidden file type: " + extension);
            }
            response.ContentType = contentType;

            if (m_UseLastModifiedHeader)
            {
                DateTime modified = File.GetLastWriteTimeUtc(path);
                DateTime since;
                string ifModifiedSince = request.Headers["If-Modified-Since"];
                if (ifModifiedSince != null &&
                    DateTime.TryParse(ifModifiedSince, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out since) &&
                    modified < since.AddSeconds(1))
                {
                    response.Status = HttpStatusCode.NotModified;
                    response.Send();
                    return true;
                }
                response.AddHeader("Last-Modified", modified.ToString("r", CultureInfo.InvariantCulture));
            }

            using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                response.ContentLength = file.Length;
                response.SendHeaders();
                response.SendBody(file);
            }
            return true;
        }

        /// <summary>
        /// The file a URI names; null when the URI is not under the base URI or leaves the
        /// directory.
        /// </summary>
        protected virtual string GetPath(Uri uri)
        {
            string path = Uri.UnescapeDataString(uri.AbsolutePath);
            if (!path.StartsWith(m_BaseUri, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string root = Path.GetFullPath(m_BasePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string relative = path.Substring(m_BaseUri.Length).TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            string fullPath = Path.GetFullPath(Path.Combine(root, relative));
            if (!fullPath.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                return null;
            }
            return fullPath;
        }
    }
}
