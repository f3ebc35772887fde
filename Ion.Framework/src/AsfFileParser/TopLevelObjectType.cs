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
        // Other spellings of the members above, used by other parts (same values).
        AsfData = DataObject,
        HEADER_OBJECT = HeaderObject,
        Header = HeaderObject,
        ASF_Header_Object = HeaderObject,
        AsfHeader = HeaderObject,
        AsfIndex = SimpleIndexObject,
        Data = DataObject,
        SimpleIndex = SimpleIndexObject,
    }
}
