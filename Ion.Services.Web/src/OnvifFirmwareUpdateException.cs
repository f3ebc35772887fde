/*
 * Declares a serializable exception with a parameterless constructor and one that passes its
 * message to System.Exception.
 */
using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;

namespace Ion.Services.Web
{
  /// <summary>
  /// This exception is thrown when a firmware update fails
  /// </summary>
  [Serializable]
  public class OnvifFirmwareUpdateException : global::System.Exception
  {
    public OnvifFirmwareUpdateException()
    {
    }

    public OnvifFirmwareUpdateException(string message)
        : base(message)
    {
    }
  }
}
