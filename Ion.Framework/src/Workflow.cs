/*
 * Builds a state machine from an XML definition and drives it through its states. Construction
 * reads the root's attributes into name, style, date range, daily time window and
 * supported-product entries, creates a State for each state child, and turns properties/property
 * children into typed entries in the WorkflowContext. Start and Reset hand the initial state to
 * the EventEvaluator, SetState moves to a named state, and each change is announced through
 * EventManager as "Workflow/StateChange"; reaching the final state also raises WorkflowCompleted.
 * Board type, product id and version are cached in static fields shared by all instances and
 * checked by IsCurrentProductSupported. WorkflowInfo carries a workflow's name, friendly name,
 * properties and notifications.
 */
using System;
using System.Collections.Generic;
using Ion.Framework.Core;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;

namespace Ion.Framework
{
    public class Workflow : IWorkflow, IDisposable {

        /// <summary>
        /// XPath expressions relative to the workflow root: its direct state children and the
        /// property elements under a properties child.
        /// </summary>
        private const string StateXPath = "state";
        private const string PropertyXPath = "properties/property";

        private const string FreindlyNameAttribute = "friendlyName";
        private const string InitialStateAttribute = "initialState";
        private const string FinalStateAttribute = "finalState";
        private const string NameAttribute = "name";
        private const string TypeAttribute = "type";
        private const string StyleAttribute = "style";
        private const string StartDateAttribute = "startDate";
        private const string EndDateAttribute = "endDate";
        private const string StartTimeAttribute = "startTime";
        private const string EndTimeAttribute = "endTime";
        private const string SupportedProductAttribute = "supportedProduct";

        // product caching
        private static BoardInfoBoardType s_CachedBoardType = BoardInfoBoardType.BOARDINFO_BOARDID_INVALID;
        /// <summary>
        /// Filled from board 0 by CacheBoardInfo and shared by every Workflow; the query runs only
        /// while the cached board type is still BOARDINFO_BOARDID_INVALID, so a board reporting
        /// that value is queried again on each construction.
        /// </summary>
        private static BoardInfoProductId s_CachedProductId = BoardInfoProductId.BOARDINFO_PRODUCTID_INVALID;
        private static Version s_CachedVersion = null;


        private string m_Name = string.Empty;
        private string m_FiendlyName = string.Empty;
        /// <summary>
        /// Stays empty unless InternalInitialize runs, so a workflow from the default constructor
        /// or a missing file makes IsCurrentProductSupported return false.
        /// </summary>
        private List<Ion.Framework.Core.SupportedProductInfo> m_SupportedProductList = new List<Ion.Framework.Core.SupportedProductInfo>();
        private EventEvaluator m_EventEvaluator = new EventEvaluator();
        private Dictionary<string, IState> m_States = new Dictionary<string, IState>();
        private WorkflowContext m_Context = new WorkflowContext();
        /// <summary>
        /// Set only when a state child's name matches initialState or finalState ignoring case;
        /// Start and Reset need the initial state, so call them only on a definition that names
        /// one.
        /// </summary>
        private State m_InitialState = null;
        private State m_FinalState = null;
        private DateTime m_StartDate = DateTime.MinValue;
        private DateTime m_EndDate = DateTime.MaxValue;
        private TimeSpan m_StartTime = TimeSpan.Zero;
        /// <summary>
        /// TicksPerDay - 1 is 23:59:59.9999999, the last tick of a day, so by default the window
        /// covers the whole day.
        /// </summary>
        private TimeSpan m_EndTime = new TimeSpan(TimeSpan.TicksPerDay - 1);
        private WorkflowStyle m_Style=WorkflowStyle.Software;
        /// <summary>
        /// The root's OuterXml, returned by ToString; stays empty when no XML was loaded.
        /// </summary>
        private string m_StringRepresentation = string.Empty;
        private bool m_Started = false;

        public Workflow() 
        {
            CacheBoardInfo();
        }

        public Workflow(XmlNode root)
        {
            CacheBoardInfo();
            InternalInitialize(root);
            // Assigned after InternalInitialize, so a definition that fails to parse throws before
            // any text is kept.
            m_StringRepresentation = root.OuterXml;
        }

        public Workflow(string filePath) 
        {
            CacheBoardInfo();
            // A missing file leaves the workflow empty instead of throwing: no states, no initial
            // state and no supported-product entries.
            if (!File.Exists(filePath))
                return;

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(filePath);
            InternalInitialize(xmlDocument.DocumentElement);
            m_StringRepresentation = xmlDocument.DocumentElement.OuterXml;

        }

        #region IDisposable Members

        public void Dispose()
        {
            m_EventEvaluator.Dispose();
            // Each value is taken as a State, which is the only type InternalInitialize adds.
            foreach(KeyValuePair<string,IState> keyValue in m_States)
            {
                State state = keyValue.Value as State;
                state.Dispose();
            }
        }
        #endregion

        #region IWorkflow Members

        public string Name
        {
            get { return m_Name; }
        }

        public string FriendlyName
        {
            get { return m_FiendlyName; }
        }

        public Dictionary<string,IState> States
        {
            get { return m_States; }
        }

        public IWorkflowContext Context
        {
            get { return m_Context; }
        }

        public WorkflowStyle Style
        {
            get
            {
                return m_Style;
            }
            set
            {
                m_Style= value;
            }
        }

        public DateTime StartDate
        {
            get
            {
                return m_StartDate;
            }
            set
            {
                m_StartDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return m_EndDate;
            }
            set
            {
                m_EndDate = value;
            }
        }

        /// <summary>
        /// Start of the daily time window in which the workflow processes events (startTime, UTC);
        /// midnight when absent.
        /// </summary>
        public TimeSpan StartTime
        {
            get
            {
                return m_StartTime;
            }
            set
            {
                m_StartTime = value;
            }
        }

        /// <summary>
        /// End of the daily time window (endTime, UTC, inclusive); the end of the day when absent.
        /// </summary>
        public TimeSpan EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;
            }
        }

        public bool IsCurrentProductSupported
        {
            get
            {
                // Returns true at the first entry that either supports every product or accepts
                // the cached board type, product id and version together; an empty list gives
                // false. For example, with two entries where only the second accepts all three
                // values, the loop returns true on its second pass.
                for (int i = 0; i < m_SupportedProductList.Count; ++i)
                {
                    SupportedProductInfo supportedProduct = m_SupportedProductList[i];

                    if (supportedProduct.SupportAllProduct)
                        return true;

                    if (supportedProduct.SupportBoardType(s_CachedBoardType) && supportedProduct.SupportProductId(s_CachedProductId) && supportedProduct.SupportVersion(s_CachedVersion))
                        return true;
                }
                return false;
            }
        }

        public event WorkflowCompletedEventHandler WorkflowCompleted;

        public void Start() {
            // m_Started is set only after StateChanged returns, so if anything before it throws, a
            // later Start runs the entry again.
            if (m_Started)
                return; // Workflow can only be started once

            Console.WriteLine("Set the current state to: " + m_InitialState.Name);
            // The state is initialized and handed to the evaluator before listeners are told of
            // the change.
            m_InitialState.Initialize();
            m_EventEvaluator.State = m_InitialState;
            StateChanged(null, m_InitialState);
            m_Started = true;
        }

        public void SetState(string name) 
        {
            State previousState = m_EventEvaluator.State;
            
            // An unknown name throws KeyNotFoundException from the indexer; the null check only
            // filters values that are not State objects.
            State state = m_States[name] as State;
            
            if (state != null) 
            {
                // The name is compared exactly with the final state's name. The final state runs
                // its actions but is not reset, initialized or handed to the evaluator, which
                // keeps the previous state; WorkflowCompleted is raised after the change event.
                if (m_FinalState != null && name == m_FinalState.Name)
                {
                    Console.WriteLine("Set the current state to: " + m_FinalState.Name);
                    m_FinalState.ProcessActions();
                    StateChanged(previousState, m_FinalState);
                    if (WorkflowCompleted != null)
                    {
                        WorkflowCompletedEventArgs eventArgs = new WorkflowCompletedEventArgs(this);
                        WorkflowCompleted(this, eventArgs);
                    }
                }
                else
                {
                    Console.WriteLine("Set the current state to: " + state.Name);
                    // Reset before Initialize makes re-entering a state, including the current
                    // one, start from scratch.
                    state.Reset();
                    state.Initialize();
                    m_EventEvaluator.State = state;
                    StateChanged(previousState, state);
                }
            }
        }

        public void Reset() 
        {
            // Every state is reset and the initial state is entered as in Start; m_Started is left
            // untouched, so Start after Reset still does nothing.
            foreach(KeyValuePair<string,IState> keyValue in m_States) {
                State state = keyValue.Value as State;
                state.Reset();
            }

            Console.WriteLine("Set the current state to: " + m_InitialState.Name);
            m_InitialState.Initialize();
            m_EventEvaluator.State = m_InitialState;
            StateChanged(null, m_InitialState);
        }

        public override string ToString()
        {
            return m_StringRepresentation;
        }
        #endregion

        public EventEvaluator Evaluator 
        {
            get 
            {
                return m_EventEvaluator;
            }
        }
        #region Private Methods
        private void InternalInitialize(XmlNode root) 
        {
            string initialStateName = string.Empty;
            string finalStateName = string.Empty;

            // Each root attribute is optional; when absent its field keeps the default set at
            // declaration.
            if(root.Attributes[FreindlyNameAttribute] != null) 
            {
                m_FiendlyName = root.Attributes[FreindlyNameAttribute].Value;
            }

            if(root.Attributes[InitialStateAttribute] != null) 
            {
                initialStateName = root.Attributes[InitialStateAttribute].Value;
            }

            if(root.Attributes[FinalStateAttribute] != null) 
            {
                finalStateName = root.Attributes[FinalStateAttribute].Value;
            }

            if (root.Attributes[StyleAttribute] != null)
            {
                // Enum.Parse here matches case-sensitively and throws on an unknown style name.
                m_Style = (WorkflowStyle)Enum.Parse(typeof(WorkflowStyle), root.Attributes[StyleAttribute].Value);
            }

            if (root.Attributes[StartDateAttribute] != null)
            {
                // DateTime.Parse and TimeSpan.Parse throw on text they cannot read, which fails
                // the whole construction; DateTime.Parse reads the text in the current culture.
                m_StartDate = DateTime.Parse(root.Attributes[StartDateAttribute].Value);
            }

            if (root.Attributes[EndDateAttribute] != null)
            {
                m_EndDate = DateTime.Parse(root.Attributes[EndDateAttribute].Value);
            }

            if (root.Attributes[StartTimeAttribute] != null)
            {
                m_StartTime = TimeSpan.Parse(root.Attributes[StartTimeAttribute].Value);
            }

            if (root.Attributes[EndTimeAttribute] != null)
            {
                m_EndTime = TimeSpan.Parse(root.Attributes[EndTimeAttribute].Value);
            }

            if (root.Attributes[SupportedProductAttribute] != null)
            {
                // "*" or a missing attribute adds one default-constructed entry; any other value
                // is split on commas, so "A,B" gives two entries, each piece passed on as is,
                // spaces included.
                if (root.Attributes[SupportedProductAttribute].Value != "*")
                {
                    //special case : more than one product
                    string[] cpn = root.Attributes[SupportedProductAttribute].Value.Split(new char[]{','});
                    foreach(string s in cpn)
                    {
                        Ion.Framework.Core.SupportedProductInfo info = new SupportedProductInfo(s);
                        m_SupportedProductList.Add(info);
                    }
                }
                else
                {
                    Ion.Framework.Core.SupportedProductInfo info = new SupportedProductInfo();
                    m_SupportedProductList.Add(info);
                }
            }
            else
            {
                Ion.Framework.Core.SupportedProductInfo info = new SupportedProductInfo();
                m_SupportedProductList.Add(info);
            }

            XmlNodeList stateNodeList = root.SelectNodes(StateXPath);
            
            foreach(XmlNode stateNode in stateNodeList) 
            {
                // A later state with a repeated name replaces the earlier one in the dictionary.
                // Because of the else-if, a state named as both initial and final becomes only the
                // initial state.
                State state = new State(this, stateNode);
                m_States[state.Name] = state;
                if(String.Compare(state.Name, initialStateName, true) == 0) 
                {
                    m_InitialState = state;
                }
                else if(String.Compare(state.Name, finalStateName, true) == 0) 
                {
                    m_FinalState = state;
                }
            }

            // The name is read after the states are built, so it is still empty while each State
            // is constructed.
            if(root.Attributes[NameAttribute] != null) 
            {
                m_Name = root.Attributes[NameAttribute].Value;
            }

            XmlNodeList propertyNodeList = root.SelectNodes(PropertyXPath);
            
            foreach(XmlNode propertyNode in propertyNodeList) 
            {
                // Property elements lacking a name or type attribute are skipped without error.
                if(propertyNode.Attributes[NameAttribute] != null && propertyNode.Attributes[TypeAttribute] != null) 
                {
                    AddProperty(propertyNode);
                }
            }
        }


        /// <summary>
        /// Add the current node property to the context node.
        /// </summary>
        /// <param name="root">node that contains the property definition.</param>
        private void AddProperty(XmlNode root)
        {
            
            string key = root.Attributes[NameAttribute].Value;
            string type = root.Attributes[TypeAttribute].Value;

            // Types not listed here are ignored. Context.Properties.Add throws ArgumentException
            // on a repeated property name, and the Convert calls throw FormatException on text
            // that does not parse; Convert.ToBoolean accepts "true" or "false" in any letter case.
            switch (type)
            {
                case "Altetix.Service":
                    // The service is stored only by its identifier text; no service is looked up
                    // here.
                    Property<IService> service = new Property<IService>();
                    service.Identifier = root.InnerText;
                    service.Name = key;
                    service.TypeString = type;
                    Context.Properties.Add(key, service);
                    break;
                case "string":
                case "System.String":
                    Property<string> stringProperty = new Property<string>();
                    stringProperty.Name = key;
                    stringProperty.TypeString = type;
                    stringProperty.Value = root.InnerText;
                    Context.Properties.Add(key, stringProperty);
                    break;
                case "Int32":
                case "System.Int32":
                case "int":
                    Property<int> intProperty = new Property<int>();
                    intProperty.Name = key;
                    intProperty.TypeString = type;
                    intProperty.Value = Convert.ToInt32(root.InnerText);
                    Context.Properties.Add(key, intProperty);
                    break;
                case "Int64":
                case "System.Int64":
                case "long":
                    Property<Int64> int64Property = new Property<Int64>();
                    int64Property.Name = key;
                    int64Property.TypeString = type;
                    int64Property.Value = Convert.ToInt64(root.InnerText);
                    Context.Properties.Add(key, int64Property);
                    break;
                case "bool":
                case "System.Boolean":
                    Property<bool> boolProperty = new Property<bool>();
                    boolProperty.Name = key;
                    boolProperty.TypeString = type;
                    boolProperty.Value = Convert.ToBoolean(root.InnerText);
                    Context.Properties.Add(key, boolProperty);
                    break;
            }

        }

        private void StateChanged(State previousState, State state)
        {
            // Listeners get previousname (empty for Start and Reset), name and workflow; workflow
            // is read from the state's own Workflow.
            EventManagerArgs args = new EventManagerArgs("Workflow");
            args.Args["previousname"] = previousState != null ? previousState.Name : string.Empty;
            args.Args[NameAttribute] = state.Name;
            args.Args["workflow"] = state.Workflow.Name;
            EventManager.GetInstance().Fire(this, "Workflow/StateChange", args);
        }

        private void CacheBoardInfo()
        {
            if (s_CachedBoardType == BoardInfoBoardType.BOARDINFO_BOARDID_INVALID)
            {
                s_CachedBoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD0);
                s_CachedProductId = BoardInfoWrapper.GetProductId();
                s_CachedVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.BOARDINFO_BOARD0);
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds the properties AddProperty fills and a list of notifications that ResetNotifications
    /// empties; both getters return the live collections, so callers change them in place.
    /// </summary>
    public class WorkflowContext : IWorkflowContext 
    {
        private Dictionary<string, IProperty> m_Properties = new Dictionary<string, IProperty>();
        private List<EventManagerArgs> m_NotificationArgs = new List<EventManagerArgs>();

        public WorkflowContext() 
        {
        }

        // IWorkflowContext Members

        public Dictionary<string, IProperty> Properties 
        {
            get 
            {
                return m_Properties;
            }
        }

        public List<EventManagerArgs> Notifications
        {
            get
            {
                return m_NotificationArgs;
            }
        }

        public void ResetNotifications()
        {
            m_NotificationArgs.Clear();
        }
    }

    /// <summary>
    /// Holds a workflow's name and friendly name, and optionally its properties and notifications.
    /// </summary>
    public class WorkflowInfo
    {
        private string m_Name = string.Empty;
        private string m_FriendlyName = string.Empty;
        private Dictionary<string, IProperty> m_Properties = new Dictionary<string, IProperty>();
        private List<EventManagerArgs> m_Notifications = new List<EventManagerArgs>();

        public WorkflowInfo(string name, string friendlyName)
        {
            m_Name = name;
            m_FriendlyName = friendlyName;
        }

        /// <summary>
        /// Also carries a copy of the workflow's context: its properties and the notifications it
        /// has gathered.
        /// </summary>
        public WorkflowInfo(string name, string friendlyName, Dictionary<string, IProperty> properties, List<EventManagerArgs> notifications)
            : this(name, friendlyName)
        {
            // The given dictionary and list are stored as they are, so later changes made through
            // those objects also show through this WorkflowInfo.
            m_Properties = properties;
            m_Notifications = notifications;
        }

        public Dictionary<string, IProperty> Properties
        {
            get
            {
                return m_Properties;
            }
        }

        public List<EventManagerArgs> Notifications
        {
            get
            {
                return m_Notifications;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public string FriendlyName
        {
            get
            {
                return m_FriendlyName;
            }
        }
    }

}
