/*
 * Keeps the configured notifications, turns each into an event-driven workflow registered with the
 * workflow service, and sends e-mail when one of those workflows fires. InitializeDatabase loads
 * the default template, and Initialize then loads the stored notifications, builds their workflows
 * and starts a background mail thread. When a workflow runs, its action calls SendEmail, which
 * composes a MIME message, may attach a JPEG from the video service, and appends it to a bounded
 * queue guarded by m_LockMail. The mail thread takes one message per pass and tries the primary
 * and then the secondary SMTP server for a number of retries. It then waits for an interval set by
 * the configured sends per minute. OnAgentStarted must have run before thumbnails can be
 * requested, because it resolves the video service.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.EventManagement;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.Service.Configuration;
using Ion.Framework.Service.Configuration.Data;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using System.Text;
using MimeKit;
using System.IO;
using System.Threading;

namespace Ion.Services.Core
{
    /// <summary>
    /// Notification service provides input event to workflow action transform
    /// </summary>
    [System.ComponentModel.DisplayName("Notification Service")]
    [System.ComponentModel.Description("Notification Service")]
    [ServiceIdentifier("NotificationService")]
    [ServiceCategory("25BDE61C-7E15-4914-BFB6-B158EF1FD332")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.NotificationConfiguration, Ion.Services.Core")]
    [EventPublisher("System/InstancesUpdated")]
    public sealed class NotificationService : BaseService, INotificationService, IEventSubscribers
    {
        /// <summary>
        /// Keyed by each notification's ToString() value. CreateOrUpdateWorkflow writes the same
        /// value into the workflow property "NotificationId", and SendEmail reads it back to find
        /// the notification.
        /// </summary>
        private Dictionary<string, Notification> m_Notifications = new Dictionary<string, Notification>();

        /// <summary>
        /// Built in InitializeDatabase from the template configuration record with id "-1".
        /// </summary>
        Notification m_DefaultNotification;

        //Mail can be send to various client timeframe 
        private object m_LockMail = new object();
        /// <summary>
        /// Set to true by Shutdown to end the loop in ProcessMailNotificationQueued. Initialize
        /// sets it back to false before starting the thread.
        /// </summary>
        private bool m_StopProcessMailQueued = false;
        /// <summary>
        /// Capacity of m_MailToSend. When the queue is full, SendEmail removes the entry at index 0
        /// (the oldest) before adding a new one.
        /// </summary>
        private int m_MaxNumberOfQueuedMail = 5;
        /// <summary>
        /// Largest number of queued mails that may carry a thumbnail. SendEmail checks it before
        /// requesting a new JPEG from the video service.
        /// </summary>
        private int m_MaxJpeg = 2;

        /// <summary>
        /// Assigned in OnAgentStarted and null until then.
        /// </summary>
        Common.ISystemService m_SystemService;
        /// <summary>
        /// Assigned in OnAgentStarted. SendEmail invokes "RequestJpegToStream" on it, so thumbnails
        /// depend on that event having been received.
        /// </summary>
        Framework.IService m_VideoService;

        /// <summary>
        /// Queue shared by SendEmail, which adds at the end, and the mail thread, which takes from
        /// index 0. Every access in this class holds m_LockMail.
        /// </summary>
        List<MailInfo> m_MailToSend = new List<MailInfo>(5);
        /// <summary>
        /// Holds -1 while no mail thread has been created. Shutdown uses it to decide whether there
        /// is a thread to stop.
        /// </summary>
        int m_ThreadId = -1;
        /// <summary>
        /// Only Shutdown sets this event. The mail thread's WaitOne therefore acts as a paced sleep
        /// that Shutdown can end early.
        /// </summary>
        ManualResetEvent m_MailWaitEvent = new ManualResetEvent(false);

        public NotificationService() : base("notificationservice", true)
        {
        }

        /// <summary>
        /// Creates the two configuration tables from embedded resources, loads the service
        /// configuration, and builds the default notification from template record "-1". Any
        /// exception marks the service critical with a missing-database error code and returns
        /// false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "NotificationServiceConfiguration.xml", "NotificationConfiguration.xml" }, new string[] { "NotificationServiceConfiguration", "NotificationConfiguration" }, Resource.ResourceManager);
                m_Configuration = Service.Configuration.Retrieve("NotificationService", this.GetType().Name, typeof(NotificationServiceConfiguration), false);
                NotificationConfiguration configuration = Service.Configuration.Retrieve("-1", "Notification", typeof(NotificationConfiguration), true) as NotificationConfiguration;
                m_DefaultNotification = new Notification(configuration);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.DatabaseServiceDatabaseMissing);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Intitialize an instance of the service.
        /// </summary>
        /// <returns>True if succesful, false if not</returns>
        public override bool Initialize()
        {
            try
            {
                // The service is marked healthy only when base initialization succeeds. A false
                // result from the base or any exception reaches the critical state and error code
                // below.
                if (base.Initialize())
                {
                    // Notifications are loaded and their workflows registered before the mail
                    // thread exists, so nothing is queued before the consumer starts.
                    CreateNotifications();

                    // Reset here so that an Initialize after an earlier Shutdown runs the mail
                    // loop again.
                    m_StopProcessMailQueued = false;
                    m_ThreadId = ThreadManager.GetInstance().CreateThread("ProcessMailNotificationQueued", ProcessMailNotificationQueued, true, null);

                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception exception)
            {
                m_Logger.Log(TraceModules.AgentTraceModule, "Initialization error", exception);
            }

            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.NotificationServiceInitializationFailed);

            return false;
        }

        public override void Shutdown()
        {
            // The stop order matters: raise the flag, then set the event so that a thread blocked
            // in WaitOne wakes at once and sees the flag. StopThread then waits up to 1000 ms for
            // the thread. Without the Set, the thread could sleep a full send interval first.
            if (-1 != m_ThreadId)
            {
                m_StopProcessMailQueued = true;
                m_MailWaitEvent.Set();
                ThreadManager.GetInstance().StopThread(m_ThreadId, 1000);
                m_ThreadId = -1;
            }
            base.Shutdown();
        }

        /// <summary>
        /// Validate service's configuration
        /// </summary>
        /// <returns>True if configuration is valid, false otherwise.</returns>
        public override bool Validate()
        {
            // Accepts any configuration.
            return true;
        }

        #region IApiFeatureComponent

        public override bool IsServiceEnabled()
        {
            // The service is enabled only when the product supports the "notification" feature.
            return ProductManager.GetInstance().IsFeatureSupported("notification") == true;
        }

        /// <summary>
        /// For component names that start with "notification", returns the ToString() name of every
        /// notification, sorted. Those names are also the dictionary keys.
        /// </summary>
        public override string[] GetInstanceNames(string componentName)
        {
            // Sort array before returning...
            Dictionary<string, Notification>.Enumerator enumerator = m_Notifications.GetEnumerator();
            string[] notifications = null;
            int count = 0;

            if (componentName.StartsWith("notification"))
            {
                notifications = new string[m_Notifications.Count];
                while (enumerator.MoveNext())
                {
                    notifications[count] = enumerator.Current.Value.ToString();
                    count++;
                }
            }

            Array.Sort(notifications);

            return notifications;
        }

        public override bool IsComponentValid(string alternatePropertyName)
        {
            string[] components = null;

            // Alternate names have the form "<notification>.<property>". Only the part before the
            // first dot is checked, and it must be a key. For example, "notificationX.Subject" is
            // checked as "notificationX".
            components = alternatePropertyName.Split('.');
            return (components[0].StartsWith("notification")) && m_Notifications.ContainsKey(components[0]);
        }

        /// <summary>
        /// After the base class applies the properties, every notification with at least one
        /// property reported as Updated has its workflow rebuilt, once, so that trigger or schedule
        /// changes take effect.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            //
            // Upload valid properties in service
            //
            List<PropertyDescription> updateProps = base.SetProperties(properties);

            //
            // Look for updated notification
            //
            HashSet<string> updatedNotification = new HashSet<string>();
            foreach (PropertyDescription updatedProperty in updateProps)
            {
                if (updatedProperty.Status == AttributeStatus.Updated)
                {
                    // The notification name is the text before the first dot. The HashSet makes
                    // several updated properties of one notification lead to a single rebuild.
                    string notifName = updatedProperty.AlternateName.Substring(0, updatedProperty.AlternateName.IndexOf('.'));
                    if (updatedNotification.Contains(notifName) == false)
                    {
                        updatedNotification.Add(notifName);
                    }
                }

            }

            foreach (string notifName in updatedNotification)
            {
                CreateOrUpdateWorkflow(m_Notifications[notifName]);
            }


            return updateProps;
        }

        #endregion

        /// <summary>
        /// Saves the service's own properties and then every notification's properties inside one
        /// ambient transaction. The results are combined in that order. If any Persist throws,
        /// Complete is never reached and disposing the scope rolls the transaction back.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            List<PropertyDescription> results = new List<PropertyDescription>();
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required)) //Start a transaction since we are going to access service
            {
                List<PropertyDescription> serviceResults = base.SaveProperties(propertyNames);
                if (serviceResults != null)
                {
                    results.AddRange(serviceResults);
                }

                foreach (Notification notification in m_Notifications.Values)
                {
                    List<PropertyDescription> notifResults = notification.Persist(propertyNames);
                    if (notifResults != null)
                    {
                        results.AddRange(notifResults);
                    }
                }

                scope.Complete();
            }
            return results;
        }

        #region Event Subscribers

        /// <summary>
        /// Reacts to registration events whose "identifier" argument matches "WorkflowService",
        /// ignoring case. It builds workflows for notifications that have none registered yet,
        /// which covers the case where notifications were loaded while the workflow service was not
        /// available and CreateOrUpdateWorkflow therefore did nothing.
        /// </summary>
        [EventSubscriberAttribute("System/OnServiceRegistered")]
        private void OnServiceRegistered(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            if (args.Args["identifier"] != null && string.Compare((string)args.Args["identifier"], "WorkflowService", true) == 0)
            {

                IWorkflowService wfService = ServiceManager.GetInstance().GetService("WorkflowService") as IWorkflowService;
                if (null != wfService)
                {
                    foreach (Notification notification in m_Notifications.Values)
                    {
                        if (wfService.IsWorkflowRegistered(notification.WorkflowName) == false)
                        {
                            CreateOrUpdateWorkflow(notification);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Resolves the system service and the video input service once the agent has started.
        /// SendEmail's thumbnail request needs m_VideoService.
        /// </summary>
        [EventSubscriberAttribute("System/OnAgentStarted")]
        private void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
            //For debug only
            ProfilerHelper.Start("OnAgentStarted", "NotificationService");
            m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as Common.ISystemService;
            m_VideoService = ServiceManager.GetInstance().GetService("VideoInputManagerService");
            ProfilerHelper.Stop("OnAgentStarted", "NotificationService");
        }

        #endregion

        /// <summary>
        /// Creates a notification object from given parameters.
        /// </summary>
        /// <param name="name">notification name</param>
        /// <returns>The created notification, or null if it failed</returns>
        public INotification CreateNotification(string name)
        {
            Notification notif = null;

            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))  //Start a transaction since we are going to access service
            {
                try
                {
                    notif = new Notification(Service.Configuration.CreateNewFromTemplate("-1", "Notification", typeof(NotificationConfiguration)) as NotificationConfiguration);
                    notif.Name = name;
                    // A new GUID gives each notification a distinct workflow name.
                    // CreateOrUpdateWorkflow, RemoveWorkflow and SendEmail all find the workflow
                    // by this name.
                    notif.WorkflowName = Guid.NewGuid().ToString();

                    ServiceManager.GetInstance().RegisterComponentAttributes(notif);
                    // Dictionary.Add throws on a duplicate key. The exception goes to the catch
                    // below, which leaves the transaction uncompleted.
                    m_Notifications.Add(notif.ToString(), notif);
                    CreateOrUpdateWorkflow(notif);

                    EventManagerArgs eventArgs = new EventManagerArgs(this.GetType().Name);
                    EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
                    scope.Complete();

                }
                catch
                {
                }
            }

            return notif;
        }

        /// <summary>
        /// Remove a previously created properties collection.
        /// </summary>
        /// <param name="component">instance name</param>
        /// <returns>true if done otherwise false</returns>
        public bool RemoveNotification(string component)
        {
            using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))  //Start a transaction since we are going to access service
            {
                try
                {
                    lock (m_LockService)
                    {
                        // A name that splits into exactly two pieces on '_' and ':' gets the ":0"
                        // suffix. For example, "notification_3" becomes "notification_3:0", while
                        // "notification_3:0" splits into three pieces and is left unchanged.
                        if(component.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries).Length == 2)
                        {
                            component = component + ":0";
                        }

                        if (m_Notifications.ContainsKey(component))
                        {
                            Notification notification = m_Notifications[component];
                            // The stored configuration is removed first, then the entry, and the
                            // workflow is unregistered afterwards.
                            notification.Remove();
                            m_Notifications.Remove(component);
                            RemoveWorkflow(notification);
                            EventManagerArgs eventArgs = new EventManagerArgs(this.GetType().Name);
                            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
                        }
                    }

                    scope.Complete();
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Send email as a result of an event triggerd.
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="context">the current running workflow execution context</param>
        public void SendEmail(object value, IWorkflowContext context)
        {
            // The "NotificationId" property was set on the workflow by CreateOrUpdateWorkflow,
            // which maps this run back to its notification. An unknown id or an empty recipient
            // returns without queueing anything.
            string notifId = Convert.ToString(context.Properties["NotificationId"].Value);
            if (!m_Notifications.ContainsKey(notifId))
                return;

            Notification notification = m_Notifications[notifId];
            if (string.IsNullOrEmpty(notification.SmtpTo)) //Check if To is configured
                return;

            try
            {

                // Compose message
                MimeMessage message = new MimeMessage();
                // The plain text body is the notification's Comments. It is replaced by a
                // multipart body only if a thumbnail is attached.
                TextPart bodyPlainText = new TextPart("plain") { Text = notification.Comments };
                message.Body = bodyPlainText;


                string subject = notification.Subject;
                if (string.IsNullOrEmpty(subject))
                {
                    // The fallback subject uses the raw Triggers string and the device serial
                    // number.
                    subject = string.Format("Notification triggered: {0} from device {1}", notification.Triggers, ServiceManager.GetInstance().GetPropertyDescription("system.serialnum").Value);
                }
                message.Subject = subject;

                // Starts as true. The queue check below may clear it, and the else branch adds a
                // notice to the body when it is cleared.
                bool includeThumbnail = true;
                if (notification.Thumbnail)
                {
                    // If done, check if we can get a thumbnail and add it to the email 
                    // Check for Multiple update at the sum time. That can cause memory consumption. 
                    int numberOfJpeg = 0;
                    // Counts queued mails with thumbnails under the lock. With the limits 2 and 5:
                    // if the queue holds 3 mails and 2 have thumbnails, the request is refused. If
                    // the queue holds 5 mails, 2 with thumbnails, the thumbnail is kept only when
                    // the oldest entry has one, because that entry will be dropped to make room.
                    lock (m_LockMail)
                    {
                        foreach (MailInfo info in m_MailToSend)
                        {
                            if (info.IncludeThumbnail)
                            {
                                numberOfJpeg++;
                            }
                        }

                        if (numberOfJpeg == m_MaxJpeg)
                        {
                            if (m_MailToSend.Count == m_MaxNumberOfQueuedMail)
                            {
                                // When the queue is full, the oldest entry is the one the enqueue
                                // step will drop. A thumbnail is allowed only if that drop frees a
                                // thumbnail slot.
                                if (false == m_MailToSend[0].IncludeThumbnail)
                                {
                                    includeThumbnail = false;
                                }
                            }
                            else
                            {
                                includeThumbnail = false;
                            }
                        }
                    }

                    if (includeThumbnail)
                    {
                        // The video service writes a JPEG from "videoinput_1:0" into this stream.
                        // If the stream stays empty, the plain text body is kept.
                        MemoryStream thumbnailStream = new MemoryStream();

                        m_VideoService.Invoke("RequestJpegToStream", new object[] { "videoinput_1:0", thumbnailStream });

                        if (0 < thumbnailStream.Length)
                        {
                            // Rewinds the stream so that MimeKit reads the image from its start
                            // when the message is encoded.
                            thumbnailStream.Position = 0;

                            MimePart attachment = new MimePart("image", "jpeg")
                            {
                                ContentObject = new ContentObject(thumbnailStream, ContentEncoding.Default),
                                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                                ContentTransferEncoding = ContentEncoding.Base64,
                                FileName = "attachedImage.jpg"
                            };

                            // now create the multipart/mixed container to hold the message text and the
                            // image attachment
                            Multipart multiPart = new Multipart("mixed");
                            // The text part must be the first child, because the mail thread reads
                            // element 0 of a Multipart as the TextPart it extends.
                            multiPart.Add(bodyPlainText);
                            multiPart.Add(attachment);

                            // now set the multipart/mixed as the message body
                            message.Body = multiPart;
                        }
                    }
                    else
                    {
                        // The thumbnail was refused, so the body is rebuilt with the notice
                        // appended. The queued entry will then have IncludeThumbnail set to false.
                        StringBuilder messageText = new StringBuilder(notification.Comments);
                        messageText.AppendLine();
                        messageText.AppendLine();
                        messageText.Append("Jpeg attachment removed, lack of ressources. Too many thumbnails sent simultaneously!");

                        bodyPlainText = new TextPart("plain") { Text = messageText.ToString() };
                        message.Body = bodyPlainText;
                    }


                }

                //Queue message 
                lock (m_LockMail)
                {
                    // When the queue is full, the oldest mail is dropped. The thumbnail budget
                    // above assumed exactly this drop.
                    if (m_MailToSend.Count == m_MaxNumberOfQueuedMail)
                    {
                        m_MailToSend.RemoveAt(0);
                        Console.WriteLine("Notification service drops the oldest because the queue is full");
                    }
                    // IncludeThumbnail records whether a thumbnail slot was granted, and later
                    // SendEmail calls count it. It is true when the slot was granted even if the
                    // video service returned an empty stream.
                    m_MailToSend.Add(new MailInfo() { Notif = notification, Message = message, IncludeThumbnail = (notification.Thumbnail && includeThumbnail) });

                    // If the notification's workflow is registered, each event listed in its
                    // workflow info becomes one line of additional text. The lock is still held,
                    // so the last entry is the mail just added.
                    IWorkflowService wfService = ServiceManager.GetInstance().GetService("WorkflowService") as IWorkflowService;
                    if (null != wfService && wfService.IsWorkflowRegistered(notification.WorkflowName))
                    {
                        // Add notif workflow info in additional mail info
                        WorkflowInfo info = wfService.GetRegisteredWorkflowInfo(notification.WorkflowName);
                        StringBuilder stringBuilder = new StringBuilder();
                        foreach (EventManagerArgs arg in info.Notifications)
                        {
                            stringBuilder.AppendFormat(GenerateAdditionalMailMessage(arg));
                            stringBuilder.AppendLine();
                        }
                        (m_MailToSend[m_MailToSend.Count - 1] as MailInfo).AdditionalInfo = stringBuilder.ToString();
                    }


                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns an event into a single line naming the device, the trigger and fields from the
        /// event. It covers the topics returned by GetEventSinkInfo except "TimerExpired"
        /// arguments. For example, an "InputPin/StateChange" event gives "System: &lt;name&gt; -
        /// Trigger: Manual Discreet Changed, Source: &lt;source&gt;, Status: &lt;state&gt;". Any
        /// other topic gives an empty string.
        /// </summary>
        private string GenerateAdditionalMailMessage(EventManagerArgs args)
        {
            string deviceName = ServiceManager.GetInstance().GetPropertyDescription("system.devicename").Value as string;

            switch (args.TopicName)
            {
                case "System/OnAgentStarted":
                    return string.Format("System: {0} - Trigger: System bootup", deviceName);
                case "InputPin/StateChange":
                    return string.Format("System: {0} - Trigger: Manual Discreet Changed, Source: {1}, Status: {2}", deviceName, args.Source, args["state"]);
                case "VideoInput/MotionEvent":
                    return string.Format("System: {0} - Trigger: Motion Event, Source: {1}, Status: {2}", deviceName, args.Source, args["motion"]);
                case "TimerExpired":
                    return string.Format("System: {0} - Trigger: On Schedule", deviceName);
                case "VideoInput/VideoSignal":
                    return string.Format("System: {0} - Trigger: Video Signal Changed, Source: {1}, Status: {2}", deviceName, args.Source, args["state"]);
                case "System/DriveListChanged":
                    return string.Format("System: {0} - Trigger: Drive Changed, Status: {1}", deviceName, args["action"]);
                case "Devices/SimpleConnectionStateChanged":
                    return string.Format("System: {0} - Trigger: Camera Connection Changed, Source: {1}, Status: {2}", deviceName, args.Source, args["connectionState"]);
                case "System/CheckStorage":
                    return string.Format("System: {0} - Trigger: Drive Fault Detected, Source: {1}, Error Code: {2}", deviceName, args["drive"], args["code"]);
                case "System/OnLowMemory":
                    return string.Format("System: {0} - Trigger: Low Memory Detected, Level: {1}", deviceName, args["value"]);
                case "System/OnTemperatureError":
                    return string.Format("System: {0} - Trigger: Temperature Error Detected, Level: {1}", deviceName, args["value"]);
                case "Recorder/RecorderEnabledChanged":
                    return string.Format("System: {0} - Trigger: Recorder Disabled Detected, Source: {1}, Enabled: {2}", deviceName, args.Source, args["enabled"]);
                case "Devices/TamperingTriggered":
                    return string.Format("System: {0} - Trigger: Camera Tampering Detected, Source: {1}, Status: {2}", deviceName, args.Source, args["state"]);
                default:
                    return "";
            }
        }


        //This thread send the mail in a well paced manner to avoid overloading the SMTP Server
        void ProcessMailNotificationQueued()
        {
            // The system service is looked up once, when the thread starts.
            Common.ISystemService SystemService = (Ion.Framework.Core.ServiceManager.GetInstance().GetService("SystemService") as Common.ISystemService);

            while (false == m_StopProcessMailQueued)
            {
                try
                {
                    MailInfo info = null;
                    //Only doing few element at the time
                    lock (m_LockMail)
                    {
                        if (m_MailToSend.Count > 0)
                        {
                            info = m_MailToSend[0];
                            m_MailToSend.RemoveAt(0);
                        }
                    }

                    string from = null;
                    int retry = 0;
                    int sendPerMin = 0;
                    bool primaryEnabled = false;
                    bool secondaryEnabled = false;
                    // The mail configuration is read again on every pass, so changes to the
                    // servers, the sender, the rate or the retry count apply from the next pass.
                    SystemService.GetMailConfiguration(out primaryEnabled, out secondaryEnabled, out from, out sendPerMin, out retry);
                    if (null != info)
                    {
                        // Sender and recipient are added here rather than in SendEmail, so the
                        // From address always comes from the current configuration.
                        info.Message.From.Add(new MailboxAddress(from, from));
                        info.Message.To.Add(new MailboxAddress(info.Notif.SmtpTo, info.Notif.SmtpTo));

                        //Ajout de information
                        TextPart textPart = null;
                        // Finds the text part to extend: element 0 of the multipart built in
                        // SendEmail, or the body itself.
                        if (info.Message.Body is Multipart)
                        {
                            textPart = (info.Message.Body as Multipart)[0] as TextPart;
                        }
                        else
                        {
                            textPart = info.Message.Body as TextPart;
                        }

                        StringBuilder messageText = new StringBuilder(textPart.Text);
                        messageText.AppendLine();
                        messageText.AppendLine();
                        messageText.AppendLine("Additional information:");
                        messageText.AppendLine();
                        // Mails with no workflow info keep the empty default, so the "Additional
                        // information:" header is followed by an empty line.
                        messageText.AppendLine(info.AdditionalInfo);

                        textPart.Text = messageText.ToString();

                        bool sent = false;
                        // retry counts whole attempts, and the finally block decrements it on
                        // every pass, including the continue path. For example, with retry 3, the
                        // primary server enabled and failing, and the secondary disabled, there
                        // are three passes, retry reaches 0, and sent stays false. A retry of 0 or
                        // less makes no attempt.
                        while (retry > 0)
                        {
                            try
                            {
                                // When the primary server is disabled, the secondary is used
                                // alone if it is enabled.
                                if (primaryEnabled)
                                {
                                    // The primary server is tried first. The secondary is tried in
                                    // the same pass only when the primary fails and the secondary
                                    // is enabled. If both fail, the loop continues to the next
                                    // attempt.
                                    if (false == IonSmtpClient.SendOnPrimary(info.Message))
                                    {
                                        if (false == secondaryEnabled || false == IonSmtpClient.SendOnSecondary(info.Message))
                                        {
                                            continue;
                                        }
                                        sent = true;
                                        Console.WriteLine("Message sent to: {0} with secondary", info.Notif.SmtpTo);
                                        break;
                                    }
                                    sent = true;
                                    Console.WriteLine("Message sent to: {0} with primary", info.Notif.SmtpTo);
                                    break;
                                }
                                else if (secondaryEnabled && IonSmtpClient.SendOnSecondary(info.Message))
                                {
                                    sent = true;
                                    Console.WriteLine("Message sent to: {0} with secondary", info.Notif.SmtpTo);
                                    break;
                                }
                            }
                            finally
                            {
                                retry--;
                            }
                        }


                        // After all attempts fail, the mail is only logged and then dropped. It is
                        // not queued again.
                        if (false == sent)
                        {
                            Console.WriteLine("Message not sent to: {0}", info.Notif.SmtpTo);
                        }
                    }

                    // Integer division sets the pause. For example, 12 sends per minute gives
                    // 60/12 = 5, so 5000 ms. 40 gives 1, so 1000 ms. Any value above 60 gives 0
                    // ms.
                    int sendWaitms = (60 / sendPerMin) * 1000;
                    // The wait happens even when no mail was taken, so an empty queue is polled at
                    // the same interval. Shutdown's Set ends the wait early.
                    m_MailWaitEvent.WaitOne(sendWaitms, true);

                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// SMS notification action; does nothing.
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="context">the current running workflow execution context</param>
        public void SendSms(object value, IWorkflowContext context)
        {
            // Do Nothing for now
        }

        /// <summary>
        /// Web service notification action; does nothing.
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="context">the current running workflow execution context</param>
        public void InvokeWebService(object value, IWorkflowContext context)
        {
            // Do Nothing for now
        }

        /// <summary>
        /// Create Notification collection from parameter retrieved from database
        /// </summary>
        /// <returns>True if done otherwise false</returns>
        private bool CreateNotifications()
        {
            try
            {
                List<NotificationConfiguration> notifications = Service.Configuration.RetrieveList<NotificationConfiguration>("Notification");
                using (System.Transactions.TransactionScope scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    try
                    {
                        // Start at 1 because there is one default notification template
                        for (int i = 1; i < notifications.Count; i++)
                        {
                            Notification notification = new Notification(notifications[i]);
                            m_Notifications.Add(notification.ToString(), notification);
                            CreateOrUpdateWorkflow(notification);
                        }
                        scope.Complete();
                    }
                    catch
                    {
                        return false;
                    }
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Registers (again) the workflow that triggers the given notification.
        /// </summary>
        /// <param name="notification">The notification</param>
        private void CreateOrUpdateWorkflow(Notification notification)
        {
            IWorkflowService wfService = ServiceManager.GetInstance().GetService("WorkflowService") as IWorkflowService;
            if (wfService != null)
            {
                //If previously register, unregister it
                if (wfService.IsWorkflowRegistered(notification.WorkflowName))
                {
                    wfService.Unregister(notification.WorkflowName);
                }

                // Triggers is a comma-separated list. Each entry is "Source" or
                // "Source;StartTime", where Source is a NotificationTriggerSources name. For
                // example, "MotionRising;<time>,DiscreetIn" yields two entries.
                string[] triggerNotifications = notification.Triggers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (null != triggerNotifications && 0 < triggerNotifications.Length)
                {
                    WorkflowBuilder workflowBuilder;
                    WorkflowStateBuilder mainState;
                    ActionBuilder actionGroup;

                    // Create action list
                    // 1. Send email
                    ActionBuilder sendMailAction;

                    // 2. Set state
                    ActionBuilder setStateAction;

                    // List of all condition group for event source associted with their start time
                    Dictionary<string, ConditionGroupBuilder> eventSinks = new Dictionary<string, ConditionGroupBuilder>();

                    // List of all unique start time
                    List<string> startTimes = new List<string>();

                    //*********************************
                    // Create workflow
                    workflowBuilder = new WorkflowBuilder(notification.WorkflowName);
                    // The workflow has the shape: state TriggerDetection, whose event sinks are
                    // combined with Or, runs a group that calls SendEmail and then moves to the
                    // state Final.
                    workflowBuilder.InitialState = "TriggerDetection";
                    workflowBuilder.FinalState = "Final";
                    workflowBuilder.Style = WorkflowStyle.EventDriven.ToString();
                    workflowBuilder.FriendlyName = string.Format("Notification {0} associated workflow", notification.ToString());
                    workflowBuilder.SupportedProduct = "*";
                    // This property carries the dictionary key that SendEmail reads from the
                    // workflow context.
                    workflowBuilder.AddProperty("NotificationId", notification.ToString());

                    // Main working state
                    mainState = new WorkflowStateBuilder("TriggerDetection", StateOperator.Or);

                    // Build action
                    sendMailAction = new ActionBuilder("SendMail", ActionTypes.ServiceInvoke);
                    // The action invokes this service's SendEmail by service identifier and method
                    // name.
                    sendMailAction.AddProperty("Identifier", PropertyTypes.String, "NotificationService");
                    sendMailAction.AddProperty("MethodName", PropertyTypes.String, "SendEmail");

                    setStateAction = new ActionBuilder("SetState", ActionTypes.SetState);
                    setStateAction.AddProperty("NextStateName", PropertyTypes.String, "Final");

                    // Build state trigger for each notification
                    foreach (string trigger in triggerNotifications)
                    {
                        string[] notificationInfo = trigger.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        // Enum.Parse throws on a name that is not a trigger source. The exception
                        // leaves this method and reaches the caller's catch.
                        NotificationTriggerSources source = (NotificationTriggerSources)Enum.Parse(typeof(NotificationTriggerSources), notificationInfo[0]);
                        switch (source)
                        {
                            case NotificationTriggerSources.Undefined:
                                break;

                            // A scheduled trigger fires from a daily timer at the notification's
                            // StartTime, with the workflow window open for the whole day.
                            case NotificationTriggerSources.Scheduled:
                                {
                                    // Set the Timer
                                    mainState.SetDailyTimer(notification.StartTime);

                                    workflowBuilder.StartTime = "00:00:00";
                                    workflowBuilder.EndTime = "23:59:59";
                                }
                                break;

                            default:
                                {
                                    // Other sources use the notification's own time window. When
                                    // Scheduled and other sources are mixed, whichever entry comes
                                    // last sets StartTime and EndTime.
                                    workflowBuilder.StartTime = notification.StartTime;
                                    workflowBuilder.EndTime = notification.EndTime;

                                    // The optional second field is collected once into startTimes.
                                    // That list is shared by every event sink added below.
                                    string startTime = (notificationInfo.Length > 1 ? notificationInfo[1] : string.Empty);
                                    if (!string.IsNullOrEmpty(startTime) && !startTimes.Contains(startTime))
                                    {
                                        startTimes.Add(startTime);
                                    }

                                    string conditionType = null;
                                    string conditionValue = null;
                                    bool expectedResult = true;
                                    string eventSinkInfo = GetEventSinkInfo(source, out conditionType, out conditionValue, out expectedResult);

                                    // Triggers that map to the same topic share one Or group. For
                                    // example, DiscreetRising and DiscreetFalling both map to
                                    // "InputPin/StateChange" and become two conditions of that one
                                    // group.
                                    ConditionGroupBuilder eventSink = null;
                                    if (!eventSinks.ContainsKey(eventSinkInfo))
                                    {
                                        eventSink = new ConditionGroupBuilder(Operator.Or);
                                        eventSinks[eventSinkInfo] = eventSink;
                                    }
                                    else
                                    {
                                        eventSink = eventSinks[eventSinkInfo];
                                    }

                                    eventSink.AddCondition(source.ToString(), conditionType, conditionValue, expectedResult);
                                }
                                break;
                        }
                    }

                    // Each distinct topic becomes one event sink carrying all collected start
                    // times.
                    foreach (KeyValuePair<string, ConditionGroupBuilder> eventSink in eventSinks)
                    {
                        mainState.AddEventSink(eventSink.Key, startTimes, eventSink.Value);
                    }

                    actionGroup = new ActionBuilder("Action", ActionTypes.Group);
                    actionGroup.AddAction(sendMailAction);
                    actionGroup.AddAction(setStateAction);

                    mainState.AddActions(actionGroup);
                    workflowBuilder.AddState(mainState);

                    // Main working state
                    WorkflowStateBuilder finalState = new WorkflowStateBuilder("Final");
                    workflowBuilder.AddState(finalState);

                    // The workflow is registered from its built text and then started by name.
                    wfService.Register(workflowBuilder.ToString(), false);
                    wfService.Start(notification.WorkflowName);
                }
            }
        }


        /// <summary>
        /// Unregisters the workflow of the given notification.
        /// </summary>
        /// <param name="notification">The notification</param>
        private void RemoveWorkflow(Notification notification)
        {
            IWorkflowService wfService = ServiceManager.GetInstance().GetService("WorkflowService") as IWorkflowService;
            if (wfService != null)
            {
                wfService.Unregister(notification.WorkflowName);
            }
        }

        /// <summary>
        /// Return the eventSinkInfo and Condition information for the give triggerSource.
        /// </summary>
        /// <param name="triggerSource">The triggerSource</param>
        /// <param name="conditionType">The condition type, empty if none</param>
        /// <param name="conditionValue">The condition value, empty if none</param>
        /// <param name="expectedResult">The expected condition result</param>
        /// <returns>The event topic to listen to</returns>
        private string GetEventSinkInfo(NotificationTriggerSources triggerSource, out string conditionType, out string conditionValue, out bool expectedResult)
        {
            conditionType = string.Empty;
            conditionValue = string.Empty;
            expectedResult = true;

            switch (triggerSource)
            {
                case NotificationTriggerSources.LogOn:
                    return "System/OnAgentStarted";

                // Discrete
                case NotificationTriggerSources.DiscreetIn:
                    return "InputPin/StateChange";

                case NotificationTriggerSources.DiscreetFalling:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.InputPinOnDetectionCondition;
                    expectedResult = false;
                    return "InputPin/StateChange";

                case NotificationTriggerSources.DiscreetRising:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.InputPinOnDetectionCondition;
                    expectedResult = true;
                    return "InputPin/StateChange";

                // Motion
                case NotificationTriggerSources.MotionIn:
                    return "VideoInput/MotionEvent";

                case NotificationTriggerSources.MotionFalling:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.MotionOnDetectionCondition;
                    expectedResult = false;
                    return "VideoInput/MotionEvent";

                case NotificationTriggerSources.MotionRising:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.MotionOnDetectionCondition;
                    expectedResult = true;
                    return "VideoInput/MotionEvent";

                case NotificationTriggerSources.Scheduled:
                    return "TimerExpired";

                // Signals
                case NotificationTriggerSources.VideoSignalLoss:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.VideoSignalLossDetectionCondition;
                    expectedResult = true;
                    return "VideoInput/VideoSignal";

                case NotificationTriggerSources.VideoSignalGain:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.VideoSignalLossDetectionCondition;
                    expectedResult = false;
                    return "VideoInput/VideoSignal";

                // Drive Remove or Added
                case NotificationTriggerSources.DriveInserted:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.DriveRemovedDetectionCondition;
                    expectedResult = false;
                    return "System/DriveListChanged";

                case NotificationTriggerSources.DriveRemoved:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.DriveRemovedDetectionCondition;
                    expectedResult = true;
                    return "System/DriveListChanged";

                // Camera has been dis/connected
                case NotificationTriggerSources.CameraUnPlugged:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.CameraSignalLossDetectionCondition;
                    expectedResult = true;
                    return "Devices/SimpleConnectionStateChanged";

                case NotificationTriggerSources.CameraPlugged:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.CameraSignalLossDetectionCondition;
                    expectedResult = false;
                    return "Devices/SimpleConnectionStateChanged";

                case NotificationTriggerSources.DriveFailure:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.DriveFaultDetectionCondition;
                    expectedResult = true;
                    return "System/CheckStorage";

                case NotificationTriggerSources.LowMemory:
                    return "System/OnLowMemory";

                case NotificationTriggerSources.TemperatureError:
                    return "System/OnTemperatureError";

                case NotificationTriggerSources.RecorderDisabled:
                    conditionType = ConditionTypes.TypedCondition;
                    conditionValue = TypedConditions.RecorderDisabledDetectionCondition;
                    expectedResult = true;
                    return "Recorder/RecorderEnabledChanged";

                case NotificationTriggerSources.TamperingActivated:
                    return "Devices/TamperingTriggered";

                default:
                    return triggerSource.ToString();

            }
        }

        /// <summary>
        /// Lists the same two handlers that carry EventSubscriberAttribute above, bound to the same
        /// topics.
        /// </summary>
        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("System/OnServiceRegistered",     new Action<object, string, EventArgs>(OnServiceRegistered)),
                new EventSubscriberAttribute("System/OnAgentStarted",          new Action<object, string, EventArgs>(OnAgentStarted))

            }.GetEnumerator();
        }
    }

    /// <summary>
    /// Helper class for mail and thumbnail information
    /// </summary>
    class MailInfo
    {
        /// <summary>
        /// The notification whose SmtpTo the mail thread uses as the recipient.
        /// </summary>
        public Notification Notif;
        public MimeMessage Message;
        /// <summary>
        /// Whether a thumbnail slot was granted. Used by SendEmail to count thumbnails in the
        /// queue.
        /// </summary>
        public bool IncludeThumbnail;
        /// <summary>
        /// Empty by default. SendEmail fills it only when the notification's workflow is
        /// registered.
        /// </summary>
        public string AdditionalInfo = string.Empty;
        /// <summary>
        /// Set in UTC when the entry is created.
        /// </summary>
        public DateTime TriggeredDate = DateTime.UtcNow;
    }
}
