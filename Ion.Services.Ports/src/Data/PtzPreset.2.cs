/*
 * Models a pan-tilt-zoom preset as a data object. The preset number, source and protocol are fixed
 * at construction, the display name is kept in the base object's Name, and the configured flag and
 * override source/id stay freely settable.
 */
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Ports.Common.PtzAbsPresetLib;
namespace Ion.Services.Ports.Data
{
    public class PtzPreset : DataObject, IPtzPreset
    {
        public PtzPreset(int id) : base(id) { }
        /// <summary>
        /// The object id comes from PtzPresetConfiguration.GetNextPtzPresetId() rather than from
        /// the caller, so each preset built this way draws its id from that shared counter.
        /// </summary>
        public PtzPreset(PtzPresetConfiguration configuration) : base(PtzPresetConfiguration.GetNextPtzPresetId(), configuration)
        {
        }
        public PtzPreset(int id, PtzPresetConfiguration defaultPresetConfiguration, int presetId, string source, PtzProtocol protocol)
            : base(id, defaultPresetConfiguration)
        {
            PresetId = presetId;
            Source = source;
            Protocol = protocol;
        }

        /// <summary>
        /// These three are read-only and set only by the four-argument constructor; the other two
        /// constructors leave them at 0, null and the enum default.
        /// </summary>
        public int PresetId { get; }
        public string Source { get; }
        public PtzProtocol Protocol { get; }

        /// <summary>
        /// PresetName is another name for the base Name, so writing either one changes both, and
        /// ToString reports whatever Name holds.
        /// </summary>
        public string PresetName
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public bool IsConfigured
        {
            get;
            set;
        }
        public string OverridePresetSource
        {
            get;
            set;
        }
        public int OverridePresetId
        {
            get;
            set;
        }

        public override string ToString()
        {
            return "PtzPreset [id: " + Id + " name: " + PresetName + "]";
        }
    }
}
