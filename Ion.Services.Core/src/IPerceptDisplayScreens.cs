using System;
using Ion.Framework;
using Ion.Services.Core.Common;
using Ion.Services.Core.PerceptServices.Common;
using static Ion.Services.Core.PerceptServices.Common.PerceptDisplayScreens;

namespace Ion.Services.Core
{
    /// <summary>
    /// Drives the status display screens and refreshes the individual status lines on them.
    /// </summary>
    public interface IPerceptDisplayScreens
        : IDisposable
    {
        /// <summary>
        /// Gets the number of display screens supported
        /// </summary>
        int NumberOfScreens { get; }

        /// <summary>
        /// Gets or sets the current screen
        /// </summary>
        Ion.Services.Core.Common.PerceptScreens CurrentScreen { get; set; }

        /// <summary>
        /// Gets the next screen in the sequence
        /// </summary>
        Ion.Services.Core.Common.PerceptScreens NextScreen { get; }

        /// <summary>
        /// Returns true if the display is on
        /// </summary>
        bool IsDisplayOn { get; }

        /// <summary>
        /// Gets or sets the timeout in seconds
        /// </summary>
        int DisplayTimeout { get; set; }

        /// <summary>
        /// Gets and sets the language (If language is invalid on the property the screens are not updated)
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Gets and sets the preferred updates language
        /// </summary>
        UpdateMsgLanguageEnum UpdateMsgLanguage { get; set; }
        /// <summary>
        /// Exposes the body camera service to the screens.
        /// </summary>
        IBodyCamService BodyCam { get; }

        #region screen updates

        /// <summary>
        /// Looks up a localized string for the current Language by id.
        /// </summary>
        string GetString(string id);

        /// <summary>
        /// Refreshes the main screeen detail text area.
        /// </summary>
        /// 
        /// <param name="msg">Main detail message to display</param>
        void RefreshMainDetail(string msg);

        /// <summary>
        /// Refreshes the battery status on the display
        /// </summary>
        /// <param name="status">The battery status</param>
        /// <param name="level">The batter level</param>
        void RefreshBatteryStatus(string status, double level);

        /// <summary>
        /// Refreshes the ethernet status line
        /// </summary>
        /// <param name="connected">Whether the interface is connected</param>
        /// <param name="ipaddr">Current IP address</param>
        void RefreshEthernetStatus(bool connected, string ipaddr);


        /// <summary>
        /// Refreshes the WIFI client status line
        /// </summary>
        /// <param name="connected">Whether the connection is up</param>
        /// <param name="sq">Current signal strength</param>
        /// <param name="ipaddr">IP address</param>
        /// <param name="accesspoint">Whether the interface is an access point</param>
        /// <param name="ssid">SSID if not access point</param>
        /// <param name="mac">MAC Address</param>
        void RefreshWIFINetworkStatus(bool connected, SignalQuality sq, string ipaddr, string mac, bool accesspoint, string ssid);


        /// <summary>
        /// Refreshes a VPN enable line
        /// </summary>
        /// <param name="enabled">true to indicate enabled</param>
        /// <param name="connected">Whether the connection is up</param>
        /// <param name="ipaddr">IP address</param>
        void RefreshVPNNetworkStatus(bool enabled, bool connected, string ipaddr);

        /// <summary>
        /// Refreshes the WWAN status
        ///  Don't call this unless the modem is detected, the info is for the modem type, 4G or 5G which is'nt known 
        ///  if the modem isnt present.
        /// </summary>
        /// <param name="enabled">whether the modem is enabled</param>
        /// <param name="sq">signal quality</param>
        /// <param name="level">percentage signal strength</param>        
        void RefreshLTENetworkStatus(bool enabled, bool connected, SignalQuality sq, int level);

        /// <summary>
        /// Refreshes the GPS status
        /// </summary>
        /// <param name="locked">True if gps position available</param>

        void RefreshGPSStatus(bool locked);


        /// <summary>
        /// Refreshes the recording status
        /// </summary>
        /// <param name="recording">Boolean that says whether recording is in progress.</param>
        /// <param name="erecording">Boolean that says whether event recording is in progress.</param>

        void RefreshRecordingStatus(bool recording, bool erecording);

        /// <summary>
        /// Refreshes the warning status
        /// </summary>
        void RefreshWarningStatus(string warn);

        /// <summary>
        /// Refreshes the status of silent mode on or off
        /// </summary>
        /// <param name="activated"></param>
        void RefreshSilentModeStatus(bool activated);

        /// <summary>
        /// Refreshes the status of any storage device
        /// </summary>
        /// <param name="detected">true if storage device is present</param>
        /// <param name="full">true if storage device is full</param>
        /// <param name="unInit">true if no storage device is mounted. This can also be false if a mount is in progress</param>
        /// <param name="level">the level of storage left in percentage</param>
        void RefreshStorageStatus(bool detected, bool full, bool unInit, int level);


        /// <summary>
        /// Refreshes docker status
        /// </summary>
        /// <param name="mode">Docker Mode</param>
        /// <param name="state">Docker state</param>
        /// <param name="dock">Boolean that says whether or not docked</param>
        void RefreshDockerStatus(DockerStateMode mode, DockerState state, bool dock);


        /// <summary>
        /// Refreshes the status line of the docking test
        /// </summary>
        /// <param name="header">Header text</param>
        /// <param name="msg">Detail message</param>
        void RefreshDockingTestStatusDetail(string header, string msg);


        /// <summary>
        /// Sets the display screen orientation
        /// </summary>
        /// <param name="orientation">The new orientation</param>
        void SetDisplayScreenOrientation(Orientation orientation);

        /// <summary>
        /// Activates the ethernet screen
        /// </summary>
        /// <remarks>
        /// If the device is in docking mode, the Ethernet screen distinguishes the type of Power port (LAN or CHARGER) that is
        /// connected.
        /// </remarks>
        void ActivateEthernetScreen();

        #endregion
    }
}
