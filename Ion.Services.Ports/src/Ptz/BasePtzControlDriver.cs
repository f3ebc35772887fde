/*
 * Defines descriptors for named custom PTZ commands and queries, and an abstract driver base that
 * keeps a registry of each and gives default behaviour for PTZ, lens and imaging features.
 * Commands are stored by name in a dictionary guarded by one lock. When a command is registered
 * from a raw command string, its generator delegate points back at the driver's virtual
 * GetCustomCommand, so a subclass override builds the actual buffers. CustomCommand finds a name,
 * adds the raw value to an empty argument set, and calls the generator while holding the lock.
 * Queries are kept in a second dictionary that the query methods read and write directly. Most
 * capability members return null, NONE or empty until a subclass overrides them.
 */
#region Namespace Inclusions

using System;
using System.Collections.Generic;

using Ion.Services.Ports.Common;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
#endregion

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Describes one named query. Its interface properties read the public fields below, and the
    /// creator fills those fields in before passing the object to RegisterCustomQuery.
    /// </summary>
    public class CustomPtzQueryInfo : IPtzCustomQuery
    {
        /// <summary>
        /// CustomQuery calls this with the query's own MessageType and returns the buffer list it
        /// produces.
        /// </summary>
        public delegate PtzCommandBufferList GenerateQuery(IPtzControlDriverMessageType MessageType);

        public string Name
        {
            get { return QueryName; }
        }

        public string FriendlyName
        {
            get
            {
                // A null stored name is reported as an empty string. Only code in the same
                // assembly can change it, through the internal setter.
                if(string.IsNullOrEmpty(m_FriendlyName))
                    return string.Empty;
                return m_FriendlyName;
            }
            internal set
            {
                m_FriendlyName = value;
            }
        }

        public PtzCustomCommandCategory Category
        {
            get { return QueryCategory; }
        }

        public PtzCustomQueryType Type
        {
            get { return QueryType; } 
        }

        public IPtzControlDriverMessageType MessageType
        {
            get { return QueryMessageType; }
        }

        public int StaleTimeMs
        {
            get { return StaleTime; }
        }

        public string QueryName;
        public PtzCustomCommandCategory QueryCategory;
        public PtzCustomQueryType QueryType;
        public IPtzControlDriverMessageType QueryMessageType;
        /// <summary>
        /// The default of 2000 ms is what StaleTimeMs reports unless the creator assigns another
        /// value.
        /// </summary>
        public int StaleTime = 2000;
        /// <summary>
        /// CustomQuery invokes this without a null check, so a registered query needs a generator.
        /// </summary>
        public GenerateQuery GenerateDelegate;

        private string m_FriendlyName = string.Empty;
    }

    /// <summary>
    /// Describes one named custom command. Registration by raw command fills the fields below,
    /// while RegisterCustomCommand(CustomPtzCommandInfo) takes an object the caller built.
    /// </summary>
    public class CustomPtzCommandInfo : IPtzCustomCommand
    {
        /// <summary>
        /// CustomCommand sets WaitTimeMs to 5 before calling, so a generator that leaves it alone
        /// keeps that value. The Args dictionary is the caller's own object, which may already hold
        /// the injected raw command.
        /// </summary>
        public delegate PtzCommandBufferList GenerateCommand(Dictionary<string, string> Args, ref int WaitTimeMs);

        public string Name
        {
            get { return CommandName; }
        }

        public string FriendlyName
        {
            get
            {
                if (string.IsNullOrEmpty(m_FriendlyName))
                    return string.Empty;
                return m_FriendlyName;
            }
            internal set
            {
                m_FriendlyName = value;
            }
        }

        public PtzCustomCommandCategory Category
        {
            get { return CmdCategory; }
        }

        public IList<IPtzCustomCommandArg> ArgumentList
        {
            get
            {
                // Each call copies the argument values into a new list and wraps it read-only, so
                // callers cannot change Arguments through it. Arguments must be non-null here; the
                // raw-command registration path always sets an empty dictionary.
                return new List<IPtzCustomCommandArg>(Arguments.Values).AsReadOnly();
            }
        }

        public bool NeedConfirmation
        {
            get { return Confirmation; }
        }

        public bool BuiltIn
        {
            get { return BuiltInCommand; }
        }

        public bool Updates
        {
            get { return HasUpdates; }
        }

        /// <summary>
        /// Defaults to true. The six-argument RegisterCustomCommand overwrites it with its builtIn
        /// parameter.
        /// </summary>
        public bool BuiltInCommand = true;

        public string CommandName;
        public PtzCustomCommandCategory CmdCategory;
        public GenerateCommand GenerateDelegate;
        public Dictionary<string, IPtzCustomCommandArg> Arguments;
        public bool Confirmation;
        /// <summary>
        /// RegisterCustomCommand compares this value to find and drop an earlier command that has
        /// the same tag.
        /// </summary>
        public string Tag;
        /// <summary>
        /// When CustomCommand receives an empty, non-null argument dictionary, it copies this value
        /// in under the rawcommand key.
        /// </summary>
        public string RawCommandValue;
        public bool HasUpdates;

        private string m_FriendlyName = string.Empty;
    }

    public abstract class BasePtzControlDriver : DataObject, IPtzFeatures, IImagingFeatures
    {
        /// <summary>
        /// Both pools come from the constructor and are unused here; they are kept for subclasses
        /// that build command buffers.
        /// </summary>
        protected SimpleObjectPool<IPtzCommandBuffer> m_BufferPool;
        protected SimpleObjectPool<PtzCommandBufferList> m_CmdListPool;
        /// <summary>
        /// This flag and the ones below it are set only by subclasses and exposed through read-only
        /// properties.
        /// </summary>
        protected bool m_RequireBootstrap;
        protected bool m_RequireInitialization;
        protected bool m_RequirePostInitialization;
        protected bool m_RequirePosition;
        protected bool m_IsPtzFaulty;
        protected int m_LogLevel;

        /// <summary>
        /// These keys are used to look up entries in the argument dictionaries passed to custom
        /// command generators.
        /// </summary>
        public const string ARGUMENT_VALUE = "value";
        public const string ARGUMENT_TIMEOUT = "timeout";
        public const string ARGUMENT_ACTION = "_action";
        public const string ARGUMENT_DATA = "_data";

        public const string ARG_VALUE_ON = "on";
        public const string ARG_VALUE_OFF = "off";
        public const string ARG_VALUE_LOW = "low";
        public const string ARG_VALUE_MED = "medium";
        public const string ARG_VALUE_MID = "mid";
        public const string ARG_VALUE_HIGH = "high";
        public const string ARG_VALUE_AUTO = "auto";
        public const string ARG_VALUE_MANUAL = "manual";
        public const string ARG_VALUE_LONG = "long";
        public const string ARG_VALUE_SHORT = "short";
        public const string ARG_VALUE_VISIBLE = "Camera-1";
        public const string ARG_VALUE_WHITE_HOT = "whitehot";
        public const string ARG_VALUE_BLACK_HOT = "blackhot";
        public const string ARG_VALUE_IR = "Camera-2";
        

        public const string ARG_ACTION_INCR = "increase";
        public const string ARG_ACTION_DEC = "decrease";
        public const string ARG_ACTION_OPEN = "open";
        public const string ARG_ACTION_CLOSE = "close";
        public const string ARG_ACTION_SET = "set";
        public const string ARG_ACTION_CLEAR = "clear";
        /// <summary>
        /// CustomCommand also uses this value as a dictionary key, holding the command's
        /// RawCommandValue.
        /// </summary>
        public const string ARG_ACTION_RAWCOMMAND = "rawcommand";
        public const string ARG_ACTION_ENABLE = "enable";
        public const string ARG_ACTION_DISABLE = "disable";

        public const string ARG_VALUE_TOGGLE = "Toggle";

        /// <summary>
        /// Keyed by CommandName. Every access in this class happens inside m_LockCCObject.
        /// </summary>
        private Dictionary<string, CustomPtzCommandInfo> m_CustomCommands = new Dictionary<string, CustomPtzCommandInfo>();
        /// <summary>
        /// C# lock is reentrant, so UpdateCustomCommand can call RegisterCustomCommand(CmdInfo)
        /// while already holding it, and a generator run by CustomCommand can register commands on
        /// the same thread.
        /// </summary>
        private object m_LockCCObject = new object();

        /// <summary>
        /// Keyed by QueryName. Duplicate names make RegisterCustomQuery throw.
        /// </summary>
        private Dictionary<string, CustomPtzQueryInfo> m_CustomQueries = new Dictionary<string, CustomPtzQueryInfo>();

        /// <summary>
        /// A plain message holder. Value is virtual so a subclass can compute it instead of
        /// returning the stored field.
        /// </summary>
        protected class BaseControlerMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            public object m_Value;

            public IPtzControlDriverMessageType MessageType { get { return m_MessageType; } }
            public DateTime TimeStamp { get { return m_Timestamp; } }
            public virtual object Value { get { return m_Value; } }
        }

        protected List<LensFeatureMode> m_SupportedFocusModes = new List<LensFeatureMode>();
        protected List<LensFeatureMode> m_SupportedIrisModes = new List<LensFeatureMode>();
        /// <summary>
        /// Starts true, so a driver that never bootstraps reports itself as already bootstrapped.
        /// </summary>
        protected bool m_BootstrapCompleted = true;

        protected int m_DefaultFocusSpeed = 50;

        /// <summary>
        /// Starts at construction time in UTC until a subclass records real traffic.
        /// </summary>
        protected DateTime m_LastIncomingPtzCommunication = DateTime.UtcNow;

        protected PtzPositionInfo m_PtzPositionInfo = new PtzPositionInfo();

        /// <summary>
        /// -1 means no override has been given. OverrideMaximumNumberOfProgrammablePresets replaces
        /// it.
        /// </summary>
        protected int m_OverridedNumberOfProgrammablePresets = -1;

        protected string m_Source = string.Empty;

        /// <summary>
        /// The two pools and the source string are stored as given. Base DataObject receives the
        /// component name and false.
        /// </summary>
        public BasePtzControlDriver(string componentName, string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
            : base(componentName, false)
        {
            m_BufferPool = BufferPool;
            m_CmdListPool = BufferListPool;
            m_Source = source;
        }

        /// <summary>
        /// The default does nothing; subclasses that own resources override it.
        /// </summary>
        public virtual void Shutdown()
        {
        }

        

        #region IPtzFeatures Members

        public virtual int LogLevel
        {
            get { return m_LogLevel; }
            set { m_LogLevel = value; }
        }

        public bool RequireBootstrap
        {
            get { return m_RequireBootstrap; }
        }

        public bool BootstrapComplete
        {
            get { return m_BootstrapCompleted; }
        }

        public bool RequireInitialization
        {
            get { return m_RequireInitialization; }
        }

        public bool RequirePostInitialization
        {
            get { return m_RequirePostInitialization; }
        }

        public bool RequirePosition
        {
            get { return m_RequirePosition; }
        }

        public virtual bool SupportsCustomCommands
        {
            get { return false; }
        }


        /// <summary>
        /// This is the last info received from the PTZ. This is a readonly info.
        /// </summary>
        public PtzPositionInfo LastPtzPositionInfo
        {
            get { return m_PtzPositionInfo; }
        }

        public DateTime LastIncomingPtzCommunication { get { return m_LastIncomingPtzCommunication; } }

        public bool IsPtzFaulty
        {
            get { return m_IsPtzFaulty; }
        }

        /// <summary>
        /// This function let the PTZ control extra data from the control bus.
        /// </summary>
        /// <param name="rxMessage">Data from the CAN bus, if the PTZ is present.</param>
        /// <param name="decodedMessages">Message to be returned by the PTZ control driver</param>
        public virtual void ProcessIncomingData(ICanBusRxMessage rxMessage, out List<IPtzControlDriverMessage> decodedMessages)
        {
            // The default reports null, not an empty list, so callers must handle null.
            decodedMessages = null;
        }

        public virtual IPtzCommandBuffer GotoPresetInstantaneous(int presetId, Dictionary<PtzPositionElement, int> Values)
        {
            return null;
        }

        public virtual PtzCommandBufferList GotoPositionInstantaneous(Dictionary<PtzPositionElement, int> Values)
        {
            return null;
        }

        /// <summary>
        /// Delegates to the six-argument overload and marks the command as built-in.
        /// </summary>
        public virtual void RegisterCustomCommand(string name, string rawCommand, PtzCustomCommandCategory category, bool needConfirmation, string tag)
        {
            RegisterCustomCommand(name, rawCommand, category, needConfirmation, tag, true);
        }

        public virtual void RegisterCustomCommand(string name, string rawCommand, PtzCustomCommandCategory category, bool needConfirmation, string tag, bool builtIn)
        {
            // Looks for an existing command with the same non-null tag and removes it, so one tag
            // maps to at most one command. Example: if "zoom" has tag t1 and "zoomfast" is
            // registered with t1, "zoom" is removed and "zoomfast" is added. A null tag never
            // matches anything, so it removes nothing.
            lock (m_LockCCObject)
            {
                CustomPtzCommandInfo TargetItem = null;

                //need to make sure we dont have two commands with same tag
                foreach(CustomPtzCommandInfo cci in m_CustomCommands.Values)
                {
                    if (cci.Tag != null && cci.Tag == tag)
                    {
                        TargetItem = cci;
                        break;
                    }
                }

                if (TargetItem != null)
                {
                    // Name returns CommandName, which is the dictionary key.
                    m_CustomCommands.Remove(TargetItem.Name);
                }
            }

            // The new descriptor is built outside the lock. UpdateCustomCommand then takes the
            // lock again to store it.
            CustomPtzCommandInfo cmdInfo = new CustomPtzCommandInfo();
            cmdInfo.CommandName = name;
            cmdInfo.CmdCategory = category;
            // The delegate is bound to this instance's virtual GetCustomCommand, so running the
            // command calls the subclass override with the caller's arguments.
            cmdInfo.GenerateDelegate = new CustomPtzCommandInfo.GenerateCommand(GetCustomCommand);
            cmdInfo.Confirmation = needConfirmation;
            cmdInfo.Tag = tag;
            cmdInfo.RawCommandValue = rawCommand;
            cmdInfo.Arguments = new Dictionary<string, IPtzCustomCommandArg>();
            cmdInfo.BuiltInCommand = builtIn;
            // If a command with the same name exists it is replaced; otherwise it is added.
            UpdateCustomCommand(cmdInfo);
        }

        public void RegisterCustomCommand(CustomPtzCommandInfo CmdInfo)
        {
            lock (m_LockCCObject)
            {
                // Dictionary.Add throws on a duplicate CommandName, and a null name also throws.
                // UpdateCustomCommand checks the key first to avoid the duplicate case.
                m_CustomCommands.Add(CmdInfo.CommandName, CmdInfo);
            }
        }

        public void UpdateCustomCommand(CustomPtzCommandInfo CmdInfo)
        {
            lock (m_LockCCObject)
            {
                // An existing entry is overwritten in place; a new name goes through
                // RegisterCustomCommand, which re-enters the lock this method already holds.
                if (m_CustomCommands.ContainsKey(CmdInfo.CommandName))
                {
                    m_CustomCommands[CmdInfo.CommandName] = CmdInfo;
                }
                else
                {
                    RegisterCustomCommand(CmdInfo);
                }
            }
        }

        /// <summary>
        /// The default returns null, so commands registered by raw value produce no buffers until a
        /// subclass overrides this.
        /// </summary>
        public virtual PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
        {
            return null;
        }

        public void RegisterCustomQuery(CustomPtzQueryInfo QueryInfo)
        {
            // Add throws if a query with the same name is already registered.
            m_CustomQueries.Add(QueryInfo.QueryName, QueryInfo);
        }

        public bool CustomCommandSupported(string Command, ref List<IPtzCustomCommandArg> RequiredArgs)
        {
            bool retVal = false;

            lock (m_LockCCObject)
            {
                CustomPtzCommandInfo Info;
                if (m_CustomCommands.TryGetValue(Command, out Info))
                {
                    // Appends to the caller's list without clearing it, so RequiredArgs must be
                    // non-null on entry. The list reference itself is never reassigned.
                    RequiredArgs.AddRange(Info.Arguments.Values);
                    retVal = true;
                }
            }

            return retVal;
        }

        public bool CustomQuerySupported(string Query)
        {
            bool retVal = false;

            CustomPtzQueryInfo Info;
            if (m_CustomQueries.TryGetValue(Query, out Info))
            {
                retVal = true;
            }

            return retVal;
        }

        public Dictionary<string, IPtzCustomCommand> ListCustomCommands()
        {
            Dictionary<string, IPtzCustomCommand> retVal = new Dictionary<string, IPtzCustomCommand>();

            lock (m_LockCCObject)
            {
                // Logs the count at debug level before copying.
                IonLogger.GetInstance().Log(TraceModule.COMPONENT_SYSTEM, TraceLevel.DEBUG, "ListCustomCommands {0}", m_CustomCommands.Count);
                foreach (CustomPtzCommandInfo Cci in m_CustomCommands.Values)
                {
                    // The returned dictionary is a new snapshot, but its values are the same
                    // descriptor objects that are stored in the registry.
                    retVal.Add(Cci.CommandName, Cci);
                }
            }

            return retVal;
        }

        public Dictionary<string, IPtzCustomQuery> ListCustomQueries()
        {
            Dictionary<string, IPtzCustomQuery> ListCustomQueryResult = new Dictionary<string, IPtzCustomQuery>();

            foreach (CustomPtzQueryInfo Cpi in m_CustomQueries.Values)
            {
                ListCustomQueryResult.Add(Cpi.QueryName, Cpi);
            }
            return ListCustomQueryResult;
        }

        public IPtzCustomQuery GetQueryInfo(string Query)
        {
            CustomPtzQueryInfo ClonedQuery = null;
            CustomPtzQueryInfo Info;
            if (m_CustomQueries.TryGetValue(Query, out Info))
            {
                // Returns the registered instance itself, or null when the name is unknown.
                ClonedQuery = Info;
            }
            return ClonedQuery;
        }

        public PtzCommandBufferList CustomCommand(string command, Dictionary<string, string> args, ref int waitTimeMs)
        {
            PtzCommandBufferList retVal = null;

            // Set to 5 before the lookup, so an unknown command still leaves waitTimeMs at 5 and
            // returns null.
            waitTimeMs = 5;
            CustomPtzCommandInfo Info = null;

            lock (m_LockCCObject)
            {
                if (m_CustomCommands.TryGetValue(command, out Info))
                {
                    // Only an empty, non-null dictionary gets the raw value, and it is written
                    // into the caller's own dictionary. A null args is passed to the generator
                    // unchanged, and a non-empty one is never changed here.
                    if (args != null && args.Count == 0 && !string.IsNullOrEmpty(Info.RawCommandValue))
                        args[ARG_ACTION_RAWCOMMAND] = Info.RawCommandValue;
                    // The generator runs while the command lock is held, so other threads cannot
                    // register or list commands until it returns.
                    retVal = Info.GenerateDelegate(args, ref waitTimeMs);
                }
            }

            return retVal;
        }
        
        public PtzCommandBufferList CustomQuery(string Query)
        {
            PtzCommandBufferList retVal = null;
            CustomPtzQueryInfo Info;
            if (m_CustomQueries.TryGetValue(Query, out Info))
            {
                // The generator receives the query's stored MessageType. An unknown query name
                // returns null.
                retVal = Info.GenerateDelegate(Info.MessageType);
            }
            return retVal;
        }


        #endregion

        #region IPtzChildControlDriverFeatures Members

        /// <summary>
        /// This feature from the driver must be set to Auto if the PTZ driver supports any previous modes from LensFeatureMode.
        /// </summary>
        public virtual LensFeatureMode AutoFocusMode
        {
            // None is the default, meaning no automatic focus mode is reported.
            get { return LensFeatureMode.None; }
        }

        /// <summary>
        /// This feature from the driver must be set to Auto if the PTZ driver supports any previous modes from LensFeatureMode.
        /// </summary>
        public virtual LensFeatureMode AutoIrisMode
        {
            // None is the default, meaning no automatic iris mode is reported.
            get { return LensFeatureMode.None; }
        }

        public virtual List<LensFeatureMode> SupportedFocusModes
        {
            // Returns the live list, not a copy, so changes made by callers are visible to the
            // driver.
            get { return m_SupportedFocusModes; }
        }

        public virtual List<LensFeatureMode> SupportedIrisModes
        {
            get { return m_SupportedIrisModes; }
        }

        #endregion
        
        /// <summary>
        /// Determines if the PTZ control driver has an instantaneous movement method (for example a skew command).
        /// </summary>
        [Property(ComponentAttributeName = "#.supportsinstantaneousmovement",
                IsPublic = true,
                ReadAccess = IonRole.User,
                HttpServiceName = "io",
                ServiceName = "PtzManager",
                IsExportable = false,
                ReadOnly = true)]
        public virtual bool SupportsInstantaneousMovement
        {
            // Derived from the move-option flags: with the base default of NONE this is false. It
            // becomes true only when an override sets INSTANTANEOUS.
            get { return SupportedPtzMoveOptions.HasFlag(PtzMoveOptions.INSTANTANEOUS); }
        }

        /// <summary>
        /// This function is called when the PTZ control driver is requested to initialize its communication with the camera.
        /// </summary>
        /// <returns>Commands used to initialize the camera.</returns>
        public virtual IPtzCommandBuffer BootstrapMessage()
        {
            // Null is the default when the driver has nothing to send.
            return null;
        }

        public virtual IPtzCommandBuffer PostInitilizationMessage()
        {
            return null;
        }

        /// <summary>
        /// This function is called when the PTZ control driver is requested to initialize its communication with the camera.
        /// </summary>
        /// <returns>Commands used to initialize the camera.</returns>
        public virtual IPtzCommandBuffer InitilizationMessage()
        {
            return null;
        }

        public virtual IPtzCommandBuffer Heartbeat()
        {
            return null;
        }

        /// <summary>
        /// This properties returns the analog feature configured from the service configuration file.
        /// </summary>
        /// <returns>Names separated by commas of the analogs available from the PTZ implementation</returns>
        [Property(ComponentAttributeName = "#.analogtypes",
                IsPublic = true,
                ReadAccess = IonRole.User,
                HttpServiceName = "io",
                ServiceName = "PtzManager",
                IsExportable = false,
                ReadOnly = true)]
        public virtual string AnalogTypes { get { return string.Empty; } }
        

        /// <summary>
        /// This method lets the caller override the maximum number of programmable presets of the PTZ.
        /// </summary>
        /// <param name="maximumNumberOfProgrammablePresets">Value to be used instead of the value set on the CAM file.</param>
        public virtual void OverrideMaximumNumberOfProgrammablePresets(int maximumNumberOfProgrammablePresets)
        {
            // The value is stored without any range check, so a negative value is kept as given.
            m_OverridedNumberOfProgrammablePresets = maximumNumberOfProgrammablePresets;
        }

        /// <summary>
        /// This function must indicate the features that the PTZ driver supports.
        /// </summary>
        public virtual PtzFeatures SupportedPtzFeatures
        {
            // NONE is the default, so every PTZ feature is off until overridden.
            get { return PtzFeatures.NONE; }
        }

        /// <summary>
        /// Indicates the types of how the PTZ is willing to move
        /// </summary>
        public virtual PtzMoveOptions SupportedPtzMoveOptions
        {
            // NONE is the default. SupportsInstantaneousMovement reads this value.
            get { return PtzMoveOptions.NONE; }
        }

        /// <summary>
        /// Indicates the default speed of the focus command
        /// </summary>
        public virtual int DefaultFocusSpeed
        {
            get { return m_DefaultFocusSpeed; }
            // The setter accepts any value with no range check.
            set { m_DefaultFocusSpeed = value; }
        }

        #region IImagingFeatures Members

        /// <summary>
        /// Indicate which features this driver supports
        /// </summary>
        public virtual ImagingFeatures SupportedImagingFeatures
        {
            // NONE is the default, so no imaging feature is reported.
            get { return ImagingFeatures.NONE; }
        }
        
        /// <summary>
        /// Indicates the types of how the imaging is willing to move
        /// </summary>
        public virtual ImagingMoveOptions SupportedImagingMoveOptions
        {
            // NONE is the default when the driver moves no imaging element.
            get { return ImagingMoveOptions.NONE; }
        }

        #endregion

        /// <summary>
        /// This method moves an analog of the PTZ continously till a stop command is issued.
        /// </summary>
        /// <param name="id">Zero based index of the analog</param>
        /// <param name="direction">Direction where the analog needs to be moved</param>
        /// <param name="speed">Speed of the movement</param>
        /// <returns>Null if the feature is not supported by the PTZ driver or the commands to be executed to move the analog.</returns>
        public virtual PtzCommandBufferList MoveAnalog(int id, PtzAnalogDirection direction, int speed)
        {
            // The base driver reports the feature as unsupported by returning null.
            return null;
        }

    }
}
