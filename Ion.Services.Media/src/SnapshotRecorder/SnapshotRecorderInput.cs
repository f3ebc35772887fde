/*
 * Keeps one board input's snapshot-recording settings in a stored configuration record and
 * publishes them as component attributes. The constructor loads the record, or creates it from
 * defaults, and then registers the object with the service and event managers. Getters read
 * configuration values through Convert. Setters write the value and raise a config-updated event
 * through NotifyRecorder. A separate lock guards the single video-input binding, so
 * RegisterVideoSource and UnregisterVideoSource must alternate.
 */
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using System;
using System.Collections.Generic;

namespace Ion.Services.Media.SnapshotRecorder
{
    /// <summary>
    /// Configurable snapshot recorder for one board input, published as component attributes, with
    /// at most one bound video input.
    /// </summary>
    public class SnapshotRecorderInput : DataObject
    {
        /// <summary>
        /// Guards only m_VideoInput; the configuration reads and writes in the properties do not
        /// take this lock.
        /// </summary>
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Null while unbound, and VideoInputId turns that into an empty string.
        /// </summary>
        private IVideoInput m_VideoInput;

        public string FriendlyName { get; set; } = string.Empty;

        public SnapshotRecorderInput(SnapshotRecorderService service, int board, int boardInput, SnapshotRecorderInputConfiguration defaultInputConfig)
        {
            // Id used as the configuration key. It assumes 16 inputs per board: board 2, input 3
            // gives 35.
            var inputBoardId = board * 16 + boardInput; 

            // The `as` cast yields null when no record exists or when the record is of another
            // type; both cases fall through to CreateNew below.
            m_Configuration = Configuration.Retrieve(inputBoardId.ToString(), "SnapshotRecorderInput", typeof(SnapshotRecorderInputConfiguration)) as SnapshotRecorderInputConfiguration;
            // On first use the settings are copied from the defaults and persisted, so later
            // changes to the defaults do not reach inputs that already exist.
            if (null == m_Configuration)
            {
                m_Configuration = Configuration.CreateNew(inputBoardId.ToString(), "SnapshotRecorderInput", typeof(SnapshotRecorderInputConfiguration)) as SnapshotRecorderInputConfiguration;
                // BoardId and BoardInput come from the constructor arguments rather than the
                // defaults, and the BoardInput getter reads this value back.
                m_Configuration["BoardId"] = board;
                m_Configuration["BoardInput"] = boardInput;
                m_Configuration["Enabled"] = defaultInputConfig["Enabled"];
                m_Configuration["RetentionTime"] = defaultInputConfig["RetentionTime"];
                m_Configuration["StrictRetentionTime"] = defaultInputConfig["StrictRetentionTime"];
                m_Configuration["UseGlobalRetentionTime"] = defaultInputConfig["UseGlobalRetentionTime"];
                
                m_Configuration["BurstModeEnabled"] = defaultInputConfig["BurstModeEnabled"];
                m_Configuration["BurstModeTimeMs"] = defaultInputConfig["BurstModeTimeMs"];

                // Persisting here means the next construction with the same id finds the record
                // through Retrieve instead of building a new one.
                m_Configuration.Persist();
            }

            // Runs for both retrieved and new configurations, and only after m_Configuration is
            // set, because RegisterDataObject hands it to the base.
            RegisterDataObject();
        }

        private void RegisterDataObject()
        {
            BoardInfoWrapper.GetBoardType(BoardInfoBoard.NBB_BOARD_TYPE_VIDEO);
            
            base.DataConfiguration = m_Configuration;
            // ToString reads BoardId, so the configuration has to be assigned on the line before.
            base.ComponentName = ToString();
            base.IncludeBoardId = true;

            // These six names match the configuration keys copied from the defaults in the
            // constructor.
            base.AddPropertyRegInfo("Enabled");
            base.AddPropertyRegInfo("RetentionTime");
            base.AddPropertyRegInfo("StrictRetentionTime");
            base.AddPropertyRegInfo("UseGlobalRetentionTime");

            base.AddPropertyRegInfo("BurstModeEnabled");
            base.AddPropertyRegInfo("BurstModeTimeMs");

            // Registration comes last, once ComponentName and every property name are already set
            // on the base.
            ServiceManager.GetInstance().RegisterComponentAttributes(this);
            EventManager.GetInstance().Register(this);
        }

        /// <summary>
        /// Overridden only to attach the attribute; get and set go straight to the base, and unlike
        /// the other setters this one fires no NotifyRecorder.
        /// </summary>
        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public override bool Enabled
        {
            get{ return base.Enabled; }
            set{ base.Enabled = value; }
        }

        public int BoardInput
        {
            // Convert.ToInt32 returns 0 for a null value, so an absent key reads as input 0.
            get{ return Convert.ToInt32(m_Configuration["BoardInput"]); }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.retentiontime", MinValue = 1, MaxValue = 365, MeasuringUnit = "days", ReadAccess = IonRole.Superuser, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public uint RetentionTime
        {
            get
            {
                // The result is not used; the value returned is always the input's own
                // RetentionTime.
                var globalRetentionTime = this.UseGlobalRetentionTime;

                return Convert.ToUInt32(m_Configuration["RetentionTime"]);
            }
            set
            {
                // Validation runs before storing, so a value outside 1 to 365 days never reaches
                // the configuration.
                AttributeValidation.Validate(this, this.ToString() + ".retentiontime", value);

                // Stored as uint, so the getter's Convert.ToUInt32 reads it back unchanged.
                m_Configuration["RetentionTime"] = value;
                NotifyRecorder();
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.strictretentiontime", ReadAccess = IonRole.Superuser, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public bool StrictRetentionTime
        {
            get{ return Convert.ToBoolean(m_Configuration["StrictRetentionTime"]); }
            set
            {
                // Not validated, and the event fires even when the value is unchanged.
                m_Configuration["StrictRetentionTime"] = value;
                NotifyRecorder();
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.useglobalretentiontime", ReadAccess = IonRole.Superuser, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public bool UseGlobalRetentionTime
        {
            get {return Convert.ToBoolean(m_Configuration["UseGlobalRetentionTime"]); }
            set
            {
                m_Configuration["UseGlobalRetentionTime"] = value;
                NotifyRecorder();               
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.burstmodeenabled", ReadAccess = IonRole.Superuser, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public bool BurstModeEnabled
        {
            get { return Convert.ToBoolean(m_Configuration["BurstModeEnabled"]); }
            // A bool needs no range check, so this setter stores the value and notifies directly.
            set { m_Configuration["BurstModeEnabled"] = value;
                NotifyRecorder();
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.burstmodetime", MinValue= 1000, MaxValue= 100000, MeasuringUnit = "ms", ReadAccess = IonRole.Superuser, HttpServiceName = "media", ServiceName = "SnapshotRecorderService")]
        public uint BurstModeTimeMs
        {
            get { return Convert.ToUInt32(m_Configuration["BurstModeTimeMs"]); }
            set
            {
                // Values are accepted only from 1000 to 100000 ms.
                AttributeValidation.Validate(this, this.ToString() + ".burstmodetime", value);
                
                m_Configuration["BurstModeTimeMs"] = value;
                NotifyRecorder();
                }
        }

        public string VideoInputId
        {
            // Shows the bound input's own ToString, which is empty when nothing is bound.
            get { return m_VideoInput == null ? string.Empty : m_VideoInput.ToString(); }
        }

        public override bool Remove()
        {
            return base.Remove();
        }

        public override List<PropertyDescription> Persist(PropertyNameList propertyNames)
        {
            return base.Persist(propertyNames);
        }

        internal void RegisterVideoSource(IVideoInput videoInput)
        {
            lock (m_LockObject)
            {
                if (m_VideoInput != null)
                {
                    // Registering the same input a second time also throws, because only
                    // m_VideoInput being non-null is checked.
                    throw new IonException("Recorder input already bound to a video input.");
                }

                // Only one binding at a time; an input must be unbound before it can be bound
                // again.
                m_VideoInput = videoInput ?? throw new ArgumentNullException("videoInput", "videoInput cannot be null when registering a video source.");
            }
        }

        internal void UnregisterVideoSource()
        {
            lock (m_LockObject)
            {
                if (m_VideoInput == null)
                {
                    // A second unbind throws, so calls must pair with RegisterVideoSource.
                    throw new IonException("Snapshot Recorder input not bound to a video input.");
                }
                m_VideoInput = null;
            }
        }

        /// <summary>
        /// Every setter fires this, so listeners get one event per changed property.
        /// </summary>
        private void NotifyRecorder()
        {
            var args = new EventManagerArgs(nameof(SnapshotRecorderInput));
            // Listeners receive this instance under the exact key "SnapshotRecorderinput", with a
            // lowercase i, so lookups must use that spelling.
            args.Args.Add("SnapshotRecorderinput", this);
            
            EventManager.GetInstance().Fire(this, "System/SnapshotRecorderInputConfigUpdated", args);            
        }          

        public override string ToString()
        {
            // Puts the input before the board: BoardInput 3 on BoardId 2 gives
            // "videoinput_3:2.snapshot". This string is also the ComponentName and the prefix of
            // the validation names, as in "videoinput_3:2.snapshot.retentiontime".
            return (string.Format("videoinput_{0}:{1}.snapshot", this.BoardInput, this.BoardId));
        }
    }
}
