namespace Ion.Services.Ports.Data{
	using System;
	using Ion.Framework;
	using Ion.Framework.Service;
	
	[XmlDataProvider("PayloadPresetConfiguration.xml", "configuration.xsd")]
	public class PayloadPresetConfiguration : PtzPresetConfiguration{
		public PayloadPresetConfiguration(ConfigurationCreateInfo info)
			:base(info){
			if (!info.RootNode.HasElements)
				return;
			// UniqueId must be numeric; if it is not, this throws outside the try and the
			// constructor fails.
			int presetnum = Convert.ToInt32(this.UniqueId);
			try{
				// The base constructor has usually filled both keys already, so this mainly runs
				// when that fill failed.
				if ((this["PresetId"] == null) || (this["Source"] == null)){
					this.GenericConfigurationGuard<int>("PresetId", presetnum);

					if (this["Source"] == null){
						string source = string.Empty;

						// This is a hard coded assumption of the video input/output mapping. This should only be reached when these
						// parameters are not set in the configuration.
						if ((presetnum >= 1000) && (presetnum <= 1999)){
							source = "payload_1:0";
						}else if ((presetnum >= 2000) && (presetnum <= 2999)){
							source = "payload_2:0";
						}else if ((presetnum >= 3000) && (presetnum <= 3999)){
							source = "payload_3:0";
						}else if ((presetnum >= 4000) && (presetnum <= 4999)){
							source = "payload_4:0";
						}
						this.GenericConfigurationGuard<string>("Source", source);
					}
				}
			}catch{}
		}
	}
}
