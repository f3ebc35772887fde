/*
 * Declares an And/Or operator, name/value properties, and a workflow context holding properties by
 * name, notifications and a reset.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public enum Operator
    {
        And,
        Or,
    }

    public interface IWorkflowContext
    {
        Dictionary<string, IProperty> Properties { get; }
        List<EventManagerArgs> Notifications { get; }
        void ResetNotifications();
    }

    public interface IProperty
    {
        string Name { get; set; }
        object Value { get; set; }
    }
}
