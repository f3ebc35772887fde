/*
 * Carries everything needed for one SOAP call as public mutable fields: request and response
 * namespaces and types, action and reply action, host and port, credentials, the request object,
 * the ONVIF service name, timeout, keep-alive and the WS-Security timestamp.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ion.OnVif.Client;

public class SoapCallHelper
{
  public string RequestNamespace;
  public string ResponseNamespace;
  public string Action;
  public string ReplyAction;
  public Type RequestType;
  public Type ResponseType;
  public string Host;
  public int Port;
  public string Username;
  public string Password;
  public object RequestObject;
  public string OnVifService;
  public int Timeout;
  public bool KeepAlive;
  /// <summary>
  /// A DateTime value type, so an unset field holds DateTime.MinValue rather than null.
  /// </summary>
  public DateTime WSSecurityDateTime;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public SoapCallHelper()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static SoapCallHelper()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    EmbeddedResources.ResourceResolver.Initialize();
  }
}
