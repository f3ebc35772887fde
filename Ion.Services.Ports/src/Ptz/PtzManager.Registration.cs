/*
 * Registers, brings up and tears down PTZ camera control for one video input, keyed by the
 * component name derived from its full name. Register reuses an unchanged registration or removes
 * the old one, picks a control driver from the control protocol and OEM flags, prepares presets
 * and custom commands, and records a PtzProcessorInfo before handing it to a pool thread.
 * PtzRegistrationThread wires a SerialDataProcessor to the serial, CAN and virtual inputs, runs
 * the driver's bootstrap, initialization and post-initialization handshakes, and then either
 * enrolls the processor for position polling or sends one position query. Registration threads run
 * one at a time, gated by m_PtzRegistrationThreadId and m_PtzRegistrationMRE. Unregister reverses
 * the wiring, shuts the driver down and drops its presets.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz.PtzDrivers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders, IPayloadControl
    {
        #region Methods

        public void Register(ICommonVideoPtz videoPtz)
        {
            // The component name is the key for m_ProcessorInfoIndex, m_DataProcessorIndex and
            // m_PresetIndex, so two inputs whose full names give the same component name share one
            // entry and the later registration replaces the earlier one.
            var source = AltetixProtocolHandler.GetComponentName(videoPtz.FullName);

            // The sensor is read before the UseForPtz filter below, so the comparison against the
            // stored record uses the unfiltered sensor.
            var videoSensor = videoPtz.GetVideoSensor();

            lock (m_ProcessorIndexLockObject)
            {
                // When a record already exists for this component, it is kept only if nothing
                // relevant changed; otherwise it is torn down before a new one is built.
                if (m_ProcessorInfoIndex.ContainsKey(source))
                {
                    var existingInfo = m_ProcessorInfoIndex[source];

                    // The early return needs every stored part to be non-null, so a record stored
                    // without a serial port or without a sensor never matches and is rebuilt on
                    // each call. The serial check joins the prefix to the stored id: SerialId 2
                    // matches a SerialPortId of "serialport_2".
                    if (existingInfo.VideoPtz != null
                        && existingInfo.VideoPtz.FullName == videoPtz.FullName
                        && existingInfo.PtzControlDriver != null
                        && existingInfo.PtzControlDriver.Protocol == videoPtz.ControlProtocol
                        && existingInfo.SerialPort != null
                        && "serialport_" + existingInfo.SerialPort.SerialId == videoPtz.SerialPortId
                        && existingInfo.VideoSensor != null
                        && existingInfo.VideoSensor == videoSensor
                        && existingInfo.VideoSensor.SensorType == videoSensor.SensorType
                        && existingInfo.VideoPtz.PtzId == videoPtz.PtzId
                        && existingInfo.VideoPtz.PtzSubId == videoPtz.PtzSubId)
                    {
                        // No need to update. Everything
                        // did not change
                        return;
                    }
                    // Unregister takes m_ProcessorIndexLockObject again; a C# lock is reentrant on
                    // the same thread, so the nested call does not deadlock. Once this runs, any
                    // later early return in Register leaves the component with no registration at
                    // all.
                    Unregister(videoPtz);
                }
            }

            IPtzControlDriver driver = null;
            ISerialPort serialPort = null;
            // Services are looked up by name; if a manager is absent or does not implement the
            // interface, the cast yields null and the port stays null, which the check further
            // down uses to reject the registration.
            var serialPortManager = ServiceManager.GetInstance().GetService("SerialPortManager") as ISerialPortManager;
            if (serialPortManager != null)
            {
                // SerialPortId is converted to an instance name before the lookup.
                serialPort = serialPortManager.GetSerialPort(AltetixProtocolHandler.GetInstanceName(videoPtz.SerialPortId));
            }

            ICanBus canbus = null;
            var canBusManager = ServiceManager.GetInstance().GetService("CanBusManager") as ICanBusManager;
            if (canBusManager != null)
            {
                // Every camera gets the same fixed bus name; only the CAN-driven protocol below
                // requires the bus to exist.
                canbus = canBusManager.GetCanBus("canbus_1:0");
            }

            // Done after the comparison above, so a sensor not enabled for PTZ is stored as null
            // and the Ophir, CzM007 and sensor-only branches below see no sensor.
            if(videoSensor !=null && !videoSensor.UseForPtz)
            {
                // Only use the sensor data if it's enabled!
                videoSensor = null;
            }

            // The driver is chosen by control protocol, and every branch passes the same source
            // and the two shared command buffer pools. A protocol not listed here, or none without
            // a usable sensor, leaves driver null and is rejected after the selection.
            if (videoPtz.ControlProtocol == PtzProtocol.dranetiad)
            {
                // Checked in this order, so if several OEM flags are set the first match wins.
                // With no flag set, plain DranetiaD is used.
                if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create ValrolorDranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ValrolorDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorNBDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create ValrolorNBDranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ValrolorNBDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorE100HdDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create ValrolorE100HdDranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ValrolorE100HDDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValnoLiaDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create ValnoLiaDranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ValnoLiaDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.ValladexDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create ValladexDranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ValladexDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else if (m_DranetiaDOem.HasFlag(DranetiaDOem.CytalinDranetiaD))
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Cytalin Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new CytalinDranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
                else
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create DranetiaD Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new DranetiaD(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
                }
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.harrisdirect)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create PTL-11 Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                // The PTL-11 and PTCR1000 drivers also receive m_OnlyCamera.
                driver = new Ptl11(source, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.ptcr1000)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create PTCR1000 Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                driver = new Ptcr1000(source, m_OnlyCamera, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.kalatelascii)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Kalatel Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                driver = new KalatelAscii(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.privaren)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create PrivaRen Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                driver = new PrivaRen(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.zenvoniacan)
            {
                // The CAN protocol cannot run without the bus; the error is logged and Register
                // returns before any record or thread is created.
                if (canbus != null)
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Zenvonia Can Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                    driver = new ZenvoniaCanPtzDriver(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, canbus);
                }
                else
                {
                    m_Logger.Log(TraceModule.Ptz, TraceLevel.Error, "Try to create Zenvonia Can without a can bus", videoPtz.ToString(), videoPtz.PtzId);
                    return;
                }
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.immeprivarencan)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Immeprivaren Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                // The virtual driver calls straight into the video input's own zoom and position
                // getters and setters through delegates, so it needs neither a serial port nor a
                // CAN bus.
                driver = new VirtualPtz(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool, videoPtz.GetPtzZoom, videoPtz.GetPtzPosition, videoPtz.SetPtzZoom, videoPtz.SetPtzPosition);
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.ophir)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Ophir Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                // Ophir and CzM007 are given the filtered sensor and SendDataToSerial, so they can
                // use the sensor and send serial data through this manager.
                driver = new Ophir(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool) { VideoSensor = videoSensor, SendDataToSerialAction = SendDataToSerial };
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.czm007) 
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create CzM007 Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                driver = new CzM007(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool) { VideoSensor = videoSensor, SendDataToSerialAction = SendDataToSerial };
            }
            else if (videoPtz.ControlProtocol == PtzProtocol.none && videoSensor != null)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Create Sensor Ptz: videoinput: {0}, PtzId: {1}", videoPtz.ToString(), videoPtz.PtzId);
                driver = new SonySensor(source, m_PtzCmdBufferListPool, m_PtzCmdBufferPool);
            }

            // Rejects the input when no driver was built, or when there is neither a serial port
            // nor a sensor and the protocol is not the CAN or virtual one. Example: a Kalatel
            // input whose port lookup fails and which has no sensor gets a driver, but serial and
            // sensor are both null, so it returns before Initialize.
            if ((serialPort == null && videoSensor == null && videoPtz.ControlProtocol != PtzProtocol.zenvoniacan && videoPtz.ControlProtocol != PtzProtocol.immeprivarencan) || driver == null)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Error, "Try to register a PTZ Video Source: {0} with an inexistant serial port and no sensor", videoPtz.FullName);
                return;
            }

            if (serialPort != null && driver == null)
            {
                m_Logger.Log(TraceModule.Ptz, TraceLevel.Error, "Try to register a PTZ Video Source: {0} without a protocol", videoPtz.FullName);
                return;
            }

            if (driver != null)
            {
                driver.LogLevel = m_LogsLevel;
                // Set up in order: log level, then Initialize with the camera's id and sub id,
                // then the optional preset limit, which is applied before MaximumNumberOfPresets
                // is read so the override is in effect for that check.
                driver.Initialize(videoPtz.PtzId, videoPtz.PtzSubId);

                if (videoPtz.OverrideMaximumNumberOfProgrammablePresets)
                {
                    driver.OverrideMaximumNumberOfProgrammablePresets(videoPtz.OverridedMaximumNumberOfProgrammablePresets);
                }

                // Presets are loaded or created only when the driver reports at least one preset
                // slot.
                if (driver.MaximumNumberOfPresets > 0)
                {   // drive supports presets, load them or initialize them
                    LoadOrCreatePresets(source, driver, false);
                }
                if (driver.SupportsCustomCommands)
                {
                    RegisterCustomCommands(driver, source);
                }
            }

            m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Register Ptz: videoinput: {0}, PtzId: {1}, Source: {2}", videoPtz.ToString(), videoPtz.PtzId, source);

            // Start of using PTZ driver
            var ppInfo = new PtzProcessorInfo
            {
                PtzControlDriver = driver,
                SerialPort = serialPort,
                VideoPtz = videoPtz,
                Source = source,
                VideoSensor = videoSensor,
                CanBus = canbus,
            };

            // The record is published under the index lock; the indexer replaces any entry with
            // the same source instead of throwing on a duplicate.
            lock (m_ProcessorIndexLockObject)
            {
                m_ProcessorInfoIndex[source] = ppInfo;

                m_WaitEventList.Add(ppInfo.PositionChangedEvent);
                // m_WaitEventArray is rebuilt as a new array from the list each time the list
                // changes.
                m_WaitEventArray = m_WaitEventList.ToArray();
            }

            if (driver != null)
            {
                // A running registration thread leaves m_PtzRegistrationThreadId set until its
                // finally block, so this call blocks until that thread signals
                // m_PtzRegistrationMRE; the caller can therefore be held for the whole handshake
                // of the previous camera.
                if (m_PtzRegistrationThreadId != -1)
                {
                    m_PtzRegistrationMRE.WaitOne();
                }

                m_PtzRegistrationThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId,"PtzRegistration",
                    PtzRegistrationThread,
                    false,
                    null);

                // The event is created unsignalled and before StartThread, so the new thread's
                // finally block sets this event and not the previous one, and the next Register
                // waits for this thread.
                m_PtzRegistrationMRE = new ManualResetEvent(false);
                m_ThreadManager.StartThread(m_PtzRegistrationThreadId, ppInfo);


            }
        }

        private void PtzRegistrationThread(object obj)
        {
            // The argument is the PtzProcessorInfo passed to StartThread by Register.
            var ppInfo = obj as PtzProcessorInfo;
            try
            {
                // One data processor per registration turns incoming serial, CAN and virtual data
                // into driver messages and raises NewMessages, which the handshake waits below
                // listen to.
                var dataProcessor =
                    new SerialDataProcessor
                    {
                        ControlDriver = ppInfo.PtzControlDriver,
                        Source = ppInfo.Source,
                        LogLevel = m_LogsLevel,
                    };

                if (ppInfo.SerialPort != null)
                {
                    // The data handlers and the network filter are attached here and detached
                    // again on teardown.
                    ppInfo.SerialPort.NewSerialPortData += dataProcessor.SerialDataProcessing;
                    ppInfo.SerialPort.NewSerialPortFromNetData += dataProcessor.IncomingNetMessageProcessing;
                    // The network filter is installed only when the driver implements
                    // ISerialNetFilter.
                    var netFilter = dataProcessor.ControlDriver as ISerialNetFilter;

                    if(netFilter != null)
                    {
                        ppInfo.SerialPort.SerialNetFilter = netFilter;
                    }
                }

                if(ppInfo.CanBus != null)
                {
                    ppInfo.CanBus.NewMessage += dataProcessor.CanMessageProcessing;
                }

                // Virtual messages from the driver are routed through the processor for every
                // driver type.
                ppInfo.PtzControlDriver.OnNewVirtualMessages += dataProcessor.VirtualMessageProcessing;

                // The same wait object is reused for each handshake phase: ItemsToWait is swapped
                // per phase, and OnNewMessages is attached only for the length of each wait, so
                // replies arriving outside a wait are not matched.
                var messageWait = new MessageWaitObject
                {
                    ItemsToWait = IPtzControlDriverMessageType.AckMessage.ToEnumerable().ToList()
                };

                if (ppInfo.PtzControlDriver.RequireBootstrap)
                {
                    int counter = 0;
                    dataProcessor.NewMessages += messageWait.OnNewMessages;

                    // At most 35 passes; each sends the driver's current bootstrap message, then
                    // calls Wait(100). The loop ends early once the driver reports
                    // BootstrapComplete; a null message skips the send but still waits and counts.
                    // If the bootstrap never completes, the thread goes on without an error.
                    while (!ppInfo.PtzControlDriver.BootstrapComplete && counter < 35)
                    {
                        var bb = ppInfo.PtzControlDriver.BootstrapMessage();
                        if (bb != null)
                        {
                            if (m_LogsActive)
                            {
                                m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Send Boostrap message: " + BitConverter.ToString(bb.Buffer, 0, bb.ValidSize));
                            }
                            SendDataToSerial(ppInfo, bb.Buffer, bb.ValidSize, true);
                        }
                        messageWait.Wait(100);
                        counter++;
                    }

                    dataProcessor.NewMessages -= messageWait.OnNewMessages;
                }

                if (ppInfo.PtzControlDriver.RequireInitialization)
                {
                    // A single initialization message is sent and an Init reply is awaited with
                    // Wait(1000); the outcome of the wait is not checked, so the thread continues
                    // either way.
                    var bb = ppInfo.PtzControlDriver.InitilizationMessage();
                    if (bb != null)
                    {
                        messageWait.ItemsToWait = IPtzControlDriverMessageType.Init.ToEnumerable().ToList();
                        dataProcessor.NewMessages += messageWait.OnNewMessages;
                        if (m_LogsActive)
                        {
                            m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Send Init message: " + BitConverter.ToString(bb.Buffer, 0, bb.ValidSize));
                        }
                        SendDataToSerial(ppInfo, bb.Buffer, bb.ValidSize, true);
                        messageWait.Wait(1000);
                        dataProcessor.NewMessages -= messageWait.OnNewMessages;
                    }
                }

                if (ppInfo.PtzControlDriver.RequirePostInitialization)
                {
                    // No reply is awaited after the post-initialization message; a fixed
                    // one-second sleep follows the send.
                    var bb = ppInfo.PtzControlDriver.PostInitilizationMessage();
                    if (bb != null)
                    {
                        SendDataToSerial(ppInfo, bb.Buffer, bb.ValidSize, true);
                        Thread.Sleep(1000);
                    }
                }

                // The version query is sent only after all handshake phases have finished.
                QueryVersion(ppInfo.Source);

                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.ADDC_CAMERA_CONTROL_BOARD);
                var productId = BoardInfoWrapper.GetProductId();
                // Polling is used on the A130_ORACLE camera control board of a DranetiaD product,
                // or whenever the driver supports position querying. Entering the processor into
                // m_DataProcessorIndex is what lets Unregister find and detach its handlers, and
                // the update thread is shared, so it is started only if not already running.
                if ((boardType == BoardInfoBoardType.A130_ORACLE && productId == BoardInfoProductId.DranetiaD)
                    || ppInfo.PtzControlDriver.SupportsPositionQuerying )
                {
                    #region oracle message processing
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "A130_ORACLE - start the polling thread");
                    }
                    lock (m_ProcessorIndexLockObject)
                    {
                        m_DataProcessorIndex[ppInfo.Source] = dataProcessor;
                    }
                    if (!m_PtzPosUpdateThreadRunning)
                    {
                        StartPtzPosUpdateThread(ppInfo);
                    }
                    #endregion
                }
                else
                {
                    // Reached when polling is not used: one position query is sent, a pan or
                    // pan-tilt reply is awaited with Wait(2000), and the processor is not entered
                    // into m_DataProcessorIndex.
                    if (!ppInfo.PtzControlDriver.SupportsPositionQuerying)
                    {
                        messageWait.ItemsToWait = IPtzControlDriverMessageType.PanMessage.ToEnumerable()
                            .Union(IPtzControlDriverMessageType.PtMessage.ToEnumerable()).ToList();
                        dataProcessor.NewMessages += messageWait.OnNewMessages;
                        if (m_LogsActive)
                        {
                            m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Send QueryPosition message");
                        }
                        QueryPosition(ppInfo.Source);
                        messageWait.Wait(2000);
                        dataProcessor.NewMessages -= messageWait.OnNewMessages;
                    }

                    if (ppInfo.PtzControlDriver.SupportsPositionQuerying)
                    {
                        if (m_LogsActive)
                        {
                            m_Logger.Log(TraceModule.Ptz, TraceLevel.Info, "Positioning supported - start the polling thread");
                        }
                        lock (m_ProcessorIndexLockObject)
                        {
                            m_DataProcessorIndex[ppInfo.Source] = dataProcessor;
                        }
                        if (!m_PtzPosUpdateThreadRunning)
                        {
                            StartPtzPosUpdateThread(ppInfo);
                        }
                    }
                    else
                    {
                        // Without polling, the CAN handler and the serial data handler are removed
                        // once the single query is done.
                        if(ppInfo.CanBus != null)
                        {
                            ppInfo.CanBus.NewMessage -= dataProcessor.CanMessageProcessing;
                        }

                        if(ppInfo.SerialPort != null)
                        {
                            ppInfo.SerialPort.NewSerialPortData -= dataProcessor.SerialDataProcessing;
                        }
                    }
                }

                // The status event reports register as true with the video input id and protocol;
                // it is raised only when no exception occurred above.
                var eventArgs = new EventManagerArgs(GetType().Name)
                {
                    ["register"] = true,
                    ["videoinput"] = ppInfo.VideoPtz.VideoInputId,
                    ["protocol"] = ppInfo.VideoPtz.ControlProtocol,
                };

                RaiseEvent("PtzManager", "Ptz/StatusChanged", eventArgs);
            }
            catch (Exception ex)
            {
                // Any exception is logged and the status event is skipped, but the finally block
                // still releases the next registration.
                m_Logger.Log(TraceModule.General, TraceLevel.Exception, ex.ToString());
            }
            finally
            {
                // Reset even after a failure, so a waiting Register is never blocked for good.
                m_PtzRegistrationThreadId = -1;
                m_PtzRegistrationMRE.Set();
            }
        }

        public void Unregister(ICommonVideoPtz videoPtz)
        {
            var source = AltetixProtocolHandler.GetComponentName(videoPtz.FullName);

            // An input that is not registered is ignored, and no status event is raised.
            if (m_ProcessorInfoIndex.TryGetValue(source, out PtzProcessorInfo ppInfo))
            {
                var stopPtzPosThread = false;

                lock (m_ProcessorIndexLockObject)
                {
                    // Only processors enrolled for polling are in m_DataProcessorIndex, so for the
                    // others the handlers attached by the registration thread are not detached
                    // here.
                    if (m_DataProcessorIndex.TryGetValue(source, out SerialDataProcessor dataProcessor))
                    {
                        if (ppInfo.SerialPort != null)
                        {
                            ppInfo.SerialPort.NewSerialPortData -= dataProcessor.SerialDataProcessing;
                            ppInfo.SerialPort.NewSerialPortFromNetData -= dataProcessor.IncomingNetMessageProcessing;
                        }

                        if (ppInfo.CanBus != null)
                        {
                            ppInfo.CanBus.NewMessage -= dataProcessor.CanMessageProcessing;
                        }

                        ppInfo.PtzControlDriver.OnNewVirtualMessages -= dataProcessor.VirtualMessageProcessing;

                        m_DataProcessorIndex.Remove(source);

                        // Removing the last polled camera stops the shared position update thread;
                        // the stop runs only after the lock is released.
                        if(m_DataProcessorIndex.Count == 0)
                        {
                            stopPtzPosThread = true;
                        }
                    }

                    // The network filter is set for every camera on a serial port, polled or not, so
                    // it is cleared here while it is still this camera's driver.
                    if (ppInfo.SerialPort != null && ppInfo.SerialPort.SerialNetFilter == ppInfo.PtzControlDriver as ISerialNetFilter)
                    {
                        ppInfo.SerialPort.SerialNetFilter = null;
                    }

                    m_ProcessorInfoIndex.Remove(source);

                    // The camera's position event leaves the wait list and the array is rebuilt
                    // before the event is closed, so the new array no longer holds a closed
                    // handle.
                    if (m_WaitEventList.Contains(ppInfo.PositionChangedEvent))
                    {
                        m_WaitEventList.Remove(ppInfo.PositionChangedEvent);
                        m_WaitEventArray = m_WaitEventList.ToArray();
                    }

                    ppInfo.PositionChangedEvent.Close();

                    // The driver is shut down while the index lock is still held.
                    ppInfo.PtzControlDriver?.Shutdown();
                }

                if (stopPtzPosThread)
                {
                    StopPtzPosUpdateSendThread();
                }

                // Clear the preset index as well
                lock (m_PresetIndexLockObject)
                {
                    // Presets live under their own lock and are dropped for this source.
                    if (m_PresetIndex.ContainsKey(source))
                    {
                        m_PresetIndex.Remove(source);
                    }
                }

                var eventArgs = new EventManagerArgs(GetType().Name)
                {
                    ["register"] = false,
                    ["videoinput"] = videoPtz.VideoInputId,
                    ["protocol"] = videoPtz.ControlProtocol,
                };

                // The unregister event uses the video input passed in, not the stored one, and is
                // raised after every index has been cleared.
                RaiseEvent("PtzManager", "Ptz/StatusChanged", eventArgs);
            }
        }

        #endregion
    }
}
