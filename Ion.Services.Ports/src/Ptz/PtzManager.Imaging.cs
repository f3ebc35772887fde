/*
 * Answers imaging, lens, position and custom-query requests for a named source, and turns control
 * calls into pooled commands on a shared queue. Each command is checked out of m_PtzCommandPool
 * and given a type and an argument array whose first element is the source. It is then enqueued
 * under m_CommandQueueLockObject; no method here executes it. Read methods look the source up in
 * m_ProcessorInfoIndex and ask either its VideoSensor or its PtzControlDriver. Position and
 * custom-query reads also use the SerialDataProcessor in m_DataProcessorIndex: they subscribe to
 * NewMessages, queue a request, wait, and then read CurrentMessages. A source missing from the
 * index gives a default such as null, false, 0, idle, Unknown or None.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Xml.Linq;
using System.Linq;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Ports.Data;
using Ion.Services.Ports.Ptz;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

#pragma warning disable 0409

namespace Ion.Services.Ports.Ptz
{
   public partial class PtzManager : BaseService, IPtzManager, IPtzControl, IImagingControl, IEventSubscribers, IStatisticProviders, IPayloadControl
   {
      /// <summary>
      /// Returns null when Source is not in m_ProcessorInfoIndex; otherwise returns whatever the
      /// source's PtzControlDriver lists, so callers must handle null.
      /// </summary>
      public Dictionary<string, IPtzCustomCommand> ListCustomPtzCommands(string Source)
      {
         Dictionary<string, IPtzCustomCommand> retVal = null;
         var found = true;
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(Source, out ptzInfo))
         {
            found = false;
         }
         if (found)
         {
            retVal = ptzInfo.PtzControlDriver.ListCustomCommands();
         }

         return retVal;
      }

      /// <summary>
      /// Returns false for an unknown Source; otherwise returns the driver's own answer for Query.
      /// No lock is taken around the index lookup.
      /// </summary>
      public bool CustomPtzQuerySupported(string Source, string Query)
      {
         bool retVal = false;
         var found = true;
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(Source, out ptzInfo))
         {
            found = false;
         }

         if (found)
         {
            retVal = ptzInfo.PtzControlDriver.CustomQuerySupported(Query);
         }

         return retVal;
      }

      /// <summary>
      /// Returns the value of the latest driver message for the query's MessageType, refreshing it
      /// through the command queue when the cached one is missing or too old. Returns null if
      /// Source is absent from m_ProcessorInfoIndex or m_DataProcessorIndex, if the driver has no
      /// info for Query, or if no new message arrives during the wait.
      /// </summary>
      public object CustomPtzQuery(string Source, string Query)
      {
         object returnValue = null;
         var found = true;
         SerialDataProcessor dataProcessor = null;
         IPtzCustomQuery queryInfo = null;

         if (!m_ProcessorInfoIndex.ContainsKey(Source) || !m_DataProcessorIndex.TryGetValue(Source, out dataProcessor))
         {
            found = false;
         }

         if (found)
         {
            queryInfo = GetQueryInfo(Source, Query);
            if (queryInfo == null)
            {
               found = false;
            }
         }

         if (found)
         {
            var updated = false;
            IPtzControlDriverMessage lastMessage;
            updated = dataProcessor.CurrentMessages.TryGetValue(queryInfo.MessageType, out lastMessage);
            if (updated)
            {
               // Freshness test against StaleTimeMs, which assumes TimeStamp is in UTC. With
               // StaleTimeMs of 500, a message stamped 300 ms ago is returned at once, while one
               // stamped 700 ms ago, or none at all, triggers the refresh below.
               updated = (DateTime.UtcNow - lastMessage.TimeStamp).TotalMilliseconds < queryInfo.StaleTimeMs;
            }

            if (!updated)
            {
               // The waiter is subscribed to NewMessages before the request is queued, so a reply
               // produced right after enqueueing cannot pass unnoticed.
               var waitObj = new MessageWaitObject() { ItemsToWait = new List<IPtzControlDriverMessageType> {queryInfo.MessageType} };
               dataProcessor.NewMessages += waitObj.OnNewMessages;

               // Under the queue lock, pending commands are scanned, and nothing is enqueued if a
               // CustomQuery for the same Source and Query is already waiting. Concurrent callers
               // then share one request while each waits on its own waiter.
               lock (m_CommandQueueLockObject)
               {
                  var addToQueue = true;
                  for (var i = 0; i < m_PtzCommandQueue.Count && addToQueue; i++)
                  {
                     var cmd = m_PtzCommandQueue[i];
                     // m_Args[0] and m_Args[1] hold Source and Query, matching the order passed to
                     // Initialize below; both are compared case-sensitively.
                     if (cmd.m_CommandType == PtzCommandType.CustomQuery && string.Compare(Convert.ToString(cmd.m_Args[0]), Source) == 0 && string.Compare(Convert.ToString(cmd.m_Args[1]), Query) == 0)
                     {
                        addToQueue = false;
                     }
                  }
                  if (addToQueue)
                  {
                     var inCommand = m_PtzCommandPool.Checkout();
                     inCommand.Initialize(PtzCommandType.CustomQuery, new object[] {Source, Query});
                     m_PtzCommandQueue.Enqueue(inCommand);
                  }
               }

               // The Wait result decides success: on false the method returns null even if a stale
               // message is still cached. The handler is removed afterwards whether or not the
               // wait succeeded.
               found = waitObj.Wait(2000);

               dataProcessor.NewMessages -= waitObj.OnNewMessages;
               if ((found) && !updated)
               {
                  // On success the entry is reread from CurrentMessages, because lastMessage still
                  // holds the stale or missing entry from the first lookup.
                  lastMessage = dataProcessor.CurrentMessages[queryInfo.MessageType];
               }
            }

            if (found)
            {
               returnValue = lastMessage.Value;
            }
         }

         return returnValue;
      }

      /// <summary>
      /// Same lookup pattern as ListCustomPtzCommands: null for an unknown Source, otherwise the
      /// driver's list of queries.
      /// </summary>
      public Dictionary<string, IPtzCustomQuery> ListCustomPtzQueries(string Source)
      {
         Dictionary<string, IPtzCustomQuery> retVal = null;
         var found = true;
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(Source, out ptzInfo))
         {
            found = false;
         }
         if (found)
         {
            retVal = ptzInfo.PtzControlDriver.ListCustomQueries();
         }

         return retVal;
      }

      /// <summary>
      /// CustomPtzQuery uses this to get the MessageType and StaleTimeMs of a query. Returns null
      /// for an unknown Source.
      /// </summary>
      public IPtzCustomQuery GetQueryInfo(string Source, string Query)
      {
         IPtzCustomQuery retVal = null;
         var found = true;
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(Source, out ptzInfo))
         {
            found = false;
         }
         if (found)
         {
            retVal = ptzInfo.PtzControlDriver.GetQueryInfo(Query);
         }

         return retVal;
      }

      /// <summary>
      /// A null or empty source signals PositionChangedEvent on every registered processor. A named
      /// source signals only its own, and an unknown name is logged at Debug level and ignored.
      /// </summary>
      public void UpdatePtzPosition(string source)
      {
         if (string.IsNullOrEmpty(source))
         {
            foreach (var ptzInfo in m_ProcessorInfoIndex.Values)
            {
               ptzInfo.PositionChangedEvent.Set();
            }
         }
         else
         {
            PtzProcessorInfo ptzInfo;
            if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
               m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Debug, "PtzManager::UpdatePtzPosition: ptz info not found!");
               return;
            }

            ptzInfo.PositionChangedEvent.Set();
         }
      }

      /// <summary>
      /// An unknown source reports idle, so callers cannot tell a missing source from a stopped
      /// one.
      /// </summary>
      public PtzMoveStatus PanTiltMoveStatus(string source)
      {
         lock (m_ProcessorIndexLockObject)
         {
            PtzProcessorInfo ptzInfo;
            if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
               return ptzInfo.PanTiltMoveStatus;
            }
         }

         return PtzMoveStatus.idle;
      }

      /// <summary>
      /// Reads under m_ProcessorIndexLockObject, the same lock UpdateZoomMoveStatus holds when
      /// writing this value; an unknown source reports idle.
      /// </summary>
      public PtzMoveStatus ZoomMoveStatus(string source)
      {
         lock (m_ProcessorIndexLockObject)
         {
            PtzProcessorInfo ptzInfo;
            if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
               return ptzInfo.ZoomMoveStatus;
            }
         }

         return PtzMoveStatus.idle;
      }

      #region IPtzControl methods

      /// <summary>
      /// Queues SetAuxiliary or ClearAuxiliary with the arguments source, id and persist. The
      /// source is not looked up here, so an unknown one is still enqueued.
      /// </summary>
      public void Auxiliary(string source, int id, bool setAuxiliary, bool persist)
      {
         lock (m_CommandQueueLockObject)
         {
            if (setAuxiliary)
            {
               var inCommand = m_PtzCommandPool.Checkout();
               inCommand.Initialize(PtzCommandType.SetAuxiliary, new object[] { source, id, persist });
               m_PtzCommandQueue.Enqueue(inCommand);
            }
            else
            {
               var inCommand = m_PtzCommandPool.Checkout();
               inCommand.Initialize(PtzCommandType.ClearAuxiliary, new object[] { source, id, persist });
               m_PtzCommandQueue.Enqueue(inCommand);
            }
         }
      }

      /// <summary>
      /// Enqueues an Analog command carrying source, id, direction and speed exactly as given, with
      /// no range check on speed.
      /// </summary>
      public void Analog(string source, int id, PtzAnalogDirection direction, int speed)
      {
         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.Analog, new object[] { source, id, direction, speed });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      #endregion // IPtzControl methods

      #region IImagingControl methods

      /// <summary>
      /// Returns Unknown unless the source exists and its VideoSensor implements IImagingFeatures.
      /// A null VideoSensor fails the is-test, so no separate null check is needed; the driver is
      /// not consulted.
      /// </summary>
      public ExposureMode GetExposureMode(string source)
      {
         if (m_ProcessorInfoIndex.ContainsKey(source))
         {
            var ptzInfo = m_ProcessorInfoIndex[source];
            if (ptzInfo.VideoSensor is IImagingFeatures)
            {
               return ptzInfo.VideoSensor.AutomaticExposure;
            }
         }

         return ExposureMode.Unknown;
      }

      /// <summary>
      /// Combines the imaging flags of the driver and of the sensor with bitwise OR, counting each
      /// only if it implements IImagingFeatures. If the driver reports one flag and the sensor
      /// another, the result has both; if neither implements the interface, None is returned.
      /// </summary>
      public ImagingFeatures SupportedImagingFeatures(string source)
      {
         if (m_ProcessorInfoIndex.ContainsKey(source))
         {
            var ptzInfo = m_ProcessorInfoIndex[source];
            ImagingFeatures? featureSupport = null;
            if (ptzInfo.PtzControlDriver != null)
            {
               var imagingFeature = ptzInfo.PtzControlDriver as IImagingFeatures;
               if (imagingFeature != null)
               {
                  featureSupport = imagingFeature.SupportedImagingFeatures;
               }
            }
            if (ptzInfo.VideoSensor != null)
            {
               var imagingFeature = ptzInfo.VideoSensor as IImagingFeatures;
               if (imagingFeature != null)
               {
                  // The nullable records whether the driver contributed anything; if it did not,
                  // the sensor's flags are taken unchanged.
                  if (!featureSupport.HasValue)
                  {
                     featureSupport = imagingFeature.SupportedImagingFeatures;
                  }
                  else
                  {
                     featureSupport = featureSupport.Value | imagingFeature.SupportedImagingFeatures;
                  }
               }
            }
            if (featureSupport.HasValue)
            {
               return featureSupport.Value;
            }
            else
            {
               return ImagingFeatures.None;
            }
         }

         return ImagingFeatures.None;
      }

      /// <summary>
      /// Same merge as SupportedImagingFeatures, applied to the move-option flags of the driver and
      /// the sensor.
      /// </summary>
      public ImagingMoveOptions SupportedImagingMoveOptions(string source)
      {
         if (m_ProcessorInfoIndex.ContainsKey(source))
         {
            var ptzInfo = m_ProcessorInfoIndex[source];
            ImagingMoveOptions? featureSupport = null;
            if (ptzInfo.PtzControlDriver != null)
            {
               var imagingFeature = ptzInfo.PtzControlDriver as IImagingFeatures;
               if (imagingFeature != null)
               {
                  featureSupport = imagingFeature.SupportedImagingMoveOptions;
               }
            }
            if (ptzInfo.VideoSensor != null)
            {
               var imagingFeature = ptzInfo.VideoSensor as IImagingFeatures;
               if (imagingFeature != null)
               {
                  if (!featureSupport.HasValue)
                  {
                     featureSupport = imagingFeature.SupportedImagingMoveOptions;
                  }
                  else
                  {
                     featureSupport = featureSupport.Value | imagingFeature.SupportedImagingMoveOptions;
                  }
               }
            }
            if (featureSupport.HasValue)
            {
               return featureSupport.Value;
            }
            else
            {
               return ImagingMoveOptions.None;
            }
         }

         return ImagingMoveOptions.None;
      }

      #endregion // IImagingControl methods


      #region IPayloadControl methods

      /// <summary>
      /// CheckSensorCommand is called before the queue lock is taken, with the same command type
      /// that is then enqueued.
      /// </summary>
      public void Iris(string source, PtzIrisCommand irisCommand)
      {
         CheckSensorCommand(source, PtzCommandType.Iris);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.Iris, new object[] { source, irisCommand, 100 }); // 100 = max speed
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      /// <summary>
      /// Enqueues AutoIrisOn with only the source as argument; AutoIrisOff below works the same way
      /// with its own command type.
      /// </summary>
      public void AutoIrisOn(string source)
      {
         CheckSensorCommand(source, PtzCommandType.AutoIrisOn);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.AutoIrisOn, new object[] { source });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      public void AutoIrisOff(string source)
      {
         CheckSensorCommand(source, PtzCommandType.AutoIrisOff);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.AutoIrisOff, new object[] { source });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      /// <summary>
      /// Uses the sensor's CurrentAutoIris when a VideoSensor exists and supports AutoIrisOn;
      /// otherwise falls back to the driver's AutoIrisMode. An unknown source gives Unknown.
      /// </summary>
      public LensFeatureMode AutoIrisMode(string source)
      {
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            return LensFeatureMode.Unknown;
         }

         if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoIrisOn))
         {
            return ptzInfo.VideoSensor.CurrentAutoIris ? LensFeatureMode.Auto : LensFeatureMode.Manual;
         }

         return ptzInfo.PtzControlDriver.AutoIrisMode;
      }

      /// <summary>
      /// When a VideoSensor is attached, the driver's list is ignored: the result is Auto and
      /// Manual only if the sensor supports both AutoIrisOn and AutoIrisOff, and is empty
      /// otherwise. Without a sensor the driver's list is returned as is. A null list or an unknown
      /// source becomes a new empty list.
      /// </summary>
      public List<LensFeatureMode> SupportedIrisModes(string source)
      {
         List<LensFeatureMode> retVal = null;
         PtzProcessorInfo ptzInfo;
         if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            if (ptzInfo.VideoSensor != null)
            {
               retVal = new List<LensFeatureMode>();
               if (ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoIrisOn) && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoIrisOff))
               {
                  retVal.Add(LensFeatureMode.Auto);
                  retVal.Add(LensFeatureMode.Manual);
               }
            }
            else
            {
               retVal = ptzInfo.PtzControlDriver.SupportedIrisModes;
            }
         }

         if (retVal == null)
         {
            retVal = new List<LensFeatureMode>();
         }

         return retVal;
      }

      /// <summary>
      /// Reads the iris position straight from the sensor's PreciseIris when the sensor supports
      /// PositionReport. Otherwise it requests a sensor position report and reads the IrisPosition
      /// message. Returns 0 for an unknown source or one without a data processor, and returns null
      /// only when the data processor holds no IrisPosition message after the wait.
      /// </summary>
      public float? CurrentIrisLevel(string source)
      {
         int result = 0;
         PtzProcessorInfo ptzInfo;
         if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            var hasPreciseControl = ptzInfo.VideoSensor != null;

            if (hasPreciseControl)
            {
               hasPreciseControl &= ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.PositionReport);
            }

            if (!hasPreciseControl)
            {
               SerialDataProcessor dataProcessor;
               if (m_DataProcessorIndex.TryGetValue(source, out dataProcessor))
               {
                  var waitObj = new MessageWaitObject() { ItemsToWait = new List<IPtzControlDriverMessageType> { IPtzControlDriverMessageType.IrisPosition } };
                  dataProcessor.NewMessages += waitObj.OnNewMessages;

                  // Queued after subscribing so the reply is seen. QuerySensorPosition logs and
                  // swallows enqueue failures, so the wait below still runs.
                  QuerySensorPosition(source);

                  // The result of Wait is not checked. After the wait, whatever IrisPosition entry
                  // CurrentMessages holds is used, including one stored before this call.
                  waitObj.Wait(250);

                  dataProcessor.NewMessages -= waitObj.OnNewMessages;

                  IPtzControlDriverMessage currentMessage;
                  if (dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.IrisPosition, out currentMessage))
                  {
                     // The message value goes through Convert.ToInt32 here and Convert.ToSingle on
                     // return, so a value of 42 comes back as 42.0f.
                     result = Convert.ToInt32(currentMessage.Value);
                  }
                  else
                  {
                     return null;
                  }
               }
            }
            else
            {
               result = ptzInfo.VideoSensor.PreciseIris;
            }
         }

         return Convert.ToSingle(result);
      }

      /// <summary>
      /// Speed is passed through unchanged; GetDefaultFocusSpeed and SetDefaultFocusSpeed manage
      /// the driver's default separately.
      /// </summary>
      public void Focus(string source, PtzFocusCommand focusCommand, int speed)
      {
         CheckSensorCommand(source, PtzCommandType.Focus);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.Focus, new object[] { source, focusCommand, speed });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      public void AutoFocusOn(string source)
      {
         CheckSensorCommand(source, PtzCommandType.AutoFocusOn);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.AutoFocusOn, new object[] { source });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      public void AutoFocusOff(string source)
      {
         CheckSensorCommand(source, PtzCommandType.AutoFocusOff);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.AutoFocusOff, new object[] { source });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      /// <summary>
      /// Asynchronusly Request a Single AutoFocus action from the Payload
      /// </summary>
      public void TriggerFocus(string source)
      {
         // Like AutoFocusOn, this is queued with the source as its only argument, so the method
         // returns before any focus happens.
         CheckSensorCommand(source, PtzCommandType.TriggerAutoFocus);

         lock (m_CommandQueueLockObject)
         {
            var inCommand = m_PtzCommandPool.Checkout();
            inCommand.Initialize(PtzCommandType.TriggerAutoFocus, new object[] { source });
            m_PtzCommandQueue.Enqueue(inCommand);
         }
      }

      /// <summary>
      /// Returns 0 when the source is unknown or has no driver, so 0 also means "not available".
      /// </summary>
      public int GetDefaultFocusSpeed(string source)
      {
         lock (m_ProcessorIndexLockObject)
         {
            if (m_ProcessorInfoIndex.ContainsKey(source))
            {
               var driver = m_ProcessorInfoIndex[source].PtzControlDriver;
               if (driver != null)
               {
                  return driver.DefaultFocusSpeed;
               }
            }
         }
         return 0;
      }

      /// <summary>
      /// Does nothing for an unknown source or a missing driver, and stores the value on the driver
      /// without validating it.
      /// </summary>
      public void SetDefaultFocusSpeed(string source, int speed)
      {
         lock (m_ProcessorIndexLockObject)
         {
            if (m_ProcessorInfoIndex.ContainsKey(source))
            {
               var driver = m_ProcessorInfoIndex[source].PtzControlDriver;
               if (driver != null)
               {
                  driver.DefaultFocusSpeed = speed;
               }
            }
         }
      }

      /// <summary>
      /// Same preference as AutoIrisMode, using AutoFocusOn support and CurrentAutoFocus instead.
      /// </summary>
      public LensFeatureMode AutoFocusMode(string source)
      {
         PtzProcessorInfo ptzInfo;
         if (!m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            return LensFeatureMode.Unknown;
         }

         if (ptzInfo.VideoSensor != null && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoFocusOn))
         {
            return ptzInfo.VideoSensor.CurrentAutoFocus ? LensFeatureMode.Auto : LensFeatureMode.Manual;
         }

         return ptzInfo.PtzControlDriver.AutoFocusMode;
      }

      /// <summary>
      /// Same rules as SupportedIrisModes, using AutoFocusOn and AutoFocusOff support and the
      /// driver's SupportedFocusModes.
      /// </summary>
      public List<LensFeatureMode> SupportedFocusModes(string source)
      {
         List<LensFeatureMode> retVal = null;
         PtzProcessorInfo ptzInfo;
         if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            if (ptzInfo.VideoSensor != null)
            {
               retVal = new List<LensFeatureMode>();
               if (ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoFocusOn) && ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.AutoFocusOff))
               {
                  retVal.Add(LensFeatureMode.Auto);
                  retVal.Add(LensFeatureMode.Manual);
               }
            }
            else
            {
               retVal = ptzInfo.PtzControlDriver.SupportedFocusModes;
            }
         }

         if (retVal == null)
         {
            retVal = new List<LensFeatureMode>();
         }

         return retVal;
      }

      /// <summary>
      /// Same flow and return rules as CurrentIrisLevel, using FocusPosition and PreciseFocus. It
      /// adds Debug logging of which path is taken and of the value read.
      /// </summary>
      public float? CurrentFocusLevel(string source)
      {
         int result = 0;
         PtzProcessorInfo ptzInfo;
         if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
         {
            var hasPreciseControl = ptzInfo.VideoSensor != null;

            if (hasPreciseControl)
            {
               hasPreciseControl &= ptzInfo.VideoSensor.SupportPtzCommand(PtzCommandType.PositionReport);
               // Logs the combined flag, so false here means the attached sensor lacks
               // PositionReport support.
               IonLogger.GetInstance().Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Debug, "PtzManager:CurrentFocusLevel - Sensor present: {0}", hasPreciseControl);
            }

            if (!hasPreciseControl)
            {
               SerialDataProcessor dataProcessor;
               if (m_DataProcessorIndex.TryGetValue(source, out dataProcessor))
               {
                  var waitObj = new MessageWaitObject() { ItemsToWait = new List<IPtzControlDriverMessageType> { IPtzControlDriverMessageType.FocusPosition } };
                  dataProcessor.NewMessages += waitObj.OnNewMessages;

                  QuerySensorPosition(source);

                  waitObj.Wait(250);

                  dataProcessor.NewMessages -= waitObj.OnNewMessages;

                  IPtzControlDriverMessage currentMessage;
                  var focusOk = dataProcessor.CurrentMessages.TryGetValue(IPtzControlDriverMessageType.FocusPosition, out currentMessage);
                  IonLogger.GetInstance().Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Debug, "PtzManager:CurrentFocusLevel - FocusPosition - FocusOk: {0}", focusOk);

                  if (focusOk)
                  {
                     result = Convert.ToInt32(currentMessage.Value);
                     IonLogger.GetInstance().Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Debug, "PtzManager:CurrentFocusLevel - FocusPosition: {0}", result);
                  }
                  else
                  {
                     return null;
                  }
               }
            }
            else
            {
               result = ptzInfo.VideoSensor.PreciseFocus;
            }
         }
         
         return Convert.ToSingle(result);
      }

      #endregion // IPayloadControl methods

      /// <summary>
      /// Writes under m_ProcessorIndexLockObject, matching the locked read in ZoomMoveStatus; an
      /// unknown source is ignored.
      /// </summary>
      public void UpdateZoomMoveStatus(string source, PtzMoveStatus status)
      {
         lock (m_ProcessorIndexLockObject)
         {
            PtzProcessorInfo ptzInfo;
            if (m_ProcessorInfoIndex.TryGetValue(source, out ptzInfo))
            {
               ptzInfo.ZoomMoveStatus = status;
            }
         }
      }

      #region Private methods

      /// <summary>
      /// Checks that the resource required by the driver's InterfaceUsed is attached. ip needs
      /// nothing, serialport needs SerialPort, canbus needs CanBus, sensorinterface needs
      /// VideoSensor, and sensorandserialinterface needs both SerialPort and VideoSensor. Any other
      /// value is logged as an error and treated as invalid.
      /// </summary>
      private bool IsInterfaceValid(PtzProcessorInfo ptzInfo)
      {
         bool retVal = false;

         switch (ptzInfo.PtzControlDriver.InterfaceUsed)
         {
            case PtzInterface.ip:
               retVal = true;
               break;
            case PtzInterface.serialport:
               retVal = ptzInfo.SerialPort != null;
               break;
            case PtzInterface.canbus:
               retVal = ptzInfo.CanBus != null;
               break;
            case PtzInterface.sensorinterface:
               retVal = ptzInfo.VideoSensor != null;
               break;
            case PtzInterface.sensorandserialinterface:
               retVal = (ptzInfo.SerialPort != null) && (ptzInfo.VideoSensor != null);
               break;
            default:
               m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Error, String.Format("PtzManager::IsInterfaceValid: interface {0} was not implemented", ptzInfo.PtzControlDriver.InterfaceUsed));
               break;
         }

         return retVal;
      }

      /// <summary>
      /// Checks args against each declared CustomArgs entry in order and stops at the first missing
      /// or rejected one. outArgs gets the value ValidateArg produces for each argument that
      /// passed, and keys in args that are not declared are ignored. Example: declared [a, b] with
      /// args {a:"1"} adds a, then fails on b and returns false with outArgs holding only a.
      /// </summary>
      private bool ValidateCustomQueryArguments(Dictionary<string, string> args, List<IPtzCustomCommandArg> CustomArgs, out Dictionary<string, string> outArgs)
      {
         var retVal = true;
         outArgs = new Dictionary<string, string>();
         int i;
         string outArg = string.Empty;
         for (i = 0; i < CustomArgs.Count && retVal; i++)
         {
            if (!args.ContainsKey(CustomArgs[i].ArgName))
            {
               m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Warn, "Custom Command Argument ({0}) missing", CustomArgs[i].ArgName);
               retVal = false;
            }
            // The retVal guard keeps the args indexer away from a missing key, which would throw.
            if (retVal && !CustomArgs[i].ValidateArg(args[CustomArgs[i].ArgName], out outArg))
            {
               m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Warn, "Custom Command Argument ({0}) incorrect value {1}", CustomArgs[i].ArgName, args[CustomArgs[i].ArgName]);
               retVal = false;
            }
            if (retVal)
            {
               outArgs.Add(CustomArgs[i].ArgName, outArg);
            }
         }

         return retVal;
      }

      /// <summary>
      /// Enqueues a QuerySensorPosition command. Any exception is logged at Error level and not
      /// rethrown, so callers go on to their wait.
      /// </summary>
      private void QuerySensorPosition(string source)
      {
         try
         {
            lock (m_CommandQueueLockObject)
            {
               var inCommand = m_PtzCommandPool.Checkout();
               inCommand.Initialize(PtzCommandType.QuerySensorPosition, new object[] { source });
               m_PtzCommandQueue.Enqueue(inCommand);
            }
         }
         catch (Exception e)
         {
            m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Error, e.ToString());
         }
      }

      /// <summary>
      /// Reads the source's sub-components named with the "ptzrawcommand_" prefix. Each one that is
      /// enabled and has a non-empty rawcommand is registered on the driver as a Toggle custom
      /// command. Its name and needconfirmation values come from its own properties.
      /// </summary>
      private void RegisterCustomCommands(IPtzControlDriver ptzDriver, string source)
      {
         var propMgr = ServiceManager.GetInstance();

         var rawPtzCommandList = propMgr.GetPropertySubComponentNames(source, "ptzrawcommand_", true);
         var args = new List<IPtzCustomCommandArg>();

         foreach (var ptzCommand in rawPtzCommandList)
         {
            var enabledProperty = propMgr.GetPropertyDescription(String.Format("{0}.enabled", ptzCommand));
            var rawCommandProperty = propMgr.GetPropertyDescription(String.Format("{0}.rawcommand", ptzCommand));

            // Disabled entries and entries with an empty rawcommand are skipped without any log
            // entry.
            if(Convert.ToBoolean(enabledProperty.Value) && !String.IsNullOrEmpty(Convert.ToString(rawCommandProperty.Value)))
            {
               var commandName = Convert.ToString(propMgr.GetPropertyDescription(String.Format("{0}.name", ptzCommand)).Value);
               var command = Convert.ToString(propMgr.GetPropertyDescription(String.Format("{0}.rawcommand", ptzCommand)).Value);
               var needConfirmation = Convert.ToBoolean(propMgr.GetPropertyDescription(String.Format("{0}.needconfirmation", ptzCommand)).Value);
               // The sub-component name itself becomes the command key. ptzDriver must be a
               // BasePtzControlDriver, since the cast in the registration call throws
               // InvalidCastException otherwise.
               var cmdKey = ptzCommand;

               ((BasePtzControlDriver)ptzDriver).RegisterCustomCommand(commandName, command, PtzCustomCommandCategory.Toggle, needConfirmation, cmdKey, false);
               args.Clear();
            }
         }
      }

      /// <summary>
      /// Removes the PtzPreset configuration of each preset by Id inside a TransactionScope.
      /// Complete is reached only after every removal returns. On an exception the scope is
      /// disposed without Complete, which aborts the transaction, and the exception is logged, not
      /// rethrown. An empty list completes with no changes.
      /// </summary>
      private void ClearPresetsFromDatabase(List<IPtzPreset> presets)
      {
         // Required joins the caller's ambient transaction if there is one, and otherwise starts a
         // new one.
         using (var scope = new TransactionScope(TransactionScopeOption.Required))
         {
            try
            {
               foreach (var preset in presets)
               {
                  Configuration.Remove(preset.Id.ToString(), "PtzPreset", typeof(PtzPresetConfiguration));
               }

               scope.Complete();
            }
            catch (Exception e)
            {
               m_Logger.Log(TraceModule.LOGMODULE_PTZ, TraceLevel.Error, "PtzManager::ClearPresetsFromDatabase exception occurred - {0}", e.ToString());
            }
         }
      }
#endregion // Private methods
   }
}
