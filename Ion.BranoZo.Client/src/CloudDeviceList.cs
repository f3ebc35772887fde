/*
 * Wraps a settable list of devices, which stays null until assigned.
 */
namespace Ion.BranoZo.Client
{
   using System.Collections.Generic;

   public class CloudDeviceList
   {
      public List<CloudDevice> Devices { get; set; }
   }
}
