/*
 * Shapes video settings as a Configuration: a source limit, a model and the array of video
 * sources.
 */
namespace Ion.BranoZo.Client
{
   public class CloudVideoConfigurationV1 : Configuration
   {
      #region Properties

      public ConfigurationElement MaxVideoSources { get; set; }

      public ConfigurationElement Model { get; set; }

      public CloudVideoSource[] VideoSources { get; set; }

      #endregion
   }
}
