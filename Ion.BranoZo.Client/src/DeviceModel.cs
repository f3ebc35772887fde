/*
 * Maps the listed model keys to their model strings; lookups use the default comparer, so keys
 * must match in case exactly.
 */
namespace Ion.BranoZo.Client
{
   using System.Collections.Generic;

   public static class DeviceModel
   {
      public static Dictionary<string, string> SupportedModels
         = new Dictionary<string, string>
            {
               { "PerceptGateway8R1", "PERCEPT-GW08-NA-R1" },
               { "PerceptGateway32P1", "PERCEPT-GW32-NA-P1" },
               { "PerceptGateway32R1", "PERCEPT-GW32-NA-R1" },
               { "PerceptGatewayEmulator", "PERCEPT Video Gateway" }
            };
   }
}
