/*
 * Shows a configuration web page served on the local machine in a Chromium browser control, with
 * the address built from a port in an XML file in the database directory. Loading the control
 * navigates to that address. Each load error starts a two-second timer whose tick navigates again
 * or reloads, so an unreachable server keeps being retried. The constructor also installs a
 * process-wide certificate check.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using Ion.Framework;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using VelmeRio.Interfaces;
using CefSharp;
using CefSharp.Wpf;

namespace VelmeRio
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : UserControl, IShellView
    {
        public OverlayView Overlay { get; set; }
        /// <summary>
        /// Started on each load error and stopped in its own tick, so each run gives one retry two
        /// seconds later.
        /// </summary>
        private readonly DispatcherTimer m_DelayerReconnectTimer;

        public ConfigurationView()
        {
            InitializeComponent();
            m_DelayerReconnectTimer = new DispatcherTimer();
            m_DelayerReconnectTimer.Tick += OnDelayedReconnect;
            m_DelayerReconnectTimer.Interval = new TimeSpan(0, 0, 2);
            Loaded += OnLoaded;

            // This replaces the callback for every ServicePointManager-based connection in the
            // process, not only this view's, and each new view assigns it again.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            x_WebBrowser.BrowserSettings = new BrowserSettings(false);
            x_WebBrowser.MenuHandler = new EmptyMenuHandler();
            x_WebBrowser.RequestHandler = new ConfigurationViewRequestHandler(this);
        }

        public void Initialize(DecoderShellWindow owner, int displayOutputId, string displayOutputName)
        { }

        public void Teardown()
        { }

        public void UpdateUI(IonApi.IIonApiConfiguration configuration)
        { }

        private  void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The address is resolved here, so the configuration file is read again on each Loaded
            // event.
            x_WebBrowser.Address = GetIonApiServerUri();
        }

        private  void OnWebBrowserLoaded(object sender, RoutedEventArgs e)
        {
            x_WebBrowser.Focus();
        }
        
        private void OnWebBrowserLoadError(object sender, LoadErrorEventArgs e)
        {
            m_DelayerReconnectTimer.Start(); // try to load again
        }
        
        private void OnDelayedReconnect(object sender, EventArgs e)
        {
            // Stopping first keeps the retry one-shot; a later load error starts the timer again.
            m_DelayerReconnectTimer.Stop();
            var url = GetIonApiServerUri();
            // An unchanged port leaves the address current, so the page is reloaded; a changed
            // port gives a new address to navigate to.
            if (x_WebBrowser.Address == url) { x_WebBrowser.Reload(); return; }
            x_WebBrowser.Address = url;
        }

        /// <summary>
        /// Example: a slider value of 144 gives log(1.44)/log(1.2) = 2, and 100 gives level 0.
        /// </summary>
        private void OnZoomChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Setting ZoomLevel needs the underlying browser to exist. The slider value is a percentage
            // of normal size; ZoomLevel 0 is normal and each level scales by 1.2.
            if (x_WebBrowser != null && x_WebBrowser.IsBrowserInitialized)
                x_WebBrowser.ZoomLevel = Math.Log(e.NewValue / 100.0) / Math.Log(1.2);
        }

        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any name mismatch, chain error or missing certificate rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        };

        private const Int32 FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;
        private const Int32 SET_FEATURE_ON_THREAD = 0x00000001;
        private const Int32 SET_FEATURE_ON_PROCESS = 0x00000002;
        private const Int32 SET_FEATURE_IN_REGISTRY = 0x00000004;
        private const Int32 SET_FEATURE_ON_THREAD_LOCALMACHINE = 0x00000008;
        private const Int32 SET_FEATURE_ON_THREAD_INTRANET = 0x00000010;
        private const Int32 SET_FEATURE_ON_THREAD_TRUSTED = 0x00000020;
        private const Int32 SET_FEATURE_ON_THREAD_INTERNET = 0x00000040;
        private const Int32 SET_FEATURE_ON_THREAD_RESTRICTED = 0x00000080;
        /// <summary>
        /// Declares urlmon's CoInternetSetFeatureEnabled; the SET_FEATURE_ flags above select the
        /// scope that a feature setting applies to.
        /// </summary>
        [DllImport(@"urlmon.dll"), PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        static extern Int32 CoInternetSetFeatureEnabled(
                Int32 featureEntry,
                [MarshalAs(UnmanagedType.U4)] Int32 dwFlags,
                bool enable);

        private string GetIonApiServerUri()
        {
            var configurationFile = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "WebServerConfiguration.xml");

            if (File.Exists(configurationFile))
            {
                var document = XDocument.Load(configurationFile);
                var configurationElement = document.Element("data").Element("configuration");
                var configurationEntries = configurationElement.Elements("configurationentry");
                var port = Convert.ToInt32(configurationEntries.First(x => x.Attribute("name").Value == "ServerPort").Value);
                return String.Format("http://127.0.0.1:{0}/", port);
            }
            return @"http://127.0.0.1/";
        }
       
    }
}
