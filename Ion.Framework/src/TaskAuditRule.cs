/*
 * Represents one audit entry for tasks: AuditRule stores identity, mask, inheritance and audit
 * flags.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace Ion.Framework
{
    namespace Helpers
    {
        public sealed class TaskAuditRule : AuditRule
        {
            internal TaskAuditRule(IdentityReference identity, int accessMask, bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags flags)
                : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, flags)
            {
            }

            public TaskRights TaskRights
            { 
                // Reads the stored access mask back as TaskRights flags; no bits are checked or
                // removed.
                get { return (TaskRights)AccessMask; }
            }
        }
    }
}
