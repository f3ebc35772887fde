/*
 * Picks the network-info implementation: a dummy for the emulator or for Windows and Generic
 * boards, the Linux one on Unix hosts, and the Windows one otherwise.
 */
using System.ServiceProcess;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Core
{
  public static class IonNetworkInfoFactory
  {
    public static IonNetworkInfo GetNetInfo(BoardInfoBoardType board)
    {
      IonNetworkInfo newNetInfo = null;
      var cfg = ConfigurationSettings.GetInstance();

      // The emulator setting from the configuration is checked first and overrides the board type.
      if (cfg.IsEmulator || board == BoardInfoBoardType.Windows || board == BoardInfoBoardType.Generic)
      {
        // Create a dummy interface for Emulator or desktop devices;
        newNetInfo = new IonNetworkInfoDummyWindows();
      }
      else if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
      {
        newNetInfo = new IonNetworkInfoLinux();
      }
      else
      {
        newNetInfo = new IonNetworkInfoWindows();
      }

      return newNetInfo;
    }
  }
}
