/*
 * Payload preset whose preset id, source, protocol, name, configured flag and override target are
 * kept in a PayloadPreset configuration record. It can load a record by number, wrap an existing
 * one, or create a new record. A new record takes the preset id, source and protocol from the
 * caller and the remaining settings from a default preset.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;

namespace Ion.Services.Ports.Data
{
    public class PayloadPreset : DataObject, IPtzPreset, IDataObject, IApiComponent
    {
        public PayloadPreset(int id) {
            m_Configuration = (PayloadPresetConfiguration)Configuration.Retrieve(Convert.ToString(id), "PayloadPreset", typeof(PayloadPresetConfiguration), false);
        }

        public PayloadPreset(PayloadPresetConfiguration configuration) {
            m_Configuration = configuration;
        }

        /// <summary>
        /// id keys the new configuration record and is separate from presetId; the default supplies
        /// its values through its properties, so its settings are copied as those getters return
        /// them.
        /// </summary>
        public PayloadPreset(int id, PayloadPreset defaultPreset, int presetId, string source, PtzProtocol protocol) {
            m_Configuration = Configuration.CreateNew(id.ToString(), "PayloadPreset", typeof(PayloadPresetConfiguration)) as PayloadPresetConfiguration;
            m_Configuration["PresetId"] = presetId;
            m_Configuration["Source"] = source;
            // The enum is stored as given; Protocol reads it back through its string form.
            m_Configuration["Protocol"] = protocol;
            m_Configuration["IsConfigured"] = defaultPreset.IsConfigured;
            m_Configuration["PresetName"] = (defaultPreset.PresetName);
            m_Configuration["OverridePresetSource"] = defaultPreset.OverridePresetSource;
            m_Configuration["OverridePresetId"] = defaultPreset.OverridePresetId;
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
                // Enum.Parse needs the stored text to be a PtzProtocol member name or numeric
                // value, otherwise it throws.
                return (PtzProtocol)Enum.Parse(typeof(PtzProtocol), Convert.ToString(m_Configuration["Protocol"]));
            }
        }

        public string PresetName {
            get {
                return Convert.ToString(m_Configuration["PresetName"]);
            }
            set
            {
                // Stored unchanged, unlike PtzPreset, which converts its names with StringUtility.
                m_Configuration["PresetName"] = value;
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
            // Integer division groups ids by thousands, so Id 3005 gives preset.payload_3.3005;
            // Math.Abs keeps the group number non-negative for negative ids.
            int payloadNumber = Math.Abs(Id / 1000);
            return string.Format("preset.payload_{0}.", payloadNumber) + Id.ToString();
        }
    }
}
