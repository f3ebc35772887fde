/*
 * Keeps at most one data interpreter per serial port, keyed by the port's string form, and wires
 * it to that port's data events. Initialize fixes which interpreter types may be created, Register
 * builds one of those types and connects it to either the serial or the network side of the port,
 * and Unregister unhooks and disposes it; both notify OnInterpreterUpdate listeners. The log
 * switch from ACTIVATE_LOG events is stored so interpreters created later inherit it, and
 * m_InterpreterLock guards the dictionary.
 */
using System.Collections.Generic;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework;
using System.ComponentModel;
using Ion.Services.Ports.Common;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Interpreter;

namespace Ion.Services.Ports.Interpreter
{
    [DisplayName("InterpreterManager")]
    [Description("This is the Interpreter Manager IonService")]
    [ServiceIdentifier("InterpreterManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("InterpreterManager", "Interpreter Manager", "internalservice", HealthCheckState.healthy)]
    public class InterpreterManager  : BaseService, IInterpreterManagerCtrl, IInterpreterManager, IEventSubscribers
    {
        #region variable
        /// <summary>
        /// Types Register accepts; filled by Initialize and emptied by Shutdown, so Register adds
        /// nothing outside that window.
        /// </summary>
        private List<SerialPortInterpreterType> m_AvailableInterpreters = new List<SerialPortInterpreterType>();

        private object m_InterpreterLock = new object();
        private Dictionary<string, IInterpreter> m_Interpreters = new Dictionary<string, IInterpreter>();

        /// <summary>
        /// Last value received from an ACTIVATE_LOG event for the interpreter module; copied into
        /// each interpreter when it is created.
        /// </summary>
        private bool m_LogsActive;
        #endregion

        #region  Service methods
        public override bool InitializeDatabase()
        {
            return true;
        }

        public override bool Initialize()
        {
            BoardInfoWrapper.GetBoardType(BoardInfoBoard.DEFAULT);
            BoardInfoWrapper.GetProductId();

            m_AvailableInterpreters.Add(SerialPortInterpreterType.BaudRateInterpreter);
            m_AvailableInterpreters.Add(SerialPortInterpreterType.PrivaRenLook);

            return base.Initialize();
        }

        public override void Shutdown()
        {
            base.Shutdown();
            m_AvailableInterpreters.Clear();
        }
        [Property(ComponentAttributeName = "#.count")]
        public int Count
        {
            get { return m_Interpreters.Count; }
        }
        public override bool Validate()
        {
            return true;
        }

        [EventSubscriber(EventTopicNames.ACTIVATE_LOG)]
        public void OnActivateLog(object sender, string topicName, System.EventArgs e)
        {
            EventManagerArgs evt = e as EventManagerArgs;

            string module = evt["module"] as string;
            // The module name is compared case-insensitively and other modules are ignored; the
            // "enable" entry must be a boxed bool or the cast throws.
            if (string.Compare(module, "interpreter", true) == 0)
            {
                m_LogsActive = (bool)evt["enable"];
                m_Logger.Log(TraceModule.ALTETIX_INTERPRETER, TraceLevel.INFO, "InterpreterManager: Log Active set to {0}.", m_LogsActive);

                lock (m_InterpreterLock)
                {
                    foreach (var interpreter in m_Interpreters.Values)
                    {
                        interpreter.LogActive = m_LogsActive;
                    }
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Reads the dictionary without taking m_InterpreterLock.
        /// </summary>
        public bool IsRegistered(string source)
        {
            return m_Interpreters.ContainsKey(source);
        }

        /// <summary>
        /// An existing interpreter on the same port is unregistered first, so a port never holds
        /// two.
        /// </summary>
        public void Register(ISerialPortInterpreter interpreter)
        {
            string source = interpreter.SerialPort.ToString();
            if (IsRegistered(source))
            {
                Unregister(interpreter);
            }

            lock (m_InterpreterLock)
            {
                if (m_AvailableInterpreters.Contains(interpreter.InterpreterType))
                {
                    IInterpreter aInterpreter = null;
                    try
                    {
                        // BaudRateInterpreter is an accepted type but creates no object, so
                        // registering it only removes any previous interpreter on the port. A
                        // constructor failure is logged and likewise leaves the port with none.
                        switch (interpreter.InterpreterType)
                        {
                            case SerialPortInterpreterType.BaudRateInterpreter:
                                break;
                            case SerialPortInterpreterType.PrivaRenLook:
                                aInterpreter = new PrivaRenLook(source);
                                break;
                        }
                    }
                    catch
                    {
                        m_Logger.Log(TraceModule.ALTETIX_INTERPRETER, TraceLevel.FAILURE, "Failed to create Interpreter of type {0}", interpreter.InterpreterType);
                    }

                    if (aInterpreter != null)
                    {
                        aInterpreter.LogActive = m_LogsActive;
                        aInterpreter.DataSource = interpreter.InterpreterSource;
                        // Serial sources hook the port's serial receive event and SendData; any
                        // other source uses the network-side event and SendDataToNet. Unregister
                        // detaches the same pair, chosen again from DataSource.
                        if (aInterpreter.DataSource == SerialPortInterpreterSource.Serial)
                        {
                            interpreter.SerialPort.NewSerialPortData += aInterpreter.DataReceived;
                            aInterpreter.DataToSend += interpreter.SerialPort.SendData;
                        }
                        else
                        {
                            interpreter.SerialPort.NewSerialPortFromNetData += aInterpreter.DataReceived;
                            aInterpreter.DataToSend += interpreter.SerialPort.SendDataToNet;
                        }
 
                        m_Interpreters.Add(source, aInterpreter);
                        m_Logger.Log(TraceModule.ALTETIX_INTERPRETER, TraceLevel.INFO, "Interpreter of type {0} registered on serial {1}", interpreter.InterpreterType, interpreter.SerialPort.ToString());

                        // Listeners are notified inside the lock, with true for an added
                        // interpreter.
                        if (OnInterpreterUpdate != null)
                            OnInterpreterUpdate(aInterpreter, true);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the port's interpreter, notifies listeners with false, detaches the event pair
        /// chosen at registration and disposes it. The events are detached from the SerialPort of
        /// the interpreter passed in, which is matched to the stored entry only by its string form.
        /// Does nothing when the port has no interpreter.
        /// </summary>
        public void Unregister(ISerialPortInterpreter interpreter)
        {
            string source = interpreter.SerialPort.ToString();

            IInterpreter aInterpreter = null;
            lock (m_InterpreterLock)
            {
                if (m_Interpreters.TryGetValue(source, out aInterpreter))
                {
                    m_Logger.Log(TraceModule.ALTETIX_INTERPRETER, TraceLevel.INFO, "Unregistering interpreter of type {0} on serial {1}", interpreter.InterpreterType, interpreter.SerialPort.ToString());

                    m_Interpreters.Remove(source);

                    if (OnInterpreterUpdate != null)
                        OnInterpreterUpdate(aInterpreter, false);

                    if (aInterpreter.DataSource == SerialPortInterpreterSource.Serial)
                    {
                        interpreter.SerialPort.NewSerialPortData -= aInterpreter.DataReceived;
                        aInterpreter.DataToSend -= interpreter.SerialPort.SendData;
                    }
                    else
                    {
                        interpreter.SerialPort.NewSerialPortFromNetData -= aInterpreter.DataReceived;
                        aInterpreter.DataToSend -= interpreter.SerialPort.SendDataToNet;
                    }

                    aInterpreter.Dispose();
                }
            }
        }

        #endregion

        public event InterpreterUpdate OnInterpreterUpdate;
        /// <summary>
        /// Returns a copy of the current interpreters taken under the lock, so callers can
        /// enumerate it while registrations change.
        /// </summary>
        public List<IInterpreterPublic> ListInterpreter()
        {
            List<IInterpreterPublic> keys = new List<IInterpreterPublic>();

            lock (m_InterpreterLock)
            {
                List<IInterpreter> values = new List<IInterpreter>(m_Interpreters.Values);
                for (int i = 0; i < m_Interpreters.Count; i++)
                {
                    keys.Add(values[i]);
                }
            }

            return keys;
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute(EventTopicNames.ACTIVATE_LOG, OnActivateLog)
            }.GetEnumerator();
        }
    }
}
