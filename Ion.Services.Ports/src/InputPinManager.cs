/*
 * Keeps a registry of input pins, inherited from the base class, in two maps:
 * m_InstanceDictionaryUID keyed by the numeric Id and m_InstanceDictionary keyed by InputPinId.
 * Both maps are updated together. A board start event builds that board's pins from stored
 * configuration rows or a default row. A board stop event removes and disposes them. Each addition
 * or removal fires a register or unregister event. Internal state change events are matched to a
 * registered pin, either by board, CPU and input numbers parsed from the source or by pin name.
 * They are then republished as InputPin/StateChange with an initial flag. Most map access is done
 * under a lock on m_InstanceDictionaryUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

using Ion.Services.Ports.Data;
using Ion.Services.Ports.IO;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports
{
    /// <summary>
    /// ServiceProvider constructs this manager only when the input.pin or ip.camera.input.pin
    /// feature is supported, which is the same test IsServiceEnabled applies.
    /// </summary>
    [DisplayName("InputPinManager")]
    [Description("This is the InputPin Manager IonService")]
    [ServiceIdentifier("InputPinManager")]
    [ServiceVersion("1.0")]
    [HealthCheck("InputPinManager", "Input Pin Manager", "internalservice", HealthCheckState.healthy)]
    [EventPublisher("InputPin/StateChange")]
    public class InputPinManager : BaseMultipleInstanceService<IInputPin>, IInputPinManager
    {
        /// <summary>
        /// Holds the ToString text of each pin that has already had a state change published. The
        /// first change for a name is flagged initial=true and every later one initial=false.
        /// Nothing in this class removes entries, so a pin recreated under the same name is not
        /// flagged initial again.
        /// </summary>
        private HashSet<string> m_Notifications = new HashSet<string>();

        public InputPinManager()
            : base("inputpinmanager", true)
        {
            AddPropertyRegInfo("Count");
        }
        /// <summary>
        /// <para>Gets the properties.</para>
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        /// <param name="includePropertyAttribute">if set to <c>true</c> [include property attribute].</param>
        /// <returns></returns>
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            return base.GetProperties(propertyNames, includePropertyAttribute);
        }
        /// <summary>
        /// Registers the input pin.
        /// </summary>
        /// <param name="inputPin">The input pin.</param>
        public void RegisterInputPin(IInputPin inputPin)
        {
            // The pin is added only if its Id is new, so re-registering a known Id leaves both
            // maps as they are. The register event below still fires every time, with the pin's
            // text and current state.
            int inputPinId = inputPin.Id;

            if (!m_InstanceDictionaryUID.ContainsKey(inputPinId))
            {
                m_InstanceDictionaryUID[inputPinId] = inputPin;
                m_InstanceDictionary[inputPin.InputPinId] = inputPin;
            }

            EventManagerArgs args = new EventManagerArgs(GetType().Name);
            args["inputpin"] = inputPin.ToString();
            args["state"] = inputPin.State;

            EventManager.GetInstance().Fire(this, "InputPin/RegisterInputPin", args);
        }
        /// <summary>
        /// Unregisters the input pin.
        /// </summary>
        /// <param name="inputPin">The input pin.</param>
        public void UnregisterInputPin(IInputPin inputPin, bool deleted)
        {
            // Only the given pin is removed, and one unregister event is fired for it.
            lock (m_InstanceDictionaryUID)
            {
                m_InstanceDictionaryUID.Remove(inputPin.Id);
                m_InstanceDictionary.Remove(inputPin.InputPinId);
            }
            // Remove is called on the pin only when deleted is true. Otherwise only the in-memory
            // registration and the pin object go away.
            if (deleted)
                inputPin.Remove();

            EventManagerArgs args = new EventManagerArgs(this.GetType().Name);
            args["inputpin"] = inputPin.ToString();

            EventManager.GetInstance().Fire(this, "InputPin/UnregisterInputPin", args);

            // Disposal comes after the event args are built from inputPin.ToString(), so the pin
            // still has its name when the event is made.
            IDisposable disposable = inputPin as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
        /// <summary>
        /// <para>Deletes the input pin.</para>
        /// </summary>
        /// <param name="BoardId"><para>The board id.</para></param>
        /// <param name="deleted"><para>if set to <c>true</c> [deleted].</para></param>
        private void DeleteInputPin(BoardInfoBoard BoardId, bool deleted)
        {
            // Takes m_LockService and then the map lock, the same order Shutdown uses.
            lock (m_LockService)
            lock (m_InstanceDictionaryUID)
            {
                IDisposable disposable = null;

                // The keys are copied into an array first, so entries removed inside the loop do
                // not change the collection being iterated.
                int[] keys = new int[m_InstanceDictionaryUID.Keys.Count];
                m_InstanceDictionaryUID.Keys.CopyTo(keys, 0);
                foreach (int key in keys)
                {
                    IInputPin inputPin = m_InstanceDictionaryUID[key];
                    // Every pin on the given board gets the same treatment as in
                    // UnregisterInputPin: it is removed from both maps, Remove is called if
                    // deleted is true, the unregister event fires, and the pin is disposed.
                    // OnCpuStop passes deleted=false.
                    if (inputPin.BoardId == (int)BoardId)
                    {
                        m_InstanceDictionaryUID.Remove(key);
                        m_InstanceDictionary.Remove(inputPin.InputPinId);
                        if (deleted)
                            inputPin.Remove();

                        EventManagerArgs args = new EventManagerArgs(GetType().Name);
                        args["inputpin"] = inputPin.ToString();

                        EventManager.GetInstance().Fire(this, "InputPin/UnregisterInputPin", args);

                        disposable = inputPin as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates the input pins of a board.
        /// </summary>
        /// <param name="BoardId">The board id.</param>
        /// <returns><c>true</c> if the input pins were created; otherwise, <c>false</c>.</returns>
        private bool CreateInputPin(BoardInfoBoard BoardId)
        {
            try
            {
                // Asks the board for its input count across all its CPUs.
                BoardInfoBoardCpuInfo cpuInfo = new BoardInfoBoardCpuInfo();
                cpuInfo.BoardId = BoardId;
                cpuInfo.CpuId = BoardInfoCpu.AllCpus;

                int count = (int)BoardInfoWrapper.GetNbIoInputs(cpuInfo);

                // In the emulator, the hardware count is replaced by fixed values chosen by board
                // type and product checks. Other board types keep the queried count.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardId);
                    if (boardType == BoardInfoBoardType.Amber)
                    {
                        count = BoardInfoWrapper.IsBodycam2025() ? 5 : 6;
                    }
                    else if (boardType == BoardInfoBoardType.Bodycam)
                    {
                        count = BoardInfoWrapper.GetProductId() == BoardInfoProductId.BodycamLite ? 1 : 3;
                    }
                }

                // The row stored under "-1" is the template for pins that have no stored row of
                // their own. If that row is missing, nothing is created and false is returned.
                InputPinConfiguration defaultConfiguration = (InputPinConfiguration)Configuration.Retrieve("-1", "InputPin", typeof(InputPinConfiguration), true);
                if (defaultConfiguration == null)
                    return false;

                // The template is stamped with this board's id before any default pin is built
                // from it.
                defaultConfiguration["BoardId"] = (int)cpuInfo.BoardId;
                List<InputPinConfiguration> configurations = Configuration.RetrieveList<InputPinConfiguration>("InputPin");

                // InputPin's maximum unique id is updated once, from the highest GetUniqueIdInt
                // over all stored rows. The flag is set only after that call returns, so if the
                // call throws, the update is retried on the next board.
                if (!m_UpdatedUniqueId)
                {
                    InputPin.UpdateMaxUniqueId(configurations.Max(x => x.GetUniqueIdInt()));
                    m_UpdatedUniqueId = true;
                }

                // All pins for the board are registered inside one ambient transaction, which is
                // completed only if the loop finishes. An exception returns false before Complete,
                // and disposing the scope then aborts the transaction. Map entries added before
                // the failure are not undone.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
                {
                    try
                    {
                        lock (m_InstanceDictionaryUID)
                        {
                            // For each internal id from 0 to count-1, the first stored row with a
                            // non-negative UniqueId and a matching BoardId and InternalId wins.
                            // For example, count 3 with stored rows only for ids 0 and 2 gives two
                            // configured pins plus one default pin for id 1.
                            for (int internalId = 0; internalId < count; internalId++)
                            {
                                InputPin inputPin = null;
                                foreach (InputPinConfiguration configuration in configurations)
                                {
                                    if (Convert.ToInt32(configuration.UniqueId) >= 0 &&
                                        Convert.ToInt32(configuration["BoardId"]) == (int)BoardId &&
                                        Convert.ToInt32(configuration["InternalId"]) == internalId)
                                    {
                                        inputPin = new InputPin(configuration);
                                        break;
                                    }
                                }

                                if (inputPin == null)
                                    inputPin = new InputPin(internalId, defaultConfiguration);

                                // These are plain index assignments, so a pin already held under
                                // the same Id or InputPinId is replaced. RegisterInputPin, by
                                // contrast, skips Ids it already knows.
                                m_InstanceDictionaryUID[inputPin.Id] = inputPin;
                                m_InstanceDictionary[inputPin.InputPinId] = inputPin;

                                EventManagerArgs args = new EventManagerArgs(GetType().Name);
                                args["inputpin"] = inputPin.ToString();
                                args["state"] = inputPin.State;

                                EventManager.GetInstance().Fire(this, "InputPin/RegisterInputPin", args);
                            }
                        }
                        scope.Complete();
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // Any failure before the transaction, such as the board queries or the
                // configuration reads, also yields false. OnCpuStart does not check the result.
                return false;
            }
        }
        /// <summary>
        /// Initializes the database.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            try
            {
                // Creates the configuration store from the InputPinConfiguration.xml resource,
                // then empties both maps so they hold nothing until board start events fill them.
                CreateDatabase("InputPinConfiguration.xml", "InputPinConfiguration", Resource.ResourceManager);

                m_InstanceDictionaryUID.Clear();
                m_InstanceDictionary.Clear();
            }
            catch
            {
                // On failure, the service is marked critical in the health check with an
                // open_failure error code, and false is returned.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.open_failure);
                return false;
            }
            return true;
        }
        public override void Shutdown()
        {
            lock (m_LockService)
            lock (m_InstanceDictionaryUID)
            {
                // Under both locks, disposes the IO manager wrapper and then every registered pin.
                // The maps themselves are not cleared here. base.Shutdown runs after the locks are
                // released.
                IOManagerLibWrap ioManager = IOManagerLibWrap.GetInstance();
                if (ioManager != null)
                    ioManager.Dispose();

                var list = m_InstanceDictionaryUID.Values;
                foreach (IInputPin inputPin in list)
                {
                    ((IDisposable)inputPin).Dispose();
                }
            }
            base.Shutdown();
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            return true;
        }
        /// <summary>
        /// <para>Determines whether this instance is service enabled.</para>
        /// </summary>
        /// <returns><br><para><c>true</c> if this instance is service enabled; otherwise, <c>false</c>.</para></br></returns>
        public override bool IsServiceEnabled()
        {
            // This is the same feature test ServiceProvider.RegisterServices uses before
            // constructing this manager.
            Ion.Framework.Interfaces.IProductManager productManager = ProductManager.GetInstance();
            return productManager.IsFeatureSupported("input.pin") == true || productManager.IsFeatureSupported("ip.camera.input.pin") == true;
        }
        /// <summary>
        /// Set after the first successful max-unique-id update in CreateInputPin, so that update
        /// runs once for this manager. InitializeDatabase does not reset it.
        /// </summary>
        private bool m_UpdatedUniqueId = false;
        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>
        /// <para>The count.</para>
        /// </value>
        [PropertyAttribute(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = IonRole.User, HttpServiceName="io", ServiceName="InputPinManager")]
        public int Count
        {
            get
            {
                // Counts only the pins on the caller's board. The board id comes from the call
                // context's "tid" entry read as IListenerBindingInfo, and is 0 when that entry is
                // absent. For example, pins on boards 0, 0 and 1 give 2 for a call without tid.
                int count = 0;

                int boardId = 0;

                if (AltetixCallContext.GetInstance()["tid"] != null)
                {
                    boardId = ((IListenerBindingInfo)AltetixCallContext.GetInstance()["tid"]).BoardId;
                }

                lock (m_InstanceDictionaryUID)
                {
                    foreach (IInputPin inputPin in m_InstanceDictionaryUID.Values)
                    {
                        if (inputPin.BoardId == boardId)
                            count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Executes when the board has started.
        /// </summary>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "InputPinManager");
            EventManagerArgs args = (EventManagerArgs)e;

            // Pins are built only for boards reported as new, and boards whose id is 100 or more
            // get none here.
            if (Convert.ToBoolean(args[EventArgsNames.IsNew]))
            {
                if (Convert.ToInt32(args[EventArgsNames.BoardId]) >= 100)
                    return;
                CreateInputPin((BoardInfoBoard)args[EventArgsNames.BoardId]);

                // InstancesUpdated fires once creation has run, whether CreateInputPin returned
                // true or false.
                args = new EventManagerArgs(this.GetType().Name);
                EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
            }

            ProfilerHelper.Stop("OnCpuStart", "InputPinManager");
        }
        /// <summary>
        /// Executes when the board has stopped.
        /// </summary>
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            // Pins are dropped with deleted=false, so Remove is not called on them.
            // InstancesUpdated follows even when the board had no pins.
            DeleteInputPin((BoardInfoBoard)args[EventArgsNames.BoardId], false);

            args = new EventManagerArgs(this.GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }
        /// <summary>
        /// <para>Checks the new state to be printed, and the suscriber is raised.</para>
        /// </summary>
        /// <param name="sender"><para>sender identity</para></param>
        /// <param name="topicName"><para>IonService topic</para></param>
        /// <param name="e"><para>Arguments</para></param>
        [EventSubscriber("InputPin/StateChangeInternal")]
        public void StateChange(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            EventManagerArgs newArgs = (EventManagerArgs)e;
            bool pinFound = false;
            IInputPin inputPin = null;

            // A source that does not start with "inputpin" is read as three '/'-separated
            // segments. The piece after the first '_' in each segment gives the board id, CPU id
            // and CPU input number, in that order. For example, "x_1/y_2/z_3" gives board 1, CPU
            // 2, input 3.
            if (!args.Source.StartsWith("inputpin"))//to support backward compatibility
            {
                string[] temp = args.Source.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int boardId = Convert.ToInt32(temp[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int cpuId = Convert.ToInt32(temp[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int cpuInputNo = Convert.ToInt32(temp[2].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                lock (m_InstanceDictionaryUID)
                {
                    // A pin matches when it is on that board and InputPin.GetCpuAndCpuInputNo maps
                    // its InternalId to the same CPU and input. The republished args then take the
                    // pin's ToString as their source.
                    foreach (KeyValuePair<int, IInputPin> pinEntry in m_InstanceDictionaryUID)
                    {
                        BoardInfoCpu cpu;
                        uint cpuPinId;
                        if (
                            pinEntry.Value.BoardId == boardId &&
                            InputPin.GetCpuAndCpuInputNo((BoardInfoBoard)boardId, (uint)pinEntry.Value.InternalId, out cpu, out cpuPinId) == true &&
                            (int)cpu == cpuId &&
                            cpuPinId == cpuInputNo)
                        {
                            newArgs = new EventManagerArgs(args, pinEntry.Value.ToString());
                            inputPin = pinEntry.Value;
                            pinFound = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                // A pin-name source without ':' gets ":0" appended. The piece after the first '_'
                // is then the key into m_InstanceDictionary. For example, "inputpin_5" becomes
                // "inputpin_5:0" and looks up "5:0". With no matching pin, nothing is fired.
                if (args.Source.IndexOf(':') == -1)
                {
                    newArgs = new EventManagerArgs(args, (args.Source + ":0"));   //add the relay command id.                  
                }
                string[] temp = newArgs.Source.Split(new Char[] { '_' },StringSplitOptions.RemoveEmptyEntries);
                lock (m_InstanceDictionaryUID)
                {
                    if (m_InstanceDictionary.ContainsKey(temp[1]))
                    {
                        inputPin = m_InstanceDictionary[temp[1]];
                        pinFound = true;
                    }    
                }
            }

            if (pinFound)
            {
                string state = inputPin.ToString();

                // The first state change for a pin name is marked initial=true, and every later
                // one initial=false.
                if (!m_Notifications.Contains(state))
                {
                    newArgs.Args.Add("initial", true);
                    m_Notifications.Add(state);
                }
                else
                    newArgs.Args.Add("initial", false);
      
                ////Fire the event
                topicName = "InputPin/StateChange";
                // The republished event goes out both through EventManager and through the base
                // class's RaiseOnEventFired, using the original sender string.
                EventManager.GetInstance().Fire((string)sender, topicName, newArgs);
                base.RaiseOnEventFired((string)sender, topicName, newArgs);

                // Only the board type of board 0 is checked here. For the two board types tested,
                // an "emulator" flag in the incoming args puts the pin into internal emulation and
                // writes the incoming state to it. Without that flag, emulation is cleared.
                BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(0);
                BoardInfoProductId productId = BoardInfoWrapper.GetProductId();
                if (boardType == BoardInfoBoardType.Amber || boardType == BoardInfoBoardType.Bodycam)
                {
                    if (args["emulator"] != null && Convert.ToBoolean(args["emulator"]))
                    {
                        ((InputPin)inputPin).InternalEmulation = true;
                        inputPin.State = Convert.ToString(args["state"]);
                    }
                    else
                    {
                        ((InputPin)inputPin).InternalEmulation = false;
                    }

                    // Publishes a snapshot of every pin's state, keyed by pin name, on
                    // BCFunctionKey/StateChange. The changed pin's entry is set to the incoming
                    // state after the snapshot is taken.
                    var eventArgs = new EventManagerArgs("functionkeys");
                    topicName = "BCFunctionKey/StateChange";
                    lock (m_InstanceDictionaryUID)
                    {
                        foreach (IInputPin temp in m_InstanceDictionary.Values)
                        {
                            eventArgs[temp.ToString()] = temp.State;
                        }
                    }
                    eventArgs[state] = args["state"];

                    EventManager.GetInstance().Fire((string)sender, topicName, eventArgs);
                }
            }
        }
        /// <summary>
        /// <para>Gets all the Event Subscribers implemented in this service.</para>
        /// </summary>
        /// <returns><br><para>A <see cref="IEnumerator{T}"/> of <see cref="EventSubscriberAttribute"/> .</para></br></returns>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Lists the same three topics and handlers as the EventSubscriber attributes on the
            // methods.
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
                new EventSubscriberAttribute("System/BoardStopped", OnCpuStop),
                new EventSubscriberAttribute("InputPin/StateChangeInternal", StateChange),
            }.GetEnumerator();
        }
    }
}
