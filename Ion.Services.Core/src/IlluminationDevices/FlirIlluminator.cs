/*
 * Drives a two-LED illuminator addon through a shared PWM frequency and a brightness percentage
 * for each LED. Setters validate the value, store it in m_Configuration and queue the property
 * name through AddToContextOrApply. Apply turns those names into PWM period and duty variants that
 * DoConfigure sends. The constructor builds the allowed frequency list before registering
 * attributes, since FrequencyPossibleValues serves it, and then applies all three settings.
 */
namespace Ion.Services.Core.IlluminationDevices
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Services.Core.Common;
    using Ion.Services.Core.PowerControl;
    using Ion.Framework.TimerManager;


    /// <summary>
    /// Main Flir illumination device class
    /// </summary>
    internal partial class FlirIlluminator : IlluminationBaseDevice
    {
        const int BASE_FREQ = 1000000; // 1M Hz base frequency

        // Possible freqs 1M/2^6 to 1M/2^13 Hz
        readonly string FREQUENCY_POSSIBLE_VALUES;

        /// <summary>
        /// Addon identifier
        /// </summary>
        const string ADDON_ID = "ADDON_FLIR_ILL";

        /// <summary>
        /// Flir illumination device constructor
        /// </summary>
        public FlirIlluminator(int id, int boardId) :
            base(id, boardId, IlluminationDeviceType.Flir)
        {
            // Divides the base by 2^6 through 2^13 using integer division, giving
            // 15625,7812,3906,1953,976,488,244,122.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 8; ++i)
            {
                if (0 != i) sb.Append(',');
                sb.Append(BASE_FREQ / (1 << (6 + i)));
            }
            // Computed once per instance; FrequencyPossibleValues returns this string unchanged.
            FREQUENCY_POSSIBLE_VALUES = sb.ToString();

            // Report properties
            AddPropertyRegInfo("Frequency");
            AddPropertyRegInfo("Led1Brightness");
            AddPropertyRegInfo("Led2Brightness");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);

            // A null list sends the frequency and both LED duties.
            Apply(null);
        }

        #region Public properties

        /// <summary>
        /// Possible values are (1M/2^6) through (1M/2^13)
        /// </summary>
        #region Frequency
        [Property(
            ComponentAttributeName = "#.frequency",
            MeasuringUnit = "Hz",
            PossibleValues = "FrequencyPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            IsExportable = true,
            ReadAccess = 4,
            HttpServiceName = "system",
            ServiceName = "SystemService")]
        public int Frequency
        {
            get
            {
                return (Convert.ToInt32(m_Configuration["Frequency"]));
            }

            set
            {
                // Validated against the attribute registered under this component's .frequency
                // name, which lists the values built in the constructor as its possible values.
                AttributeValidation.Validate(this, this.ToString() + ".frequency", value);

                m_Configuration["Frequency"] = value;

                AddToContextOrApply("Frequency");

                // Both LED duties are queued again after the frequency, so the addon receives them
                // following the new period; the duty values themselves do not depend on Frequency.
                AddToContextOrApply("Led1Brightness");

                AddToContextOrApply("Led2Brightness");
            }
        }

        /// <summary>
        /// Frequency possible values
        /// </summary>
        public string FrequencyPossibleValues
        {
            get
            {
                return FREQUENCY_POSSIBLE_VALUES;
            }
        }

        #endregion // Frequency

        /// <summary>
        /// Percentage value between 0% (minimum light intensity) and 100% (maximum intensity) for LED 1
        /// </summary>
        #region Led1Brightness
        [Property(ComponentAttributeName = "#.led1brightness", MinValue = 0, MaxValue = 100, IsPublic = true, IsExportable = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService")]
        public int Led1Brightness
        {
            get
            {
                return (Convert.ToInt32(m_Configuration["Led1Brightness"]));
            }

            set
            {
                // Validated through the .led1brightness attribute, which declares 0 to 100, before
                // the value is stored.
                AttributeValidation.Validate(this, this.ToString() + ".led1brightness", value);

                m_Configuration["Led1Brightness"] = value;

                // Only LED 1 is resent; the frequency and LED 2 are left as they are.
                AddToContextOrApply("Led1Brightness");
            }
        }
        #endregion // Led1Brightness

        /// <summary>
        /// Percentage value between 0% (minimum light intensity) and 100% (maximum intensity) for LED 2
        /// </summary>
        #region Led2Brightness
        [Property(ComponentAttributeName = "#.led2brightness", MinValue = 0, MaxValue = 100, IsPublic = true, IsExportable = true, ReadAccess = 4, HttpServiceName = "system", ServiceName = "SystemService")]
        public int Led2Brightness
        {
            get
            {
                return (Convert.ToInt32(m_Configuration["Led2Brightness"]));
            }

            set
            {
                AttributeValidation.Validate(this, this.ToString() + ".led2brightness", value);

                m_Configuration["Led2Brightness"] = value;

                AddToContextOrApply("Led2Brightness");
            }
        }
        #endregion // Led2Brightness

        #endregion // Public properties

        #region Override Methods

        /// <summary>
        /// Apply the configuration to the CPU Manager
        /// </summary>
        public override bool Apply(List<string> elementsToApply)
        {
            bool retVal = true;
            if (elementsToApply == null)
            {
                // The order of this default list sets the order of the variants: period first,
                // then LED 1, then LED 2.
                elementsToApply = new List<String>() { "Frequency", "Led1Brightness", "Led2Brightness" };
            }

            VariantList toConfigure = new VariantList();

            foreach (string element in elementsToApply)
            {
                if (0 == string.Compare(element, "Frequency"))
                {
                    // The frequency in Hz goes out unchanged under the PwmPeriodInstall id.
                    toConfigure.Insert((UInt32)Frequency, (uint)ConfigurationVariantId.PwmPeriodInstall);
                }
                if (0 == string.Compare(element, "Led1Brightness"))
                {
                    // The LED index sits in the top byte and the percentage times 100 in the low
                    // 24 bits: 75 gives 7500, packed as 0x00001D4C.
                    UInt32 duty = (UInt32)((0 << 24) | ((Led1Brightness * 100) & 0x00FFFFFF));
                    toConfigure.Insert(duty, (uint)ConfigurationVariantId.PwmDutyInstall);
                }
                if (0 == string.Compare(element, "Led2Brightness"))
                {
                    // Same packing with index 1 in the top byte, so 75 becomes 0x01001D4C; both
                    // LEDs share the PwmDutyInstall id and differ only by that byte.
                    UInt32 duty = (UInt32)((1 << 24) | ((Led2Brightness * 100) & 0x00FFFFFF));
                    toConfigure.Insert(duty, (uint)ConfigurationVariantId.PwmDutyInstall);
                }
            }

            if (toConfigure.Count > 0)
            {
                DoConfigure(toConfigure);
            }

            // Always true; failures are only logged in DoConfigure.
            return (retVal);
        }

        protected override string AddonId()
        {
            // Sent as the ApiPath that selects the addon.
            return (ADDON_ID);
        }
        #endregion // Override Methods
    }
}
