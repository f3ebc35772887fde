/*
 * Runs XML-defined workflows against every event the service receives. Initialize loads and starts
 * supported scripts from the scripts directory, then starts a background thread. The catch-all
 * subscriber only queues events; that thread dequeues each one and hands it to every workflow
 * whose UTC date and time-of-day windows contain the current time. The workflow dictionary is
 * shared by the thread and the public methods and guarded by a static ReaderWriterLock, and most
 * failures around it are swallowed. Persistent registrations are written as files in the scripts
 * directory and deleted on Unregister, while Validate reports health by checking that the thread's
 * loop counter moved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using System.Threading;

namespace Ion.Services.Core
{
    [DisplayName("WorkflowService")]
    [Description("WorkflowService description")]
    [ServiceIdentifier("WorkflowService")]
    [ServiceConfiguration("Ion.Services.Core.Data.WorkflowServiceConfiguration, Ion.Services.Core")]
    [ServiceCategory("22B3803F-7316-4f32-9130-7A581D485EF7")]
    [ServiceVersion("1.0")]
    [HealthCheck("WorkflowService", "Workflow Service", "internalservice", HealthCheckState.unknown)]
    public class WorkflowService : BaseService, IWorkflowService, IEventSubscribers
    {
        /// <summary>
        /// Static and public, so every instance and outside code share this one lock over
        /// m_Workflows; each acquisition waits up to m_Timeout.
        /// </summary>
        public static ReaderWriterLock s_ReaderWriterLock = new ReaderWriterLock();

        Dictionary<string, IWorkflow> m_Workflows = new Dictionary<string, IWorkflow>();
        /// <summary>
        /// Filled by ProcessEvents and drained by the background thread in
        /// ProcessNotificationQueued.
        /// </summary>
        SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>();
        /// <summary>
        /// Checked by the loop on each pass; once it is set, the thread exits after at most one
        /// more dequeue timeout.
        /// </summary>
        bool m_StopProcessNotificationQueued = false;
        /// <summary>
        /// -1 means no processing thread is running.
        /// </summary>
        int m_ThreadId = -1;
        int m_Timeout = 2000; // milliseconds
        /// <summary>
        /// Incremented by the processing thread on each pass and compared by Validate with
        /// m_LastLoopCount.
        /// </summary>
        int m_LoopCount = 0;
        int m_LastLoopCount = -1;

        public WorkflowService()
        {
        }

        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(new string[] { "WorkflowServiceConfiguration.xml" }, new string[] { "WorkflowServiceConfiguration" }, Resource.ResourceManager);

                // The service configuration is read only after the database exists; failure of
                // either step leaves the service critical.
                m_Configuration = Framework.Service.Configuration.Retrieve("WorkflowService", GetType().Name, typeof(Data.WorkflowServiceConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
                return false;
            }

            return true;
        }

        public override bool Initialize()
        {
            try
            {
                if (base.Initialize())
                {
                    DirectoryInfo scripts = EnvironmentInfo.GetScriptsDirectory();
                    FileInfo[] allScriptFiles = scripts.GetFiles("*.xml");
                    foreach (FileInfo file in allScriptFiles)
                    {
                        // Each script file is parsed; unsupported ones are dropped, and supported
                        // ones are started and registered without persistence, since their file
                        // already exists.
                        Workflow workflow = new Workflow(file.FullName);
                        if (workflow.IsCurrentProductSupported)
                        {
                            workflow.Start();

                            InternalRegister(workflow, false);
                        }
                    }

                    // Create and start thread to process queued events
                    m_StopProcessNotificationQueued = false;
                    // The thread starts only after the scripts are registered, so the first
                    // dequeued event already reaches them.
                    m_ThreadId = ThreadManager.GetInstance().CreateThread("WorkflowServiceProcessEvents", new ThreadStart(ProcessNotificationQueued), true, null);

                    // Update HealthCheck state
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Service, "Initialization error", ex);
            }

            // Update HealthCheck state
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            // Reached when base.Initialize returns false or any step throws.
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            return false;
        }

        public override bool Validate()
        {
            bool bRet = false;

            if (IsServiceEnabled())
            {
                // True only if the loop advanced since the previous call; the first call passes
                // because m_LastLoopCount starts at -1 and the count is never negative. Because
                // the dequeue times out, an idle thread still advances the count, so unchanged
                // values across calls make Validate report false.
                if (m_LastLoopCount != m_LoopCount)
                {
                    bRet = true;
                }
                m_LastLoopCount = m_LoopCount;
            }
            else
            {
                // A disabled service always counts as valid.
                bRet = true;
            }

            return bRet;
        }

        public override void Shutdown()
        {
            base.Shutdown();
            Dispose();
        }

        public override bool IsServiceEnabled()
        {
            return ProductManager.GetInstance().IsFeatureSupported("workflow").GetValueOrDefault();
        }

        public override void Dispose()
        {
            // The thread is stopped before the workflows are disposed, so it no longer passes them
            // events.
            if (m_ThreadId != -1)
            {
                m_StopProcessNotificationQueued = true;
                ThreadManager.GetInstance().StopThread(m_ThreadId, m_Timeout);
                m_ThreadId = -1;
            }

            base.Dispose();

            // Disposes every registered workflow under the reader lock; any exception, including a
            // lock timeout, is swallowed.
            s_ReaderWriterLock.AcquireReaderLock(m_Timeout);
            try
            {
                foreach (KeyValuePair<string, IWorkflow> kvp in m_Workflows)
                {
                    IWorkflow workflow = kvp.Value;

                    ((Workflow)workflow).Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsReaderLockHeld)
                    s_ReaderWriterLock.ReleaseReaderLock();
            }
        }

        void ProcessNotificationQueued()
        {
            while (!m_StopProcessNotificationQueued)
            {
                // Wrap around
                if (m_LoopCount == int.MaxValue)
                {
                    // Resetting before the increment keeps the count from overflowing; it restarts
                    // at 1.
                    m_LoopCount = 0;
                }
                // Used by validate() to check the health of the thread
                m_LoopCount++;

                try
                {
                    EventManagerArgs eventManagerArgs = m_EventQueue.DequeueBlock(1000); // 1 second

                    // Null means the dequeue timed out, so the loop goes round and checks the stop
                    // flag.
                    if (eventManagerArgs == null)
                    {
                        continue;
                    }

                    // A lock timeout or any workflow exception drops the current event; the
                    // finally releases the lock only if it was taken.
                    s_ReaderWriterLock.AcquireReaderLock(m_Timeout);
                    foreach (KeyValuePair<string, IWorkflow> kvp in m_Workflows)
                    {
                        Workflow workflow = kvp.Value as Workflow;
                        DateTime now = DateTime.UtcNow;
                        // Both windows are inclusive and in UTC: a workflow set from 08:00 to
                        // 17:00 sees an event at 17:00:00 but not at 17:00:01.
                        if (now >= workflow.StartDate && now <= workflow.EndDate)
                        {
                            TimeSpan time = now.TimeOfDay;
                            if (time >= workflow.StartTime && time <= workflow.EndTime)
                            {
                                workflow.Evaluator.ProcessNotification(eventManagerArgs);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (s_ReaderWriterLock.IsReaderLockHeld)
                        s_ReaderWriterLock.ReleaseReaderLock();
                }
            }
        }

        // This handler will capture all notifications and events
        [EventSubscriber("*")]
        void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Only enqueues, so the publisher is not held up by workflow evaluation; the cast
            // requires every event to be an EventManagerArgs.
            m_EventQueue.Enqueue((EventManagerArgs)e);
        }

        public void Register(IWorkflow workflow, bool persistent)
        {
            InternalRegister(workflow, persistent);
        }

        public void Register(string workflow, bool persistent)
        {
            // A null resolver stops the parser from fetching external resources while loading the
            // supplied text; malformed XML throws to the caller.
            XmlDocument doc = new XmlDocument() { XmlResolver = null };
            doc.LoadXml(workflow);
            Workflow tempWorkflow = new Workflow(doc.DocumentElement);

            Register(tempWorkflow, persistent);
        }

        /// <summary>
        /// Registers a workflow for this run only (IWorkflowService); it is not stored.
        /// </summary>
        public void Register(IWorkflow workflow)
        {
            Register(workflow, false);
        }

        /// <summary>
        /// Registers a workflow given as XML for this run only (IWorkflowService); it is not stored.
        /// </summary>
        public void Register(string workflow)
        {
            Register(workflow, false);
        }

        public void Unregister(string name)
        {
            s_ReaderWriterLock.AcquireWriterLock(m_Timeout);
            try
            {
                // A missing name makes the indexer throw, which is swallowed; the script file is
                // still deleted below if it exists.
                Workflow workflow = m_Workflows[name] as Workflow;
                if (workflow != null)
                {
                    m_Workflows.Remove(name);
                    workflow.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsWriterLockHeld)
                    s_ReaderWriterLock.ReleaseWriterLock();
            }

            // A name that resolves outside the scripts directory yields null, so no file outside
            // it is deleted.
            string name2 = GetScriptFilePath(name);
            if (name2 != null && TransactedFile.Exists(name2))
            {
                File.Delete(name2);
            }
        }

        public List<WorkflowInfo> GetRegisteredWorkflowInfo()
        {
            List<WorkflowInfo> workflowList = new List<WorkflowInfo>();
            s_ReaderWriterLock.AcquireReaderLock(m_Timeout);
            try
            {
                foreach (KeyValuePair<string, IWorkflow> kvp in m_Workflows)
                {
                    Workflow workflow = kvp.Value as Workflow;
                    // Properties and notifications are copied into new collections, so later
                    // workflow activity does not change the caller's copies; an exception partway
                    // returns the workflows gathered so far.
                    workflowList.Add(
                        new WorkflowInfo(
                            workflow.Name,
                            workflow.FriendlyName,
                            new Dictionary<string, IProperty>(workflow.Context.Properties),
                            new List<EventManagerArgs>(workflow.Context.Notifications)
                        )
                    );
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsReaderLockHeld)
                    s_ReaderWriterLock.ReleaseReaderLock();
            }

            return workflowList;
        }

        public WorkflowInfo GetRegisteredWorkflowInfo(string workflowName)
        {
            s_ReaderWriterLock.AcquireReaderLock(m_Timeout);
            try
            {
                if (m_Workflows.ContainsKey(workflowName))
                {
                    Workflow workflow = m_Workflows[workflowName] as Workflow;
                    // Returns null when the name is absent or reading the workflow throws.
                    return new WorkflowInfo(
                        workflow.Name,
                        workflow.FriendlyName,
                        new Dictionary<string, IProperty>(workflow.Context.Properties),
                        new List<EventManagerArgs>(workflow.Context.Notifications)
                    );
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsReaderLockHeld)
                    s_ReaderWriterLock.ReleaseReaderLock();
            }

            return null;
        }

        public bool IsWorkflowRegistered(string name)
        {
            s_ReaderWriterLock.AcquireWriterLock(m_Timeout);
            try
            {
                // A missing name throws and is caught, giving false; an entry that is not a
                // Workflow also gives false.
                object workflow = m_Workflows[name];
                if (workflow is Workflow)
                {
                    return true;
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsWriterLockHeld)
                    s_ReaderWriterLock.ReleaseWriterLock();
            }

            return false;
        }

       public void Start(string name)
        {
            s_ReaderWriterLock.AcquireWriterLock(m_Timeout);
            try
            {
                // Unknown names are ignored silently.
                Workflow workflow = m_Workflows[name] as Workflow;
                if (workflow != null)
                {
                    workflow.Start();
                }
            }
            catch
            {
            }
            finally
            {
                if (s_ReaderWriterLock.IsWriterLockHeld)
                    s_ReaderWriterLock.ReleaseWriterLock();
            }
        }

        void OnWorkflowCompleted(object sender, WorkflowCompletedEventArgs args)
        {
            Workflow workflow = args.Workflow as Workflow;
            m_Logger.Log(TraceModule.Workflow, TraceLevel.Status, "Workflow {0} executed. ", workflow.Name);
            // RunOnce workflows are unregistered, which also deletes their script file; Continuous
            // ones are reset to run again; other styles are left as they are.
            if (workflow.Style == WorkflowStyle.RunOnce)
            {
                Unregister(workflow.Name);
            }
            else if (workflow.Style == WorkflowStyle.Continuous)
            {
                workflow.Reset();
            }
        }

        static string GetScriptFilePath(string name)
        {
            string baseDir = Path.GetFullPath(EnvironmentInfo.GetScriptsDirectory().FullName);
            // Resolves the name against the scripts directory and rejects any path outside it.
            // With base /base/scripts, 'a' gives /base/scripts/a.xml, while '../a' gives
            // /base/a.xml and returns null.
            string path = Path.GetFullPath(Path.Combine(baseDir, name + ".xml"));
            // Appending the separator keeps a sibling such as scripts2 from passing the prefix
            // test; the comparison ignores case.
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? path : null;
        }

        void InternalRegister(IWorkflow workflow, bool persistent)
        {
            string scriptPath = null;
            if (persistent)
            {
                // The path is checked before touching the registry, so an invalid name throws
                // without registering anything.
                scriptPath = GetScriptFilePath(workflow.Name);
                if (scriptPath == null)
                {
                    throw new ArgumentException("Invalid workflow name", "workflow");
                }
            }

            s_ReaderWriterLock.AcquireWriterLock(m_Timeout);
            try
            {
                // Assigning by name replaces any workflow already registered under it.
                m_Workflows[workflow.Name] = workflow;
            }
            finally
            {
                if (s_ReaderWriterLock.IsWriterLockHeld)
                    s_ReaderWriterLock.ReleaseWriterLock();
            }

            (workflow as Workflow).WorkflowCompleted += OnWorkflowCompleted;

            if (persistent)
            {
                // The script is written from workflow.ToString() with the CreateNew option, after
                // the workflow is already registered.
                using (StreamWriter fileWriter = new StreamWriter(TransactedFile.CreateFileStream(scriptPath, TransactedFile.CreationOption.CreateNew)))
                {
                    fileWriter.Write(workflow.ToString());
                    fileWriter.Close();
                }
            }
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Declares the single subscription: all topics ('*') routed to ProcessEvents.
            return (new List<EventSubscriberAttribute>() { new EventSubscriberAttribute("*", ProcessEvents) }).GetEnumerator();
        }
    }
}
