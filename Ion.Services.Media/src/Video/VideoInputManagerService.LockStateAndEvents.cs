/*
 * Handles the service's video-input events: lock-signal reports, motion events, component and
 * configuration changes, transport discharge mode and privacy mode. Lock reports are parsed into
 * an InputLockState, recorded per input key, then applied to the matching input either at once on
 * a pool thread or after a wait period. Delayed updates wait in m_InProgressLockState, which
 * VideoSignal and TimerLockState share under m_LockStateUpdateLock. RestartLockUpdateTimer
 * reprograms m_LockStateUpdateTimer from the oldest pending entry. Motion events feed m_AlarmsInfo
 * and signal m_AlarmMotionEventResetEvent, while audio enable/disable changes prune or refill each
 * video input's MediaAssociation list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Timers;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;
using Ion.Framework.Service;
using Ion.Services.Media.Audio;
using Ion.Services.Media.Data;
using Ion.Services.Ports.Common;
using Ion.Services.Media.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl
    {
        /// <summary>
        /// Elapsed handler for m_LockStateUpdateTimer. It applies every pending lock-state update
        /// that has waited at least m_WaitDuration milliseconds, then re-arms the timer for the
        /// next oldest entry, or stops it if nothing is left.
        /// </summary>
        public void TimerLockState(object sender, ElapsedEventArgs e)
        {
            // Same lock VideoSignal takes while adding, refreshing or dropping pending updates, so
            // an entry cannot change between the expiry check and its removal.
            lock (m_LockStateUpdateLock)
            {
                int now = Environment.TickCount;
                if (m_InProgressLockState.Count > 0)
                {
                    //update anything older than 2 seconds
                    int expiration = now - m_WaitDuration;
                    // Example: with m_WaitDuration 2000 and now 15000, expiration is 13000. An
                    // entry stamped 12500 is applied, while one stamped 13400 stays pending. The
                    // keys are copied with ToList first so the dictionary can be modified inside
                    // ForEach without breaking the enumeration.
                    m_InProgressLockState.Where(x => x.Value.ChangeTicks <= expiration).Select(x => x.Key).ToList().ForEach(x =>
                    {
                        //update video input and remove the lock state update
                        var lockState = m_InProgressLockState[x];
                        // Removed before applying, so the new state is taken out of the pending
                        // set exactly once, even if UpdateLockState on the input is slow.
                        m_InProgressLockState.Remove(x);
                        x.UpdateLockState(lockState.NewState);
                    });
                }

                //restart the Lock Update Timer
                RestartLockUpdateTimer(true);
            }
        }

		/// <summary>
		/// Keeps m_LockStateUpdateTimer in step with m_InProgressLockState. Both callers in this
		/// file hold m_LockStateUpdateLock. isStarted tells whether entries were already pending
		/// (and so the timer already running) before the caller's change. On a first entry the
		/// timer starts with the full wait. Otherwise its interval is set to the time left until
		/// the oldest entry expires. An empty set stops the timer.
		/// </summary>
		public void RestartLockUpdateTimer(bool isStarted)
        {
            if (m_InProgressLockState.Count > 0)
            {
                // Going from no pending entries to some: the new entry was just stamped, so a full
                // m_WaitDuration is the correct first interval.
                if (!isStarted)
                {
                    //start the timer
                    m_LockStateUpdateTimer.Interval = m_WaitDuration;
                    m_LockStateUpdateTimer.Start();
                }
                else
                {
                    //restart the timer
                    int minUpdate = m_InProgressLockState.Values.Min(x => x.ChangeTicks);
                    int now = Environment.TickCount;
                    //TickCount is in milliseconds and can wrap around at 24.8 days. We have to be careful when doing comparisons
                    int minUpdateExpiration = minUpdate + m_WaitDuration;
                    //if we are less than one tick from the expiration
                    if (minUpdateExpiration <= now + 1)
                    {
                        //1 millisecond, there still could be a little bit of overhead so don't set it to one. The next tick will reset it to the correct value.
                        m_LockStateUpdateTimer.Interval = 1;
                    }
                    else
                    {
                        // Setting Interval on a running System.Timers.Timer restarts its countdown
                        // from the new value, so no explicit Start is needed here.
                        m_LockStateUpdateTimer.Interval = minUpdateExpiration - now;
                    }
                }
            }
            else
            {
                // With nothing pending the timer is stopped. The next VideoSignal then sees
                // wasStarted false and starts it again with a full interval.
                m_LockStateUpdateTimer.Stop();
            }
        }

		#region *** Event Handlers ***

		/// <summary>
		/// Pool-thread entry used when DelayedLockProcessing is off. arg must be a two-element
		/// object array holding the IVideoInput and then the InputLockState. Any other shape or
		/// types make it do nothing. m_LockStateChangeObj serializes these updates across pool
		/// threads.
		/// </summary>
		public void UpdateLockState(Object arg)
		{
			try
			{
				lock (m_LockStateChangeObj)
				{
					object[] args = arg as Object[];
					if (args.Length == 2)
					{
						IVideoInput vi = args[0] as IVideoInput;
						if (vi != null)
						{
							InputLockState newLockState = args[1] as InputLockState;
							if (newLockState != null)
							{
								vi.UpdateLockState(newLockState);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one from an argument that is not an array, is written
				// to the console and not rethrown on the pool thread.
				Console.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Turns a raw video-signal report into an InputLockState, stores it under the input key
		/// and hands it to the matching video input. It may also fire an HDMI lock alert, and it
		/// re-raises the event with a normalized source only when a matching input exists.
		/// </summary>
		[EventSubscriber("VideoInput/VideoSignal")]
		public void VideoSignal(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
			// Starts as the incoming args and is replaced below only when the source needs
			// rewriting.
			EventManagerArgs changedArgs = (EventManagerArgs)e;

			bool updated = false;
			// Defaults apply to any field the event does not carry. The lock state becomes LOCK
			// only for an exact, case-sensitive "on".
			InputLockState newLockState = new InputLockState();

			lock (m_StandardChangeLock)
            {
				object temp = args["state"];
				if (temp != null && (string.Compare(Convert.ToString(temp), "on", false) == 0))
				{
					newLockState.LockState = InputLockStateEnum.LOCK;
				}

				temp = args["standard"];
				if (temp != null)
				{
					// Case-sensitive match: anything other than exactly "NTSC", including "ntsc",
					// is treated as PAL.
					if(string.Compare(Convert.ToString(temp), "NTSC", false) == 0)
					{
						newLockState.Standard = MediaProviderRpcStandard.NTSC;
					}
					else
					{
						newLockState.Standard = MediaProviderRpcStandard.PAL;
					}
				}

				temp = args["digitalformat"];
				if (temp != null)
				{
					// Any report with a digitalformat marks the input as HD. It stays flagged
					// unknown unless a recognized format string is matched below.
					newLockState.IsHd = true;
					newLockState.DigialFormatUnknown = true;
					string tempStr = Convert.ToString(temp);
                  
                    // Format strings are matched case-insensitively. A value of "Unknown", or one
                    // matching none of the listed formats, leaves DigialFormatUnknown true and
                    // DigitalFormat unset.
                    if (string.Compare(tempStr, "Unknown", true) != 0)
					{
						newLockState.DigialFormatUnknown = false;
						if (string.Compare(tempStr, "720p", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p;
						}
						else if (string.Compare(tempStr, "720p30", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p30;
						}
						else if (string.Compare(tempStr, "720p50", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p50;
						}
						else if (string.Compare(tempStr, "720p25", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_720p25;
						}
						else if (string.Compare(tempStr, "1080p", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p;
						}
						else if (string.Compare(tempStr, "1080p30", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p30;
						}
						else if (string.Compare(tempStr, "1080p50", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p50;
						}
						else if (string.Compare(tempStr, "1080p25", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p25;
						}
                        else if (string.Compare(tempStr, "1080i", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080i;
						}
                        else if (string.Compare(tempStr, "1080i50", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080i50;
						}
                        else if (string.Compare(tempStr, "1080p15", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_1080p15;
						}
                        else if (string.Compare(tempStr, "2096x1744", true) == 0)
                        {
                            newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_2096x1744;
                        }
                        else if (string.Compare(tempStr, "3040x2528", true) == 0)
                        {
                            newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3040x2528;
                        }
                        else if (string.Compare(tempStr, "960x720", true) == 0)
                        {
                            newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_960x720;
                        }
                        else if (string.Compare(tempStr, "3840x2160p25", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p25;
						}
                        else if (string.Compare(tempStr, "3840x2160p29", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p29;
						}
						else if (string.Compare(tempStr, "3840x2160p30", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x2160p30;
						}
						else if (string.Compare(tempStr, "4096x2160p30", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_4096x2160p30;
						}
						else if (string.Compare(tempStr, "3840x1440p30", true) == 0)
						{
							newLockState.DigitalFormat = MediaProviderRpcDigitalInputFormat.FORMAT_3840x1440p30;
						}
						else
						{
							newLockState.DigialFormatUnknown = true;
						}
					}
				}
				else
				{
					// No digitalformat value means an analog report, so IsHd is false.
					newLockState.IsHd = false;
				}

				// Non-videoinput sources are expected as slash-separated segments whose first two
				// parts carry the channel and the zero-based board after an underscore. For
				// example, "ch_2/bd_0" becomes "videoinput_1:2". A source with fewer segments or
				// no underscore throws here.
				if (!args.Source.StartsWith("videoinput"))
				{
					string[] sourceParts = args.Source.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
					int channel = Convert.ToInt32(sourceParts[0].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
					int board = Convert.ToInt32(sourceParts[1].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

					string sourceStr = Convert.ToString(board + 1) + ":" + channel.ToString();
					changedArgs = new EventManagerArgs(args, "videoinput_" + sourceStr);
				}
				else if (args.Source.IndexOf(':') == -1)
				{
					// A videoinput source without a colon gets channel ":0", e.g. "videoinput_3"
					// becomes "videoinput_3:0", so every key below has the board:channel form.
					changedArgs = new EventManagerArgs(args, args.Source + ":0");
				}

				// The key is the text after the first underscore, e.g. "1:2". Its lock state is
				// recorded even when no video input is registered under it.
				string inputKey = changedArgs.Source.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1];
				m_VideoInputLockStates[inputKey] = newLockState;

				IVideoInput vi;
				if (m_VideoInputs.TryGetValue(inputKey, out vi))
				{
					updated = true;
                    //check for delayed update
                    if (DelayedLockProcessing)
                    {
                        lock (m_LockStateUpdateLock)
                        {
                            // Taken before the pending set changes, so RestartLockUpdateTimer can
                            // tell whether the timer was already running.
                            bool wasStarted = m_InProgressLockState.Count > 0;

                            LockStateUpdate newUpdate = null;
                            if (m_InProgressLockState.TryGetValue(vi, out newUpdate))
                            {
                                // States are compared by their ToString text. If a pending change
                                // has reverted to what the input already shows, the pending entry
                                // is dropped and nothing is applied.
                                if (vi.GetCurrentLockState().ToString() == newLockState.ToString())
                                {
                                    //they are the same, remove the single that was sent.
                                    m_InProgressLockState.Remove(vi);
                                }
                                else
                                {
                                    // A differing report while one is pending restarts that
                                    // input's wait and replaces the state. The input is updated
                                    // only after the signal stays unchanged for m_WaitDuration.
                                    newUpdate.ChangeTicks = Environment.TickCount;
                                    newUpdate.NewState = newLockState;
                                }
                            }
                            else
                            {
                                newUpdate = new LockStateUpdate()
                                {
                                    ChangeTicks = Environment.TickCount,
                                    NewState = newLockState
                                };
                                m_InProgressLockState.Add(vi, newUpdate);
                            }

                            // Also stops the timer when the removal above emptied the pending set.
                            RestartLockUpdateTimer(wasStarted);
                        }
                    }
                    else //otherwise process right away on a pool thread
                    {
                        IThreadManager tm = ThreadManager.GetInstance();
                        // If no pool thread is available (-1), this report is not applied to the
                        // input, although its state is still stored in m_VideoInputLockStates.
                        int lockThread = tm.GetPoolThread(tm.SystemThreadPoolId, "UpdateLockState", UpdateLockState, false, null);
                        if (lockThread != -1)
                        {
                            // Packed in the two-element order UpdateLockState unpacks.
                            object[] pass = new object[] { vi, newLockState };
                            ThreadManager.GetInstance().StartThread(lockThread, new object[] { pass });
                        }
                    }
				}

				// The number after the last colon of the normalized source is parsed and cast to
				// BoardInfoBoard. The HDMI lock alert fires only when that board is IOC type on an
				// IOB product.
				string[] compName = changedArgs.Source.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)int.Parse(compName[compName.Length - 1])) == BoardInfoBoardType.IOC && m_ProductId == BoardInfoProductId.IOB)
				{
					EventManagerArgs alertArgs = new EventManagerArgs(changedArgs.Source);
					alertArgs["state"] = (newLockState.LockState == InputLockStateEnum.LOCK) ? "lock" : "unlock";
                    EventManager.GetInstance().Fire(this, "VideoInput/HdmiLock", alertArgs);
				}
            }

            // Raised outside m_StandardChangeLock, and only when a registered video input matched
            // the key.
            if(updated)
            {
                RaiseOnEventFired((string)sender, topicName, changedArgs);
            }
        }

        /// <summary>
        /// Converts internal motion reports into "VideoInput/MotionEvent" arguments with a
        /// one-based roi and records them in m_AlarmsInfo. Sources that already start with
        /// "videoinput", or that match no registered input, are ignored.
        /// </summary>
        [EventSubscriber("VideoInput/MotionEventInternal")]
        public void OnMotionEvent(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            EventManagerArgs changedArgs = (EventManagerArgs)e;

            bool updated = false;
            int zone = -1;
            IVideoInput currentVideoInput = null;
            if (!args.Source.StartsWith("videoinput"))
            {
                string[] temp = args.Source.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                int channel = Convert.ToInt32(temp[0].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                int board = Convert.ToInt32(temp[1].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);
                // Third segment holds the zero-based zone. For example, zone 0 becomes roi "1" and
                // looks up "roi_1".
                zone = Convert.ToInt32(temp[2].Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

                string sourceStr = Convert.ToString(board + 1) + ":" + channel.ToString();
                changedArgs = new EventManagerArgs(args, "videoinput_" + sourceStr);
                changedArgs["roi"] = (zone + 1).ToString();
                changedArgs.TopicName = "VideoInput/MotionEvent";

                // Splitting "videoinput_1:2" on '_' and '.' leaves the input key "1:2" at index 1.
                temp = changedArgs.Source.Split(new[] { '_', '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (m_VideoInputs.TryGetValue(temp[1], out currentVideoInput))
                {
                    updated = true;
                }
            }

            if (updated)
            {

                //keep track of alarm events
                lock (m_AlarmLockObject)
                {
                    AlarmInfo newAlarm;
                    // Alarms are keyed by the original, unnormalized source. The "motion" value
                    // must name an AlarmState member (case-insensitive), or Enum.Parse throws.
                    if (m_AlarmsInfo.TryGetValue(args.Source, out newAlarm))
                    {
                        newAlarm.State = (AlarmState)Enum.Parse(typeof(AlarmState), Convert.ToString(args["motion"]), true);
                        newAlarm.Args = changedArgs;
                        newAlarm.EventTime = DateTime.UtcNow;
                    }
                    else
                    {
                        //attempt to find roi, side is index + 1
                        IVideoMotionRoi roi = currentVideoInput.Base.GetVideoMotionRoi(string.Format("roi_{0}", zone + 1));
                        // A new alarm is created only when the input has a matching ROI. Its
                        // on/off delays are copied from that ROI at creation and not refreshed on
                        // later events.
                        if (roi != null)
                        {
                            newAlarm = new AlarmInfo()
                             {
                                 Args = changedArgs,
                                 IsTriggered = false,
                                 State = (AlarmState)Enum.Parse(typeof(AlarmState), Convert.ToString(args["motion"]), true),
                                 EventTime = DateTime.UtcNow,
                                 DelayOn = roi.AlarmOnDelay,
                                 DelayOff = roi.AlarmOffDelay
                             };
                            m_AlarmsInfo.Add(args.Source, newAlarm);
                        }

                    }

                    // Signalled even when no new alarm was added, so whatever waits on this event
                    // rechecks m_AlarmsInfo after every processed motion event.
                    m_AlarmMotionEventResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Registers or unregisters PTZ video inputs when serial-port components appear or
        /// disappear. Missing "added" or "removed" lists count as empty.
        /// </summary>
        [EventSubscriber("System/ComponentsChange")]
        public void OnComponentsChange(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            List<string> added = args["added"] as List<string> ?? new List<string>();
            List<string> removed = args["removed"] as List<string> ?? new List<string>();

            IEnumerable<string> addedPtzComponents = from comp in added where comp.StartsWith("serialport") select comp;
            IEnumerable<string> removedPtzComponents = from comp in removed where comp.StartsWith("serialport") select comp;

            foreach (var comp in addedPtzComponents)
            {
                // Each added serial port registers the PTZ video inputs whose SerialPortId equals
                // that component name.
                PtzUpdateForReason(x => x.SerialPortId == comp, RegisterPtzVideoInput);
            }

            foreach (var comp in removedPtzComponents)
            {
                PtzUpdateForReason(x => x.SerialPortId == comp, UnregisterPtzVideoInput);
            }
        }

        /// <summary>
        /// On IOB boards only, removes disabled audio inputs and outputs from every video input's
        /// MediaAssociation list. A missing audio service simply contributes no components.
        /// </summary>
        public void OnPostCpuStart(object sender, string topicName, EventArgs e)
        {
            if (m_BoardType != BoardInfoBoardType.IOB)
            {
                return;
            }


            IEnumerable<IDataObject> audioComponents = Enumerable.Empty<IDataObject>();

            AudioInputManagerService audioInput = m_SvcMgr.GetService("AudioInputManagerService") as AudioInputManagerService;
            if (audioInput != null)
            {
                audioComponents = audioInput.AudioInputList;
            }

            AudioOutputManagerService audioOutput = m_SvcMgr.GetService("AudioOutputManagerService") as AudioOutputManagerService;
            if (audioOutput != null)
            {
                audioComponents = audioComponents.Concat(audioOutput.AudioOutputList);
            }

            // Trailing ":0" is stripped so "audioinput_1:0" and "audioinput_1" count as the same
            // component.
            var disabledAudioComponents = audioComponents.Where(audio => !audio.Enabled).Select(audio => audio.ToString()).Select(comp => comp.EndsWith(":0") ? comp.Substring(0, comp.Length - 2) : comp).ToList();
            if (disabledAudioComponents.Any())
            {
                lock (m_StandardChangeLock)
                {
                    List<PropertyDescription> attributeUpdate = new List<PropertyDescription>();
                    foreach (var input in m_VideoInputs.Values.Cast<VideoInput>())
                    {
                        var mediaAssociations = input.MediaAssociation.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // Example: "audioinput_1:0,audioinput_2" with audioinput_1 disabled
                        // becomes "audioinput_2". Matching is case-insensitive.
                        var updatedValues = mediaAssociations.Where(association => !disabledAudioComponents.Contains(association.EndsWith(":0") ? association.Substring(0, association.Length - 2) : association, StringComparer.OrdinalIgnoreCase)).ToList();
                        if (updatedValues.Count != mediaAssociations.Length)
                        {
                            attributeUpdate.Add(new PropertyDescription("MediaAssociation", string.Format("{0}.mediaassociation", input.ComponentName))
                            {
                                Value = updatedValues.Any() ? string.Join(",", updatedValues) : "none"
                            });
                        }
                    }
                    // All changed inputs are written in a single SetProperties call.
                    if (attributeUpdate.Any())
                    {
                        SetProperties(attributeUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to audio input/output Enabled changes by rewriting each video input's
        /// MediaAssociation, and to talranex.enabled by pushing OrientationEnabled to every input's
        /// marking configuration.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(object sender, string topicName, EventArgs e)
        {
            var eventArgs = e as EventManagerArgs;
            if (eventArgs.Args.ContainsKey("ChangedList"))
            {
                var cfgChangeList = eventArgs.Args["ChangedList"] as List<ConfigurationChangedInfo>;

                if (cfgChangeList != null)
                {
                    // Names of audio components just disabled. The new Enabled value is read by
                    // reflection from the changed instance, and the attribute prefix before the
                    // first '.' is kept.
                    var audioInputChange = cfgChangeList.Where(changeInfo => changeInfo.PropertyName.Equals("Enabled") &&
                                                                             (changeInfo.AttributeName.StartsWith("audioinput_") || changeInfo.AttributeName.StartsWith("audiooutput_"))
                                                                             && !Convert.ToBoolean(changeInfo.PropInfo.GetValue(changeInfo.Instance, null))).
                                                          Select(changeInfo => changeInfo.AttributeName.Split(new[] { '.' })[0]).ToList();

                    // Same filter for components just enabled.
                    var audioInputChangeComponents = cfgChangeList.Where(changeInfo => changeInfo.PropertyName.Equals("Enabled") &&
                                                                             (changeInfo.AttributeName.StartsWith("audioinput_") || changeInfo.AttributeName.StartsWith("audiooutput_"))
                                                                             && Convert.ToBoolean(changeInfo.PropInfo.GetValue(changeInfo.Instance, null))).
                                                          Select(changeInfo => changeInfo.AttributeName.Split(new[] { '.' })[0]).ToList();

                    if (audioInputChange.Count > 0 || audioInputChangeComponents.Count > 0)
                    {
                        lock (m_StandardChangeLock)
                        {
                            List<PropertyDescription> attributeUpdate = null;
                            foreach (var input in m_VideoInputs.Values.Cast<VideoInput>())
                            {
                                PropertyDescription maPropertyDescription = new PropertyDescription("MediaAssociation", string.Format("{0}.mediaassociation", input.ComponentName));
                                // Current values are lowercased before the intersection below,
                                // while the possible values are compared as they are.
                                var currentValues = input.MediaAssociation.ToLower().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                                var inputPossibleValues = input.MediaAssociationPossibleValues.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                                inputPossibleValues.Remove("none");
                                if (audioInputChange.Count > 0)
                                {
                                    // On a disable, the association keeps only values still
                                    // offered as possible. An empty result becomes "none".
                                    var result = currentValues.Intersect(inputPossibleValues).ToList();
                                    int resultCount = result.Count;
                                    if (resultCount != currentValues.Count)
                                    {
                                        attributeUpdate = attributeUpdate ?? new List<PropertyDescription>();
                                        if (resultCount == 0)
                                        {
                                            maPropertyDescription.Value = "none";
                                        }
                                        else
                                        {
                                            maPropertyDescription.Value = string.Join(",", result);
                                        }
                                        attributeUpdate.Add(maPropertyDescription);
                                    }
                                }

                                // On an enable (IOB boards only), the association is reset to
                                // every possible value except "none".
                                if (audioInputChangeComponents.Count > 0 && m_BoardType == BoardInfoBoardType.IOB)
                                {
                                    if (inputPossibleValues.Count == 0)
                                    {
                                        maPropertyDescription.Value = "none";
                                    }
                                    else
                                    {
                                        maPropertyDescription.Value = string.Join(",", inputPossibleValues);
                                    }
                                    attributeUpdate = attributeUpdate ?? new List<PropertyDescription>();
                                    attributeUpdate.Add(maPropertyDescription);
                                }

                                if (attributeUpdate != null)
                                {
                                    SetProperties(attributeUpdate);
                                }

                                // A forced ConfigurationChanged is fired for each video input,
                                // naming its mediaassociation attribute, whether or not its value
                                // changed.
                                EventManagerArgs maChangedArg = new EventManagerArgs(this.ToString());
                                var changedList = new List<ConfigurationChangedInfo>();
                                ConfigurationChangedInfo maCfgChange = new ConfigurationChangedInfo()
                                {
                                    Instance = this,
                                    PropInfo = maPropertyDescription.PropertyInfo,
                                    AttributeName = maPropertyDescription.AlternateName,
                                    PropertyName = maPropertyDescription.Name
                                };
                                changedList.Add(maCfgChange);
                                maChangedArg["ChangedList"] = changedList;
                                maChangedArg["ForceEvent"] = true;
                                EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", maChangedArg);
                            }
                        }
                    }

                    // The attribute name is compared case-sensitively.
                    ConfigurationChangedInfo talraNexEnabled = cfgChangeList.Where(x => string.Compare(x.AttributeName, "talranex.enabled") == 0).FirstOrDefault();
                    if (talraNexEnabled != null)
                    {
                        PropertyNameList propertyNameList = new PropertyNameList();
                        propertyNameList.AddPropertyName("OrientationEnabled");

                        // The null-conditional call skips inputs that return no marking object.
                        foreach (var input in m_VideoInputs.Values.Cast<VideoInput>())
                        {
                            ((ICommonVideoInputIveMarking)input.Base.GetVideoInputIveMarking(string.Empty))?.SetConfigToDestination(propertyNameList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enters or leaves transport discharge mode by requesting or releasing a stream on the
        /// first source of the first video input. m_DischargeMode makes repeated enable or disable
        /// requests no-ops.
        /// </summary>
        public void OnTransportDischargeMode(object sender, string topicName, EventArgs e)
        {
            try
            {

                // A missing "enable" argument or other failure is logged, not rethrown.
                bool enable = Convert.ToBoolean(((EventManagerArgs)e).Args["enable"]);
                if (enable == true && !m_DischargeMode && m_VideoInputs.Count > 0)
                {
                    //Put in discharge mode.
                    // Use the first available input
                    m_VideoInputs.Values.First().VideoSourceList[0].StreamRequest(true);
                    m_DischargeMode = true;
                }
                else if (enable == false && m_DischargeMode)
                {
                    m_VideoInputs.Values.First().VideoSourceList[0].StreamRequest(false);
                    m_DischargeMode = false;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.LOG_GENERAL_D, TraceLevel.Error, "Error processing System_TransportDischargeMode {0}", new object[] { ex.ToString() });
            }
        }

        /// <summary>
        /// Every privacy-mode event simply re-evaluates the still-image mode.
        /// </summary>
        [EventSubscriber("BodyCamera/OnPrivacyMode")]
        public void OnPrivacyMode(object sender, string topicName, EventArgs e) => ManageStillImgMode();
        #endregion
    }
}
