/*
 * Describes one video source in configuration form, where each scalar setting is a configuration
 * element holding a value and its data type. A source nests its ONVIF camera connection, with
 * address, port, login and chosen camera profile, and an array of video profiles. Profiles compare
 * by content through CloudVideoProfileComparer, which covers every profile element plus Generated.
 */
namespace Ion.BranoZo.Client
{
   public class CloudVideoSource
   {
      #region Properties

      public ConfigurationElement Id { get; set; }

      public ConfigurationElement Name { get; set; }

      public ConfigurationElement Enabled { get; set; }

      public ConfigurationElement IsOnline { get; set; }

      public ConfigurationElement Framerate { get; set; }

      public ConfigurationElement Resolution { get; set; }

      public SystemMediaConnection Connection { get; set; }

      /// <summary>
      /// May be null when unset; CloudVideoProfile does not override equality, so matching profiles
      /// by content needs CloudVideoProfileComparer.
      /// </summary>
      public CloudVideoProfile[] VideoProfiles { get; set; }

      #endregion
   }

   public class SystemMediaConnection
   {
      #region Properties

      public OnvifCamera OnvifCamera { get; set; }

      #endregion
   }

   public class OnvifCamera
   {
      #region Properties

      public ConfigurationElement IpAddress { get; set; }

      public ConfigurationElement Port { get; set; }

      public ConfigurationElement Username { get; set; }

      public ConfigurationElement Password { get; set; }

      public CameraProfile CameraProfile { get; set; }

      #endregion
   }

   public class CameraProfile
   {
      #region Properties

      public ConfigurationElement ProfileId { get; set; }

      public ConfigurationElement Transport { get; set; }

      #endregion
   }

   public class CloudVideoProfile
   {
      #region Properties

      public ConfigurationElement ProfileId { get; set; }

      public ConfigurationElement ProfileName { get; set; }

      public ConfigurationElement EncoderType { get; set; }

      public ConfigurationElement EncoderProfile { get; set; }

      public ConfigurationElement KeyframeInterval { get; set; }

      public ConfigurationElement Quality { get; set; }

      public ConfigurationElement Resolution { get; set; }

      public ConfigurationElement Framerate { get; set; }

      public ConfigurationElement Bitrate { get; set; }

      /// <summary>
      /// A public field, not a property; Json.NET still serializes it, and the comparer includes it
      /// in both equality and hashing.
      /// </summary>
      public bool Generated;

      #endregion
   }
}
