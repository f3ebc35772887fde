/*
 * Part of the FLIR illuminator that exposes an LED frequency and two LED brightness percentages
 * from 0 to 100 as configurable properties. The allowed frequencies are read dynamically from
 * configuration under the key "frequencies", which is the lower-cased nameof(Frequencies). Apply
 * returns success without sending anything to hardware.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Core.IlluminationDevices
{
    internal partial class FlirIlluminator : IlluminationBaseDevice
    {
        #region override abstract

        /// Led frequency
        [Property(ComponentAttributeName = "#.frequency", MeasuringUnit = "Hz", PossibleValues = nameof(FrequencyPossibleValues), IsPossibleValuesDynamic = true, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int Frequency
        { get; set; }

        /// <exclude />
        public string FrequencyPossibleValues => GetPossibleValuesFromConfiguration(nameof(Frequencies).ToLower());

        /// Led percent brightness
        [Property(ComponentAttributeName = "#.led1brightness", MinValue = 0, MaxValue = 100, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int Led1Brightness
        { get; set; }

        /// Led percent brightness
        [Property(ComponentAttributeName = "#.led2brightness", MinValue = 0, MaxValue = 100, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int Led2Brightness
        { get; set; }

        /// <exclude />
        public override bool Apply(List<string> elementsToApply)
        {
            // Accepts any element list and does nothing with it, so changing these properties
            // pushes no values from this method.
            return true;
        }

        protected override string AddonId()
        {
            // The add-on identifier of this device type.
            return "flir";
        }
        #endregion override abstract
    }
}
