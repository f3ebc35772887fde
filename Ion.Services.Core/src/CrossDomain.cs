using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security;
using Ion.Framework;

namespace Ion.Services.Core
{
    /// <summary>
    /// The service types whose code may read the security settings of AccessControlService: the
    /// services the service manager loads (IService).
    /// </summary>
    internal static class CrossDomainController
    {
        public static IEnumerable<Type> LoadedServiceTypes
        {
            get { return new[] { typeof(IService) }; }
        }
    }

    /// <summary>
    /// Checks that a member is reached through service code: some caller on the stack, other than
    /// the checked member's own class, must be one of the given service types.
    /// </summary>
    internal static class CrossDomain
    {
        public static void VerifyFromService(IEnumerable<Type> serviceTypes)
        {
            var frames = new StackTrace(1, false).GetFrames() ?? new StackFrame[0];
            var checkedType = frames.Length > 0 ? frames[0].GetMethod()?.DeclaringType : null;
            var types = serviceTypes.ToList();

            foreach (var frame in frames.Skip(1))
            {
                var caller = frame.GetMethod()?.DeclaringType;
                if (caller != null && caller != checkedType && types.Any(t => t.IsAssignableFrom(caller)))
                {
                    return;
                }
            }

            throw new SecurityException("The security settings are only reachable through the services.");
        }
    }
}
