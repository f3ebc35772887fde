/*
 * Exposes one motion-detection region of a video input as range-checked properties and pushes
 * those values to the board's remote CPU. Most properties read and write through the wrapped
 * VideoMotionRoiBase. Enabled goes through the DataObject configuration, and DisplayMode sits in a
 * static field shared by every region. SetConfigToDestination picks a path from the video input's
 * UseSensorMotionDetection flag. The input-motion path scales positions to 0–100 and, when the
 * sensor reports hardware motion detection, first switches the sensor region off. The sensor path
 * scales positions to 0–255 and always switches the input region off first. Both paths serialize a
 * VariantList to unmanaged memory, call LibWrap, release the buffers and raise any reported
 * parameter errors as an InvalidRangeException.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using Ion.Framework;
using Ion.Framework.Service;
using ServiceManager = Ion.Framework.Core.ServiceManager;
using Ion.Services.Media.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;

#pragma warning disable 1591

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// VideoMotionRoi.
    /// </summary>
	public class VideoMotionRoi : DataObject, IVideoMotionRoi
	{
		/// <summary>
		/// Parameter identifiers for the input-motion VariantList sent through
		/// VideoInputManagerConfigureInputMotion; each value is inserted under one of these.
		/// </summary>
		private const uint INPUT_MOTION_ALGORITHM_ENABLED = 0;
		private const uint INPUT_MOTION_ROI = 1;
		private const uint INPUT_MOTION_ON_THRESHOLD = 2;
		private const uint INPUT_MOTION_OFF_THRESHOLD = 3;
		private const uint INPUT_MOTION_SENSITIVITY = 4;
		private const uint INPUT_MOTION_FRAME_COUNT = 5;

		/// <summary>
		/// Parameter identifiers for the sensor VariantList sent through
		/// VideoInputManagerConfigureSensor; enable and position entries carry the region's
		/// InternalId as their first value.
		/// </summary>
		private const uint SENSOR_ROI_ENABLE = 90;
		private const uint SENSOR_ROI_POSITION = 91;
		private const uint SENSOR_ALARM_RECT_ENABLE = 92;
		private const uint SENSOR_THRESHOLD = 93;

		/// <summary>
		/// Multiplier that maps a 0–1 position fraction onto the sensor's 0–255 range; 1.0 becomes
		/// 255 and 0.5 becomes 127 after the uint cast truncates 127.5.
		/// </summary>
		private const decimal SENSOR_ROI_SCALE = 255;

		/// <summary>
		/// Backing record that holds every persisted value except DisplayMode.
		/// </summary>
		private VideoMotionRoiBase m_base;

        /// <summary>
        /// The object name takes the form "{video input}.roi_{InternalId + 1}", so InternalId 0
        /// becomes "….roi_1"; board id and configuration also come from the base record.
        /// </summary>
        public VideoMotionRoi(VideoMotionRoiBase videoMotionRoiBase) :
            base(string.Format("{0}.roi_{1}", videoMotionRoiBase.ReferencedVideoInput(), videoMotionRoiBase.InternalId + 1), videoMotionRoiBase.ReferencedVideoInput().BoardId, videoMotionRoiBase.DataConfiguration, false)
		{
			m_base = videoMotionRoiBase;            

			// default attributes.
            this.AddPropertyRegInfo("Enabled");
			this.AddPropertyRegInfo("Position");
			this.AddPropertyRegInfo("FrameCount");
			this.AddPropertyRegInfo("MotionOnThreshold");
			this.AddPropertyRegInfo("MotionOffThreshold");
			this.AddPropertyRegInfo("Sensitivity");
			this.AddPropertyRegInfo("AlarmOnDelay");
			this.AddPropertyRegInfo("AlarmOffDelay");
      this.AddPropertyRegInfo("DisplayMode");
      
      // Registration happens after all nine property names have been added.
      ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}

		public VideoMotionRoiBase Base
		{
			get
			{
				return m_base;
			}
		}

		public int VideoInputUniqueId
		{
			get
			{
				return m_base.VideoInputUniqueId;
			}
		}

		/// <summary>
		/// The reduced-mode check below makes the value that is read differ from the value that is
		/// stored.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.enabled",
            ReadAccess = IonRole.Poweruser, 
			HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public override bool Enabled
		{
			get
			{
				bool enabled = Convert.ToBoolean(m_Configuration["Enabled"]);

			    // In reduced mode the property reports false whatever the stored value is, so both
			    // transfer paths send a disabled flag.
			    if (m_base.ReferencedVideoInput().RennedorReducedMode)
			    {
			        enabled = false;
			    }

				return enabled;
			}

			set
			{
			    // Only a request to enable is refused in reduced mode; setting false is still
			    // stored.
			    if ((m_base.ReferencedVideoInput().RennedorReducedMode) && (value))
			    {
			        IonLogger.GetInstance().Log(TraceModule.MOD_MEDIA, TraceLevel.ERROR, "Failed setting roi Enabled property (rennedor when not permitting it)");
			        throw new InvalidRangeException();
			    }

				m_Configuration["Enabled"] = value;
			}
		}

		public int InternalId
		{
			get
			{
				return m_base.InternalId;
			}
		}

		public string InstanceName
		{
			get
			{
				// One-based display name: InternalId 0 gives "roi_1", the same form the sensor
				// threshold loop uses to look regions up.
				return "roi_" + (InternalId + 1).ToString();
			}
		}

		public string FullName
		{
			get
			{
				// Uses the video input's VideoInputId, whereas the constructor formats the video
				// input object itself, so this text can differ from the DataObject name.
				return string.Format("videoinput_{0}.roi_{1}", m_base.ReferencedVideoInput().VideoInputId, InternalId + 1);
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.position", 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess=IonRole.Superuser, 
			HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public string Position
		{
			get
			{
				return m_base.Position;
			}

			set
			{
				// Expected form is "left,top,right,bottom" as fractions of the frame, e.g.
				// "0.1,0.2,0.6,0.8". Empty parts are kept when counting, so
				// "0.1,,0.2,0.6,0.8" counts as five parts.
				string[] rectParts = value.Split(new char[] { ',' }, StringSplitOptions.None);
                // Anything other than exactly four comma-separated parts is rejected before any
                // number is parsed.
                if (rectParts.Length != 4)
                {
                    throw new ArgumentException();
                }

                decimal[] p = new decimal[4];
                for (int i = 0; i < 4; i++)
                {
                    // Invariant culture means a period is always the decimal separator, so "0,5"
                    // style values are split as separate parts rather than read as one decimal.
                    if (!decimal.TryParse(rectParts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out p[i]))
                    {
                        throw new ArgumentException();
                    }

                    // Each coordinate must be a fraction between 0 and 1 inclusive; "1.2" throws
                    // InvalidRangeException rather than ArgumentException.
                    if (p[i] < decimal.Zero || p[i] > decimal.One)
                    {
                        throw new InvalidRangeException();
                    }
                }

                // The rectangle must have positive width and height: "0.6,0.2,0.1,0.8" fails here
                // because left 0.6 is not below right 0.1.
                if (p[0] >= p[2])
                {
                    throw new ArgumentException();
                }

                if (p[1] >= p[3])
                {
                    throw new ArgumentException();
                }

				// Stores the caller's original text, not a normalized form; both transfer paths
				// re-parse it later.
				m_base.Position = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.framecount", 
            MinValue = 1, MaxValue = 20,
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser,
            HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public int FrameCount
		{
			get
			{
				return m_base.FrameCount;
			}

			set
			{
				// The 1–20 bound repeats the attribute's MinValue and MaxValue so that direct
				// callers are checked too.
				if ((value < 1) || (value > 20))
				{
					throw new InvalidRangeException();
				}

				m_base.FrameCount = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.motiononthreshold", 
            MinValue = 0, MaxValue = 100, 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess=IonRole.Superuser, 
			HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public int MotionOnThreshold
		{
			get
			{
				return m_base.MotionOnThreshold;
			}

			set
			{
				if ((value < 0) || (value > 100))
				{
					throw new InvalidRangeException();
				}

				m_base.MotionOnThreshold = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.motionoffthreshold", 
            MinValue = 0, MaxValue = 100, 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser, 
			HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public int MotionOffThreshold
		{
			get
			{
				return m_base.MotionOffThreshold;
			}

			set
			{
				if ((value < 0) || (value > 100))
				{
					throw new InvalidRangeException();
				}

				m_base.MotionOffThreshold = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.sensitivity", 
            MinValue = 0, MaxValue = 100, 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser, 
			HttpServiceName="media", ServiceName="VideoInputManagerService")]
		public int Sensitivity
		{
			get
			{
				return m_base.Sensitivity;
			}

			set
			{
				if ((value < 0) || (value > 100))
				{
					throw new InvalidRangeException();
				}

				m_base.Sensitivity = value;
                // With sensor detection the on-threshold follows sensitivity inversely through
                // this class's setter: sensitivity 30 sets MotionOnThreshold to 70, and the result
                // always stays within that setter's 0–100 range.
                if(Base.ReferencedVideoInput().UseSensorMotionDetection)
                    MotionOnThreshold = 100 - value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.alarmondelay", 
			HttpServiceName="media", ServiceName="VideoInputManagerService",
            MeasuringUnit="ms",
            MinValue = 0, MaxValue = 10000, 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser)]
		public int AlarmOnDelay
		{
			get
			{
				return m_base.AlarmOnDelay;
			}

			set
			{
				if ((value < 0) || (value > 10000))
				{
					throw new InvalidRangeException();
				}

				m_base.AlarmOnDelay = value;
			}
		}		

		[PropertyAttribute(ComponentAttributeName = "#.alarmoffdelay", 
			HttpServiceName="media", ServiceName="VideoInputManagerService",
            MeasuringUnit="ms",
            MinValue = 0, MaxValue = 10000, 
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser)]
		public int AlarmOffDelay
		{
			get
			{
				return m_base.AlarmOffDelay;
			}

			set
			{
				if ((value < 0) || (value > 10000))
				{
					throw new InvalidRangeException();
				}

				m_base.AlarmOffDelay = value;
			}
		}
        
        /// <summary>
        /// Static, so every region of every video input shares one display flag; setting it on one
        /// instance changes what all instances read and send.
        /// </summary>
        private static bool s_DisplayMode = false;
        [PropertyAttribute(ComponentAttributeName = "#.displaymode", 
			HttpServiceName="media", ServiceName="VideoInputManagerService",
            ReadAccess = IonRole.Poweruser, 
            WriteAccess = IonRole.Superuser)]
		public bool DisplayMode
		{
			get
			{
				return s_DisplayMode;
			}

			set
			{
				s_DisplayMode = value;
			}
		}

		public override string ToString()
		{
			return FullName;
		}

		/// <summary>
		/// Sets a destination VideoInput or VideoSensor.
		/// </summary>
		/// <param name="propNameList"></param>
		public void SetConfigToDestination(PropertyNameList propNameList)
		{
            // Only one of the two destinations is configured per call, and each path disables the
            // other kind of region itself.
            if(Base.ReferencedVideoInput().UseSensorMotionDetection)
                SetConfigToVideoSensorDestination(propNameList);
            else
                SetConfigToVideoInputDestination(propNameList);
            
        }

        /// <summary>
        /// Sets a destination VideoInput - NOT a VideoSensor.
        /// </summary>
        /// <param name="propNameList"></param>
        public void SetConfigToVideoInputDestination(PropertyNameList propNameList)
		{
			try
			{
				// A null list means "send everything": six default names are built and the method
				// calls itself once with that list, which then takes the else branch.
				if (propNameList == null)
				{
					propNameList = new PropertyNameList();

					propNameList.AddPropertyName("Enabled");
					propNameList.AddPropertyName("Position");
					propNameList.AddPropertyName("MotionOnThreshold");
					propNameList.AddPropertyName("MotionOffThreshold");
					propNameList.AddPropertyName("Sensitivity");
					propNameList.AddPropertyName("FrameCount");

                    SetConfigToVideoInputDestination(propNameList);
				}
				else
				{
                    //Disable sensor Roi
                    IImagingFeatures vs = this.Base.ReferencedVideoInput().Base.GetVideoSensor();

                    if (vs != null && vs.SupportedImagingFeatures.HasFlag(ImagingFeatures.HARDWARE_MOTION_DETECTION))
                    {
                        DisableVideoSensorRoi();
                    }
                    
                    VariantList p = new VariantList();

					if (propNameList["Position"] != null)
					{
						// Position was validated by its setter, so four parts are expected here.
						string[] split = Position.Split(',');
						// Fractions become whole percentages with truncation: "0.125" gives 12.5,
						// which the uint cast turns into 12.
						uint left = (uint)(decimal.Parse(split[0], CultureInfo.InvariantCulture) * 100);
						uint top = (uint)(decimal.Parse(split[1], CultureInfo.InvariantCulture) * 100);
						uint right = (uint)(decimal.Parse(split[2], CultureInfo.InvariantCulture) * 100);
						uint bottom = (uint)(decimal.Parse(split[3], CultureInfo.InvariantCulture) * 100);
						// All four coordinates share the INPUT_MOTION_ROI identifier and are told
						// apart only by insertion order: left, top, right, bottom.
						p.Insert(left, INPUT_MOTION_ROI);
						p.Insert(top, INPUT_MOTION_ROI);
						p.Insert(right, INPUT_MOTION_ROI);
						p.Insert(bottom, INPUT_MOTION_ROI);
					}

					if (propNameList["FrameCount"] != null)
					{
						p.Insert((uint)FrameCount, INPUT_MOTION_FRAME_COUNT);
					}

					if (propNameList["MotionOnThreshold"] != null)
					{
						p.Insert((uint)MotionOnThreshold, INPUT_MOTION_ON_THRESHOLD);
					}

					if (propNameList["MotionOffThreshold"] != null)
					{
						p.Insert((uint)MotionOffThreshold, INPUT_MOTION_OFF_THRESHOLD);
					}

					if (propNameList["Sensitivity"] != null)
					{
						p.Insert((uint)Sensitivity, INPUT_MOTION_SENSITIVITY);
					}

					if (propNameList["Enabled"] != null)
					{
						// Enabled goes last and is encoded as 1 or 0; it reads the
						// reduced-mode-aware getter.
						p.Insert((uint)(Enabled ? 1 : 0), INPUT_MOTION_ALGORITHM_ENABLED);
					}

                    // An empty list, for example from a list naming only AlarmOnDelay, sends
                    // nothing.
                    if (p.Count > 0)
					{
						// send to remote cpu
                        IntPtr destBuffer = IntPtr.Zero;
                        IntPtr resultsBuffer = IntPtr.Zero;
                        string error = string.Empty;
                        
                        BoardInfoBoardCpuInfo remoteCpu = this.Base.ReferencedVideoInput().RemoteCpu;
                        p.SerializeToUnmanaged(out destBuffer);
                        // A nonzero return is treated as failure, and only then is the results
                        // stream deserialized for details.
                        if (LibWrap.VideoInputManagerConfigureInputMotion(remoteCpu.BoardId, remoteCpu.CpuId, this.Base.ReferencedVideoInput().BoardInput, InternalId, destBuffer, ref resultsBuffer) != 0)
                        {
                            VariantList resultsList = new VariantList();
                            resultsList.DeserializeFromUnmanaged(resultsBuffer);

                            // Buffers are released here so the details can be built afterward;
                            // each pointer is zeroed so the release after the if block skips it.
                            if (destBuffer != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(destBuffer);
                                destBuffer = IntPtr.Zero;
                            }

                            if (resultsBuffer != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(resultsBuffer);
                                resultsBuffer = IntPtr.Zero;
                            }

                            // A single result entry is read as a parsing failure with no
                            // per-parameter details.
                            if (resultsList.Count == 1)
                            {
                                error = "VideoInputManagerConfigureInputMotion: Error in parsing data";
                            }
                            else if (resultsList.Count > 1)
                            {
                                /*  take first variant out (mr result code) */
                                System.Text.StringBuilder errBuilder = new System.Text.StringBuilder();
                                errBuilder.AppendLine("Error on Parameters for Roi " + InternalId + "  VideoInput " + this.Base.ReferencedVideoInput().BoardInput + " :");

                                IEnumerator<Variant> vi = resultsList.GetEnumerator();
                                // The first entry is skipped as the overall result code, and each
                                // later entry is reported by its identifier name and result code.
                                vi.MoveNext();
                                while (vi.MoveNext())
                                {
                                    string paramName = ((MediaProviderRpcInputMotionConfig)vi.Current.Identifier).ToString();
                                    errBuilder.AppendLine("\t" + paramName + " Code " + vi.Current.Result);
                                }
                                error += errBuilder.ToString();
                            }
                        }

                        // Reached on success too, so the serialized request buffer is released on
                        // both outcomes.
                        if (destBuffer != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(destBuffer);
                            destBuffer = IntPtr.Zero;
                        }

                        if (resultsBuffer != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(resultsBuffer);
                            resultsBuffer = IntPtr.Zero;
                        }

                        // Only a non-empty message raises; a nonzero return whose result list is
                        // empty ends without an exception.
                        if (error != string.Empty)
						{
							throw new InvalidRangeException(error);
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

        /// <summary>
        /// Sets a destination VideoSensor.
        /// </summary>
        /// <param name="propNameList"></param>
        public void SetConfigToVideoSensorDestination(PropertyNameList propNameList)
        {
            try
            {
                // The sensor default list has five names. It leaves out MotionOffThreshold and
                // FrameCount, which this path never sends, and adds DisplayMode. Unlike the input
                // path, it continues with the built list instead of recursing.
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();

                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("Position");
                    propNameList.AddPropertyName("MotionOnThreshold");
                    propNameList.AddPropertyName("Sensitivity");
                    propNameList.AddPropertyName("DisplayMode");
       
                }

                //Disable input Roi
                DisableVideoInputRoi();
                    
                VariantList p = new VariantList();

                if (propNameList["Enabled"] != null)
                {
                    // The sensor enable entry is a pair under one identifier: region InternalId
                    // first, then 1 or 0.
                    p.Insert((uint)InternalId, SENSOR_ROI_ENABLE);
                    p.Insert((uint)(Enabled ? 1 : 0), SENSOR_ROI_ENABLE);
                }

                if (propNameList["Position"] != null)
                {
                    string[] split = Position.Split(',');
                    // Scales by 255 with truncation: "0.1,0.2,0.6,0.8" becomes left 25, top 51,
                    // right 153, bottom 204.
                    uint left = (uint)(decimal.Parse(split[0], CultureInfo.InvariantCulture) * SENSOR_ROI_SCALE);
                    uint top = (uint)(decimal.Parse(split[1], CultureInfo.InvariantCulture) * SENSOR_ROI_SCALE);
                    uint right = (uint)(decimal.Parse(split[2], CultureInfo.InvariantCulture) * SENSOR_ROI_SCALE);
                    uint bottom = (uint)(decimal.Parse(split[3], CultureInfo.InvariantCulture) * SENSOR_ROI_SCALE);
                        
                    // The order differs from the input path: InternalId, then top, left, bottom,
                    // right.
                    p.Insert((uint)InternalId, SENSOR_ROI_POSITION);
                    p.Insert(top, SENSOR_ROI_POSITION);
                    p.Insert(left, SENSOR_ROI_POSITION);
                    p.Insert(bottom, SENSOR_ROI_POSITION);
                    p.Insert(right, SENSOR_ROI_POSITION);
                }

                if (propNameList["DisplayMode"] != null)
                {
                    // Reads the static flag, so the value sent is the same for every region.
                    uint showRoiSquare = s_DisplayMode ? (uint)1 : (uint)0;
                        
                    p.Insert(showRoiSquare, SENSOR_ALARM_RECT_ENABLE);
                }

                // The sensor has one threshold for the whole input, so any change to enable state,
                // on-threshold or sensitivity recomputes it from all regions.
                if (propNameList["Enabled"] != null || propNameList["MotionOnThreshold"] != null || propNameList["Sensitivity"] != null)
                {
                    uint threshold = 100;
                    int vmcount = this.Base.ReferencedVideoInput().Base.GetVideoMotionRoiCount();

                    // Walks regions named roi_1 to roi_N and keeps the lowest MotionOnThreshold
                    // among enabled ones, starting from 100.
                    for (int i = 1 ; i <= vmcount ; i++)
                    {
                        IVideoMotionRoi vm = this.Base.ReferencedVideoInput().Base.GetVideoMotionRoi("roi_" + i);
                        
                        if (vm != null && vm.Enabled)
                        {
                            threshold = Math.Min(threshold, (uint)vm.MotionOnThreshold);
                        }
                    }

                    // Enabled thresholds 70 and 40 send 41; with no enabled region the value sent
                    // is 101.
                    threshold = threshold + 1;

                    p.Insert(threshold, SENSOR_THRESHOLD);
                }

                if (p.Count > 0)
                {
                    // send to remote cpu
                    IntPtr destBuffer = IntPtr.Zero;
                    IntPtr resultsBuffer = IntPtr.Zero;
                    string error = string.Empty;

                    BoardInfoBoardCpuInfo remoteCpu = this.Base.ReferencedVideoInput().RemoteCpu;
                    p.SerializeToUnmanaged(out destBuffer);
                    // Unlike the input call, no InternalId is passed here; region identity travels
                    // inside the enable and position entries.
                    if (LibWrap.VideoInputManagerConfigureSensor(remoteCpu.BoardId, remoteCpu.CpuId, this.Base.ReferencedVideoInput().BoardInput, destBuffer, ref resultsBuffer) != 0)
                    {
                        VariantList resultsList = new VariantList();
                        resultsList.DeserializeFromUnmanaged(resultsBuffer);

                        if (destBuffer != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(destBuffer);
                             destBuffer = IntPtr.Zero;
                        }

                        if (resultsBuffer != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(resultsBuffer);
                            resultsBuffer = IntPtr.Zero;
                        }

                        // Error handling mirrors the input path but names parameters through
                        // MediaProviderRpcSensorConfig.
                        if (resultsList.Count == 1)
                        {
                            error = "VideoInputManagerConfigureSensor: Error in parsing data";
                        }
                        else if (resultsList.Count > 1)
                        {
                                /*  take first variant out (mr result code) */
                            System.Text.StringBuilder errBuilder = new System.Text.StringBuilder();
                            errBuilder.AppendLine("Error on Parameters for sensor Roi " + InternalId + "  VideoInput " + this.Base.ReferencedVideoInput().BoardInput + " :");

                            IEnumerator<Variant> vi = resultsList.GetEnumerator();
                            vi.MoveNext();
                            while (vi.MoveNext())
                            {
                                string paramName = ((MediaProviderRpcSensorConfig)vi.Current.Identifier).ToString();
                                errBuilder.AppendLine("\t" + paramName + " Code " + vi.Current.Result );
                            }
                            error += errBuilder.ToString();
                        }
                    }

                    // The pointers were zeroed if already released above, so each buffer is freed
                    // once.
                    if (destBuffer != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(destBuffer);
                        destBuffer = IntPtr.Zero;
                    }

                    if (resultsBuffer != IntPtr.Zero)
                    {
                        LibWrap.VariantListReleaseStream(resultsBuffer);
                        resultsBuffer = IntPtr.Zero;
                    }

                    if (error != string.Empty)
                    {
                        throw new InvalidRangeException(error);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Disables the input roi
        /// </summary>
        public void DisableVideoInputRoi()
        {
            try
            {
                VariantList p = new VariantList();

                // Sends only the algorithm-enabled identifier with value 0 for this region's
                // InternalId.
                p.Insert(0, INPUT_MOTION_ALGORITHM_ENABLED);

                // send to remote cpu
                IntPtr destBuffer = IntPtr.Zero;
                IntPtr resultsBuffer = IntPtr.Zero;

                BoardInfoBoardCpuInfo remoteCpu = this.Base.ReferencedVideoInput().RemoteCpu;
                p.SerializeToUnmanaged(out destBuffer);
                // The call's outcome does not change what happens next, and the buffers are
                // released either way.
                if (LibWrap.VideoInputManagerConfigureInputMotion(remoteCpu.BoardId, remoteCpu.CpuId, this.Base.ReferencedVideoInput().BoardInput, InternalId, destBuffer, ref resultsBuffer) != 0)
                {
                    VariantList resultsList = new VariantList();
                    resultsList.DeserializeFromUnmanaged(resultsBuffer);
                }

                if (destBuffer != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(destBuffer);
                    destBuffer = IntPtr.Zero;
                }

                if (resultsBuffer != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(resultsBuffer);
                    resultsBuffer = IntPtr.Zero;
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Disables the sensor roi
        /// </summary>
        public void DisableVideoSensorRoi()
        {
            try
            {
                VariantList p = new VariantList();

                // Same two-value enable pair the sensor path uses: InternalId, then 0 to switch it
                // off.
                p.Insert((uint)InternalId, SENSOR_ROI_ENABLE);
                p.Insert(0, SENSOR_ROI_ENABLE);

                // send to remote cpu
                IntPtr destBuffer = IntPtr.Zero;
                IntPtr resultsBuffer = IntPtr.Zero;

                BoardInfoBoardCpuInfo remoteCpu = this.Base.ReferencedVideoInput().RemoteCpu;
                p.SerializeToUnmanaged(out destBuffer);
                // The result is not checked, and any exception from here on is dropped, so the
                // input configuration that follows still runs.
                if (LibWrap.VideoInputManagerConfigureSensor(remoteCpu.BoardId, remoteCpu.CpuId, this.Base.ReferencedVideoInput().BoardInput, destBuffer, ref resultsBuffer) != 0)
                {
                    VariantList resultsList = new VariantList();
                    resultsList.DeserializeFromUnmanaged(resultsBuffer);
                }

                if (destBuffer != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(destBuffer);
                    destBuffer = IntPtr.Zero;
                }

                if (resultsBuffer != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(resultsBuffer);
                    resultsBuffer = IntPtr.Zero;
                }
            }
            catch (Exception)
            {

            }
        }
    }            
}
