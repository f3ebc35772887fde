/*
 * Exposes the video input manager's configuration as named properties: it lists instance names for
 * each kind of component, checks whether a dotted alternate property name points at an input or
 * child object that exists now, and resolves such names to a reflected property plus the object
 * that owns it. SetProperties uses that resolution to convert and write changed values while
 * holding m_ApplyLock. It then hands the sorted set to a pooled thread running ApplyProperties and
 * raises a configuration-changed event. ReloadProperties and SaveProperties walk the same child
 * collections in the same fixed order. Reload refreshes each object and pushes it out with
 * SetConfigToDestination, while Save persists each object inside a single transaction.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Transactions;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager, IBaseVideoInputManager, IEventSubscribers, IStatisticProviders, IImagingControl, IMediaProvider
    {
        /// <summary>
        /// Returns a list containing the component instance names.
        /// </summary>
        /// <param name="componentName"></param>
        /// <returns></returns>
        public override string[] GetInstanceNames(string componentName)
        {
            // The four prefix tests below are mutually exclusive, because none of "videoinput",
            // "encoderprofile", "videosourcetype" and "videosourceindex" starts with another. At
            // most one branch therefore fills items, and index always starts at 0 for it.
            var instanceEnumerator = m_VideoInputs.GetEnumerator();
            // Stays null when no prefix matches, and null is then returned to the caller.
            string[] items = null;
            int index = 0;

            // StartsWith here is case-sensitive, while the exclusion is a case-insensitive
            // whole-string compare. The bare name "videoinputmanager" therefore gets null rather
            // than the list of inputs.
            if (componentName.StartsWith("videoinput") &&
                string.Compare(componentName, "videoinputmanager", true) != 0)
            {
                // The array is sized to the dictionary count, and each slot takes the ToString of
                // one input value rather than its key.
                items = new string[m_VideoInputs.Count];
                while (instanceEnumerator.MoveNext())
                {
                    items[index] = instanceEnumerator.Current.Value.ToString();
                    ++index;
                }
            }

            if (componentName.StartsWith("encoderprofile"))
            {
                // The profile names are the dictionary keys themselves.
                items = new string[m_EncoderProfiles.Count];
                foreach (string key in m_EncoderProfiles.Keys)
                {
                    items[index] = key;
                    ++index;
                }
            }
            if (componentName.StartsWith("videosourcetype"))
            {
                // There is one entry per source, so two sources of the same type produce that type
                // name twice.
                items = new string[m_VideoSources.Count];
                foreach (IVideoSource iVideoSource in m_VideoSources)
                {
                    items[index] = iVideoSource.VideoSourceType.ToString();
                    ++index;
                }
            }

            if (componentName.StartsWith("videosourceindex"))
            {
                // Indexes are turned into decimal strings here, so the sort below orders them as
                // text.
                items = new string[m_VideoSources.Count];
                foreach (IVideoSource iVideoSource in m_VideoSources)
                {
                    items[index] = iVideoSource.VideoSourceIndex.ToString();
                    ++index;
                }
            }

            // Array.Sort on strings compares text under the current culture, not as numbers. For
            // example, source indexes 2, 10 and 1 come back as "1", "10", "2".
            if (null != items)
                Array.Sort(items);

            return items;
        }

        /// <summary>
        /// Decides whether an alternate name such as "videoinput_3:1.ptz" refers to an object that
        /// exists now, checking the first dot part and then the second or third part.
        /// </summary>
        public override bool IsComponentValid(string alternatePropertyName)
        {
            // Only the first three dot parts are ever examined.
            string[] propertyParts = alternatePropertyName.Split(new char[] { '.' });

            // Encoder profiles and hardware controls are matched on the whole first part against
            // their dictionary keys, before any input lookup.
            if (propertyParts[0].StartsWith("encoderprofile"))
            {
                return m_EncoderProfiles.ContainsKey(propertyParts[0]); // profile name not index
            }

            if (propertyParts[0].StartsWith("inputhwctrl_"))
            {
                return m_VideoInputHwCtrlDict.ContainsKey(propertyParts[0]);
            }

            // For "videoinput_3:1.ptz", the first part "videoinput_3:1" splits into "videoinput"
            // and "3:1". A first part without any '_' is rejected here.
            string[] video_input_parts = propertyParts[0].Split(new char[] { '_' });
            if (null == video_input_parts || video_input_parts.Length <= 1)
                return false;

            // The second underscore segment must contain a colon. "3:1" splits into "3" and "1"
            // and is rebuilt as the key "3:1", and anything after a second colon is dropped, so
            // "3:1:7" also gives "3:1".
            string[] video_source_parts = video_input_parts[1].Split(new char[] { ':' });
            string gid_id = string.Format("{0}:{1}", video_source_parts[0], video_source_parts[1]);

            // ContainsKey is checked first, so the indexer below cannot throw
            // KeyNotFoundException.
            if (!m_VideoInputs.ContainsKey(gid_id))
                return false;

            IVideoInput videoInput = m_VideoInputs[gid_id];
            if (null == videoInput)
                return false;

            // video source
            if (propertyParts.Length > 2 && Enum.IsDefined(typeof(VideoSourceType), propertyParts[2].Split(new char[] { '_' })[0]))
            {
                // This branch is reached when there are at least three parts and the text of the
                // third part before its first '_' is exactly a VideoSourceType member name
                // (Enum.IsDefined on a string is case-sensitive). It takes precedence over every
                // second-part test below.
                if (null != videoInput.Base.GetVideoSource(propertyParts[2]))
                {
                    return true;
                }
            }
            else if (propertyParts[1].StartsWith("p2pconnection_"))
            {
                // Point-to-point connections are matched by prefix and looked up by the whole
                // second part.
                if (null != videoInput.Base.GetP2PConnection(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (0 == string.Compare(propertyParts[1], "ptz", true))
            {
                // This is a whole-string compare, so "ptzprivacy_1" and "ptzrawcommand_1" do not
                // stop here and reach their own prefix branches further down.
                if (null != videoInput.Base.GetVideoPtz(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (0 == string.Compare(propertyParts[1], "text", true))
            {
                if (null != videoInput.Base.GetVideoText(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (propertyParts[1].StartsWith("sensortextline_"))
            {
                // Sensor text lines are looked up by name, while the plain "sensor" case below
                // takes no name because each input is asked for its single sensor.
                if (null != videoInput.Base.GetVideoSensorText(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (0 == string.Compare(propertyParts[1], "sensor", true))
            {
                if (null != videoInput.Base.GetVideoSensor())
                {
                    return true;
                }
            }
            else if (0 == string.Compare(propertyParts[1], "privacy", true))
            {
                if (null != videoInput.Base.GetVideoPrivacy(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (propertyParts[1].StartsWith("roi_"))
            {
                if (null != videoInput.Base.GetVideoMotionRoi(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (propertyParts[1].StartsWith("ptzprivacy_"))
            {
                if (null != videoInput.Base.GetVideoPtzPrivacy(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (string.Compare(propertyParts[1], "recording", true) == 0 || string.Compare(propertyParts[1], "recordingalarm", true) == 0)
            {
                // Recording names are not held by this service, so the full alternate name is
                // forwarded to the RecorderService. If that service is not registered, the method
                // falls through to false.
                IService svc = m_SvcMgr.GetService("RecorderService");
                if (null != svc)
                {
                    return svc.IsComponentValid(alternatePropertyName);
                }
            }
            else if (propertyParts[1].StartsWith("ptzrawcommand_"))
            {
                if (null != videoInput.Base.GetVideoPtzCustomCommand(propertyParts[1]))
                {
                    return true;
                }
            }
            else if (propertyParts[1].StartsWith("ivemarking"))
            {
                if (null != videoInput.Base.GetVideoInputIveMarking(propertyParts[1]))
                {
                    return true;
                }
            }

            // This is reached by unmatched second parts and by matched ones whose lookup returned
            // null.
            return false;
        }

        /// <summary>
        /// Converts and writes each requested value on the caller's thread, starts ApplyProperties
        /// on a pooled thread, and fires a change event. It returns the caller's list with Status,
        /// Value and Namespace updated on the handled items.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // True while this call holds m_ApplyLock and the finally block must release it.
            bool releasedLock = false;
            try
            {
                bool applyImmediately = false;

                // This is set before waiting, so an exception anywhere from here until the apply
                // thread starts still releases the lock in finally.
                releasedLock = true;
                m_ApplyLock.WaitOne(); // Acquire m_ApplyLock
                List<PropertyDescription> nonWritableProperties;
                // Non-writable items are split out, and the rest are grouped by board and then by
                // VideoInputObjects, which the nested loops below walk.
                SortedPropList sorted = SortProperties(properties, out nonWritableProperties);
                // The result of this pre-validation is not used here; it travels to
                // ApplyProperties inside the thread argument.
                applyImmediately = PreValidateProperties(sorted);
                if (nonWritableProperties != null)
                {
                    // Reload meta-data for the non-writable properties
                    base.SetProperties(nonWritableProperties);
                }
                // This is shared across iterations, and every iteration sets it again, either from
                // the cache or from the out parameter of GetPropertyInfo.
                object instance = null;
                List<ConfigurationChangedInfo> changes = new List<ConfigurationChangedInfo>();
                List<VideoInput> inputsSensorChanges = new List<VideoInput>();

                foreach (int board in sorted.Keys)
                {
                    foreach (VideoInputObjects vio in sorted[board].Values.Cast<VideoInputObjects>())
                    {
                        IEnumerator<PropertyDescription> itProps = vio.GetPropertyDescEnumerator();

                        while (itProps.MoveNext())
                        {
                            PropertyInfo propertyInfo = null;

                            PropertyDescription prop = itProps.Current;

                            //check service manager's cache
                            PropertyDescription cachedProp = m_SvcMgr.GetPropertyDescription(itProps.Current.AlternateName);

                            // A hit in the service manager cache supplies both the reflected
                            // property and its target object, which skips the reflection lookup.
                            if (null != cachedProp)
                            {
                                propertyInfo = cachedProp.PropertyInfo;
                                instance = cachedProp.Instance;
                            }

                            if (propertyInfo == null)
                            {
                                // The out parameter of GetPropertyInfo overwrites this assignment.
                                // When that lookup fails it returns null, and the item is marked
                                // unknown below.
                                instance = this;//videoinputmanger object

                                propertyInfo = GetPropertyInfo(itProps.Current.Name, itProps.Current.AlternateName, out instance);
                            }

                            if (propertyInfo == null)
                            {
                                // Names that resolve to nothing are skipped entirely, so their
                                // Namespace is not set either.
                                prop.Status = AttributeStatus.unknown;
                                continue;
                            }
                            else if (prop.Status == AttributeStatus.ok ||
                                    prop.Status == AttributeStatus.ok)
                            {
                                // Only items whose incoming Status is ok get here. A read-only
                                // target marks the item notwritable without any conversion being
                                // attempted.
                                if (propertyInfo.CanWrite)
                                {
                                    try
                                    {
                                        object propertyValue = null;
                                        if (propertyInfo.PropertyType.IsEnum) //handle converting strings to enums
                                        {
                                            // A null or empty string maps to the enum value 0
                                            // through ToObject, even if no member is defined as 0.
                                            // A non-string value makes the cast throw
                                            // InvalidCastException, which the general catch turns
                                            // into invalid.
                                            if (String.IsNullOrEmpty((String)prop.Value))
                                            {
                                                propertyValue = Enum.ToObject(propertyInfo.PropertyType, 0);
                                            }
                                            else
                                            {
                                                // Parsing is by member name and is case-sensitive,
                                                // so an unknown name throws ArgumentException and
                                                // the item ends up invalid.
                                                propertyValue = Enum.Parse(propertyInfo.PropertyType, (String)itProps.Current.Value);
                                            }
                                        }
                                        else
                                        {
                                            // Conversion uses the current culture; for example
                                            // "25" becomes Int32 25. A null value for a value-type
                                            // property throws InvalidCastException and is caught
                                            // as invalid.
                                            propertyValue = Convert.ChangeType(prop.Value, propertyInfo.PropertyType);
                                        }

                                        // Boxed values compare by value, so writing 25 over a
                                        // current 25 is skipped. That item counts as ok and
                                        // produces no change record.
                                        if (false == Object.Equals(propertyInfo.GetValue(instance, null), propertyValue))
                                        {
                                            // The new value is written here, before
                                            // ApplyProperties runs, and the name is recorded in
                                            // vio, which reaches the apply thread inside sorted.
                                            propertyInfo.SetValue(instance, propertyValue, null);

                                            itProps.Current.Status = AttributeStatus.ok;
                                            vio.AddPropertyName(prop.Name, prop.AlternateName);

                                            // Changes to hdsensor on a video input are collected
                                            // so that UpdateSensor runs once, after every write in
                                            // the request has been made.
                                            if (prop.AlternateName.StartsWith("videoinput_") &&
                                                prop.AlternateName.EndsWith(".hdsensor"))
                                            {
                                                VideoInput vi = instance as VideoInput;
                                                if (null != vi)
                                                {
                                                    inputsSensorChanges.Add(vi);
                                                }
                                            }

                                            // Each record carries the target object, the reflected
                                            // property, the alternate name and the property name
                                            // for subscribers of the configuration-changed event.
                                            var changed = new ConfigurationChangedInfo
                                            {
                                                Instance = instance,
                                                PropInfo = propertyInfo,
                                                AttributeName = itProps.Current.AlternateName,
                                                PropertyName = propertyInfo.Name
                                            };

                                            changes.Add(changed);
                                        }
                                        else
                                        {
                                            // An unchanged value is reported as ok as well, just
                                            // without a change record.
                                            prop.Status = AttributeStatus.ok;
                                        }
                                    }
                                    catch (NotSupportedException)
                                    {
                                        // NotSupportedException maps to unknown rather than
                                        // invalid.
                                        prop.Status = AttributeStatus.unknown;
                                    }
                                    catch
                                    {
                                        // Any other failure, whether from format, cast, enum parse
                                        // or the setter itself, marks the item invalid. Its Value
                                        // is replaced with the text of the current value, or null
                                        // if the current value is null.
                                        prop.Status = AttributeStatus.invalid;
                                        prop.Value = propertyInfo.GetValue(instance, null)?.ToString();
                                    }
                                }
                                else
                                {
                                    prop.Status = AttributeStatus.notwritable;
                                }

                                // This is set for every resolved item that arrived as ok, whether
                                // it was written, unchanged, rejected or read-only.
                                prop.Namespace = propertyInfo.ReflectedType.FullName;
                            }
                        }
                    }
                }

                if (inputsSensorChanges.Count > 0)
                {
                    // This runs after all writes, so each collected input already holds its new
                    // hdsensor value.
                    UpdateSensor(inputsSensorChanges);
                }

                // isSync decides whether this call waits on m_ApplyLock again before returning,
                // and delayedConfigChanged decides whether a second, delayed change notice is
                // sent.
                bool isSync = false;
                bool delayedConfigChanged = false;

                // This scans the caller's original list, including the non-writable items. The
                // return inside the lambda only ends that element's callback, not the whole
                // ForEach.
                properties.ForEach(x =>
                {
                    if (x.Name == "UseTransparentSerialPort")
                    {
                        isSync = true;
                        return;
                    }
                    if (x.Name == "MulticastAuto")
                        delayedConfigChanged = true;
                });

                if (m_BoardFamily == BoardInfoBoardFamily.FRAMEGRABBERXT)
                {
                    // FRAMEGRABBERXT boards always take the synchronous path, whatever properties
                    // were sent.
                    isSync = true;
                }

                // Both values are packed into one object because StartThread passes a single
                // argument to ApplyProperties.
                object o = new object[] { sorted, applyImmediately };

                int threadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId,
                                                             "VideoInApply",
                                                             ApplyProperties, false, null);
                // The flag is cleared before the thread starts. From here on, the lock taken at
                // the top is not released by this method's finally and stays held while the apply
                // thread runs.
                releasedLock = false;
                m_ThreadManager.StartThread(threadId, o);
                if (isSync)
                {
                    // This blocks until m_ApplyLock is released again, and the flag then makes
                    // finally release this second acquisition. On the asynchronous path the method
                    // returns while the apply work may still be running.
                    m_ApplyLock.WaitOne(); // Acquire m_ApplyLock
                    releasedLock = true;
                }

                // Check any changes made.
                if (changes.Count > 0)
                {
                    // publish EventConfigurationChanged event
                    EventManagerArgs args = new EventManagerArgs(this.ToString());
                    // The event fires only when at least one value actually changed. On the
                    // asynchronous path it fires after the thread has started, not after the apply
                    // work has finished.
                    args["ChangedList"] = changes;
                    EventManager.GetInstance().Fire(this, "Configuration/ConfigurationChanged", args);

                    if (delayedConfigChanged)
                    {
                        // When MulticastAuto was in the request, the same change list is also sent
                        // again through SendDelayedConfigurationChanged with the value 1000.
                        SendDelayedConfigurationChanged(changes, 1000);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown unchanged, and finally still releases the
                // lock if the flag is set.
                m_Logger.Log(TraceModule.ION_TRACE_PROPERTIES, e);
                throw;
            }
            finally
            {
                if (releasedLock)
                    m_ApplyLock.Release();  // Release m_ApplyLock
            }

            // The same list instance that was passed in is returned.
            return properties;
        }

        /// <summary>
        /// Refreshes every child object with the names from the request that belong to it, pushes
        /// it out through SetConfigToDestination, and concatenates all refreshed descriptions.
        /// </summary>
        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
        {
            // The count is used only as a capacity hint, and the result may hold more or fewer
            // items.
            List<PropertyDescription> properties = new List<PropertyDescription>(propertyNames.Count);
            SetPropertyOwner(propertyNames);


            foreach (var item in m_VideoInputsUID)
            {
                // GetSubPropertyNameList picks from the request the names that belong to this
                // input.
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(item.Value);

                List<PropertyDescription> props = item.Value.Base.Refresh(subListNames);
                properties.AddRange(props);

                //check if common is trying to enable streaming when it isn't supposed to.
                PropertyNameList nameList = new PropertyNameList();
                nameList.AddPropertyName("Standard");
                // Each input is pushed twice, first with a list holding only "Standard" and then
                // with null.
                item.Value.SetConfigToDestination(nameList);
                item.Value.SetConfigToDestination(null);
            }

            foreach (IVideoSource videoSource in m_VideoSources)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(videoSource);

                List<PropertyDescription> props = videoSource.Base.Refresh(subListNames);
                properties.AddRange(props);
                // Video sources are pushed with null straight after their refresh, in the same way
                // as most of the kinds below.
                videoSource.SetConfigToDestination(null);
            }

            foreach (IP2PMediaInputConnection p2p in m_P2PVideoConnections)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(p2p);

                List<PropertyDescription> props = p2p.Refresh(subListNames);
                properties.AddRange(props);
                // Connections are not pushed one by one. Instead, after each refresh all
                // connections on BoardInfoBoard.All are updated with reason Reconnect, so this
                // call runs once per connection in the list.
                UpdateP2PConnections(BoardInfoBoard.All, P2PUpdateReason.Reconnect);
            }
            foreach (IVideoMotionRoi roi in m_VideoMotionRois)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(roi);

                List<PropertyDescription> props = roi.Refresh(subListNames);
                properties.AddRange(props);
                roi.SetConfigToDestination(null);
            }

            foreach (IVideoSensor vs in m_VideoSensors)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vs);

                List<PropertyDescription> props = vs.Base.Refresh(subListNames);
                properties.AddRange(props);

                vs.SetConfigToDestination(null);
            }

            foreach (IVideoPrivacy vp in m_VideoPrivacys)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vp);

                List<PropertyDescription> props = vp.Base.Refresh(subListNames);
                properties.AddRange(props);
                vp.SetConfigToDestination(null);
            }

            foreach (IVideoText vt in m_VideoTexts)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vt);

                List<PropertyDescription> props = vt.Base.Refresh(subListNames);
                properties.AddRange(props);
                vt.SetConfigToDestination(null);
            }

            foreach (IVideoPtz vp in m_VideoPtzs)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vp);

                // PTZ objects are refreshed but, unlike the other kinds, not pushed with
                // SetConfigToDestination here.
                List<PropertyDescription> props = vp.Base.Refresh(subListNames);
                properties.AddRange(props);
            }

            foreach (IVideoPtzPrivacy vpp in m_VideoPtzPrivacies)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vpp);

                List<PropertyDescription> props = vpp.Base.Refresh(subListNames);
                properties.AddRange(props);
                vpp.SetConfigToDestination(null);
            }

            foreach (IVideoSensorText vst in m_VideoSensorTexts)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vst);

                List<PropertyDescription> props = vst.Base.Refresh(subListNames);
                properties.AddRange(props);

                vst.SetConfigToDestination(null);
            }

            foreach (IVideoPtzCustomCommand vpcc in m_VideoPtzCustomCommands)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vpcc);

                List<PropertyDescription> props = vpcc.Base.Refresh(subListNames);
                properties.AddRange(props);

                vpcc.SetConfigToDestination(null);
            }

            foreach (IVideoInputIveMarking viim in m_VideoInputIveMarking)
            {
                PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(viim);

                List<PropertyDescription> props = viim.Base.Refresh(subListNames);
                properties.AddRange(props);

                viim.SetConfigToDestination(null);
            }

            // Results appear in a fixed order of kinds: inputs, sources, connections, regions of
            // interest, sensors, privacy, text, PTZ, PTZ privacy, sensor text, custom commands and
            // markings.
            return properties;
        }

        /// <summary>
        /// Persists the service configuration, the encoder profiles and every child object inside
        /// one transaction, collecting the descriptions returned by the children.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            // When propertyNames is null everything is persisted with null name lists, and null is
            // returned instead of a list.
            List<PropertyDescription> properties = null;
            if (null != propertyNames)
            {
                properties = new List<PropertyDescription>(propertyNames.Count);
                SetPropertyOwner(propertyNames);
            }

            // Required joins an ambient transaction if one exists and otherwise creates a new one.
            // Leaving the block without Complete aborts it.
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
                try
                {
                    // The service's own configuration is persisted first and is not filtered by
                    // the requested names.
                    m_Configuration.Persist();

                    foreach (EncoderProfile profile in m_EncoderProfiles.Values)
                    {
                        // Profiles receive the whole name list, possibly null, and their results
                        // are not added to the returned list.
                        profile.Persist(propertyNames);
                    }

                    foreach (var item in m_VideoInputsUID)
                    {
                        if (null != propertyNames)
                        {
                            // Inputs are persisted through their IDatabase implementation, with
                            // just the names that belong to them.
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(item.Value);

                            // Save children persist
                            List<PropertyDescription> props = ((IDatabase)item.Value).Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            ((IDatabase)item.Value).Persist(null);
                        }
                    }

                    foreach (IVideoSource videoSource in m_VideoSources)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(videoSource);

                            List<PropertyDescription> props = videoSource.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            videoSource.Base.Persist(null);
                        }
                    }

                    foreach (IP2PMediaInputConnection p2p in m_P2PVideoConnections)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(p2p);

                            // Connections are persisted through IDataObject rather than through a
                            // Base member.
                            List<PropertyDescription> props = ((IDataObject)p2p).Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            ((IDataObject)p2p).Persist(null);
                        }
                    }

                    foreach (IVideoMotionRoi roi in m_VideoMotionRois)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(roi);

                            List<PropertyDescription> props = roi.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            roi.Persist(null);
                        }
                    }

                    foreach (IVideoSensor vs in m_VideoSensors)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vs);

                            List<PropertyDescription> props = vs.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vs.Base.Persist(null);
                        }
                    }

                    foreach (IVideoPrivacy vp in m_VideoPrivacys)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vp);

                            List<PropertyDescription> props = vp.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vp.Base.Persist(null);
                        }
                    }

                    foreach (IVideoText vt in m_VideoTexts)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vt);

                            List<PropertyDescription> props = vt.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vt.Base.Persist(null);
                        }
                    }
                    foreach (IVideoPtz vp in m_VideoPtzs)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vp);

                            List<PropertyDescription> props = vp.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vp.Base.Persist(null);
                        }
                    }

                    foreach (IVideoPtzPrivacy vpp in m_VideoPtzPrivacies)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vpp);

                            List<PropertyDescription> props = vpp.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vpp.Base.Persist(null);
                        }
                    }

                    foreach (IVideoSensorText vst in m_VideoSensorTexts)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vst);

                            List<PropertyDescription> props = vst.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vst.Base.Persist(null);
                        }
                    }

                    foreach (IVideoPtzCustomCommand vpcc in m_VideoPtzCustomCommands)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(vpcc);

                            List<PropertyDescription> props = vpcc.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            vpcc.Base.Persist(null);
                        }
                    }

                    foreach (IVideoInputIveMarking viim in m_VideoInputIveMarking)
                    {
                        if (null != propertyNames)
                        {
                            PropertyNameList subListNames = propertyNames.GetSubPropertyNameList(viim);

                            List<PropertyDescription> props = viim.Base.Persist(subListNames);
                            properties.AddRange(props);
                        }
                        else
                        {
                            viim.Base.Persist(null);
                        }
                    }

                    // This is reached only after every persist call has returned. Inside an
                    // ambient transaction, the outer scope still decides the final commit.
                    ts.Complete();
                }
                catch
                {
                    // Rethrowing keeps the original stack, and disposing the scope without
                    // Complete aborts the transaction.
                    throw;
                }
            }

            // The list holds the children's descriptions in the same order of kinds that
            // ReloadProperties uses.
            return properties;
        }

        /// <summary>
        /// Searches a specified property type of object in the VideoInputManager and returns a PropertyInfo based on the parameters. Normally this returns a PropertyInfo
        /// for the IVideoInputManager implementation, unless a qualified name is provided. A valid qualified name would be VideoInput_1_1.Privacy_1.Transparency where VideoInput_1_1
        /// represents the video input UID, Privacy_1 represents the videoprivacy UID and Transparency represents the Transparency property for the videoprivacy.
        /// <para>See the <code>VideoInputManagerServiceConfiguration</code> for more details on such composites.</para>
        /// </summary>
        /// <param name="propertyName">Populated with an actual property name. <example>RelayStates</example></param>
        /// <param name="alternatePropertyName">Used in combination with the <code>AlternatePropertyName</code> attribute on a type definition which will indicate which type of PropertyInfo is requested.</param>
        /// <param name="instance">Populated with the VideoInputManagerService instance.</param>
        /// <returns>Null if alternatePropertyName or propertyName are null or a VideoInputManager property could not be found. If alternatePropertyName matches then a valid PropertyInfo object is returned.</returns>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            PropertyInfo propInfo = null;
            instance = null;

            try
            {
                // Both manager names and hardware-control names resolve against the service's own
                // type, so the property must be a public property of this service.
                if (alternatePropertyName.StartsWith("videoinputmanager"))
                {
                    // Type.GetProperty matches public properties by exact, case-sensitive name. A
                    // null name throws ArgumentNullException, which the empty catch below turns
                    // into a null result.
                    propInfo = GetType().GetProperty(propertyName);
                    instance = this;
                }
                else if (alternatePropertyName.StartsWith("inputhwctrl_"))
                {
                    propInfo = GetType().GetProperty(propertyName);
                    instance = this;
                }
                else
                {
                    // Object may be null if not matching type supplied but .VIInstance should not be null and can be used to retrieve GID, component name etc.
                    VideoInputObjects viObject = GetVideoInputObjects(alternatePropertyName);

                    // A null VIInstance means the name maps to no video input, so there is nothing
                    // to search.
                    if (null == viObject.VIInstance)
                        return null;

                    // The first non-null child wins, in this order: source, sensor, region of
                    // interest, text, sensor text, privacy, connection, PTZ, PTZ privacy and
                    // marking.
                    if (null != viObject.VSInstance) //VideoSource
                    {
                        propInfo = viObject.VSInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VSInstance;
                    }
                    else if (null != viObject.VSensorInstance) // VideoSensor
                    {
                        propInfo = viObject.VSensorInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VSensorInstance;
                    }
                    else if (null != viObject.VMInstance) //VideoMotionRoi
                    {
                        propInfo = viObject.VMInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VMInstance;
                    }
                    else if (null != viObject.VTInstance) //VideoText
                    {
                        propInfo = viObject.VTInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VTInstance;
                    }
                    else if (null != viObject.VSTInstance) //VideoSensorText
                    {
                        propInfo = viObject.VSTInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VSTInstance;
                    }
                    else if (null != viObject.VPInstance) //Privacy
                    {
                        propInfo = viObject.VPInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VPInstance;
                    }
                    else if (null != viObject.VP2PInstance) // P2P
                    {
                        propInfo = viObject.VP2PInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VP2PInstance;
                    }
                    else if (null != viObject.VPTZInstance) //Ptz
                    {
                        propInfo = viObject.VPTZInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VPTZInstance;
                    }
                    else if (null != viObject.VPtzPInstance) //Ptz Privacy
                    {
                        propInfo = viObject.VPtzPInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VPtzPInstance;
                    }
                    else if (null != viObject.VIIMInstance) //Marking Instance
                    {
                        propInfo = viObject.VIIMInstance.GetType().GetProperty(propertyName);
                        instance = viObject.VIIMInstance;
                    }
                    else  // final else must be VideoInput
                    {
                        // RemoveEmptyEntries means doubled or trailing dots do not add parts to
                        // the count.
                        string[] vinput_parts = alternatePropertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                        // Only names with one or two dot parts resolve against the input itself.
                        // Deeper names that matched no child give a null property and a null
                        // instance.
                        if (vinput_parts.Length > 2) // VideoInput_1_1.VS_Video_0.VS_Video_0_INPUT is not a supported item
                        {
                            propInfo = null;
                            instance = null;
                        }
                        else
                        {
                            propInfo = viObject.VIInstance.GetType().GetProperty(propertyName);
                            instance = viObject.VIInstance;
                        }
                    }
                }
            }
            catch
            { // GetPropertyInfo should not break the flow of the application for not found values
            }

            // The result is null when nothing matched or an exception was swallowed. Instance can
            // still be set alongside a null result, because GetProperty returns null for an
            // unknown name without throwing.
            return propInfo;
        }
    }
}
