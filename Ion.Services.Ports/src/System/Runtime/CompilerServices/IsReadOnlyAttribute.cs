/*
 * Attribute C# uses to flag readonly structs and in parameters, hidden from editor listings.
 */
namespace System.Runtime.CompilerServices
{
    using System.ComponentModel;

    [Microsoft.CodeAnalysis.Embedded]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class IsReadOnlyAttribute : Attribute
    { }
}
