/*
 * Stores a PTZ position, made of pan, tilt and zoom, saved for a preset and source in a
 * PtzPresetPosition configuration record. A new record reads the three positions from a
 * PtzPositionInfo once, at creation. Later changes go through the Pan, Tilt and Zoom setters,
 * while PresetId and Source stay read-only.
 */
using Ion.Framework;
using Ion.Framework.Service;
using System;

namespace Ion.Services.Ports.Data
{
    public class PtzPresetPosition : DataObject, IPtzPresetPosition, IDataObject, IApiComponent
    {
        public PtzPresetPosition(int id) {
            m_Configuration = (PtzPresetPositionConfiguration)Configuration.Retrieve(Convert.ToString(id), "PtzPresetPosition", typeof(PtzPresetPositionConfiguration), false);
        }

        public PtzPresetPosition(PtzPresetPositionConfiguration configuration) {
            m_Configuration = configuration;
        }

        /// <summary>
        /// id keys the configuration record, while presetId and source tie the stored position to a
        /// preset; position is read only here.
        /// </summary>
        public PtzPresetPosition(int id, int presetId, string source, Ion.Services.Ports.Ptz.PtzPositionInfo position) {
            m_Configuration = Configuration.CreateNew(id.ToString(), "PtzPresetPosition", typeof(PtzPresetPositionConfiguration)) as PtzPresetPositionConfiguration;
            m_Configuration["PresetId"] = presetId;
            m_Configuration["Source"] = source;
            m_Configuration["Pan"] = position.PanPosition;
            m_Configuration["Tilt"] = position.TiltPosition;
            m_Configuration["Zoom"] = position.ZoomPosition;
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

        public int Pan {
            get {
                return Convert.ToInt32(m_Configuration["Pan"]);
            }
            set {
                m_Configuration["Pan"] = value;
            }
        }

        public int Tilt {
            get {
                return Convert.ToInt32(m_Configuration["Tilt"]);
            }
            set {
                m_Configuration["Tilt"] = value;
            }
        }

        public int Zoom {
            get {
                return Convert.ToInt32(m_Configuration["Zoom"]);
            }
            set {
                m_Configuration["Zoom"] = value;
            }
        }

        public override string ToString() {
            // Uses the base Id, unlike PtzPreset, which names itself by PresetId.
            return "presetposition." + Id.ToString();
        }
    }
}
