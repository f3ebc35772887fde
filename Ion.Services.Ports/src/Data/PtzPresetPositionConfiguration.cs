/*
 * Stored PTZ preset position; with a non-empty XML root the constructor guards Source, PresetId,
 * Pan, Tilt and Zoom with paired values.
 */
namespace Ion.Services.Ports.Data{
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PtzPresetPositionConfiguration.xml", "configuration.xsd")]
	public class PtzPresetPositionConfiguration:Configuration{
		public PtzPresetPositionConfiguration(ConfigurationCreateInfo info)
			:base(info){
			if(info.RootNode.HasElements){
				// A throwing guard ends the sequence silently, so keys after it get no guard call.
				try{
					this.GenericConfigurationGuard<string>("Source", "videoinput_1:0");
					this.GenericConfigurationGuard<int>("PresetId", -1);
					this.GenericConfigurationGuard<int>("Pan", 0);
					this.GenericConfigurationGuard<int>("Tilt", 0);
					this.GenericConfigurationGuard<int>("Zoom", -1);
				}catch{}
			}
		}
	}
}
