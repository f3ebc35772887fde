/*
 * PTZ preset settings, also the base of the payload preset type; with a non-empty XML root the
 * constructor guards the override source and id, the preset id and the source.
 */
namespace Ion.Services.Ports.Data{
	using System;
	using Ion.Framework;
	using Ion.Framework.Service;


	[XmlDataProvider("PtzPresetConfiguration.xml", "configuration.xsd")]
	public class PtzPresetConfiguration:Configuration{
		
		public PtzPresetConfiguration(ConfigurationCreateInfo info):base(info){			
			if(info.RootNode.HasElements){
				// An exception from any guard is swallowed, so the guards after it are skipped and
				// construction still succeeds.
				try{
					this.GenericConfigurationGuard<string>("OverridePresetSource", String.Empty);
					this.GenericConfigurationGuard<int>("OverridePresetId", -1);
					this.GenericConfigurationGuard<string>("PresetId", this.UniqueId);
					this.GenericConfigurationGuard<string>("Source", "videoinput_1:0");

				}catch{}
			}
		}
	}
}
