/*
 * Pairs a device's information record with its video source property record; both are set once
 * through the constructor and cannot be replaced afterwards.
 */
namespace Ion.BranoZo.Client
{
   public class CloudDevice
   {
      public CloudDevice(CloudDeviceInformationV1 deviceInformation,
                         CloudVideoPropertyV1 videoSources)
      {
         DeviceInformation = deviceInformation;
         VideoSources = videoSources;
      }

      public CloudDeviceInformationV1 DeviceInformation { get; }

      public CloudVideoPropertyV1 VideoSources { get; }
   }
}
