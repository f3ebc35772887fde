/*
 * Declares a boolean test evaluated against a workflow context and named arguments.
 */
using System.Collections.Generic;

namespace Ion.Framework {
    public interface ICondition {
        bool Evaluate(IWorkflowContext context, Dictionary<string, object> args);
    }
}
