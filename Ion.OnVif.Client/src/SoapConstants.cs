/*
 * Provides the SOAP 1.2 envelope namespace, with nested Attribute, Element and Code classes, all
 * with private constructors. Each of the four static constructors runs CcHZl53jD and
 * ResourceResolver.Initialize, so whichever is touched first subscribes the resource handler.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ion.OnVif.Client;

public class SoapConstants
{
  /// <summary>
  /// The W3C SOAP 1.2 envelope namespace. SOAP 1.1 uses a different URI.
  /// </summary>
  public const string SoapNamespace = "http://www.w3.org/2003/05/soap-envelope";

  [MethodImpl(MethodImplOptions.NoInlining)]
  private SoapConstants()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static SoapConstants()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    EmbeddedResources.ResourceResolver.Initialize();
  }

  /// <summary>
  /// This nested class has its own static constructor, so its initialization runs independently of
  /// SoapConstants.
  /// </summary>
  internal class Attribute
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Attribute()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Attribute()
    {
      btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
      EmbeddedResources.ResourceResolver.Initialize();
    }
  }

  internal class Element
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Element()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Element()
    {
      btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
      EmbeddedResources.ResourceResolver.Initialize();
    }
  }

  internal class Code
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Code()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Code()
    {
      btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
      EmbeddedResources.ResourceResolver.Initialize();
    }
  }
}
