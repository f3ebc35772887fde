/*
 * Event handler signature that carries WorkflowCompletedEventArgs in the usual sender-and-args
 * pattern.
 */
namespace Ion.Framework
{
    public delegate void WorkflowCompletedEventHandler(object sender, WorkflowCompletedEventArgs args);
}
