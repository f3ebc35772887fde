using System.Collections.Generic;

namespace Ion.Services.Web.Core
{
    /// <summary>
    /// This class holds all the information extracted by the parser
    /// </summary>
    class HttpPSIAMappingParsingResult
    {    
        /// <summary>
        /// MappingAttributes and MappingAttributesValues are filled side by side, so entries at the
        /// same index belong together.
        /// </summary>
        public List<HttpPSIAMappingAttribute> MappingAttributes = new List<HttpPSIAMappingAttribute>();
        public List<string> MappingAttributesValues = new List<string>(); //used by SetPSIAAttributes
        public Dictionary<string, string> MappingIonNames = new Dictionary<string, string>();
        public string Method = "GET";
        public string Request = "";
        /// <summary>
        /// -1 marks an id that was not present in the request.
        /// </summary>
        public int PrimaryId = -1;
        public int SecondaryId = -1;
        public List<string> ComponentAttributeTokens; //used for the CapabilitiesInfo construction of the PSIA response to the device info request

        public bool IsResourcesList;
        public string ResourcesListQuery;
        public bool IncludeCapabilities; // This is to distinguish "Event" from "Event/Capabilities".
    }
}
