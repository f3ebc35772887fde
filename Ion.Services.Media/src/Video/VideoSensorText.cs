/*
 * Exposes one sensor text overlay line as a registered data object. Its Enabled, HorizontalOffset
 * and String values are checked here and stored in a VideoSensorTextBase record.
 * SetConfigToDestination gathers the requested values and sends them to the sensor through
 * SetSensorText. A String of %pt, %ht or %Ht followed by one digit from 1 to 9 is shown as the
 * plain code for that many seconds, and then an IonTimer callback blanks the line. MoveStart and
 * MoveStop show the plain code during motion, keep the timer from blanking it while moving, and
 * restart the countdown when motion ends.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Media.Data;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Services.Media.Common;
using Ion.Framework.TimerManager;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// The VideoSensorText object represents a text overlay for a VideoInput, such as "position" or video date/time
	/// </summary>
	public class VideoSensorText : DataObject, IVideoSensorText, ITemporaryText
    {
		#region Private data
        /// <summary>
        /// Holds the stored values; the getters and setters here forward to it.
        /// </summary>
        private VideoSensorTextBase m_base = null;
        /// <summary>
        /// Receives every SetSensorText update for this line.
        /// </summary>
        private IVideoSensor m_Sensor = null;

        /// <summary>
        /// True while the last String sent was a timed code; MoveStart and MoveStop act only then.
        /// </summary>
        private bool m_UseTempText = false;
        /// <summary>
        /// Seconds taken from the timed code, 1 to 9, used to schedule and reschedule the timer.
        /// </summary>
        private int m_TempTextTimeout = 0;
        /// <summary>
        /// Plain code shown for a timed code, such as %h for %ht3.
        /// </summary>
        private string m_TimeoutText = string.Empty;
		/// <summary>
		/// Created on the first timed code and dropped when a String that is not a timed code is
		/// sent.
		/// </summary>
		private IonTimer m_TempTextTimer = null;
        /// <summary>
        /// Set between MoveStart and MoveStop; while it is set, timer expiry does not blank the
        /// line.
        /// </summary>
        private bool m_Moving = false;
        /// <summary>
        /// Maps each timed prefix to the plain code sent to the sensor. The three prefixes differ
        /// in their first two characters, so at most one matches a string.
        /// </summary>
        private Dictionary<string, string> TEMP_STRING_CONVERSION = new Dictionary<string, string>()
        {
            {"%pt", "%p"}, 
            {"%ht", "%h"}, 
            {"%Ht", "%H"}
        };
		#endregion

		#region Constructors
        /// <summary>
        /// The data object name is the referenced video input's text plus a one-based line number;
        /// for example, LineId 0 gives ".sensortextline_1".
        /// </summary>
        public VideoSensorText(VideoSensorTextBase videoSensorTextBase, IVideoSensor videoSensor) 
			: base(String.Format("{0}.sensortextline_{1}", (videoSensorTextBase.ReferencedVideoInput()).ToString(), (videoSensorTextBase.LineId + 1)), 
				(videoSensorTextBase.ReferencedVideoInput()).BoardId, videoSensorTextBase.DataConfiguration, false)
		{
            m_base = videoSensorTextBase;
            m_Sensor = videoSensor;
            
            // The three registered names are the properties that SetConfigToDestination sends when
            // given a null list.
            AddPropertyRegInfo("Enabled");
			AddPropertyRegInfo("HorizontalOffset");
			AddPropertyRegInfo("String");

			ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}
		#endregion

		#region Public methods

        public IVideoSensorTextBase Base
        {
			get { return m_base; }
        }
        
        /// <summary>
        /// VideoInput Id
        /// </summary>
        public int VideoInputId
        {
            get { return m_base.VideoInputId; }
        }

        /// <summary>
        /// VSText Line Id
        /// </summary>
        public int LineId
        {
            get { return m_base.LineId; }
        }

        /// <summary>
        /// Instance name, "sensortextline_" + VideoSensorText line number.
        /// </summary>
        public string InstanceName
        {
            get { return "sensortextline_" + (LineId + 1).ToString(); }
        }

        /// <summary>
        /// Fully Qualified Instance Name
        /// </summary>
        public string FullName
        {
            get { return String.Format("videoinput_{0}.sensortextline_{1}", m_base.ReferencedVideoInput().VideoInputId, LineId + 1); }
        }

        /// <summary>
        /// Enable/disable the display of VideoSensorText.
        /// </summary>
        /// <value> <c>true</c>, the VSText is displayed. <c>false</c>, the VSText is not displayed.</value>
		[PropertyAttribute(ComponentAttributeName = "#.enabled",
			ReadAccess = 1, WriteAccess = 4
			, HttpServiceName = "media"
			, ServiceName = "VideoInputManagerService")]
		public override bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

        /// <summary>
        /// Horizontal offset for VideoSensorText line. Range is [0-31], where 0 is left side.
		/// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.horizontaloffset",
            MinValue = 0, MaxValue = 31,
            ReadAccess = 1, WriteAccess = 4
            , HttpServiceName = "media"
            , ServiceName = "VideoInputManagerService")]
        public int HorizontalOffset
        {
            get { return m_base.HorizontalOffset; }
            set 
            {
                // The setter repeats the 0 to 31 check so direct callers also get
                // InvalidRangeException. For example, 32 or -1 throws and leaves the stored value
                // unchanged.
                if ((value > 31) || (value < 0))
				    throw new InvalidRangeException();

                m_base.HorizontalOffset = value; 
            }
        }

        /// <summary>
        /// Text displayed on the VideoSensorText line, at most 20 characters.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.string",
            ReadAccess = 1, WriteAccess = 4
            , HttpServiceName = "media"
            , ServiceName = "VideoInputManagerService"
            , MaxSize = 20)]
        public string String
        {
            get { return m_base.String; }
            set
            {
                // A 21-character value throws InvalidRangeException and leaves the stored text
                // unchanged.
                if (value.Length > 20)
                    throw (new InvalidRangeException());

                m_base.String = value; 
            }
        }

        /// <summary>
        /// A convenience ToString method.
        /// </summary>
        /// <returns>FullName</returns>
        public override string ToString()
        {
            return FullName;
        }

        public bool PositionRequired
        {
            get
            {
                bool required = false;
                // A disabled line never needs position, whatever its text.
                if (Enabled)
                {
                    // Plain codes match exactly; timed codes also match with seconds, such as
                    // "%pt5".
                    if (String.Compare(String, "%p") == 0 || 
                        String.Compare(String, 0, "%pt", 0, 3) == 0 ||
                        String.Compare(String, "%h") == 0 ||
                        String.Compare(String, 0, "%ht", 0, 3) == 0 ||
                        String.Compare(String, "%H") == 0 ||
                        String.Compare(String, 0, "%Ht", 0, 3) == 0)
                        required = true;
                }
                return required;
            }
        }

        /// <summary>
        /// With a null list, builds one naming Enabled, HorizontalOffset and String and calls
        /// itself once with it. Otherwise it collects only the named values, may rewrite String for
        /// a timed code, and sends the result to the sensor in one SetSensorText call.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("Enabled");
                    propNameList.AddPropertyName("HorizontalOffset");
                    propNameList.AddPropertyName("String");
                    this.SetConfigToDestination(propNameList);
                }
                else
                {
                    Dictionary<string, object> ConfigDict = new Dictionary<string, object>();
                    // Enabled is read through this object's base property, while offset and text
                    // come from the record.
                    if (propNameList["Enabled"] != null)
                        ConfigDict.Add("Enabled", Enabled);
                    if (propNameList["HorizontalOffset"] != null)
                        ConfigDict.Add("HorizontalOffset", m_base.HorizontalOffset);
                    if (propNameList["String"] != null)
                    {
                        string text_to_display = m_base.String;

                        int i;
                        List<string> keys = new List<string>(TEMP_STRING_CONVERSION.Keys);
                        bool found = false;
                        for (i = 0; i < keys.Count && !found; i++)
                        {
                            // The timed form is a prefix followed by 1 to 9 seconds. "%ht3" sends
                            // "%h" and blanks after 3 seconds. "%pt12", "%pt0" and a bare "%pt"
                            // fail the parse or range test and are sent unchanged.
                            if (m_base.String.StartsWith(keys[i]))
                            {
                                int seconds_to_show = 0;
                                if (Int32.TryParse(m_base.String.Substring(3), out seconds_to_show))
                                {
                                    if ((seconds_to_show > 0) && (seconds_to_show < 10))
                                    {
                                        text_to_display = TEMP_STRING_CONVERSION[keys[i]];
                                        m_TempTextTimeout = seconds_to_show;
                                        m_TimeoutText = text_to_display;
                                        if (m_TempTextTimer == null)
                                        {
                                            m_TempTextTimer = new IonTimer(FullName);
                                            m_TempTextTimer.ExpirationCallback += new ExpiredTimerHandler(TimerExpiredCb);
                                        }
										
										// Scheduling again on each call restarts the countdown
										// with the new timeout.
										m_TempTextTimer.ScheduleTaskInSeconds(m_TempTextTimeout);

                                        found = true;
                                    }
                                }
                            }
                        }
                        
                        m_UseTempText = found;

                        // Removing a new delegate works because delegates compare equal by target
                        // and method. With m_UseTempText now false, MoveStop no longer touches the
                        // timer.
                        if (!found && m_TempTextTimer != null)
                        {
                            m_TempTextTimer.ExpirationCallback -= new ExpiredTimerHandler(TimerExpiredCb);
                            m_TempTextTimer = null;
                        }

                        ConfigDict.Add("String", text_to_display);
                    }
                    m_Sensor.SetSensorText(LineId, ConfigDict);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Blanks the line when the countdown ends unless motion is in progress; in that case
        /// MoveStop restarts the countdown.
        /// </summary>
        private void TimerExpiredCb(object context, TimerEventArgs args)
        {
			if (m_Moving)
				return;
			Dictionary<string, object> ConfigDict = new Dictionary<string, object>();
			ConfigDict.Add("String", string.Empty);
			m_Sensor.SetSensorText(LineId, ConfigDict);
        }

        /// <summary>
        /// For timed codes only, shows the plain code again for the duration of the motion.
        /// </summary>
        public void MoveStart()
        {
            m_Moving = true;
            if (m_UseTempText)
            {
				Dictionary<string, object> ConfigDict = new Dictionary<string, object>();
				ConfigDict.Add("String", m_TimeoutText);
				m_Sensor.SetSensorText(LineId, ConfigDict);
            }
        }
        
        /// <summary>
        /// Sends the plain code again and restarts the countdown, so it stays visible for the
        /// timeout after motion ends. m_TempTextTimer is always set when m_UseTempText is true.
        /// </summary>
        public void MoveStop()
        {
            m_Moving = false;
            if (m_UseTempText)
            {
				Dictionary<string, object> ConfigDict = new Dictionary<string, object>();
				ConfigDict.Add("String", m_TimeoutText);
				m_Sensor.SetSensorText(LineId, ConfigDict);
				m_TempTextTimer.ScheduleTaskInSeconds(m_TempTextTimeout);
            }
        }
		#endregion
	}
}
