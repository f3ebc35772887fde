/*
 * Declares internal, memberless attribute classes inside compiler-related namespaces.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute { }
}

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute { }
}
