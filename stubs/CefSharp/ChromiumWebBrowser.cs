// Compile stand-in for CefSharp.Wpf's ChromiumWebBrowser control: the members VelmeRio's XAML and
// code use. It embeds no browser (a renderer is not rebuilt): it keeps the address or HTML it is
// given and shows the address as text, so the views that host it run.
using System;
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    /// <summary>
    /// Browser control; becomes initialized when it is first loaded.
    /// </summary>
    public class ChromiumWebBrowser : ContentControl
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(ChromiumWebBrowser),
                new PropertyMetadata(null, (d, e) => ((ChromiumWebBrowser)d).OnAddressChanged((string)e.NewValue)));

        public static readonly DependencyProperty IsBrowserInitializedProperty =
            DependencyProperty.Register("IsBrowserInitialized", typeof(bool), typeof(ChromiumWebBrowser),
                new PropertyMetadata(false, (d, e) => ((ChromiumWebBrowser)d).IsBrowserInitializedChanged?.Invoke(d, e)));

        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register("ZoomLevel", typeof(double), typeof(ChromiumWebBrowser), new PropertyMetadata(0.0));

        public ChromiumWebBrowser()
        {
            Loaded += (s, e) => IsBrowserInitialized = true;
        }

        /// <summary>
        /// Raised when <see cref="IsBrowserInitialized"/> changes.
        /// </summary>
        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        /// <summary>
        /// Raised when a load fails; this stand-in loads nothing, so it never fails.
        /// </summary>
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public bool IsBrowserInitialized
        {
            get { return (bool)GetValue(IsBrowserInitializedProperty); }
            private set { SetValue(IsBrowserInitializedProperty, value); }
        }

        public double ZoomLevel
        {
            get { return (double)GetValue(ZoomLevelProperty); }
            set { SetValue(ZoomLevelProperty, value); }
        }

        public BrowserSettings BrowserSettings { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }

        /// <summary>
        /// The HTML last given to <see cref="LoadHtml"/>; null once an address is loaded.
        /// </summary>
        public string Html { get; private set; }

        /// <summary>
        /// Shows the given HTML in place of the current page.
        /// </summary>
        public void LoadHtml(string html)
        {
            Html = html;
            Content = html;
        }

        /// <summary>
        /// Loads the current address again.
        /// </summary>
        public void Reload()
        {
            OnAddressChanged(Address);
        }

        private void OnAddressChanged(string address)
        {
            Html = null;
            Content = address;
        }
    }
}
