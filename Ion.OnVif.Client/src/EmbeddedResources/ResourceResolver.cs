/*
 * Adds the manifest resources of a second assembly, kept in s_ResourceAssembly, to resource
 * lookups on this AppDomain. Initialize builds one instance, and its constructor subscribes
 * OnResourceResolve to AppDomain.ResourceResolve. From then on, a request for any name listed in
 * s_ResourceNames is answered with that assembly. GetManifestResourceNames gives the same merged
 * view for one particular assembly. Both readers call zQh0nERVbb first while s_Loaded is false, so
 * the two shared fields are read only after that step. The small internal helpers accept and
 * return object and cast to Assembly, Stream, BinaryReader or byte[].
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;

namespace EmbeddedResources
{
internal partial class ResourceResolver
{
  /// <summary>
  /// Resource names the handler answers for. It starts empty, so until it is filled the lookup loop
  /// runs zero times and returns null.
  /// </summary>
  private static string[] s_ResourceNames;
  /// <summary>
  /// Typed as object, so each read site casts it to Assembly.
  /// </summary>
  private static object s_ResourceAssembly;
  /// <summary>
  /// Checked by both readers to decide whether zQh0nERVbb must run before the two fields above are
  /// used.
  /// </summary>
  private static bool s_Loaded;
  /// <summary>
  /// Without this flag, each Initialize call would add another ResourceResolve subscription.
  /// </summary>
  private static bool s_Initialized;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static string[] GetManifestResourceNames(System.Reflection.Assembly assembly)
  {
    // Only the assembly that holds the type resolved from this handle gets the merged list. Any
    // other assembly falls through to its own names alone.
    if (assembly
        == Type.GetTypeFromHandle(JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI
                                    .CxQ463AKl4wq3(33555699)).Assembly)
    {
      if (!s_Loaded)
        zQh0nERVbb();
      System.Collections.Generic.List<string> names =
        new System.Collections.Generic.List<string>();
      // The assembly's own names come first, then the second assembly's. Duplicates are kept, so a
      // name present in both appears twice.
      names.AddRange((System.Collections.Generic.IEnumerable<string>)assembly
                       .GetManifestResourceNames());
      names.AddRange(
        (System.Collections.Generic.IEnumerable<string>)((System.Reflection
                                                             .Assembly)
                                                       s_ResourceAssembly)
                                                    .GetManifestResourceNames());
      return names.ToArray();
    }

    return assembly.GetManifestResourceNames();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private static System.Reflection.Assembly OnResourceResolve(object sender,
    System.ResolveEventArgs args)
  {
    if (!s_Loaded)
      zQh0nERVbb();
    string name = args.Name;
    // Exact, case-sensitive match by linear scan. Returning null tells the runtime this handler
    // did not resolve the request.
    for (int i = 0; i < s_ResourceNames.Length; i++)
      if (s_ResourceNames[i] == name)
        return (System.Reflection.Assembly)s_ResourceAssembly;
    return null;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ResourceResolver()
  {
    // The handler is static, so the instance exists only to make this subscription.
    AppDomain.CurrentDomain.ResourceResolve +=
      new ResolveEventHandler(OnResourceResolve);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void Initialize()
  {
    if (!s_Initialized)
    {
      s_Initialized = true;
      new ResourceResolver();
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static ResourceResolver()
  {
    s_ResourceNames = new string[0];
    s_ResourceAssembly = null;
    s_Loaded = false;
    s_Initialized = false;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static Type
    GetTypeFromHandle(System.RuntimeTypeHandle
                        handle) => Type.GetTypeFromHandle(handle);

  /// <summary>
  /// Each wrapper throws InvalidCastException if its argument is not the expected type.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetManifestResourceStream(object assembly, object name) =>
    ((System.Reflection.Assembly)assembly).GetManifestResourceStream((string)name);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetBaseStream(object reader) =>
    ((System.IO.BinaryReader)reader).BaseStream;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static void
    SetPosition(object stream,
      long
        position) => ((System.IO.Stream)stream).Position = position;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static long GetLength(object stream) =>
    ((System.IO.Stream)stream).Length;

  /// <summary>
  /// BinaryReader.ReadBytes returns fewer than count bytes when the stream ends early.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object ReadBytes(object reader, int count) =>
    ((System.IO.BinaryReader)reader).ReadBytes(count);

  /// <summary>
  /// Forwards to Codec.Decode, and the next wrapper forwards to Codec.LoadAssembly.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object Decode(object data) =>
    ResourceResolver.Codec.Decode((byte[])data);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object LoadAssembly(object data)
  {
    return ResourceResolver.Codec.LoadAssembly((byte[])data);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static object GetResourceNames(object assembly) =>
    ((System.Reflection.Assembly)assembly).GetManifestResourceNames();

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static bool IsEnabled() => true;

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static bool IsDisabled() => false;

  internal class Codec
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe uint ReadUInt32(void* source, uint offset) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe void WriteUInt32(uint value, void* target, uint offset)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe bool CompareMemory(void* first, void* second, uint length) => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe bool CompareString(void* source, string text) => true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe void FillMemory(void* target, byte value, uint length)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe void CopyMemory(void* target, void* source, uint length)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe void WriteString(void* target, string text)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static unsafe void CopyBytes(byte* target, byte* source, uint length)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static uint DecodeBlock(byte[] data, uint offset,
                                    ResourceResolver
                                      .WV5dg8w2Ayv6rCqB82 state) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static uint GetDecodedLength(byte[] data) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static uint GetDecodedLengthAt(byte[] data, uint offset) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static uint DecodeInto(byte[] source, uint sourceOffset, byte[] target, uint targetOffset) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static uint DecodeTo(byte[] source, uint sourceOffset, byte[] target) => 0u;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static byte[] ParseHex(string text) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] FromHex(string text) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] FromBase64(string text) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] Decompress(byte[] data) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] Decode(byte[] data) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LoadAssembly(byte[] data) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] Slice(byte[] data, uint offset, uint length) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static byte[] SliceFrom(byte[] data, uint offset) => null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Codec()
    {
    }

    static Codec()
    {
      btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    }
  }
}
}
