/*
 * Subclasses DranetiaD and overrides only the highest programmable preset id, which is always zero
 * here.
 */
using Ion.Data;
using Ion.Framework;
namespace Ion.Services.Ports.Ptz
{
    public class ValladexDranetiaD : DranetiaD
    {
        /// <summary>
        /// The attribute publishes this value through PtzManager as a Guest-readable,
        /// non-exportable property.
        /// </summary>
        [Property(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = SecurityAccess.Guest, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public override int HighestProgrammablePresetId { get { return 0; } }
    }
}
