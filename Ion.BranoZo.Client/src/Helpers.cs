namespace Ion.BranoZo.Client
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Net;
   using System.Net.NetworkInformation;

   internal static class Helpers
   {
      /// <summary>
      /// Looks for a port at or above suggestedPort that is neither an active TCP listener nor the
      /// local end of an active TCP connection. Both lists are a single snapshot, so the port can
      /// be taken again before the caller binds it.
      /// </summary>
      public static UInt16 VerifyPortAvaibility(UInt16 suggestedPort)
      {
         UInt16 port = suggestedPort;
         bool isAvailable = false;

         bool searching = true;

         // Evaluate current system tcp connections. This is the same information provided
         // by the netstat command line application, just in .Net strongly-typed object
         // form.  We will look through the list, and if our port we would like to use
         // in our TcpClient is occupied, we will set isAvailable to false.
         List<IPEndPoint> listeners
            = new List<IPEndPoint>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners());
         List<TcpConnectionInformation> connections
            = new List<TcpConnectionInformation>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections());

         while (searching)
         {
            isAvailable = true;
            listeners.ForEach(x =>
            {
               if (x.Port == port)
               {
                  isAvailable = false;
                  return;
               }
            });

            if (isAvailable == true)
               connections.ForEach(x =>
               {
                  if (x.LocalEndPoint.Port == port)
                  {
                     isAvailable = false;
                     return;
                  }
               });

            if (isAvailable == false)
            {
               // UInt16 wraps from 65535 to 0, which marks the search range as exhausted.
               port++;
               // TCP/IP Port range is between 0,65535 if we are out of this range it is mean that we could not find a port
               if (port == 0)
                  throw new InvalidDataException();
            }
            else
               searching = false;
         }

         return port;
      }

      /// <summary>
      /// True for every Windows PlatformID value; Unix and MacOSX return false.
      /// </summary>
      public static bool IsWindowsPlatform()
      {
         switch (Environment.OSVersion.Platform)
         {
            case PlatformID.Win32NT:
            case PlatformID.Win32S:
            case PlatformID.Win32Windows:
            case PlatformID.WinCE:
               return true;
            default:
               return false;
         }
      }
   }
}
