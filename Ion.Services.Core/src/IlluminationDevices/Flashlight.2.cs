/*
 * A flashlight device whose effective brightness follows the user setting, except that it is held
 * at 1 while a threat flag is set. UpdateThreatLevel turns health-condition changes into that
 * flag, and when the flag changes it asks SystemService to recompute the illumination state.
 * ManagedBrightness reports the value that results. Apply performs no device work here and accepts
 * every element list.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.TimerManager;
using Ion.Services.Core.Commands;

namespace Ion.Services.Core.IlluminationDevices
{
    internal class Flashlight : IlluminationBaseDevice
    {
        /// <summary>
        /// Either 0 or 1. It is written only by UpdateThreatLevel and read by BrightnessToApply.
        /// </summary>
        private int Threat;

        #region override abstract

        public override void Dispose()
        {}

        /// Flashlight activation. Has no effect if not illuminiationState state is not ON
        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public override bool Enabled
        { get; set; }

        /// Active value. It can be false even if illuminiationState state is ON, for example when disabled temporarily by the user
        [Property(ComponentAttributeName = "#.activated", IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public bool Activated { get; set; }

        /// Flashlight brightness
        [Property(ComponentAttributeName = "#.brightness", MinValue = 1, MaxValue = 5, IsPublic = true, IsExportable = true, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int Brightness
        { get; set; }

        /// Managed flashlight brightness
        [Property(ComponentAttributeName = "#.managedbrightness", ReadOnly = true, IsPublic = true, IsExportable = false, ReadAccess = ServiceType.Http, HttpServiceName = "system", ServiceName = "SystemService", IsCodeDefined = true)]
        public int ManagedBrightness
        {
            get
            {
                return BrightnessToApply;
            }
        }

        /// <summary>
        /// The threat flag overrides the user setting: with Brightness 4 and Threat 1 this gives 1,
        /// and with Threat 0 it gives 4.
        /// </summary>
        private int BrightnessToApply => Threat != 0 ? 1 : Brightness; // ignoring user settings if we are under attack

        /// <exclude />
        public override bool Apply(List<string> elementsToApply)
        {
            return true;
        }

        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            // The enum values are compared as integers, so only conditions numbered below Poor set
            // the flag. Poor itself and anything above give 0. The old condition and the event
            // arguments are ignored.
            int newThreat = (int)newHealthCondition < (int)HealthCondition.Poor ? 1 : 0;

            // Only a real change reaches SystemService, so repeated events at the same level cause
            // no recomputation.
            if(newThreat != Threat)
            {
                Threat = newThreat;

                // HealthCondition quality change triggers output change
                (Manager.GetRegisteredService("SystemService") as SystemService)?.InternalUpdateIlluminationState();
            }
        }

        /// <summary>
        /// Hands the flashlight configuration id to the shared loader and returns its list, which
        /// is still returned after a failed load that has been logged.
        /// </summary>
        protected static IConfiguration GetFlashlightConfiguration(string cfgId)
        {
            return GetConfiguration(cfgId);
        }

        /// <summary>
        /// The identifier this device reports for its add-on.
        /// </summary>
        protected override string AddonId()
        {
            return "flashlight";
        }

        #endregion override abstract
    }
}
