/*
 * Adapts the DranetiaD driver to another camera model by overriding its capability, query, limit
 * and positioning members. The feature and move-option sets and SupportsPositionQuerying return
 * their default values, and the query builders and the GotoPan and GotoTilt helpers return default
 * command buffers. The limit and step queries return false with zeroed outputs. Two nested message
 * types derive from DranetiaControlerMessage for pan and tilt position replies.
 */
using Ion.Services;
using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Services.Ports;
using System.Collections.Generic;
using Ion.Protocols;
using System.IO.Ports;
#pragma warning disable CS1591
#pragma warning disable CS0649

namespace Ion.Services.Ports.Ptz
{
    public class ValrolorDranetiaD : DranetiaD
    {

        /// <summary>
        /// Value yields null, the default of object, so a consumer of this message or the tilt
        /// variant gets no position number from it.
        /// </summary>
        private class ValrolorDranetiaControlerPanPositionMessage : DranetiaControlerMessage
        {
            public override object Value
            {
                get { return default(object); }
            }
        }
        private class ValrolorDranetiaControlerTiltPositionMessage : DranetiaControlerMessage
        {
            public override object Value
            {
                get { return default(object); }
            }
        }
        public override PtzFeatures SupportedPtzFeatures
        {
            get { return default(PtzFeatures); }
        }
        public override PtzMoveOptions SupportedPtzMoveOptions
        {
            get { return default(PtzMoveOptions); }
        }
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.supportspositionquerying", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public override bool SupportsPositionQuerying
		{
			get { return default(bool); }
		}
        public override PtzCommandBufferList QueryPosition()
		{
			return default(PtzCommandBufferList);
		}
		public override PtzCommandBufferList QueryVersion()
		{
			return default(PtzCommandBufferList);
		}
        /// <summary>
        /// The out parameters are zeroed because C# requires them assigned before returning. The
        /// false result comes with 0 for every output here and in the two methods below.
        /// </summary>
        public override bool GetPanLimits(out int LeftLimit, out int RigthLimit)
		{
			LeftLimit = 0;
			RigthLimit = 0;
			return false;
		}
		public override bool GetTiltLimits(out int UpLimit, out int DownLimit)
		{
			UpLimit = 0;
			DownLimit = 0;
			return false;
		}
		public override bool GetStepAngle(out int PanStep, out int TiltStep)
		{
			PanStep = 0;
			TiltStep = 0;
			return false;
		}
		public override int GetIrisTimeout()
		{
			return default(int);
		}
		/// <summary>
		/// The unsigned argument is not read. GotoTilt below takes a parameter also named Pan and
		/// likewise ignores it.
		/// </summary>
		protected override IPtzCommandBuffer GotoPan(uint Pan)
		{
			return default(IPtzCommandBuffer);
		}
		protected override IPtzCommandBuffer GotoTilt(uint Pan)
		{
			return default(IPtzCommandBuffer);
		}
		/// <summary>
		/// Message is passed by reference but is neither replaced nor modified. The caller's list,
		/// null or not, comes back exactly as it went in.
		/// </summary>
		protected override void ProcessExtendedResponse(ref List<IPtzControlDriverMessage> Message)
		{
		}
	}
}
