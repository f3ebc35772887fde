/*
 * Carries one principal's identifier, KId and PrincipalType, with no JSON name attributes on its
 * properties.
 */
using System;

namespace Ion.Lantedor.Client.Data
{
    public class OutboundMemberOfPrincipalModel
    {
        public string PrincipalId { get; set; }

        public string KId { get; set; }

        public PrincipalType Type { get; set; }
    }
}
