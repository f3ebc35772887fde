namespace Ion.Framework.AsfFileParser
{
    /// <summary>
    /// Kinds of the top-level objects of an ASF file.
    /// </summary>
    public enum TopLevelObjectType
    {
        Unknown,
        HeaderObject,
        DataObject,
        SimpleIndexObject,
        IndexObject,
    }
}
