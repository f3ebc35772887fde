/*
 * Supplies fallback values for an audio input's settings when its XML root node has elements,
 * passing each key and value to GenericConfigurationGuard. The Postprocessing fallback is worked
 * out from the local board's type and major version, which are read before the element check.
 */
namespace Ion.Services.Media.Data
{
    using Ion.Framework.Service;
    using Ion.Framework;

	[XmlDataProvider("AudioInputConfiguration.xml", "configuration.xsd")]
	public class AudioInputConfiguration : Configuration
	{
		public AudioInputConfiguration(ConfigurationCreateInfo info) : base(info)
		{
            // Board type and major version choose the Postprocessing default below.
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
            int majorVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.BOARDINFO_BOARD_LOCAL).Major;

		    // With an empty root node no key is guarded, though the two board queries above have
		    // already run.
		    if (info.RootNode.HasElements)
		    {
                this.GenericConfigurationGuard<int>("MicBoost", 0);
                this.GenericConfigurationGuard<string>("Source", "analog");
                this.GenericConfigurationGuard<bool>("Enabled", true);
                this.GenericConfigurationGuard<string>("Ptt", "none");
                this.GenericConfigurationGuard<string>("PttIo", "none");
                this.GenericConfigurationGuard<string>("PttPushedState", "on");
                this.GenericConfigurationGuard<bool>("Loopback", false);
                this.GenericConfigurationGuard<string>("CustomName", string.Empty);
                this.GenericConfigurationGuard<bool>("Preprocessing", true);

                bool enable;

                // Mango and Aloe boards at major version 3 or later default Postprocessing to off;
                // all others default to on.
                if ((boardType == BoardInfoBoardType.Mango || boardType == BoardInfoBoardType.Aloe) && majorVersion >= 3)
                {
                    enable = false;
                }
                else
                {
                    enable = true;
                }

                // Example: an Aloe board at major version 3 passes false. The same board at major
                // version 2, or a board of any other type at major version 4, passes true.
                this.GenericConfigurationGuard<bool>("Postprocessing", enable);
            }
		}
	}
}
