/*
 * Ties a reflected property to optional delegates and target service names; any delegate field
 * left unset is null and throws if invoked.
 */
using System;
using System.Reflection;

namespace Ion.Framework
{
    public class PropertyRegInfo
    {
        public PropertyInfo PropInfo;
        public Func<bool> IsAvailable;
        public Func<string> DynamicPossibleValues;
        public Func<bool> PublicValueDynamic;
        public string TargetHttpService;
        public string TargetService;
    }
}
