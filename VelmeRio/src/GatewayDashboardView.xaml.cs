/*
 * Shows the gateway's network, access-point and cloud-registration state as bindable properties,
 * refreshed by UpdateUI from the shared ShellContext. UpdateUI first fills the four interface rows
 * through UpdateNetworkInterfaceConnState, which combines configuration flags with the health XML.
 * It then works out the cloud status and, while registration is pending, renders a QR code whose
 * payload comes from AddDeviceInfo. Every property setter raises PropertyChanged through
 * OnPropertyChanged, which moves the event to the dispatcher thread when called from another
 * thread. The network and cloud sections sit in separate try blocks, so a failure in one does not
 * stop the other, and each section logs only its first failure.
 */
using CefSharp;
using QRCoder;
using static QRCoder.PayloadGenerator;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Ion.Framework.Logging;
using VelmeRio.Config;
using VelmeRio.Interfaces;
using VelmeRio.Properties;
using IonApi;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelmeRio
{
    public partial class GatewayDashboardView : UserControl, IShellView, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Shared shell singleton. Every value shown here is read from it, and its
        /// IsGatewayViewAvailable flag gates each refresh.
        /// </summary>
        private readonly ShellContext   m_Shell                  = ShellContext.GetInstance();

        /// <summary>
        /// Backing fields for the bound properties. The strings start empty, so bindings show blank
        /// text until the first successful UpdateUI.
        /// </summary>
        private string                  m_NetworkName1           = string.Empty;
        private string                  m_NetworkName2           = string.Empty;
        private string                  m_NetworkName3           = string.Empty;
        private string                  m_NetworkName4           = string.Empty;
        private string                  m_NetworkStatus1         = string.Empty;
        private string                  m_NetworkStatus2         = string.Empty;
        private string                  m_NetworkStatus3         = string.Empty;
        private string                  m_NetworkStatus4         = string.Empty;
        private string                  m_AccessPointModeSsid    = string.Empty;
        private string                  m_AccessPointModePasskey = string.Empty;
        private string                  m_AccessPointModeAddress = string.Empty;
        /// <summary>
        /// Visibility fields without an initializer start at Visible, the enum's zero value, until
        /// UpdateUI assigns them.
        /// </summary>
        private Visibility              m_NetworkDetailsVisibility;
        private string                  m_CloudStatus            = string.Empty;
        private string                  m_CloudDetails           = string.Empty;
        private string                  m_CloudDetails2          = string.Empty;
        private Visibility              m_CloudDetailsVisibility;
        /// <summary>
        /// Starts Collapsed, unlike the other visibility fields, and is changed only when a pending
        /// registration has no SIM identifier.
        /// </summary>
        private Visibility              m_CloudDetails2Visibility = Visibility.Collapsed;
        private string                  m_VideoStatus            = string.Empty;
        private Visibility              m_VideoDetailsVisibility;
        /// <summary>
        /// Set on the first exception in each UpdateUI section, so each instance writes one log
        /// entry per section instead of one per refresh.
        /// </summary>
        private bool                    m_NetworkUpdateExceptionReported;
        private bool                    m_CloudUpdateExceptionReported;

        #endregion

        public GatewayDashboardView()
        {
            this.InitializeComponent();
            // Binds the XAML to this control's own properties, so the view has no separate view
            // model.
            DataContext = this;
        }

        #region Properties

        /// <summary>
        /// Every property below follows one pattern: the setter stores the value and notifies only
        /// when it differs, so a refresh with unchanged data raises no events. The string passed to
        /// OnPropertyChanged must match the property name, or bindings will not refresh.
        /// </summary>
        public string NetworkName1
        {
            get { return m_NetworkName1; }
            set
            {
                if (value != m_NetworkName1)
                {
                    m_NetworkName1 = value;
                    OnPropertyChanged("NetworkName1");
                }
            }
        }

        public string NetworkName2
        {
            get { return m_NetworkName2; }
            set
            {
                if (value != m_NetworkName2)
                {
                    m_NetworkName2 = value;
                    OnPropertyChanged("NetworkName2");
                }
            }
        }

        public string NetworkName3
        {
            get { return m_NetworkName3; }
            set
            {
                if (value != m_NetworkName3)
                {
                    m_NetworkName3 = value;
                    OnPropertyChanged("NetworkName3");
                }
            }
        }

        public string NetworkName4
        {
            get { return m_NetworkName4; }
            set
            {
                if (value != m_NetworkName4)
                {
                    m_NetworkName4 = value;
                    OnPropertyChanged("NetworkName4");
                }
            }
        }

        public string NetworkStatus1
        {
            get { return m_NetworkStatus1; }
            set
            {
                if (value != m_NetworkStatus1)
                {
                    m_NetworkStatus1 = value;
                    OnPropertyChanged("NetworkStatus1");
                }
            }
        }

        public string NetworkStatus2
        {
            get { return m_NetworkStatus2; }
            set
            {
                if (value != m_NetworkStatus2)
                {
                    m_NetworkStatus2 = value;
                    OnPropertyChanged("NetworkStatus2");
                }
            }
        }

        public string NetworkStatus3
        {
            get { return m_NetworkStatus3; }
            set
            {
                if (value != m_NetworkStatus3)
                {
                    m_NetworkStatus3 = value;
                    OnPropertyChanged("NetworkStatus3");
                }
            }
        }

        public string NetworkStatus4
        {
            get { return m_NetworkStatus4; }
            set
            {
                if (value != m_NetworkStatus4)
                {
                    m_NetworkStatus4 = value;
                    OnPropertyChanged("NetworkStatus4");
                }
            }
        }

        public string AccessPointModeSsid
        {
            get { return m_AccessPointModeSsid; }
            set
            {
                if (value != m_AccessPointModeSsid)
                {
                    m_AccessPointModeSsid = value;
                    OnPropertyChanged("AccessPointModeSsid");
                }
            }
        }

        public string AccessPointModePasskey
        {
            get { return m_AccessPointModePasskey; }
            set
            {
                if (value != m_AccessPointModePasskey)
                {
                    m_AccessPointModePasskey = value;
                    OnPropertyChanged("AccessPointModePasskey");
                }
            }
        }

        public string AccessPointModeAddress
        {
            get { return m_AccessPointModeAddress; }
            set
            {
                if (value != m_AccessPointModeAddress)
                {
                    m_AccessPointModeAddress = value;
                    OnPropertyChanged("AccessPointModeAddress");
                }
            }
        }

        public Visibility NetworkDetailsVisibility
        {
            get { return m_NetworkDetailsVisibility; }
            set
            {
                if (value != m_NetworkDetailsVisibility)
                {
                    m_NetworkDetailsVisibility = value;
                    OnPropertyChanged("NetworkDetailsVisibility");
                }
            }
        }

        public string CloudStatus
        {
            get { return m_CloudStatus; }
            set
            {
                if (value != m_CloudStatus)
                {
                    m_CloudStatus = value;
                    OnPropertyChanged("CloudStatus");
                }
            }
        }

        public string CloudDetails
        {
            get { return m_CloudDetails; }
            set
            {
                if (value != m_CloudDetails)
                {
                    m_CloudDetails = value;
                    OnPropertyChanged("CloudDetails");
                }
            }
        }

        public string CloudDetails2
        {
            get { return m_CloudDetails2; }
            set
            {
                if (value != m_CloudDetails2)
                {
                    m_CloudDetails2 = value;
                    OnPropertyChanged("CloudDetails2");
                }
            }
        }

        public Visibility CloudDetailsVisibility
        {
            get { return m_CloudDetailsVisibility; }
            set
            {
                if (value != m_CloudDetailsVisibility)
                {
                    m_CloudDetailsVisibility = value;
                    OnPropertyChanged("CloudDetailsVisibility");
                }
            }
        }

        public Visibility CloudDetails2Visibility
        {
            get { return m_CloudDetails2Visibility; }
            set
            {
                if (value != m_CloudDetails2Visibility)
                {
                    m_CloudDetails2Visibility = value;
                    OnPropertyChanged("CloudDetails2Visibility");
                }
            }
        }

        public string VideoStatus
        {
            get { return m_VideoStatus; }
            set
            {
                if (value != m_VideoStatus)
                {
                    m_VideoStatus = value;
                    OnPropertyChanged("VideoStatus");
                }
            }
        }

        public Visibility VideoDetailsVisibility
        {
            get { return m_VideoDetailsVisibility; }
            set
            {
                if (value != m_VideoDetailsVisibility)
                {
                    m_VideoDetailsVisibility = value;
                    OnPropertyChanged("VideoDetailsVisibility");
                }
            }
        }

        public OverlayView Overlay { get; set; }
        #endregion

        #region Method

        public void Initialize(DecoderShellWindow owner, int displayOutputId, string displayOutputName)
        {
        }

        public void Teardown()
        {
        }

        public void UpdateUI(IIonApiConfiguration configuration)
        {
            // When the shell reports the gateway view as unavailable, nothing is refreshed and
            // every property keeps its last value.
            if (!m_Shell.IsGatewayViewAvailable)
            {
                return;
            }

            try
            {
                // The health XML is fetched once and shared by all four interface lookups. A null
                // result is handled by the helper and just means no degraded-state error is found.
                XElement health = m_Shell.RefreshHealthStatus();

                string netName;
                string netStatus;

                // Interfaces are numbered 1 to 4 and map to configuration keys; for example, id 3
                // reads system.networkinterface_3.name.
                UpdateNetworkInterfaceConnState(1, health, out netName, out netStatus);
                NetworkName1 = netName;
                NetworkStatus1 = netStatus;

                UpdateNetworkInterfaceConnState(2, health, out netName, out netStatus);
                NetworkName2 = netName;
                NetworkStatus2 = netStatus;

                UpdateNetworkInterfaceConnState(3, health, out netName, out netStatus);
                NetworkName3 = netName;
                NetworkStatus3 = netStatus;

                UpdateNetworkInterfaceConnState(4, health, out netName, out netStatus);
                NetworkName4 = netName;
                NetworkStatus4 = netStatus;

                // The access-point block is shown only when access-point mode is enabled. The SSID
                // and passkey are copied either way, so they are already current when the block
                // becomes visible.
                NetworkDetailsVisibility = m_Shell.ConnectionManagerConfig.AccessPointModeEnabled ? Visibility.Visible : Visibility.Collapsed;
                AccessPointModeSsid = m_Shell.ConnectionManagerConfig.AccessPointModeSsid;
                AccessPointModePasskey = m_Shell.ConnectionManagerConfig.AccessPointModePasskey;
                // The address is a fixed literal, not read from ConnectionManagerConfig like the
                // SSID and passkey.
                AccessPointModeAddress = "192.168.137.1";
            }
            catch (Exception)
            {
                // Intentionally ignored to avoid message spam.
                if (!m_NetworkUpdateExceptionReported)
                {
                    // Properties assigned before the exception keep their new values. The rest
                    // keep their previous values until a later refresh succeeds.
                    m_NetworkUpdateExceptionReported = true;
                    m_Shell.Logger.Log(TraceModule.TRACEMODULE_GENERAL, TraceLevel.TRACELEVEL_ERROR,
                        "An error occurred while updating the Gateway Dashboard network status.");
                }
            }

            try
            {
                BranoZoConfig config = m_Shell.BranoZoConfig;

                // Precedence: a disabled service always shows the disabled text, an unfinished
                // registration shows the enabled text, and only a registered device reports its
                // live connection status.
                if (!config.Enabled)
                {
                    CloudStatus = Properties.Resources.BRANOZO_DISABLED;
                }
                else if (!config.RegistrationComplete)
                {
                    CloudStatus = Properties.Resources.BRANOZO_ENABLED;
                }
                else
                {
                    // A ConnectionStatus string other than the five listed leaves CloudStatus at
                    // its previous value.
                    switch (config.ConnectionStatus)
                    {
                        case "Connecting":
                            CloudStatus = Properties.Resources.BRANOZO_CONNECTING;
                            break;
                        case "Connected":
                            // The display name of the interface carrying the cloud link is read
                            // from the shell configuration, using CloudConnectionInterface with
                            // .name appended as the key.
                            CloudStatus = Properties.Resources.BRANOZO_CONNECTED + " - " + m_Shell.ShellConfiguration[config.CloudConnectionInterface + ".name"];
                            break;
                        case "Retrying":
                            CloudStatus = Properties.Resources.BRANOZO_RETRYING;
                            break;
                        case "Disconnected":
                            CloudStatus = Properties.Resources.BRANOZO_NOTCONNECTED;
                            break;
                        case "Disabled":
                            CloudStatus = Properties.Resources.BRANOZO_DISABLED;
                            break;
                    }
                }

                // Details and the QR code are shown only while the service is enabled and
                // registration is still pending, for example Enabled true with
                // RegistrationComplete false. A registered or disabled service collapses them.
                bool visible = config.Enabled && !config.RegistrationComplete;
                CloudDetailsVisibility = visible ? Visibility.Visible : Visibility.Collapsed;

                if (visible)
                {
                    CloudDetails = Properties.Resources.BRANOZO_DETAILS;
                    // CloudDetails2 is set only in this branch. When a SIM identifier is present
                    // the branch is skipped, and the no-SIM notice keeps whatever visibility it
                    // already had.
                    if (string.IsNullOrEmpty(config.SimIccid))
                    {
                        CloudDetails2 = Properties.Resources.BRANOZO_DETAILS_NOSIM;
                        CloudDetails2Visibility = Visibility.Visible;
                    }

                    // QRCoder turns the AddDeviceInfo payload into module data through its
                    // ToString. A new generator and image are built on every refresh while
                    // registration is pending.
                    QRCodeGenerator qrGenerator = new QRCodeGenerator();
                    QRCodeData qrCodeData = qrGenerator.CreateQrCode(new AddDeviceInfo(config.MacAddress, config.Pin, config.SimIccid));
                    PngByteQRCode qrCode = new PngByteQRCode(qrCodeData);
                    // Renders PNG bytes at 20 pixels per QR module, so a code with more modules
                    // gives a proportionally larger image.
                    byte[] qrCodeImage = qrCode.GetGraphic(20, true);

                    // The PNG is decoded with System.Drawing and its raw pixel rows are handed to
                    // a WPF BitmapSource, because the WPF Image control cannot show a
                    // System.Drawing bitmap directly.
                    using (MemoryStream memStream = new MemoryStream(qrCodeImage))
                    {
                        Bitmap bitmap = new Bitmap(memStream);

                        BitmapData data;
                        BitmapSource bitmapSource;

                        // Locking exposes a pointer to the pixel rows. Create below must read
                        // through Scan0 before UnlockBits runs, because the pointer is only valid
                        // while the bits are locked.
                        data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                ImageLockMode.ReadOnly, bitmap.PixelFormat);

                        // The pixels are declared as 1-bit black-and-white, so the decoded image
                        // needs the same layout. The buffer size is stride times height: a
                        // 740-pixel row needs 93 bytes, padded to a 4-byte multiple that is a
                        // 96-byte stride, so 740 rows take 71,040 bytes.
                        bitmapSource = System.Windows.Media.Imaging.BitmapSource.Create(
                            data.Width, data.Height,
                            bitmap.HorizontalResolution, bitmap.VerticalResolution,
                            PixelFormats.BlackWhite, null,
                            data.Scan0, data.Stride * data.Height, data.Stride);

                        bitmap.UnlockBits(data);

                        // The QR image is assigned straight to the named XAML element instead of
                        // going through a notifying property.
                        x_imgQrCode.Source = bitmapSource;
                    }
                }
            }
            catch (Exception)
            {
                // Intentionally ignored to avoid message spam.
                if (!m_CloudUpdateExceptionReported)
                {
                    m_CloudUpdateExceptionReported = true;
                    m_Shell.Logger.Log(TraceModule.TRACEMODULE_GENERAL, TraceLevel.TRACELEVEL_ERROR,
                        "An error occurred while updating the Gateway Dashboard cloud status.");
                }
            }
        }

        /// <summary>
        /// Builds one interface row. netName is the configured name plus a colon, and netStatus
        /// comes from the first check that fails, in this order: enabled, health failure, link,
        /// internet. A blank name gives the not-found text for both outputs, whatever the flags
        /// say. For example, an interface that is enabled and connected but has connectedtointernet
        /// false gets the plain connected text.
        /// </summary>
        private void UpdateNetworkInterfaceConnState(int id, XElement health, out string netName, out string netStatus)
        {
            IIonApiConfiguration config = m_Shell.ShellConfiguration;
            string name = config[string.Format("system.networkinterface_{0}.name", id)];
            // The flags are parsed with Convert.ToBoolean. An exception here, like any other in
            // this method, reaches UpdateUI's network catch.
            bool enabled = Convert.ToBoolean(config[string.Format("system.networkinterface_{0}.enabled", id)]);
            bool connected = Convert.ToBoolean(config[string.Format("system.networkinterface_{0}.connected", id)]);
            bool connectedToInternet = Convert.ToBoolean(config[string.Format("system.networkinterface_{0}.connectedtointernet", id)]);
            string error = null;

            if (health != null)
            {
                // Finds the health state element whose id attribute equals the interface name.
                // Every state element is expected to carry an id attribute, and a degraded one an
                // errors attribute. Only the errors text of a degraded state is kept; any other
                // state leaves error null.
                XElement state = health.Descendants("state").FirstOrDefault(x => x.Attribute("id").Value == name);
                if (state != null && state.Attribute("state").Value == "degraded")
                {
                    error = state.Attribute("errors").Value;
                }
            }

            netName = Properties.Resources.NETIF_NOTFOUND;
            netStatus = Properties.Resources.NETIF_NOTFOUND;

            if (!string.IsNullOrEmpty(name))
            {
                netName = name + ":";

                if (!enabled)
                {
                    netStatus = Properties.Resources.NETIF_DISABLED;
                    return;
                }

                // A reported network_interface_failure outranks the connection flags, so a failed
                // interface shows as failed even if the configuration still says it is connected.
                if (error == "network_interface_failure")
                {
                    netStatus = Properties.Resources.NETIF_NETFAILURE;
                    return;

                }

                if (!connected)
                {
                    netStatus = Properties.Resources.NETIF_NOTCONNECTED;
                    return;
                }

                if (!connectedToInternet)
                {
                    netStatus = Properties.Resources.NETIF_CONNECTED;
                    return;
                }

                netStatus = Properties.Resources.NETIF_CONNECTEDTOINTERNET;
            }
        }

        #endregion

        #region Notification Event

        /// <summary>
        /// Raised only through OnPropertyChanged, and always on the dispatcher thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Notification Methods

        /// <summary>
        /// Notifies interested parties that a property value has changed.
        /// Since this may happen across multiple threads, make sure the calls happen in the UI thread
        /// </summary>
        /// <param name="info"></param>
        private void OnPropertyChanged(string info)
        {
            // fire inside of the UI thread
            if (Dispatcher.CheckAccess())
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }
            else
            {
                // From another thread the event is queued with BeginInvoke, so listeners may
                // receive it after the setter has returned and later changes have already been
                // stored.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
                }));
            }
        }

        #endregion
    }

    /// <summary>
    /// QRCoder payload for device registration. ToString returns Base64 of UTF-8 text holding the
    /// version, MAC and PIN on separate lines, with the SIM ICCID added as a fourth line only when
    /// one is present.
    /// </summary>
    public class AddDeviceInfo : Payload
    {
        private readonly int m_Version;
        private readonly string m_Mac;
        private readonly string m_Pin;
        private readonly string m_Iccid;

        public AddDeviceInfo(string mac, string pin, string iccid)
        {
            m_Mac = mac;
            m_Pin = pin;
            m_Iccid = iccid;
        }

        public override string ToString()
        {
            // Example: MAC M and PIN P with no ICCID produce the three lines version, M and P
            // joined by newline characters, then Base64-encoded. A null or empty ICCID takes this
            // shorter form.
            if (string.IsNullOrEmpty(m_Iccid))
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}\n{1}\n{2}", m_Version, m_Mac, m_Pin)));
            }
            else
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}\n{1}\n{2}\n{3}", m_Version, m_Mac, m_Pin, m_Iccid)));
            }
        }
    }
}
