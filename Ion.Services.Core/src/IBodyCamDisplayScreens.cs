using System;
using Ion.Framework;
using Ion.Services.Core.BodyCamService.Common;

namespace Ion.Services.Core
{
    public interface IBodyCamDisplayScreens : IDisposable
    {
        /// <summary>
        /// Number of display srceens
        /// </summary>
        int NumberOfScreens { get; }

        /// <summary>
        /// Current display screen
        /// </summary>
        BCScreens CurrentScreen { get; set; }

        /// <summary>
        /// Next display screen
        /// </summary>
        BCScreens NextScreen { get; }

        /// <summary>
        /// Flag indicating if the oled display is on
        /// </summary>
        bool IsDisplayOn { get; }

        /// <summary>
        /// Display on-timeout in seconds
        /// </summary>
        int DisplayTimeout { get; set; }

        /// <summary>
        /// Language currentlt used for displaying status and warning
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Option to enable English only on Oled display
        /// </summary>
        BodyCamDisplayScreens.UpdateMsgLanguageEnum UpdateMsgLanguage { get; set; }

        /// <summary>
        /// Reference to body cam service
        /// </summary>
        IBodyCamService BodyCam { get; }

        /// <summary>
        /// Return a localized string that matches with the identifier in parameter
        /// </summary>
        string GetString(string id);

        /// <summary>
        /// Refresh information in the main screen
        /// </summary>
        void RefreshMainDetail(string msg);

        /// <summary>
        /// Refresh battery status
        /// </summary>
        void RefreshBatteryStatus(string status, double level);

        /// <summary>
        /// Refresh ethernet status
        /// </summary>
        void RefreshEthernetStatus(bool connected, string ipaddr);

        /// <summary>
        /// Wifi status
        /// </summary>
        /// <param name="accesspoint">True to indicate we are on hotspot mode</param>
        /// <param name="ssid">Current SSID or hotspot name</param>
        void RefreshWIFINetworkStatus(bool connected, SignalQuality sq, string ipaddr, string mac, bool accesspoint, string ssid);
        /// <summary>
        /// enabled and connected are separate, so a VPN can be enabled but not yet connected.
        /// </summary>
        void RefreshVPNNetworkStatus(bool enabled, bool connected, string ipaddr);

        /// <summary>
        /// LTE status
        /// </summary>
        void RefreshLTENetworkStatus(bool enabled, bool connected, SignalQuality sq, int level);

        /// <summary>
        /// GPS status
        /// </summary>
        void RefreshGPSStatus(bool locked);

        /// <summary>
        /// Recording status
        /// </summary>
        void RefreshRecordingStatus(bool recording, bool erecording);

        /// <summary>
        /// System warning status
        /// </summary>
        void RefreshWarningStatus(string warn);

        /// <summary>
        /// Mute mode status
        /// </summary>
        void RefreshSilentModeStatus(bool activated);

        /// <summary>
        /// Storage status
        /// </summary>
        void RefreshStorageStatus(bool detected, bool full, bool unInit, int level);

        /// <summary>
        /// Docker status
        /// </summary>
        void RefreshDockerStatus(DockerStateMode mode, DockerState state, bool dock);

        /// <summary>
        /// Sets a header and a message for the docking test display.
        /// </summary>
        void RefreshDockingTestStatusDetail(string header, string msg);

        void SetDisplayScreenOrientation(Orientation orientation);
        void ActivateEthernetScreen();
    }
}
