/*
 * Pushes a mode and an intensity setting to a hardware addon identified by ADDON_ID and reads the
 * board and chassis temperatures back from it. The Mode and Brightness setters validate the value,
 * store it in m_Configuration and hand the property name to AddToContextOrApply. That call either
 * defers the name to an open ApplyContext or calls Apply at once, and Apply turns names into
 * Configure-keyed variants sent through DoConfigure. The temperature getters query the addon
 * through GetStatus on every read rather than caching. The constructor registers attributes only
 * after its property list is complete, then applies every stored setting.
 */
namespace Ion.Services.Core.IlluminationDevices
{
    using System;
    using System.Collections.Generic;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.PowerControl;
    using Ion.Framework.TimerManager;

    /// <summary>
    /// Illumination device controlled via the Aim Flir addon.
    /// </summary>
    internal class AimFlirIlluminator : IlluminationBaseDevice, IAimIlluminatorDevice
    {
        /// <summary>
        /// Configuration properties
        /// </summary>
        public enum Configure
        {
            /// <summary>
            /// Infrared or Visible
            /// </summary>
            Mode = 0,

            /// <summary>
            /// Percentage value between 0% and 100%
            /// </summary>
            Intensity
        }


        /// <summary>
        /// Status properties
        /// </summary>
        public enum Status : int
        {
            /// <summary>
            /// True if the light is alive
            /// </summary>
            IsAlive = 0,

            /// <summary>
            /// The temperature of the board
            /// </summary>
            TemperatureBoard,

            /// <summary>
            /// The temperature of the light
            /// </summary>
            TemperatureChassis,
        }

        const int MAX_DUTY = 8191;
        const int MAX_BRIGHTNESS = 100;
        /// <summary>
        /// Integer division: 8192 / 101 gives 81, so a brightness of 100 is sent as a duty of 8100
        /// and a brightness of 1 as 81.
        /// </summary>
        const int BRIGHTNESS_RESOLUTION = ((MAX_DUTY + 1) / (MAX_BRIGHTNESS + 1));

        /// <summary>
        /// Addon identifier
        /// </summary>
        const string ADDON_ID = "ADDON_AIM_FLIR_ILL";

        // conversion of mode values between interface and FLIR addon
        readonly Dictionary<string, uint> MODES_CONVERSION = new Dictionary<string, uint>() { { "infrared", 0 }, { "visible", 1 } };

        /// <summary>
        /// Illumination device constructor
        /// </summary>
        public AimFlirIlluminator(int id, int boardId) :
            base(id, boardId, IlluminationDeviceType.AimFlir)
        {

            // report properties
            AddPropertyRegInfo("Mode");
            AddPropertyRegInfo("Brightness");
            AddPropertyRegInfo("BoardTemperature");
            AddPropertyRegInfo("ChassisTemperature");

            // Must follow the AddPropertyRegInfo calls above; the base class leaves registration
            // to each device.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);

            // A null list applies both Mode and Brightness, so the addon matches the stored
            // configuration right after construction.
            Apply(null);
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the disposing path reaches the base Dispose, which sets disposedValue and
            // cancels the alive-check timer; a call with disposing false does nothing here.
            if (!disposedValue)
            {
                if (disposing)
                {
                    base.Dispose(disposing);    // do base actions last
                }
            }
        }

        #region Public properties

        /// <summary>
        /// infrared or visible
        /// </summary>
        #region Mode
        [Property(
            ComponentAttributeName = "#.mode",
            IsPossibleValuesDynamic = true,
            PossibleValues = "ModePossibleValues",
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public String Mode
        {
            get
            {
                // Returns whatever was stored, converted to a string; the value is not checked
                // against ModePossibleValues on read.
                return (Convert.ToString(m_Configuration["Mode"]));
            }

            set
            {
                // The value must be one of the comma-separated entries in ModePossibleValues; a
                // rejected value throws before m_Configuration changes.
                if (!AttributeValidation.CheckStringPossibleValue(value, ModePossibleValues))
                {
                    throw new InvalidRangeException();
                }


                m_Configuration["Mode"] = value;
                // Queues or applies only Mode, so Brightness is not resent.
                AddToContextOrApply("Mode");
            }
        }

        /// <summary>
        /// get the possible values
        /// </summary>
        public string ModePossibleValues
        {
            get { return ("infrared,visible"); }
        }
        #endregion // Mode

        /// <summary>
        /// Brightness percentage (0 to 100) for this device
        /// </summary>
        #region Brightness
        [Property(
            ComponentAttributeName = "#.brightness",
            MinValue = 0,
            MaxValue = MAX_BRIGHTNESS,
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public int Brightness
        {
            get
            {
                return (Convert.ToInt32(m_Configuration["Brightness"]));
            }

            set
            {
                // Accepts 0 through 100 inclusive; anything else throws and the stored brightness
                // is left untouched.
                if ((value >= 0) && ((value <= MAX_BRIGHTNESS)))
                {
                    m_Configuration["Brightness"] = value;
                    AddToContextOrApply("Brightness");
                }
                else
                {
                    throw new InvalidRangeException();
                }
            }
        }
        #endregion // Brightness


        /// <summary>
        /// Light's board temperature in degree Celsius
        /// </summary>
        #region BoardTemperature


        /// <summary>
        /// Light's board temperature in degree Celsius
        /// </summary>
        [Property(
            ComponentAttributeName = "#.boardtemperature",
            MinValue = -255,
            MaxValue = 255,
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public int BoardTemperature
        {
            get
            {
                Dictionary<uint, Object> dicQuery = new Dictionary<uint, Object>();
                dicQuery.Add((uint)Status.TemperatureBoard, null);
                // GetStatus fills the dictionary in place; if the addon call fails the entry stays
                // null, and Convert.ToInt32 turns null into 0.
                GetStatus(dicQuery);

                return Convert.ToInt32(dicQuery[(uint)Status.TemperatureBoard]);
            }
        }
        #endregion // BoardTemperature

        /// <summary>
        /// Light's chassis temperature in degree Celsius
        /// </summary>
        #region ChassisTemperature
        [Property(
            ComponentAttributeName = "#.chassistemperature",
            MinValue = -255,
            MaxValue = 255,
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            ReadOnly = true)]
        public int ChassisTemperature
        {
            get
            {
                Dictionary<uint, Object> dicQuery = new Dictionary<uint, Object>();
                dicQuery.Add((uint)Status.TemperatureChassis, null);
                // Same round trip as BoardTemperature, asking only for the chassis status id.
                GetStatus(dicQuery);

                return Convert.ToInt32(dicQuery[(uint)Status.TemperatureChassis]);
            }
        }
        #endregion // ChassisTemperature

        #endregion // Public properties

        #region Override methods

        /// <summary>
        /// Apply the Configuration to the CPUManager
        /// </summary>
        public override bool Apply(List<string> elementsToApply)
        {
            bool retVal = true;
            if (null == elementsToApply)
            {
                // A null list means every setting this device sends.
                elementsToApply = new List<string>() { "Mode", "Brightness" };
            }

            VariantList toConfigure = new VariantList();

            foreach (string element in elementsToApply)
            {
                // Two separate tests, so each element can match at most one branch; names that
                // match neither are ignored.
                if (0 == string.Compare(element, "Mode"))
                {
                    uint mode;
                    // A stored mode outside the conversion table falls back to 0, the infrared
                    // value.
                    if (!MODES_CONVERSION.TryGetValue(this.Mode, out mode))
                    {
                        mode = 0; // infrared
                    }
                    toConfigure.Insert(mode, (uint)Configure.Mode);
                }
                if (0 == string.Compare(element, "Brightness"))
                {
                    // The percentage is scaled by BRIGHTNESS_RESOLUTION: 50 becomes 50 * 81 = 4050
                    // before the UInt16 cast.
                    toConfigure.Insert((UInt16)(Brightness * BRIGHTNESS_RESOLUTION), (uint)Configure.Intensity);
                }
            }

            // Skips the addon call when no recognized element was requested.
            if (toConfigure.Count > 0)
            {
                DoConfigure(toConfigure);
            }

            // Always true; DoConfigure reports addon failures only through the log.
            return (retVal);
        }

        protected override string AddonId()
        {
            // DoConfigure and GetStatus send this string as the ApiPath that selects the addon.
            return (ADDON_ID);
        }

        #endregion // Override methods
    }
}
