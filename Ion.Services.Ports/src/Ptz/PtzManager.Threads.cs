/*
 * Runs the background threads and serial-command helpers for the pan-tilt-zoom devices held in
 * m_ProcessorInfoIndex. A keep-alive thread for one device polls its status and keeps the
 * health-check state up to date. A shared poller follows position changes once
 * PositionChangedEvent is set, a heartbeat thread calls every driver's Heartbeat once per
 * KeepAliveInterval, a test thread sweeps all devices, and per-source tour threads step through
 * presets. Replies are collected by attaching a MessageWaitObject to the device's
 * SerialDataProcessor.NewMessages, sending a request, waiting, and then reading CurrentMessages.
 * The Internal* helpers find the device by source key, have its driver build the buffers, write
 * them with SendDataToSerial and check the buffers back into their pools.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders, IPayloadControl
    {
        /// <summary>
        /// Serves the single device passed in as a PtzProcessorInfo until m_KeepAliveResetEvent is
        /// signalled. Each pass follows a position change, re-polls status when the countdown runs
        /// out, and every two seconds sets the health-check state from the driver's fault flag and
        /// from how long ago the device last answered. An exception inside a pass is logged and the
        /// loop goes on.
        /// </summary>
        private void PtzKeepAliveThread(object obj)
        {
            // Countdown in milliseconds, reduced by waitSlice on each ordinary pass. For example,
            // with KeepAliveInterval 1000 and a 100 ms slice, status is polled on every tenth
            // pass.
            int keepAlive = KeepAliveInterval;
            MessageWaitObject waitObj = new MessageWaitObject();
            PtzProcessorInfo ppi = (PtzProcessorInfo)obj;
            PtzPosUpdateInfo ppui = new PtzPosUpdateInfo();
            SerialDataProcessor sdp = m_DataProcessorIndex[ppi.Source];
            // The handler stays attached for the whole life of the thread so that each
            // GetStatusUpdatePos call can reuse the same wait object. It is detached only after
            // the loop ends.
            sdp.NewMessages += new SerialDataProcessor.OnNewMessages(waitObj.OnNewMessages);

            IHealthCheckManager hcm = HealthCheckManager.GetInstance();
            // The state is read once at start-up. Whenever a fault or silence condition clears,
            // the entry goes back to this value rather than to a fixed state.
            HealthCheckState defaultState = hcm[Description.Identifier];
            int waitSlice = 100;
            // Forces a status poll on the first pass, before any position change has been
            // signalled.
            bool initialState = true;
            // Records that this thread raised the faulty error code, so that recovery restores
            // defaultState and removes the code only once.
            bool faultyPtzState = false;
            // Start of the current two-second health-check window.
            DateTime LastTime = DateTime.UtcNow;

            try
            {
                // The loop keeps running while the reset event stays unsignalled. Once it is
                // signalled, the second operand checks PositionChangedEvent without blocking, so
                // the thread only keeps looping to finish tracking a position change in progress.
                while (!m_KeepAliveResetEvent.WaitOne(waitSlice, true) || ppi.PositionChangedEvent.WaitOne(0))
                {
                    try
                    {
                        // Position-tracking branch. It ends the pass with continue, so the
                        // countdown and the health checks are skipped while a move is being
                        // followed.
                        if (initialState || ppi.PositionChangedEvent.WaitOne(0))
                        {
                            initialState = false;
                            // A changed position keeps the status at position and pauses 30 ms
                            // before the next poll. A timeout or an unchanged position ends
                            // tracking by resetting PositionChangedEvent, which also lets the loop
                            // condition stop holding the thread once the reset event is signalled.
                            if (GetStatusUpdatePos(ppi, sdp, waitObj, ppui))
                            {
                                ppi.PanTiltMoveStatus = PtzMoveStatus.position;
                                Thread.Sleep(30);
                            }
                            else
                            {
                                ppi.PanTiltMoveStatus = PtzMoveStatus.idle;
                                ppi.PositionChangedEvent.Reset();
                            }

                            continue;
                        }

                        // Ordinary passes each count one slice, although a pass can take longer
                        // than the slice if a poll is made.
                        keepAlive -= waitSlice;

                        // The result of this poll only updates PanTiltMoveStatus. Unlike the
                        // tracking branch, it never resets PositionChangedEvent.
                        if (keepAlive <= 0)
                        {
                            try
                            {
                                if (GetStatusUpdatePos(ppi, sdp, waitObj, ppui))
                                {
                                    ppi.PanTiltMoveStatus = PtzMoveStatus.position;
                                }
                                else
                                {
                                    ppi.PanTiltMoveStatus = PtzMoveStatus.idle;
                                }

                            }
                            catch (Exception e)
                            {
                                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Error, e.ToString());
                            }
                            keepAlive = KeepAliveInterval;
                        }

                        // Health checks run at most once every two seconds, measured from the end
                        // of the previous check.
                        if (DateTime.UtcNow.Subtract(LastTime).TotalSeconds >= 2)
                        {
                            if (ppi.PtzControlDriver.IsPtzFaulty)
                            {
                                hcm[Description.Identifier] = HealthCheckState.critical;
                                hcm.AddErrorCode(Description.Identifier, HealthCheckErrorCode.ptz_devices_faulty);
                                faultyPtzState = true;
                            }
                            else
                            {
                                if (faultyPtzState)
                                {
                                    hcm[Description.Identifier] = defaultState;
                                    hcm.RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.ptz_devices_faulty);
                                    faultyPtzState = false;
                                }
                            }

                            // The silence check runs only when no fault is flagged. A last reply
                            // older than twice KeepAliveInterval marks the device critical; for
                            // example, 2500 ms of silence with an interval of 1000 ms.
                            if (!faultyPtzState)
                            {
                                if (DateTime.UtcNow.Subtract(ppi.PtzControlDriver.LastIncomingPtzCommunication).TotalMilliseconds > KeepAliveInterval * 2)
                                {
                                    hcm[Description.Identifier] = HealthCheckState.critical;
                                    hcm.AddErrorCode(Description.Identifier, HealthCheckErrorCode.external_ptz_not_responding);
                                }
                                else
                                {
                                    // Recovery depends only on the current state being critical,
                                    // whichever condition set it.
                                    if (hcm[Description.Identifier] == HealthCheckState.critical)
                                    {
                                        hcm[Description.Identifier] = defaultState;
                                        hcm.RemoveErrorCode(Description.Identifier, HealthCheckErrorCode.external_ptz_not_responding);
                                    }
                                }
                            }

                            LastTime = DateTime.UtcNow;
                        }

                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Error, e.ToString());
                    }

                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Error, e.ToString());
            }

            // Detaches the handler attached before the loop, so the data processor stops notifying
            // this wait object after the thread ends.
            if (sdp != null)
            {
                sdp.NewMessages -= new SerialDataProcessor.OnNewMessages(waitObj.OnNewMessages);
            }
        }

        /// <summary>
        /// Asks the device for its status and reports whether pan or tilt moved since the last
        /// reading stored in ppui. It returns true only when both values arrived within 500 ms and
        /// at least one differs. A timeout, an exception or an identical reading gives false, and
        /// callers treat false as the end of movement.
        /// </summary>
        private bool GetStatusUpdatePos(PtzProcessorInfo ppi, SerialDataProcessor sdp, MessageWaitObject waitObj, PtzPosUpdateInfo ppui)
        {
            bool status = false;
            // Pan and tilt are registered before GetStatus is sent, so that replies arriving
            // straight away are matched.
            waitObj.ItemsToWait.Add(IPtzControlDriverMessageType.Pan);
            waitObj.ItemsToWait.Add(IPtzControlDriverMessageType.Tilt);

            try
            {
                this.GetStatus(ppi.Source);
                if (waitObj.Wait(500))
                {
                    int pan = Convert.ToInt32(sdp.CurrentMessages[IPtzControlDriverMessageType.Pan].Value);
                    int tilt = Convert.ToInt32(sdp.CurrentMessages[IPtzControlDriverMessageType.Tilt].Value);
                    status = false;
                    // A change pushes the new position to VideoPtz and stores it as the reference
                    // for the next call.
                    if (ppui.oldPan != pan || ppui.oldTilt != tilt)
                    {
                        ppi.VideoPtz.SetPtzPosition(pan, tilt);
                        ppui.oldPan = pan;
                        ppui.oldTilt = tilt;
                        status = true;
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Error, e.ToString());
            }
            finally
            {
                // Clearing in finally leaves the wait list empty for the next call, even after a
                // timeout or an exception.
                waitObj.ItemsToWait.Clear();
            }

            return status;
        }

        /// <summary>
        /// Shared position poller for all devices that have a pending position change and need
        /// position reports. The Valrolor Dranetia-D variant polls every 30 ms, and every other case polls
        /// every 750 ms.
        /// </summary>
        private void PtzPosUpdateThread()
        {
            // Wait objects are looked up by source; when none is found for a source, a new one is
            // created for that device's turn.
            Dictionary<string, MessageWaitObject> moveMessagesWaitObjects = new Dictionary<string, MessageWaitObject>();
            int sleepTime = 750;

            if (this.m_DranetiaDOem.HasFlag(DranetiaDOem.ValrolorDranetiaD))
            {
                sleepTime = 30;
            }

            // Per-device tracking state, keyed by processor and kept across passes, so the repeat
            // counter survives between polls.
            Dictionary<PtzProcessorInfo, PtzPosUpdateInfo> PtzPosUpdateInfoList = new Dictionary<PtzProcessorInfo, PtzPosUpdateInfo>();

            while (m_PtzPosUpdateThreadRunning)
            {
                // Collects, over every device polled in this pass, whether any VideoPtz asked for
                // high-speed position queries. A device therefore sees the value set by itself or
                // by an earlier device in the same pass.
                bool faster = false;

                try
                {
                    // With no wait handles, the pass skips straight to the sleep.
                    if (m_WaitEventArray.Length > 0)
                    {
                        // Waits up to one second for any handle. 258 is the value WaitAny returns
                        // on timeout (WaitHandle.WaitTimeout), so an idle second loops back
                        // without sleeping.
                        uint id = (uint)WaitHandle.WaitAny(m_WaitEventArray, 1000);
                        if (id == 258)
                            continue;

                        // Holds the same lock as the heartbeat and test threads while walking
                        // every device, so the index cannot change mid-walk. It also means a slow
                        // device delays them.
                        lock (m_ProcessorIndexLockObject)
                        {
                            foreach (PtzProcessorInfo ppi in m_ProcessorInfoIndex.Values)
                            {
                                if (ppi.PositionChangedEvent.WaitOne(0))
                                {
                                    // Devices that need no position reports are skipped but keep
                                    // their event set.
                                    if (ppi.VideoPtz.PositionRequired || ppi.PtzControlDriver.RequirePosition)
                                    {
                                        PtzPosUpdateInfo ppui;
                                        if (!PtzPosUpdateInfoList.TryGetValue(ppi, out ppui))
                                        {
                                            // The -1 start values make the first real reading
                                            // count as a change.
                                            ppui = new PtzPosUpdateInfo() { oldPan = -1, oldTilt = -1, counter = 0 };
                                            PtzPosUpdateInfoList.Add(ppi, ppui);
                                        }

                                        SerialDataProcessor sdp = m_DataProcessorIndex[ppi.Source];

                                        MessageWaitObject waitObj;

                                        if (!moveMessagesWaitObjects.TryGetValue(ppi.Source, out waitObj))
                                        {
                                            waitObj = new MessageWaitObject();
                                        }

                                        waitObj.ItemsToWait = new List<IPtzControlDriverMessageType>() { IPtzControlDriverMessageType.Pan, IPtzControlDriverMessageType.Tilt };

                                        // The handler is attached before QueryPosition so the
                                        // reply cannot arrive unseen. It is detached again at the
                                        // end of this device's turn.
                                        sdp.NewMessages += new SerialDataProcessor.OnNewMessages(waitObj.OnNewMessages);

                                        QueryPosition(ppi.Source);
                                        if (waitObj.Wait(500))
                                        {
                                            int pan = Convert.ToInt32(sdp.CurrentMessages[IPtzControlDriverMessageType.Pan].Value);
                                            int tilt = Convert.ToInt32(sdp.CurrentMessages[IPtzControlDriverMessageType.Tilt].Value);


                                            // The position is pushed to VideoPtz on every reply,
                                            // changed or not.
                                            ppi.VideoPtz.SetPtzPosition(pan, tilt);

                                            faster |= ppi.VideoPtz.HighSpeedPositionQuery();

                                            // Trace: the first reply 10,5 differs from -1,-1, so
                                            // it is stored with counter 0. A second reply of 10,5
                                            // raises counter to 1; if faster is still false,
                                            // tracking ends there. Otherwise a third identical
                                            // reply brings counter to 2 and ends it.
                                            if (pan == ppui.oldPan && tilt == ppui.oldTilt)
                                            {
                                                ppui.counter++;

                                                // Ending tracking resets the event and the reference
                                                // values, so the next move starts again from -1,-1.
                                                if (ppui.counter >= 2 || faster == false)
                                                {
                                                    ppi.PositionChangedEvent.Reset();
                                                    ppui.oldPan = -1;
                                                    ppui.oldTilt = -1;
                                                    ppui.counter = 0;
                                                    ppi.PanTiltMoveStatus = PtzMoveStatus.idle;

                                                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "QueryPosition done from PtzPosUpdateThread {0}", ppi.VideoInputId);
                                                }
                                            }
                                            else
                                            {
                                                // Any difference restarts the repeat count and marks
                                                // the device as moving.
                                                ppui.oldPan = pan;
                                                ppui.oldTilt = tilt;
                                                ppui.counter = 0;
                                                ppi.PanTiltMoveStatus = PtzMoveStatus.position;
                                            }
                                        }

                                        sdp.NewMessages -= new SerialDataProcessor.OnNewMessages(waitObj.OnNewMessages);
                                    }
                                }
                            }
                        }
                    }

                    int sleep = sleepTime;
                    // The 30 ms fast rate applies only while some device requested high-speed
                    // polling. Otherwise the Valrolor variant falls back to 750 ms as well.
                    if (sleepTime == 30)
                    {
                        if (faster == false)
                        {
                            sleep = 750;
                        }
                    }
                    Thread.Sleep(sleep);
                }
                catch (Exception e)
                {
                    // Any exception is logged and the thread pauses a full minute before the next
                    // pass.
                    m_Logger.Log(TraceModule.c_IONStandards, TraceLevel.Info, e.ToString());
                    Thread.Sleep(60000);
                }
            }
        }

        /// <summary>
        /// Calls Heartbeat on every device's driver, then waits out the rest of KeepAliveInterval.
        /// The loop ends when m_PtzHeartbeatThreadRunning is false at the top of a round.
        /// </summary>
        private void PtzHeartbeatThread()
        {
            // The semaphore is local and starts at count 0, so nothing else can release it.
            // WaitOne acts as a timed wait.
            using (Semaphore wait = new Semaphore(0, 1))
            {
                while (m_PtzHeartbeatThreadRunning)
                {
                    int start = Environment.TickCount;

                    try
                    {
                        lock (m_ProcessorIndexLockObject)
                        {
                            foreach (PtzProcessorInfo ppi in m_ProcessorInfoIndex.Values)
                            {
                                ppi.PtzControlDriver.Heartbeat();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_Logger.Log(TraceModule.c_IONCommunication, e);
                    }

                    int end = Environment.TickCount;
                    int elapsed = end - start;
                    // Example: with an interval of 1000 ms and heartbeats taking 150 ms, the wait
                    // is 850 ms. If heartbeats take longer than the interval, Math.Max makes the
                    // next round start at once.
                    int waitTime = KeepAliveInterval - elapsed;

                    wait.WaitOne(Math.Max(0, waitTime), true);
                }
            }
        }

        /// <summary>
        /// Gets a pool thread for PtzTestThread with StopPtzTestHandler attached, and returns the
        /// result of starting it.
        /// </summary>
        private bool StartPtzTestThread()
        {
            m_PtzTestThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "PtzTestThread", new ThreadStart(PtzTestThread), false, StopPtzTestHandler);

            // The flag is set before StartThread so the loop's first check passes.
            m_PtzTestThreadRunning = true;
            return m_ThreadManager.StartThread(m_PtzTestThreadId);
        }

        private void StopPtzTestThread()
        {
            // -1 is the id checked for a thread that was never obtained.
            if (m_PtzTestThreadId != -1)
            {
                m_PtzTestThreadRunning = false;

                // The flag is cleared first so the loop can leave on its own, and StopThread is
                // given up to 5000 ms.
                m_ThreadManager.StopThread(m_PtzTestThreadId, 5000);
            }
        }

        /// <summary>
        /// Returns true only once StopPtzTestThread has cleared the running flag.
        /// </summary>
        bool StopPtzTestHandler(int threadId, Exception exception)
        {
            if (!m_PtzTestThreadRunning)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves every device in a repeating cycle of four patterns, one every three seconds, and
        /// sends Stop to every device when the flag is cleared.
        /// </summary>
        private void PtzTestThread()
        {
            int key = 0;

            while (m_PtzTestThreadRunning)
            {
                try
                {
                    PtzMoveCommand cmdY = PtzMoveCommand.Stop;
                    PtzMoveCommand cmdX = PtzMoveCommand.Stop;
                    // Cases 0 and 1 send pan and tilt as two separate commands. Cases 2 and 3 send
                    // two diagonal commands, built by combining flags, one after the other.
                    switch (key)
                    {
                        case 0:
                            cmdY = PtzMoveCommand.TiltDown;
                            cmdX = PtzMoveCommand.PanLeft;
                            break;

                        case 1:
                            cmdY = PtzMoveCommand.TiltUp;
                            cmdX = PtzMoveCommand.PanRight;
                            break;

                        case 2:
                            cmdY = PtzMoveCommand.TiltDown | PtzMoveCommand.PanLeft;
                            cmdX = PtzMoveCommand.TiltUp | PtzMoveCommand.PanRight;
                            break;

                        case 3:
                            cmdY = PtzMoveCommand.TiltUp | PtzMoveCommand.PanLeft;
                            cmdX = PtzMoveCommand.TiltDown | PtzMoveCommand.PanRight;
                            break;
                    }

                    lock (m_ProcessorIndexLockObject)
                    {
                        foreach (PtzProcessorInfo ppi in m_ProcessorInfoIndex.Values)
                        {
                            // Each device receives cmdX and then cmdY, both at speed 50.
                            Move(ppi.Source, cmdX, 50, 50, 0, PtzZoomCommand.Stop, 0);
                            Move(ppi.Source, cmdY, 50, 50, 0, PtzZoomCommand.Stop, 0);
                        }
                    }

                    key = (key + 1) % 4;

                    Thread.Sleep(3000);
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.c_IONStandards, TraceLevel.Info, e.ToString());
                    // After an exception the thread pauses a minute, so a stop request can take
                    // that long to be noticed.
                    Thread.Sleep(60000);
                }
            }

            // Leaves every device stopped after the test ends.
            lock (m_ProcessorIndexLockObject)
            {
                foreach (PtzProcessorInfo ppi in m_ProcessorInfoIndex.Values)
                {
                    Move(ppi.Source, PtzMoveCommand.Stop, 0, 0, 0, PtzZoomCommand.Stop, 0);
                }
            }
        }

        /// <summary>
        /// Starts a preset tour for one source on its own pool thread. An unknown source is logged
        /// and ignored.
        /// </summary>
        private void InternalStartTour(string source, int TourId)
        {
            PtzProcessorInfo ppi;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ppi))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalStartTour: ptz info not found!");
                return;
            }

            TourInfo ti = new TourInfo() { PtzInfo = ppi, TourId = TourId, WaitSem = new Semaphore(0, 1) };
            string name = string.Format("PtzTour_{0}", source);
            ti.TourThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, name, new ParameterizedThreadStart(PresetTourThread), false, null);
            ti.TourThreadRunning = true;
            // The indexer assignment replaces any entry already stored for this source.
            m_PresetTour[source] = ti;
            // The TourInfo is passed to PresetTourThread as its thread parameter.
            m_ThreadManager.StartThread(ti.TourThreadId, ti);
        }

        /// <summary>
        /// Removes the entry before stopping, so the tour thread's own cleanup finds nothing left
        /// to remove.
        /// </summary>
        private void InternalStopTour(string source)
        {
            TourInfo ti;
            if (m_PresetTour.TryGetValue(source, out ti))
            {
                m_PresetTour.Remove(source);
                StopTour(ti);
            }
        }

        /// <summary>
        /// Clears the running flag and then wakes the tour thread so it sees the flag without
        /// waiting out its delay.
        /// </summary>
        private void StopTour(TourInfo Tour)
        {
            if (Tour.TourThreadId != -1)
            {
                Tour.TourThreadRunning = false;
                try
                {
                    // The semaphore's maximum count is 1. A second Release while the count is
                    // already 1 throws SemaphoreFullException, which is caught and logged here.
                    Tour.WaitSem.Release();
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Error, e.ToString());
                }

                // The thread manager is given 200 ms to stop the tour thread.
                m_ThreadManager.StopThread(Tour.TourThreadId, 200);
            }
        }

        /// <summary>
        /// Steps through the tour one preset at a time. Each entry's Key is the preset passed to
        /// GotoPreset and its Value the delay in seconds. Example: entries (3,10) and (7,5) go to
        /// preset 3, wait 10 s, go to preset 7, wait 5 s, then wrap back to preset 3.
        /// </summary>
        private void PresetTourThread(object obj)
        {
            TourInfo ti = (TourInfo)obj;
            int pos = 0;
            TourInfo it;
            while (ti.TourThreadRunning)
            {
                // The tour is read again on each step, so edits take effect at the next preset.
                List<KeyValuePair<int, int>> tour = ti.PtzInfo.VideoPtz.GetTour(ti.TourId);
                int delay = 0;
                if (tour.Count > 0)
                {
                    // Wrapping on pos >= Count also covers a tour that shrank since the last step.
                    if (pos >= tour.Count)
                    {
                        pos = 0;
                    }

                    delay = tour[pos].Value;
                    GotoPreset(ti.PtzInfo.Source, tour[pos].Key, true);
                }
                else
                {
                    // An empty tour ends the thread after this pass.
                    ti.TourThreadRunning = false;
                }

                if (ti.TourThreadRunning)
                {
                    // The wait ends early when StopTour releases the semaphore.
                    ti.WaitSem.WaitOne(delay * 1000, true);
                }

                pos++;
            }

            // On exit the thread removes its own source entry, if one is still present.
            if (m_PresetTour.TryGetValue(ti.PtzInfo.Source, out it))
            {
                m_PresetTour.Remove(ti.PtzInfo.Source);
            }
        }

        /// <summary>
        /// Sends a driver-built sequence of custom command buffers to one device's serial port,
        /// then raises OnCustomCommandExecuted on a pool thread. An unknown source or a PtzId of -1
        /// is logged and ignored.
        /// </summary>
        private void InternalCustomCommand(string source, string command, Dictionary<string, string> args)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCustomCommand: ptz info not found!");
                return;
            }

            if (ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCustomCommand: no ptzId");
                return;
            }

            int delay = 0;
            // The driver fills the list and returns through delay the pause in milliseconds to use
            // between buffers. A null list sends nothing and raises no event.
            PtzCommandBufferList cbl = ptzInfo.PtzControlDriver.CustomCommand(command, args, ref delay);

            if (cbl != null)
            {
                bool isRs485_2 = false;
                int i = 0;
                // Two-wire mode is detected by a case-insensitive match of the port mode against
                // Rs485_2. Without a serial port, the mode counts as not two-wire.
                if (ptzInfo.SerialPort != null)
                    isRs485_2 = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;

                foreach (IPtzCommandBuffer ptzBuffer in cbl)
                {
                    if (m_LogsActive)
                    {
                        m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send CustomCmd message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                    }

                    SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);

                    i++;
                    // The pause is made only between buffers, never after the last one.
                    if (i < cbl.Count)
                    {
                        if (isRs485_2)
                        {
                            // In two-wire mode the longer of the two delays is used. For example,
                            // a delay of 20 with a TwoWireCommandDelay of 50 sleeps 50 ms.
                            if (delay > TwoWireCommandDelay)
                                Thread.Sleep(delay);
                            else
                                Thread.Sleep(TwoWireCommandDelay);
                        }
                        else
                        {
                            Thread.Sleep(delay);
                        }
                    }
                }

                //OnCustomCommandExecuted event must be raised after all commands are sent to serial port
                m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "InternalCustomCommand", new ThreadStart(() =>
                {
                    OnCustomCommandExecuted(ptzInfo, command, args);
                    return;
                }), true, null);
                // The list goes back to the pool here, once every buffer has been written.
                m_PtzCmdBufferListPool.Checkin(cbl);
            }
            cbl = null;
        }

        /// <summary>
        /// Sends the driver's custom query buffers to one device, with fixed pauses between them.
        /// An unknown source or a PtzId of -1 is logged and ignored.
        /// </summary>
        private void InternalCustomQuery(string Source, string Query)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(Source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCustomQuery: ptz info not found!");
                return;
            }

            if (ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCustomQuery: no ptzId");
                return;
            }

            PtzCommandBufferList cbl = ptzInfo.PtzControlDriver.CustomQuery(Query);
            bool isRs485_2 = false;
            if (ptzInfo.SerialPort != null)
                isRs485_2 = string.Compare(ptzInfo.SerialPort.Mode, ModeSupportedValues.Rs485_2.ToString(), true) == 0;

            int i = 0;
            foreach (IPtzCommandBuffer ptzBuffer in cbl)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send CustomQuery message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);

                i++;
                if (i < cbl.Count)
                {
                    // Between buffers it pauses TwoWireCommandDelay in two-wire mode and
                    // m_SerialSendCommandShortDelay otherwise.
                    if (isRs485_2)
                        Thread.Sleep(TwoWireCommandDelay);
                    else
                        Thread.Sleep(m_SerialSendCommandShortDelay);
                }
            }
            m_PtzCmdBufferListPool.Checkin(cbl);
        }

        /// <summary>
        /// Sends one auxiliary command to a device whose interface is valid and that has a PtzId.
        /// Nothing is sent when the driver does not report auxiliary support or returns a null
        /// buffer.
        /// </summary>
        private void InternalAuxiliary(string source, int id, bool setAuxiliary, bool persist)
        {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalAuxiliary: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalAuxiliary: no valid interface found or no ptzId");
                return;
            }

            if (ptzInfo.PtzControlDriver.AuxiliarySupported == true)
            {
                IPtzCommandBuffer ptzBuffer = ptzInfo.PtzControlDriver.Auxiliary(id, setAuxiliary, persist);
                if (ptzBuffer != null)
                {
                    SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                    m_PtzCmdBufferPool.Checkin(ptzBuffer);
                }
            }
        }

        /// <summary>
        /// Requests a preset label from a payload device. The cast throws InvalidCastException if
        /// the driver does not implement IPtzPayloadControlDriver, and nothing here catches it.
        /// </summary>
        private void InternalGetPayloadPresetLabel(int payloadId, int id)
        {
            // The source key is one-based while the id given to the driver is not. For example,
            // payloadId 0 is looked up as "payload_1:0" and passed to the driver as 0.
            string source = string.Format("payload_{0}:0", payloadId+1);
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalGetPayloadPresetLabel: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalGetPayloadPresetLabel: no valid interface found or no ptzId");
                return;
            }

            IPtzCommandBuffer ptzBuffer = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).GetPayloadPresetLabel(payloadId, id);
            if (ptzBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send Get Payload Preset Label message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(ptzBuffer);
            }

        }

        /// <summary>
        /// Same lookup and cast as the preset-label request, but it writes the label through
        /// SetPayloadPresetLabel.
        /// </summary>
        private void InternalSetPayloadPresetLabel(int payloadId, int id, string label)
        {
            string source = string.Format("payload_{0}:0", payloadId+1);
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalSetPayloadPresetLabel: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalSetPayloadPresetLabel: no valid interface found or no ptzId");
                return;
            }

            IPtzCommandBuffer ptzBuffer = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).SetPayloadPresetLabel(payloadId, id, label);
            if (ptzBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send Set Payload Preset Label message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(ptzBuffer);
            }

        }

        /// <summary>
        /// Calls a payload preset, using the same one-based source key as the label requests.
        /// </summary>
        private void InternalCallPayloadPreset(int payloadId, int id)
        {
            string source = string.Format("payload_{0}:0", payloadId+1);
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCallPayloadPreset: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalCallbackPayloadPreset: no valid interface found or no ptzId");
                return;
            }

            IPtzCommandBuffer ptzBuffer = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).CallPayloadPreset(payloadId, id);
            if (ptzBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send Call Payload Preset message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                // Setting the event after sending lets the position threads follow the move that
                // the preset call starts.
                ptzInfo.PositionChangedEvent.Set();
                m_PtzCmdBufferPool.Checkin(ptzBuffer);
            }

        }

        /// <summary>
        /// Here the ids are taken as one-based. The source key uses payloadId unchanged, and the
        /// driver receives both ids minus one. For example, payloadId 1 and parameterId 3 look up
        /// "payload_1:0" and pass 0 and 2.
        /// </summary>
        private void InternalGetPayloadParameterLabel(int payloadId, int parameterId)
        {
            string source = string.Format("payload_{0}:0", payloadId);
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalGetPayloadParameterLabel: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalGetPayloadParameterLabel: no valid interface found or no ptzId");
                return;
            }

            IPtzCommandBuffer ptzBuffer = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).GetPayloadParameterLabel(payloadId - 1, parameterId - 1);
            if (ptzBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send Get Payload Parameter Label message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(ptzBuffer);
            }

        }

        /// <summary>
        /// Uses the same one-based ids as the parameter-label request and sends the new label
        /// through SetPayloadParameterLabel.
        /// </summary>
        private void InternalSetPayloadParameterLabel(int payloadId, int parameterId, string label)
        {
            string source = string.Format("payload_{0}:0", payloadId);
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalSetPayloadParameterLabel: ptz info not found!");
                return;
            }

            if (!IsInterfaceValid(ptzInfo) || ptzInfo.VideoPtz.PtzId == -1)
            {
                m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Warning, "PtzManager::InternalSetPayloadParameterLabel: no valid interface found or no ptzId");
                return;
            }

            IPtzCommandBuffer ptzBuffer = ((IPtzPayloadControlDriver)ptzInfo.PtzControlDriver).SetPayloadParameterLabel(payloadId - 1, parameterId - 1, label);
            if (ptzBuffer != null)
            {
                if (m_LogsActive)
                {
                    m_Logger.Log(TraceModule.c_IONCommunication, TraceLevel.Debug, "Send Set Payload Parameter Label message: " + BitConverter.ToString(ptzBuffer.Buffer, 0, ptzBuffer.ValidSize));
                }

                SendDataToSerial(ptzInfo, ptzBuffer.Buffer, ptzBuffer.ValidSize, false);
                m_PtzCmdBufferPool.Checkin(ptzBuffer);
            }
        }
    }
}
