/*
 * Builds the network interface object that fits the board, the interface type and the host OS. The
 * checks run in a fixed order: Windows and Generic boards get a dummy Windows interface, WWAN
 * interfaces are matched against the detected cellular modem models, Unix hosts get a
 * systemd-networkd or plain Linux interface, and anything else gets a Windows interface. The
 * Ethernet overload only forwards to the full overload. The result is null when a WWAN interface
 * finds no supported modem.
 */
using System.ServiceProcess;
using System.Net.NetworkInformation;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Services.Core
{
  public static class IonNetInterfaceFactory
  {
    static readonly ILogger s_Logger = IonLogger.GetInstance();

    /// <summary>
    /// Same as the full overload with the interface type fixed to Ethernet.
    /// </summary>
    public static IonNetInterface GetInterface(IonNetworkInfo netInfo, BoardInfoBoardType board, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, bool removable = false)
    {
      return GetInterface(netInfo, board, id, interfaceName, macAddress, isPublic, isIcc, NetworkInterfaceType.Ethernet, removable);
    }

    public static IonNetInterface GetInterface(IonNetworkInfo netInfo, BoardInfoBoardType board, int id, string interfaceName, string macAddress, bool isPublic, bool isIcc, NetworkInterfaceType interfaceType, bool removable = false)
    {
      IonNetInterface newInterface = null;

      // The board type is checked before the interface type, so a Windows or Generic board gets a
      // dummy interface even when a WWAN type is requested.
      if (board == BoardInfoBoardType.Windows)
      {
        // Create a dummy interface for desktop devices;
        newInterface = new IonNetInterfaceDummyWindows(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType);
      }
      else if (board == BoardInfoBoardType.Generic)
      {
        // Create a dummy interface for desktop devices;
        newInterface = new IonNetInterfaceDummyWindows(netInfo, id, interfaceName, "00:00:00:00:00", isPublic, isIcc, interfaceType);
      }
      else if (interfaceType == NetworkInterfaceType.Wwanpp)
      {
        // Every model is logged, but only the first supported one creates an interface, because
        // later matches see newInterface already set. For models [Generic Mobile Broadband Adapte,
        // Sierra Wireless EM7411 Qualcomm], the generic cellular interface is created and the
        // Sierra one is only logged.
        var modelNames = WindowsMbnHelper.GetInterfaceModels();

        s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "Cellular modems detected:");

        foreach (var model in modelNames)
        {
          // Models are matched by exact string, so any other spelling falls to the default case.
          switch (model)
          {
            case "Sierra Wireless EM7411 Qualcomm":
              s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "  Supported - " + model);
              if (newInterface == null)
              {
                s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "  Creating network interface for " + model);
                newInterface = new IonNetInterfaceCellularWindowsSierra(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType);
              }
              break;
            case "Generic Mobile Broadband Adapte":
              s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "  Supported - " + model);
              if (newInterface == null)
              {
                s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "  Creating network interface for " + model);
                newInterface = new IonNetInterfaceCellularWindowsGeneric(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType);
              }
              break;
            default:
              s_Logger.Log(TraceModule.SERVICES, TraceLevel.INFO, "  Not Supported - " + model);
              break;
          }
        }

        // The caller receives null in this case.
        if (newInterface == null)
        {
          s_Logger.Log(TraceModule.SERVICES, TraceLevel.WARN, "  No supported cellular modem found, no cellular network interface created.");
        }
      }
      else if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
      {
        // On Linux the interface is driven through systemd-networkd where it runs, otherwise
        // through its own configuration files and udhcpc.
        if (System.IO.Directory.Exists("/run/systemd/netif/links"))
        {
          // The last argument is a directory prefix: "/sbin/" if /sbin/ip exists, otherwise
          // "/bin/".
          newInterface = new IonNetInterfaceLinuxSystemd(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType, System.IO.File.Exists("/sbin/ip") ? "/sbin/" : "/bin/");
        }
        else
        {
          newInterface = new IonNetInterfaceLinux(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType);
        }
      }
      else
      {
        // Only this branch passes the removable flag, and every other branch ignores it.
        newInterface = new IonNetInterfaceWindows(netInfo, id, interfaceName, macAddress, isPublic, isIcc, interfaceType, removable);
      }

      return newInterface;
    }
  }
}
