/*
 * Describes one video source on a unit by its index, tokens, current resolution and framerate,
 * together with the encoder configurations that can be used with it.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Helpers;
using Ion.Framework.UnitDiscovery;

namespace Ion.Framework.UnitDiscovery
{
    public class DiscoveryVideoSource : IDiscoveryVideoSource
    {
        #region IDiscoveryVideoSource Members

        public int Index
        {
            get;
            set;
        }

        public string Token
        {
            get;
            set;
        }

        public string ConfigurationToken
        {
            get;
            set;
        }

		public string Resolution
		{
			get;
			set;
		}

		public int Framerate
		{
			get;
			set;
		}

		/// <summary>
		/// This list has no initializer, so it is null until assigned.
		/// </summary>
		public List<IDiscoveryVideoEncoder> CompatibleVideoEncoders
		{
			get;
			set;
		}

		#endregion IDiscoveryVideoSource Members

	}
}
