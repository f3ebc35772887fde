/*
 * Marks a method for RegisterFuncs, optionally under a Name other than its own.
 */
using System;

namespace Ion.Cloud.Client
{
  public class CloudFuncAttribute : Attribute
  {
    public string Name { get; set; }
  }
}
