namespace Microsoft.CodeAnalysis
{
    [System.AttributeUsage(
        System.AttributeTargets.Assembly |
            System.AttributeTargets.Class |
            System.AttributeTargets.Delegate |
            System.AttributeTargets.Enum |
            System.AttributeTargets.Interface |
            System.AttributeTargets.Struct
    )]
    [System.Diagnostics.Conditional("INCLUDE_EMBEDDED_TYPES_ATTRIBUTES")]
#if SOURCE_GENERATOR_MICROSOFT_CODEANALYSIS_EMBEDDEDATTRIBUTE_PUBLIC
    public
#else
    internal
#endif
    sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
