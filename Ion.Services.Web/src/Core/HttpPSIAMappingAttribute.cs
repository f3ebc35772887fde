namespace Ion.Services.Web.Core
{
    /// <summary>
    /// Plain holder for one mapped attribute; Min, Max and Opt default to empty so callers can test
    /// for "not given" without a null check.
    /// </summary>
    class HttpPSIAMappingAttribute
    {
        public string Value;
        public string Name;
        public string IonName;
        public string XmlName;
        public string Min = ""; //could be expressed by a number or an other component. If the latter, value will be the name of that component
        public string Max = "";
        public string Opt = "";
    }
}
