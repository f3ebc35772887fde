/*
 * Models the video sources property as a Property, so it can be read from and saved to JSON, plus
 * plain-value shapes for a source's camera connection, camera profile, lens distortion and video
 * profiles; these use bare strings and numbers instead of configuration elements.
 */
namespace Ion.BranoZo.Client
{
   public class CloudVideoPropertyV1 : Property
   {
      #region Properties

      public VideoSourceProperty[] VideoSources { get; set; }

      #endregion
   }

   public class ConnectionProperty
   {
      #region Properties

      public OnvifCameraProperty OnvifCamera { get; set; }

      #endregion
   }

   public class CameraProfileProperty
   {
      #region Properties

      public string ProfileId { get; set; }

      public string Transport { get; set; }

      #endregion
   }

   public class LensDistortionProperty
   {
      #region Properties

      public string LensType { get; set; }

      public string Orientation { get; set; }

      public string PanomorphType { get; set; }

      #endregion
   }

   public class VideoProfileProperty
   {
      #region Properties

      public int Bitrate { get; set; }

      public string EncoderType { get; set; }

      public int Framerate { get; set; }

      /// <summary>
      /// A public field, not a property; Json.NET serializes public fields as well, so it still
      /// appears in the JSON.
      /// </summary>
      public bool Generated;

      public string ProfileDisplayName { get; set; }

      public string ProfileId { get; set; }

      public ResolutionProperty Resolution { get; set; }

      #endregion
   }
}
