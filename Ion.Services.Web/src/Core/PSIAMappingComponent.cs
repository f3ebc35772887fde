/*
 * Two enums: kinds of PSIA mapping component, and attribute access direction.
 */
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.Core
{
    enum PSIAMappingComponentType { service, action, resource, resourcelist, selection, alert };
    enum PSIAComponentAttributeAccessDirection { get, set, getset };
}
