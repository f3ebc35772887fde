/*
 * Groups a list of function key ids; the constructor keeps the given list reference rather than
 * copying it.
 */
using System.Collections.Generic;

namespace Ion.Services.Core.Common.FunctionKeyScenario
{
    public class FKGroup
    {
        public FKGroup(List<int> ids)
        {
            KeyIds = ids;
        }

        public List<int> KeyIds { get; }
    }
}
