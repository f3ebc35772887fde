/*
 * Event data for WorkflowCompleted, carrying the workflow that reached its final state.
 */
using System;
using Ion.Framework.Core;

namespace Ion.Framework
{
    public class WorkflowCompletedEventArgs : EventArgs
    {
        private IWorkflow m_Workflow;
        public WorkflowCompletedEventArgs(IWorkflow workflow)
        {
            m_Workflow = workflow;
        }

        public IWorkflow Workflow
        {
            get
            {
                return m_Workflow;
            }
        }
    }
}
