using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Data;
using Ion.Services.Media.Point_to_Point;

namespace Ion.Services.Media.Video
{
    public class P2PVideoInputConnection : P2PMediaInputConnection
    {
		/**
         * <summary> Interface to the parent video input (implemented by the server)</summary>
         * 
         */
        private IVideoInput m_VideoInput;

		/// <summary>
		/// This constructor leaves m_VideoInput unset, so VideoInput is null, FullName is the
		/// instance name alone and no video source is known.
		/// </summary>
		public
        P2PVideoInputConnection(
		int id
		) : base(id)
        {
            m_isInputConnection = true;
 			OverrideDefaultValues();
            CommonInit();
        }

        // This constructor is used after a configuration is restored from a storage device
        public
        P2PVideoInputConnection(
        IVideoInput vi,
		P2PMediaInputConnectionConfiguration config
        ) : base(config)
        {
            // Defaults are not overridden here, so restored settings are kept. CommonInit still
            // applies the boot-time overrides.
            m_isInputConnection = true;
            m_VideoInput = vi;
            CommonInit();
        }

        /**
         * <summary>Constructor of a VideoInputConnection object.</summary>
         * 
         * <remarks>Some default values are overridden for specific hardware.
         * Assignment of custom values is finalized after the CommonInit() call. 
         * 
         * CommonInit() finishes the following activities:
         * 	Adding only the writable attributes to m_PropertyRegInfo container.
         * 	Registering the data object.
         *
         * </remarks>
         */
        public 
        P2PVideoInputConnection(
        IVideoInput vi,
		P2PMediaInputConnectionConfiguration template,
        int uniqueId,
        int instance
        ) : base(template, uniqueId, instance)
        {
            m_isInputConnection = true;
            m_VideoInput = vi;

            // MediaType and SrcInput are stored before the defaults are overridden. CommonInit
            // must come last because it registers the data object.
            m_Configuration["MediaType"] = P2PConnectionMediaType.MPEG4_Video_Connection.ToString();

			m_Configuration["SrcInput"] = vi.VideoInputId;

 			//Override member default values
			OverrideDefaultValues();

            //Initialize collection used by PropertyRegistration
            CommonInit();
        }
		
        /**
         * <summary>Property that returns  reference to the video input.</summary>
         * 
         * <remarks>The server createas a P2P input connection object by calling the constructor passing the reference to the 
         * parent video input. The constructor saves the ref.</remarks>
         *
         * <returns>Returns the parent VideoInput object.</returns>
         */
        public IVideoInput VideoInput
        {
            get { return m_VideoInput; }
        }

		#region Attributes

		[PropertyAttribute(
			ComponentAttributeName = "#.enabled",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false
			)
		]
		/**
         * <summary> Disables or enabled a video input object if writable. Read-Only if true.</summary>
         * 
         */
		public override bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.instance",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false
			)
		]
		/// <summary>instance of a video connection</summary>
		public override int Instance
		{
			get { return base.Instance; }
			set { base.Instance = value; }
		}

		/// <summary>full name of a video connection</summary>
        public override string InstanceName
        {
            get { return base.InstanceName; }
        }

		/// <summary>full name of this object</summary>
		/// this is used through out this class for setting related member variables
        public override string FullName
        {
            // This is the prefix for the validation keys, for example FullName + ".description".
            // A connection built with the id-only constructor has no parent input, so only the
            // instance name is available for it.
            get { return VideoInput == null ? InstanceName : string.Format("{0}.{1}", VideoInput.ToString(), InstanceName); }
        }

		[PropertyAttribute(
			ComponentAttributeName = "#.description",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false,
			MaxSize = 255
			)
		]
		/// <summary>Description of a video connection</summary>
        public override string Description
        {
            get { return base.Description; }
            set
            {
                AttributeValidation.Validate(this, FullName + ".description", value);
                base.Description = value;
            }
        }

		[PropertyAttribute(
			ComponentAttributeName = "#.srcinput",
			ReadOnly = true,
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false
			)
		]
		/// <summary>encoder input index identifying local video source</summary>
		/// <exception cref="InvalidRangeException">when setting the value</exception>
		/// as all connections to a given video input have / should have the source encoder, so no need to make this writable
		public override string SrcInput
        {
            get { return base.SrcInput; }
            set
            {
                // Every write is rejected. The value only comes from the configuration, which the
                // template constructor sets from vi.VideoInputId.
                throw new InvalidRangeException();
            }
        }

		[PropertyAttribute(
			ComponentAttributeName = "#.srcencoder",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			PossibleValues = "SrcEncoderPossibleValues",
			IsPossibleValuesDynamic = true,
			IsExportable = false
			)
		]
		/// <summary>HDMI encoder input to be used as the source for a connection</summary>
		/// <exception cref="ConfigurationException">when setting an out of range value</exception>
		public override string SrcEncoder
		{
			get
			{
				string value = string.Empty;
				//look at the possible values and compare them to the index
				foreach (IVideoSource vs in m_VideoInput?.VideoSourceList ?? new List<IVideoSource>())
				{
					// When no source matches, the result is an empty string. When several match,
					// the last one wins.
					if (vs.VideoSourceIndex == this.SrcVideoSourceIndex)
						value = vs.SubComponentName; //ex: hdmi1_1 for SubComponentName
				}

				return value;
			}
			set
			{
                if (Ion.Framework.Helpers.AttributeValidation.CheckStringPossibleValue(value, this.SrcEncoderPossibleValues))
				{
                    // The value is first checked against the SubComponentName list. The index is
                    // then parsed from the text after the first underscore, so names must have the
                    // form name_number. This writes base.SrcVideoSourceIndex directly, which skips
                    // the index validation.
                    base.SrcVideoSourceIndex = Convert.ToUInt32(value.Split('_')[1]); //hdmi1_1 -> grab only the 1 as the index
                }
				else
				{
					throw new ConfigurationException("P2PVideoInputConfiguration SrcEncoder is not valid.");
				}
			}
		}

		public string SrcEncoderPossibleValues
		{
			get
			{
				// Names are joined in VideoSourceList order with commas and no spaces. With no
				// sources, or no parent input, the result is an empty string.
				StringBuilder s = new StringBuilder();
	            bool first = true;
				foreach (IVideoSource vs in m_VideoInput?.VideoSourceList ?? new List<IVideoSource>())
	            {
	                if (first)
	                {
	                    first = false;
	                }
	                else
	                {
	                    s.Append(",");
	                }
	                s.Append(vs.SubComponentName );
	            }
	            return s.ToString();
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.srcvideosourceindex",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			PossibleValues = "SrcVideoSourceIndexPossibleValues",
			IsPossibleValuesDynamic = true,
			IsExportable = false
			)
		]
		/// <summary>HDMI encoder input index to be used as the source for a connection</summary>
		/// <exception cref="ConfigurationException">when setting an out of range value (can be 0 if encoder is disabled)</exception>
		public override uint SrcVideoSourceIndex
		{
            get { return base.SrcVideoSourceIndex; }
			set
			{
                // The value is cast to int and checked against the comma-separated index list
                // built from the current video sources.
                if (Ion.Framework.Helpers.AttributeValidation.CheckIntList((int)value, this.SrcVideoSourceIndexPossibleValues))
				{
					base.SrcVideoSourceIndex = value;
				}
				else
				{
					throw new ConfigurationException("P2PVideoInputConfiguration SrcVideoSourceIndex is not valid.");
				}
			}
		}

		public string SrcVideoSourceIndexPossibleValues
		{
			get
			{
				StringBuilder s = new StringBuilder();
	            bool first = true;
				foreach (IVideoSource vs in m_VideoInput?.VideoSourceList ?? new List<IVideoSource>())
	            {
	                if (first)
	                {
	                    first = false;
	                }
	                else
	                {
	                    s.Append(",");
	                }
	                // The indices are listed in VideoSourceList order, matching the order used for
	                // SrcEncoderPossibleValues.
	                s.Append(Convert.ToString( vs.VideoSourceIndex ));
	            }
	            return s.ToString();
			}
		}

		[PropertyAttribute(
			ComponentAttributeName = "#.dstaddress",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false,
			MaxSize = (Int32)AttributeValidation.MaxSize.IP_MAX_SIZE - 1
			)
		]
		/// <summary>destination address towards IPSD or remote RX device</summary>
		/// <exception cref="ConfigurationException">when setting an out of range value</exception>
		public override string DstAddress
        {
            get { return base.DstAddress; }
            set 
            {
                AttributeValidation.Validate(this, FullName + ".dstaddress", value);
                base.DstAddress = value;
            }
        }

		[PropertyAttribute(
			MinValue = (Int32)IPPort.IP_PORT_MIN,
			MaxValue = (Int32)IPPort.IP_PORT_MAX,
			ComponentAttributeName = "#.dstport",
			ReadAccess = IonRole.User,
			WriteAccess = IonRole.User,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsExportable = false
			)
		]
		/// <summary>destination port towards IPSD or remote RX device</summary>
		/// <exception cref="ConfigurationException">when setting an out of range value</exception>
		public override ushort DstPort
        {
            get { return base.DstPort; }
            set 
            {
                AttributeValidation.Validate(this, FullName + ".dstport", value);
                base.DstPort = value;
            }
        }

		#endregion

		#region Init
		private
        void CommonInit()
        {
			//override bootup default values
			OverrideBootupValues();
 
            #region Add only the writable attributes to m_PropertyRegInfo list

            // Only properties named here are added to m_PropertyRegInfo. A new attribute property
            // also needs a line in this list.
            AddPropertyRegInfo("Enabled");  //From P2PMediaInputConnection
            AddPropertyRegInfo("Instance");  // From P2PMediaInputConnection

            AddPropertyRegInfo("Description");

            AddPropertyRegInfo("SrcInput");
            AddPropertyRegInfo("SrcEncoder");

            AddPropertyRegInfo("SrcVideoSourceIndex");
            AddPropertyRegInfo("DstAddress");

            AddPropertyRegInfo("DstPort");

            #endregion

			//Register with ECM before reading the configuration
			RegisterDataObject();
		}

		/// <summary>
		/// override as necessary if there are different defaults for this type of connection (HDMI) or product (IPSD)
		/// </summary>
		private void OverrideDefaultValues()
		{
			BoardInfoBoardType board = BoardInfoWrapper.GetBoardType( BoardInfoBoard.MESSAGING );
			BoardInfoProductId product = BoardInfoWrapper.GetProductId();
			if (  (board == BoardInfoBoardType.SLS_ULTRA) && (product == BoardInfoProductId.IPSD)  )
			{
				// The stored configuration is assigned, and the validated setters when a parent input is set. The
				// setters throw ConfigurationException unless "mjpeg_3" and index 3 are among the
				// current video sources. The SrcEncoder and SrcVideoSourceIndex assignments both
				// resolve to index 3.
				m_Configuration["SrcEncoder"] = "mjpeg_3";
				m_Configuration["SrcVideoSourceIndex"] = 3;
				m_Configuration["DstAddress"] = "192.168.2.130";
				m_Configuration["DstPort"] = 53249;
				if (m_VideoInput != null)
				{
					SrcEncoder = "mjpeg_3";
					SrcVideoSourceIndex = 3;
					DstAddress = "192.168.2.130";
					DstPort = 53249;
				}
			}
		}

		/// <summary>
		/// Override the startup state as necessary for this class
		/// </summary>
		private void OverrideBootupValues()
		{
			BoardInfoBoardType board = BoardInfoWrapper.GetBoardType( BoardInfoBoard.MESSAGING );
			BoardInfoProductId product = BoardInfoWrapper.GetProductId();
			if (  (board == BoardInfoBoardType.SLS_ULTRA) && (product == BoardInfoProductId.IPSD)  )
			{
				//HTTP server comes up immediately -- must wait for response from IPSD board before enabling the streamer
				m_Configuration["Enabled"] = false;
				// The stored configuration and the live property are both cleared, so the streamer
				// starts disabled either way.
				Enabled = false;
			}
		}
		#endregion
    }
}
