/*
 * Declares a lock object and a cached instance for GetInstance, together with readers typed to
 * turn fault text or an XmlReader into a SoapException, fault-code XmlQualifiedName values and
 * SoapFaultSubCode chains. ReadSoap12FaultCodesRecursive takes a depth argument for nested
 * subcodes. The static constructor runs CcHZl53jD, ResourceResolver.Initialize and CR8463WzB1EFh,
 * then sets both static fields.
 */
using System.Runtime.CompilerServices;
using System.Web.Services.Protocols;
using System.Xml;

namespace Ion.OnVif.Client;

public class SoapHelper
{
  /// <summary>
  /// Created in the static constructor. The runtime runs that constructor before any static member
  /// is used, so anything that locks on this object finds it already set.
  /// </summary>
  private static object s_LockObject;
  private static SoapHelper s_SoapHelper;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static SoapHelper GetInstance() => null;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public SoapException ParseException(string exception) => null;

  [MethodImpl(MethodImplOptions.NoInlining)]
  private SoapException ReadSoapException(XmlReader reader) => null;

  [MethodImpl(MethodImplOptions.NoInlining)]
  private XmlQualifiedName ReadSoap12FaultCode(XmlReader reader,
                                               out SoapFaultSubCode subcode)
  {
    // An out parameter must be assigned on every return path, so subcode is set even when no fault
    // code is produced.
    subcode = null;
    return null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private SoapFaultSubCode ReadSoap12FaultCodesRecursive(XmlReader reader,
                                                         int depth)
  {
    return null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private XmlQualifiedName ReadFaultCode(XmlReader reader) => null;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public SoapHelper()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static SoapHelper()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    EmbeddedResources.ResourceResolver.Initialize();
    cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.CR8463WzB1EFh();
    s_LockObject = new object();
    // Starts empty, so a cached instance exists only after something assigns this field.
    s_SoapHelper = null;
  }
}
