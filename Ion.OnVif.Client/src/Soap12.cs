/*
 * Soap12 and its nested Attribute, Element and Code classes have private constructors, so none can
 * be created from outside. Each of the four static constructors runs CcHZl53jD and then
 * ResourceResolver.Initialize. First use of any one of them therefore subscribes the resource
 * handler, and later ones find Initialize already done.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ion.OnVif.Client;

internal class Soap12
{
  [MethodImpl(MethodImplOptions.NoInlining)]
  private Soap12()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static Soap12()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    EmbeddedResources.ResourceResolver.Initialize();
  }

  /// <summary>
  /// A nested class gets its own static constructor, which is not triggered by using the outer
  /// class.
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

  internal sealed class Element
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

  internal sealed class Code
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
