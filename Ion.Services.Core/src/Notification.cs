/*
 * Exposes one notification's settings as a registered data object whose properties mostly read and
 * write entries of m_Configuration. An instance is built either by loading stored configuration by
 * numeric id or from a configuration object already in hand. Both paths then call
 * RegisterDataObject, which names the component from InstanceId and registers the listed
 * properties with the service manager. The setters for triggers, times and retry settings check
 * their input and throw IonException with E_INVALID_ARGUMENT and 101 before storing, while the
 * other string setters and Thumbnail store values unchecked. A static counter, raised by
 * UpdateMaxUniqueId, tracks the next free id across instances.
 */
using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Service;

using Ion.Framework.Core;
using Ion.Services.Core.Data;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    public class Notification : DataObject, INotification
    {
        public Notification(int id)
        {
            // Looks up the stored NotificationConfiguration under the id's string form and the
            // "Notification" key. InstanceId is not set here but read back from this
            // configuration, so the stored entry must already hold it for ToString and the
            // component name to come out right.
            m_Configuration = (NotificationConfiguration)Configuration.Retrieve(Convert.ToString(id), "Notification", typeof(NotificationConfiguration), false);
            RegisterDataObject();
        }

        public Notification(NotificationConfiguration nc)
        {
            // The configuration's UniqueId is copied into its InstanceId entry before
            // registration, because RegisterDataObject builds the component name from InstanceId
            // through ToString.
            m_Configuration = nc;
            ((NotificationConfiguration)m_Configuration)["InstanceId"] = nc.UniqueId;
            RegisterDataObject();
        }

        /// <summary>
        /// Sets the component name, for example notification_7:0 for InstanceId 7, and turns off
        /// the board id. Only when Id is not -1 does it list the thirteen settings to expose and
        /// register their attributes with the service manager; with Id -1 the object is named but
        /// nothing is registered.
        /// </summary>
        private void RegisterDataObject()
        {
            ComponentName = ToString();
            IncludeBoardId = false;
            if (Id != -1)
            {
                AddPropertyRegInfo("Enabled");
                AddPropertyRegInfo("Name");
                AddPropertyRegInfo("Thumbnail");
                AddPropertyRegInfo("WorkflowName");
                AddPropertyRegInfo("Triggers");
                AddPropertyRegInfo("StartTime");
                AddPropertyRegInfo("EndTime");
                AddPropertyRegInfo("SmtpTo");
                AddPropertyRegInfo("SmsTo");
                AddPropertyRegInfo("Subject");
                AddPropertyRegInfo("Comments");
                AddPropertyRegInfo("RetryQueueLength");
                AddPropertyRegInfo("RetryTimeout");
                ServiceManager.GetInstance().RegisterComponentAttributes(this);
            }
        }

        /// <summary>
        /// Raises the shared counter s_Id past an id already in use, under a lock so concurrent
        /// callers cannot interleave the compare and the store. Example: with s_Id at 1, passing 5
        /// sets it to 6; a later call with 3 leaves it at 6, since this method never lowers it.
        /// </summary>
        public static void UpdateMaxUniqueId(int NewMaxUniqId)
        {
            lock (s_UniqueIdLockObject)
            {
                if (NewMaxUniqId >= s_Id)
                    s_Id = NewMaxUniqId + 1;
            }
        }

        /// <summary>
        /// Overridden only to attach the property attribute; reads and writes go straight to the
        /// base class.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService")]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public int InstanceId
        {
            // Convert.ToInt32 returns 0 for a null entry, so a configuration holding no InstanceId
            // value reads as 0.
            get { return Convert.ToInt32(m_Configuration["InstanceId"]); }
        }

        /// <summary>
        /// Name of the notification instance. Max length is 32 chars.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 32)]
        public string Name
        {
            // Convert.ToString turns a null entry into an empty string, as in the other string
            // getters.
            get { return Convert.ToString(m_Configuration["Name"]); }
            set { m_Configuration["Name"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.thumbnail", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService")]
        public bool Thumbnail
        {
            // Convert.ToBoolean reads a null entry as false.
            get { return Convert.ToBoolean(m_Configuration["Thumbnail"]); }
            set { m_Configuration["Thumbnail"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.workflowname", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 32)]
        public string WorkflowName
        {
            get { return Convert.ToString(m_Configuration["WorkflowName"]); }
            set { m_Configuration["WorkflowName"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.triggers", PossibleValues = "TriggersPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService")]
        public string Triggers
        {
            get { return Convert.ToString(m_Configuration["Triggers"]); }
            set
            {
                // The value is a comma-separated list whose entries may carry extra ';'-separated
                // parts, and only the part before the first ';' is checked against the
                // comma-joined text built by TriggersPossibleValues. Example:
                // "NTS_MANUAL;x,NTS_SCHEDULED" checks NTS_MANUAL and NTS_SCHEDULED. Empty entries
                // are skipped, so an empty string is stored with no check.
                foreach (string str in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    String[] sSplit = str.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!TriggersPossibleValues.Contains(sSplit[0]))
                        throw new IonException("E_INVALID_ARGUMENT", 101);
                }
                // The whole original string, extra parts included, is stored only after every
                // entry has passed; a failing entry throws before anything is written.
                m_Configuration["Triggers"] = value;
            }
        }

        /// <summary>
        /// Builds the trigger names on offer: fifteen fixed ones, plus, when the notification
        /// feature is supported, motion, live and analytics triggers if ip.camera is supported, or
        /// video event and video activity otherwise. The list is rebuilt on every read, so it
        /// follows current feature support.
        /// </summary>
        public string TriggersPossibleValues
        {
            get
            {
                List<string> lstTriggers = new List<string>();

                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_INVALID);
                var mobile = BoardInfoWrapper.IsMobile();

                lstTriggers.Add(NotificationTriggerSources.NTS_AUXILIARY_INPUT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_DEVICE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_FILE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_HEALTH_MONITOR.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_HEALTH_MONITOR_RAISE.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_HEALTH_MONITOR_RESTORE.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_LICENSE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_MANUAL.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_MEDIA_STORAGE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_RECORDING_FAILURE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_SCHEDULED.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_SCHEDULE_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_SYSTEM_EVENT.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_THERMAL_OVERLOAD.ToString());
                lstTriggers.Add(NotificationTriggerSources.NTS_VIDEO_LOSS.ToString());

                if (ProductManager.GetInstance().IsFeatureSupported("notification") == true)
                {
                    if (ProductManager.GetInstance().IsFeatureSupported("ip.camera") == true)
                    {
                        lstTriggers.Add(NotificationTriggerSources.NTS_MOTION_EVENT.ToString());
                        lstTriggers.Add(NotificationTriggerSources.NTS_LIVE_EVENT.ToString());
                        lstTriggers.Add(NotificationTriggerSources.NTS_ANALYTICS_EVENT.ToString());
                    }
                    else
                    {
                        lstTriggers.Add(NotificationTriggerSources.NTS_VIDEO_EVENT.ToString());
                        lstTriggers.Add(NotificationTriggerSources.NTS_VIDEO_ACTIVITY.ToString());
                    }
                }

                // Sorting yields the same alphabetical order whichever branch added names.
                lstTriggers.Sort();
                return string.Join(",", lstTriggers);
            }
        }

        /// <summary>
        /// Start time - scheduling.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.starttime", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 32)]
        public string StartTime
        {
            get { return Convert.ToString(m_Configuration["StartTime"]); }
            set
            {
                TimeSpan ts;
                // The value is parsed only to check it; the original text, not the parsed
                // TimeSpan, is stored, so "08:30" is kept as written.
                if (!TimeSpan.TryParse(value, out ts))
                    throw new IonException("E_INVALID_ARGUMENT", 101);
                m_Configuration["StartTime"] = value;
            }
        }

        /// <summary>
        /// End time - scheduling.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.endtime", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 32)]
        public string EndTime
        {
            get { return Convert.ToString(m_Configuration["EndTime"]); }
            set
            {
                TimeSpan ts;
                // Checked on its own like StartTime, with no comparison between the two times.
                if (!TimeSpan.TryParse(value, out ts))
                    throw new IonException("E_INVALID_ARGUMENT", 101);
                m_Configuration["EndTime"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.smtpto", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 255)]
        public string SmtpTo
        {
            get { return Convert.ToString(m_Configuration["SmtpTo"]); }
            set { m_Configuration["SmtpTo"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.smsto", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 255)]
        public string SmsTo
        {
            get { return Convert.ToString(m_Configuration["SmsTo"]); }
            set { m_Configuration["SmsTo"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.subject", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 255)]
        public string Subject
        {
            get { return Convert.ToString(m_Configuration["Subject"]); }
            set { m_Configuration["Subject"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.comments", ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService", MaxSize = 32768)]
        public string Comments
        {
            get { return Convert.ToString(m_Configuration["Comments"]); }
            set { m_Configuration["Comments"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.retryqueuelength", MinValue = 1, MaxValue = 20, ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService")]
        public int RetryQueueLength
        {
            get { return Convert.ToInt32(m_Configuration["RetryQueueLength"]); }
            set
            {
                // Bounds are inclusive and match the attribute's MinValue and MaxValue: 1 and 20
                // are accepted, 0 and 21 throw.
                if (value < 1 || value > 20)
                    throw new IonException("E_INVALID_ARGUMENT", 101);
                m_Configuration["RetryQueueLength"] = value;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.retrytimeout", MinValue = 30, MaxValue = 120, ReadAccess = AccessLevel.Admin, HttpServiceName = "system", ServiceName = "NotificationService")]
        public int RetryTimeout
        {
            get { return Convert.ToInt32(m_Configuration["RetryTimeout"]); }
            set
            {
                // Inclusive range matching the attribute: 30 and 120 pass, 29 and 121 throw.
                if (value < 30 || value > 120)
                    throw new IonException("E_INVALID_ARGUMENT", 101);
                m_Configuration["RetryTimeout"] = value;
            }
        }

        public override string ToString()
        {
            // RegisterDataObject uses this string as the component name; only the InstanceId part
            // varies, the trailing :0 is fixed.
            return string.Format("notification_{0}:0", InstanceId);
        }

        /// <summary>
        /// Shared by all instances, starts at 1, and in this class is changed only by
        /// UpdateMaxUniqueId under its lock.
        /// </summary>
        static private int s_Id = 1;
    }
}
