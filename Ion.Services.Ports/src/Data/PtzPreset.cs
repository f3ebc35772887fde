/*
 * PTZ preset backed by a PtzPreset configuration record holding the preset id, source, protocol,
 * name, configured flag and override target. Instances load a record by number, wrap a given
 * configuration, or create a record from caller values plus a default configuration. The name is
 * converted with StringUtility.ToXml on write and with FromXml on read, so the record holds the
 * converted text.
 */
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using System;

namespace Ion.Services.Ports.Data
{
    public class PtzPreset : DataObject, IPtzPreset, IDataObject, IApiComponent
    {
        public PtzPreset(int id) {
            m_Configuration = (PtzPresetConfiguration)Configuration.Retrieve(Convert.ToString(id), "PtzPreset", typeof(PtzPresetConfiguration), false);
        }

        public PtzPreset(PtzPresetConfiguration configuration) {
            m_Configuration = configuration;
        }

        /// <summary>
        /// Fields are copied from the default configuration entry by entry rather than through
        /// properties, so PresetName is carried over in its stored converted form and is not
        /// converted a second time.
        /// </summary>
        public PtzPreset(int id, PtzPresetConfiguration defaultPresetConfiguration, int presetId, string source, PtzProtocol protocol) {
            m_Configuration = Configuration.CreateNew(id.ToString(), "PtzPreset", typeof(PtzPresetConfiguration)) as PtzPresetConfiguration;
            m_Configuration["PresetId"] = presetId;
            m_Configuration["Source"] = source;
            // Stored as the enum value; Protocol parses its string form back and throws if the
            // text matches no PtzProtocol member.
            m_Configuration["Protocol"] = protocol;
            m_Configuration["PresetName"] = defaultPresetConfiguration["PresetName"];
            m_Configuration["IsConfigured"] = defaultPresetConfiguration["IsConfigured"];
            m_Configuration["OverridePresetId"] = defaultPresetConfiguration["OverridePresetId"];
            m_Configuration["OverridePresetSource"] = defaultPresetConfiguration["OverridePresetSource"];
        }

        public int PresetId {
            get {
                return Convert.ToInt32(m_Configuration["PresetId"]);
            }
        }

        public string Source {
            get {
                return Convert.ToString(m_Configuration["Source"]);
            }
        }

        public PtzProtocol Protocol {
            get {
                return (PtzProtocol)Enum.Parse(typeof(PtzProtocol), Convert.ToString(m_Configuration["Protocol"]));
            }
        }

        public string PresetName {
            get {
                // FromXml reverses the ToXml applied by the setter, so callers see the name in the
                // form it was set.
                return StringUtility.FromXml(Convert.ToString(m_Configuration["PresetName"]));
            }
            set {
                m_Configuration["PresetName"] = StringUtility.ToXml(value);
            }
        }

        public bool IsConfigured {
            get {
                return Convert.ToBoolean(m_Configuration["IsConfigured"]);
            }
            set {
                m_Configuration["IsConfigured"] = value;
            }
        }

        public string OverridePresetSource {
            get {
                return Convert.ToString(m_Configuration["OverridePresetSource"]);
            }
            set {
                m_Configuration["OverridePresetSource"] = value;
            }
        }

        public int OverridePresetId {
            get {
                return Convert.ToInt32(m_Configuration["OverridePresetId"]);
            }
            set {
                m_Configuration["OverridePresetId"] = value;
            }
        }

        public override string ToString() {
            // Named by PresetId rather than the base Id, so two records for the same preset id
            // produce the same string.
            return "preset." + PresetId.ToString();
        }
    }
}
