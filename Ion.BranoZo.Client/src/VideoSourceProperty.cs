namespace Ion.BranoZo.Client
{
   /// <summary>
   /// One video source of the "system.media.video.sources.v1" property as the cloud returns it;
   /// the members follow the JSON names of the property.
   /// </summary>
   public class VideoSourceProperty
   {
      #region Properties

      public string VideoSourceId { get; set; }

      public bool Enabled { get; set; }

      public string DisplayName { get; set; }

      public string Description { get; set; }

      public bool IsOnline { get; set; }

      public LensDistortionProperty LensDistortion { get; set; }

      public ConnectionProperty Connection { get; set; }

      public VideoProfileProperty[] VideoProfiles { get; set; }

      #endregion
   }

   public class OnvifCameraProperty
   {
      #region Properties

      public string IpAddress { get; set; }

      public int Port { get; set; }

      public CameraProfileProperty CameraProfile { get; set; }

      #endregion
   }

   public class ResolutionProperty
   {
      #region Properties

      public int Width { get; set; }

      public int Height { get; set; }

      #endregion
   }
}
