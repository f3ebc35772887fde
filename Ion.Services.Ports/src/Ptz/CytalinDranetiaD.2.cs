/*
 * Adapts the DranetiaD driver to one camera model. The highest programmable preset id it reports
 * is 0. It also holds three private command builders, and each returns the default
 * PtzCommandBufferList without reading its arguments.
 */
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Framework;
using System.Collections.Generic;
using System.IO.Ports;
using Ion.Services;
using Ion.Protocols;
#pragma warning disable CS1591
#pragma warning disable CS0649

namespace Ion.Services.Ports.Ptz
{
	public class CytalinDranetiaD : DranetiaD
	{
        /// <summary>
        /// Does not call the base Initialize, so none of the DranetiaD setup runs for this model.
        /// </summary>
        public override void Initialize(int ptzId,int ptzSubId)
		{
        }
		/// <summary>
		/// The Property attribute publishes this value to the PtzManager service under the io HTTP
		/// service, readable at viewer level. This override yields 0 whatever the base class would
		/// report.
		/// </summary>
		[Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.highestprogrammablepresetid", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
		public override int HighestProgrammablePresetId
		{
			get { return default(int); }
		}
        /// <summary>
        /// Args is never read, and WaitTimeMs is passed by reference but left as the caller set it.
        /// DigitalZoom and Polarity below follow the same pattern.
        /// </summary>
        private PtzCommandBufferList NUC(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            return default(PtzCommandBufferList);
        }
        private PtzCommandBufferList DigitalZoom(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            return default(PtzCommandBufferList);
        }
        private PtzCommandBufferList Polarity(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            return default(PtzCommandBufferList);
        }
	}
}
