using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using CefSharp;

namespace VelmeRio
{
    /// <summary>
    /// Shows no right-click menu in the shell's browsers.
    /// </summary>
    public class EmptyMenuHandler : IContextMenuHandler
    {
        public IList<string> OnBeforeContextMenu(IList<string> entries)
        {
            return new List<string>();
        }
    }

    /// <summary>
    /// Keeps a web tile's page from opening new windows.
    /// </summary>
    public class NoPopupHandler : ILifeSpanHandler
    {
        public bool OnBeforePopup(string targetUrl)
        {
            return true;
        }
    }

    /// <summary>
    /// Requests of the configuration view's browser, which shows the unit's own web pages: a
    /// certificate the system cannot validate is refused, as the view's .NET callback does.
    /// </summary>
    public class ConfigurationViewRequestHandler : IRequestHandler
    {
        private readonly ConfigurationView m_View;

        public ConfigurationViewRequestHandler(ConfigurationView view)
        {
            m_View = view;
        }

        public bool OnCertificateError(string requestUrl, X509Certificate2 certificate)
        {
            return false;
        }
    }
}
