// Compile stand-in for CefSharp's handler interfaces and load-error arguments (CefSharp.Common):
// one member each, which the handlers VelmeRio writes implement.
using System;

namespace CefSharp
{
    /// <summary>
    /// Network error codes a failed load reports.
    /// </summary>
    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3,
        InvalidUrl = -300,
        NameNotResolved = -105,
        ConnectionRefused = -102,
        ConnectionTimedOut = -118
    }

    /// <summary>
    /// Arguments of <see cref="CefSharp.Wpf.ChromiumWebBrowser.LoadError"/>.
    /// </summary>
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(CefErrorCode errorCode, string errorText, string failedUrl)
        {
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public CefErrorCode ErrorCode { get; private set; }
        public string ErrorText { get; private set; }
        public string FailedUrl { get; private set; }
    }

    /// <summary>
    /// Decides the entries of the right-click menu.
    /// </summary>
    public interface IContextMenuHandler
    {
        /// <summary>
        /// Returns the entries to show; an empty list shows no menu.
        /// </summary>
        System.Collections.Generic.IList<string> OnBeforeContextMenu(System.Collections.Generic.IList<string> entries);
    }

    /// <summary>
    /// Decides whether a page may open a new window.
    /// </summary>
    public interface ILifeSpanHandler
    {
        /// <summary>
        /// Returns true to cancel the popup to <paramref name="targetUrl"/>.
        /// </summary>
        bool OnBeforePopup(string targetUrl);
    }

    /// <summary>
    /// Decides on requests a browser makes.
    /// </summary>
    public interface IRequestHandler
    {
        /// <summary>
        /// Returns true to go on with a request whose certificate failed to validate.
        /// </summary>
        bool OnCertificateError(string requestUrl, System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
    }
}
