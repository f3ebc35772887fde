/*
 * Workflow service registered as "WorkflowService" whose members keep no state and do no work. Its
 * lifecycle overrides report success and do nothing else. Register, Unregister, Start and the
 * event handlers have empty bodies. Both info queries and GetEventSubscribers return null, and
 * IsWorkflowRegistered returns true for any name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    /// <summary>
    /// These attributes declare the service's health check, category, version, configuration type,
    /// identifier and display texts.
    /// </summary>
    [HealthCheck("WorkflowService", "Workflow Service", "internalservice", default(HealthCheckState))]
    [ServiceCategory("22B3803F-7316-4f32-9130-7A581D485EF7")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.WorkflowServiceConfiguration, Ion.Services.Core")]
    [ServiceIdentifier("WorkflowService")]
    [DisplayName("WorkflowService")]
    [Description("WorkflowService description")]
    public class WorkflowService : BaseService, IWorkflowService, IEventSubscribers
    {
        private static ReaderWriterLock s_ReaderWriterLock = new ReaderWriterLock();

        public WorkflowService()
        {
        }

        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            return true;
        }

        public override bool Initialize()
        {
            return true;
        }

        public override bool Validate()
        {
            return true;
        }

        public override void Shutdown()
        {
        }

        public override bool IsServiceEnabled()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        private void ProcessNotificationQueued()
        {
        }

        /// <summary>
        /// Subscribed with the topic pattern "*". The body ignores every event it receives.
        /// </summary>
        [EventSubscriber("*")]
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
        }

        public void Register(IWorkflow workflow, bool persistent)
        {
        }

        public void Register(string workflow, bool persistent)
        {
        }

        public void Unregister(string name)
        {
        }

        public List<WorkflowInfo> GetRegisteredWorkflowInfo()
        {
            // Returns null and not an empty list, so callers must check for null before iterating.
            return null;
        }

        public WorkflowInfo GetRegisteredWorkflowInfo(string workflowName)
        {
            return null;
        }

        public bool IsWorkflowRegistered(string name)
        {
            // Returns true for every name, including names that were never registered.
            return true;
        }

        public void Start(string name)
        {
        }

        private void OnWorkflowCompleted(object sender, WorkflowCompletedEventArgs args)
        {
        }

        private void InternalRegister(IWorkflow workflow, bool persistent)
        {
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null, so no subscriber attributes are provided to a caller.
            return null;
        }
    }
}
