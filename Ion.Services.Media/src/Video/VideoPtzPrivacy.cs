/*
 * Wraps one privacy zone of a video input as a registered component whose settings live in the
 * base object's configuration. The constructor names the zone after its input and InternalId + 1,
 * lists six settings for registration and keeps the sensor that receives them. Pan, Tilt and Zoom
 * are exchanged as decimal text and converted to and from hundredths, while Width and Height pass
 * through with range checks. SetConfigToDestination gathers the requested settings into a
 * dictionary and hands them to the sensor under the zone's InternalId.
 */
using Ion.Services.Core.Common;
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// One privacy zone on a video input, stored in hundredths and pushed to the sensor when its
	/// settings are applied.
	/// </summary>
	public class VideoPtzPrivacy : DataObject, IVideoPtzPrivacy
    {
		VideoPtzPrivacyBase m_base;
		/// <summary>
		/// Target of SetPrivacyZone; it is not checked for null here, so a null sensor only fails
		/// when settings are pushed.
		/// </summary>
		IVideoSensor m_Sensor;

		/// <summary>
		/// ReferencedVideoInput is called twice and dereferenced, so the input must already be
		/// resolvable; InternalId 0 gives a name ending in "ptzprivacy_1".
		/// </summary>
		public VideoPtzPrivacy(VideoPtzPrivacyBase videoPtzPrivacyBase, IVideoSensor videoSensor)
			: base(String.Format("{0}.ptzprivacy_{1}", videoPtzPrivacyBase.ReferencedVideoInput().ToString(), videoPtzPrivacyBase.InternalId + 1),
				   videoPtzPrivacyBase.ReferencedVideoInput().BoardId, videoPtzPrivacyBase.DataConfiguration, false)
		{
			m_base = videoPtzPrivacyBase;
			m_Sensor = videoSensor;

            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Pan");
            AddPropertyRegInfo("Tilt");
            AddPropertyRegInfo("Zoom");
			AddPropertyRegInfo("Width");
			AddPropertyRegInfo("Height");

			// Must run after the AddPropertyRegInfo calls above so that all six settings are part
			// of the registration.
			ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

		public IVideoPtzPrivacyBase Base
		{
			get { return m_base; }
		}

		public int VideoInputUniqueId
		{
			get { return m_base.VideoInputUniqueId; }
		}

		public int InternalId
		{
			get { return m_base.InternalId; }
		}

		public string InstanceName
		{
			get { return "ptzprivacy_" + (InternalId + 1).ToString(); }
		}

		public string FullName
		{
			// The suffix uses InternalId + 1, so InternalId 3 ends in "ptzprivacy_4", matching
			// InstanceName.
			get { return String.Format("videoinput_{0}.ptzprivacy_{1}", m_base.ReferencedVideoInput().VideoInputId, InternalId + 1); }
		}

        [PropertyAttribute(ComponentAttributeName = "#.enabled",
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public override bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.pan",
                            PossibleValues = "PanPossibleValues",
                            IsPossibleValuesDynamic = true,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public string Pan
		{
			// Stored in hundredths of a degree: 12345 reads as "123.45".
			get { return (m_base.Pan / (Decimal)100.0).ToString("0.00"); }
			// Text that does not parse raises InvalidRangeException as well, so callers see one
			// exception type for both bad text and out of range values.
			set { decimal outValue = 0; if (decimal.TryParse(value, out outValue) == false) throw new InvalidRangeException();
					// 360 is excluded so a full turn is written as 0; the value is truncated, so
					// 10.129 stores 1012.
					if (outValue >= 360 || outValue < 0) throw new InvalidRangeException();
					m_base.Pan = (int)(outValue * 100); }
		}
		/// <summary>
		/// Named by the Pan attribute's PossibleValues and matches the setter's check, where 360
		/// itself is rejected.
		/// </summary>
		public string PanPossibleValues
		{
			get { return "0 - 359.99"; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.tilt",
                            PossibleValues = "TiltPossibleValues",
                            IsPossibleValuesDynamic = true,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public string Tilt
		{
			// Stored tilt -4550 reads as "-45.50".
			get { return (m_base.Tilt / (Decimal)100.0).ToString("0.00"); }
			set { decimal outValue = 0; if (decimal.TryParse(value, out outValue) == false) throw new InvalidRangeException();
					// Both ends are allowed, so tilt is stored from -9000 to 9000.
					if (outValue > (decimal)90.00 || outValue < (decimal)-90.00) throw new InvalidRangeException();
					// The cast truncates toward zero, so -10.129 stores -1012.
					m_base.Tilt = (int)(outValue * 100); }
		}
		public string TiltPossibleValues
		{
            get { return "-90.00 - 90.00"; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.zoom",
                            PossibleValues = "ZoomPossibleValues",
                            IsPossibleValuesDynamic = true,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public string Zoom
		{
			// Stored zoom 5000 reads as "50.00".
			get { return ((m_base.Zoom / (Single)100.0).ToString("0.00")); }
			// Parsed as Single, so a value like 33.33 may store 3332 after float rounding and
			// truncation.
			set { Single outValue = 0; if (Single.TryParse(value, out outValue) == false) throw new InvalidRangeException();
					if (outValue > (Single)100.00 || outValue < (Single)0.0) throw new InvalidRangeException();
					// The range check keeps the product between 0 and 10000, so the unsigned cast
					// never sees a negative number.
					m_base.Zoom = (UInt32)(outValue * 100); }
		}
		public string ZoomPossibleValues
		{
			get { return "0.00 - 100.00"; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.width",
                            MinValue = 1, MaxValue = 100,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public uint Width
		{
			// Unlike pan, tilt and zoom, width is stored as given, with no scaling by 100.
			get { return m_base.Width; }
			// Width and height are checked here as well as in the attribute, so direct callers
			// also get 1 to 100.
			set { if (value > 100 || value < 1) throw new InvalidRangeException();
					m_base.Width = value; }
		}

        [PropertyAttribute(ComponentAttributeName = "#.height",
                            MinValue = 1, MaxValue = 100,
                            ReadAccess = IonRole.User,
                            WriteAccess = IonRole.Administrator,
                            HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
		public uint Height
		{
			get { return m_base.Height; }
			set { if (value > 100 || value < 1) throw new InvalidRangeException();
					m_base.Height = value; }
        }

		public override String ToString()
		{
			return FullName;
		}

		/// <summary>
		/// A disabled zone reports that no position is required.
		/// </summary>
		public bool PositionRequired
		{
			get { return Enabled; }
		}

		/// <summary>
		/// Pushes the named zone settings to the sensor; a null list means all six settings, which
		/// is handled by calling again with the full list.
		/// </summary>
		public void SetConfigToDestination(PropertyNameList propNameList)
		{
			try
			{
				if (propNameList == null)
				{
					propNameList = new PropertyNameList();
					propNameList.AddPropertyName("Enabled");
					propNameList.AddPropertyName("Pan");
					propNameList.AddPropertyName("Tilt");
					propNameList.AddPropertyName("Zoom");
					propNameList.AddPropertyName("Width");
					propNameList.AddPropertyName("Height");
					// The recursive call gets a non-null list, so it runs only once and the else
					// branch does the actual send.
					SetConfigToDestination(propNameList);
				}
				else
				{
					System.Collections.Generic.Dictionary<string, object> newProps = new System.Collections.Generic.Dictionary<string,object>();
					// A name missing from the list reads as null here and its setting is left out
					// of the dictionary. Pan, Tilt and Zoom are sent as the raw hundredths from
					// the base object rather than the formatted strings, so a pan of 123.45 goes
					// out as 12345; Enabled, Width and Height go through this object's getters.
					if (propNameList["Enabled"] != null)
						newProps.Add("Enabled", Enabled);
					if (propNameList["Pan"] != null)
						newProps.Add("Pan", m_base.Pan);
					if (propNameList["Tilt"] != null)
						newProps.Add("Tilt", m_base.Tilt);
					if (propNameList["Zoom"] != null)
						newProps.Add("Zoom", m_base.Zoom);
					if (propNameList["Width"] != null)
						newProps.Add("Width", Width);
					if (propNameList["Height"] != null)
						newProps.Add("Height", Height);

					// Sends only the requested keys, so a partial list leaves the other zone
					// settings on the sensor unchanged.
					m_Sensor.SetPrivacyZone(InternalId, newProps);
				}
			}
			catch (Exception)
			{
				// Rethrows unchanged, keeping the original stack trace.
				throw;
			}
		}
	}
}
