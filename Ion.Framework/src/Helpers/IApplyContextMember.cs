/*
 * Contract for applying a list of named elements, returning a bool result.
 */
using System.Collections.Generic;

namespace Ion.Framework.Helpers
{
    public interface IApplyContextMember
    {
        bool Apply(List<string> ElementsToApply);
    }
}
