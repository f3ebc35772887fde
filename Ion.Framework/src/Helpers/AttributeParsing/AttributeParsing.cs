using System;
using System.Linq;
using System.Text;

namespace Ion.Framework.Helpers.AttributeParsing
{
    /// <summary>
    /// Parse level for the Comprehensive Attribute Names
    /// Syntax:  componentName.subComponentName
    /// Examples: PowerSupply.Input, N+1Interlock_1.State, PDU.6, System.SystemState, System.OutputRollup, D413_U1:*.FAN_1, LanChannel_1.RcvCnt
    /// LanChannel_* is a wilcard that indicates ALL lan channels.  This is different the PDU.6 the wild card is in the Base Component name.
    /// </summary>
    public class AttributeNameParserResult
    {
        /// <summary>
        /// Instances exist only through Parse, so every property comes from one parsed name, and a
        /// failed parse gives null rather than a partial object.
        /// </summary>
        private AttributeNameParserResult() { }

        public Boolean IsWildcard { get; private set; }
        public String Name { get; private set; }
        public ComponentNameParserResult Component { get; private set; }

        /// <summary>
        /// Contains Wildcard is registration ROOT Components:  PDU.* while :* and *.* will be Wildcard !! NOT contains wildcard !!!!
        /// </summary>
        public Boolean ContainsWildcard { get; private set; }

        /// <summary>
        /// Component Full Name  -- See Table 7: Instances and Hardware Board IDs
        /// The full name will not contain leading zeros
        /// </summary>
        public String FullName { get; private set; }

        /// <summary>
        /// Component Full Name Explicit-See Table 7: Instances and Hardware Board IDs 
        /// This name will always print the board id even if zero.
        /// The fullnameExplicit w/o leading 0's can be used in most USM Protocol message calls
        /// </summary>
        public String FullNameExplicit { get; private set; }



        /// <summary>
        /// Comprehensive IsMatch
        /// </summary>
        /// <param name="ToCompare">Compares this attribute to the given attribute.</param>
        /// <returns>true if they are a match</returns>
        public Boolean IsMatch(AttributeNameParserResult ToCompare)
        {
            // Starts true so that a root wildcard component "*" on either side matches everything
            // without further checks.
            Boolean IsMatched = true;

            if (Component.IsWildcard == false && ToCompare.Component.IsWildcard == false)   // Handle ROOT [*] Wildcard first
            {
                IsMatched = Component.IsMatch(ToCompare.Component);
                if (IsMatched == true)
                {
                    // A '*' attribute on either side matches any attribute of a matching
                    // component, so "PDU_2.*" matches "PDU_2.Volts". String.Compare is
                    // culture-sensitive and case-sensitive.
                    if (IsWildcard == false && ToCompare.IsWildcard == false)
                        IsMatched = String.Compare(Name, ToCompare.Name) == 0;
                }
            }

            return IsMatched;
        }


        /// <summary>
        /// Parse
        /// </summary>
        /// <param name="nameToParse">an attribute name to parse</param>
        /// <returns>null if parse error</returns>
        public static AttributeNameParserResult Parse(String nameToParse)
        {
            // ret is assigned only after composition succeeds, so every failure ends in null,
            // including the exception a null name throws.
            AttributeNameParserResult ret = null;

            try
            {
                bool mustComposeFullName = true;
                AttributeNameParserResult result = new AttributeNameParserResult();

                // The split is at the last period, so the attribute name never contains '.' and
                // the rest may hold a subcomponent. "PDU_2.Outlet_3.Volts" gives component
                // "PDU_2.Outlet_3" and attribute "Volts". Index 0 is not searched, so a name like
                // ".Volts" fails.
                int lastPosOfPeriod = nameToParse.LastIndexOf('.', nameToParse.Length - 1, nameToParse.Length - 1); //may be -1 i.e. not found 

                if ((-1 == lastPosOfPeriod) && ("*" != nameToParse)) //if there's no period perhaps "*"
                {
                    mustComposeFullName = false;// this is not a valid name!      
                }

                // The bare "*" is the only accepted root wildcard. "*.Volts" fails below because a
                // wildcard component is rejected there.
                if ("*" == nameToParse) //initial special case if it is a wilcard root component registration
                {
                    result.IsWildcard = true; // special case

                    // Parsing "*" sets the component's IsWildcard and gives it the FullName "*",
                    // so both composed names are "*".
                    result.Component = ComponentNameParserResult.Parse(nameToParse); //ok to feed wildcard to Component.Parse it will zero out...

                    if (null == result.Component) //if parse somehow failed this is bad!
                    {
                        mustComposeFullName = false;
                    }
                }
                else
                {
                    string cName = null;
                    string aName = null;

                    if (true == mustComposeFullName) //no period lets get out of here -- invalid attribute name
                    {
                        cName = nameToParse.Substring(0, lastPosOfPeriod);
                        aName = nameToParse.Substring(lastPosOfPeriod + 1);

                        result.Component = ComponentNameParserResult.Parse(cName);

                        if ((null == result.Component) || (result.Component.IsWildcard == true)) //if parse somehow failed this is bad!
                        {
                            mustComposeFullName = false;
                        }
                    }

                    if (true == mustComposeFullName)
                    {
                        // A wildcard attribute leaves Name null; only the composed names show the
                        // '*'.
                        if ("*" == aName)
                        {
                            result.IsWildcard = true; // special case
                        }
                        else
                        {
                            result.IsWildcard = false; // default          
                            // A trailing period, as in "PDU.", gives an empty Name rather than a
                            // parse failure.
                            result.Name = aName;
                        }
                    }
                }

                if (true == mustComposeFullName)
                {

                    // For "LanChannel_1.RcvCnt", FullName is "LanChannel_1.RcvCnt" and
                    // FullNameExplicit is "LanChannel_1:0.RcvCnt", because the default board 0 is
                    // printed only in the explicit form.
                    StringBuilder builder = new StringBuilder();
                    result.FullName = result.AppendInstanceStringInternal(builder, false).ToString();
                    builder.Clear();
                    result.FullNameExplicit = result.AppendInstanceStringInternal(builder, true).ToString();
                    result.ContainsWildcard = (true == result.FullName.Contains("*"));

                    ret = result;
                }
            }
            catch { }

            return ret;
        }


        /// <summary>
        /// Helper to recompose instance string.
        /// </summary>
        private StringBuilder AppendInstanceStringInternal(StringBuilder sb, Boolean PrintFullName)
        {
            // Only the attribute parsed from "*" has both flags set. Any other name is composed as
            // component, '.', and then the name or '*'.
            if (true == this.IsWildcard && true == Component.IsWildcard)
            {
                sb.Append('*'); //this whole attribute is weird wildcard case
            }
            else
            {
                // Uses the component's precomputed names, which Component.Parse fills before
                // returning a result.
                Component.AppendInstanceString(sb, PrintFullName);

                sb.Append(".");

                if (true == this.IsWildcard)
                {
                    sb.Append('*');
                }
                else
                {
                    sb.Append(Name);
                }
            }

            return sb;
        }

    }


    /// <summary>
    /// Parse level for a sub-Component name.
    /// Syntax:  subComponentBaseName[_<instanceID>]
    /// Examples: Input, State  ,,,,, Or instances: 1, 2, 3, 4, *
    /// LanChannel_* is a wilcard that indicates ALL lan channels.  This is different the PDU.6 the wild card is in the Base Component name.
    /// There is no concept of board for subcomponents.
    /// </summary>
    public class SubComponentNameParserResult
    {
        /// <summary>
        /// Same parse-once pattern as the attribute level. The instance after '_' is optional, and
        /// there is no board part.
        /// </summary>
        private SubComponentNameParserResult() { }

        public Boolean IsWildcard { get; private set; }
        public String BaseName { get; private set; }
        public Boolean HasInstance { get; private set; }
        public Boolean InstanceIsWildcard { get; private set; }
        public String InstanceIdStr { get; private set; }            /* string starting with '_' html safe for use in URL*/
        public int InstanceId { get; private set; }                 /* int id*/

        /// <summary>
        /// Normal Full Name
        /// </summary>
        public String FullName { get; private set; }


        /// <summary>
        /// This Compare methods sees if attribute's component is a match.
        /// </summary>
        /// <param name="ToCompare">a valid and properly parsed attribute name component parse result</param>
        /// <returns>true if the components match</returns>
        public Boolean IsMatch(SubComponentNameParserResult ToCompare)
        {
            Boolean ret = true;

            // A bare "*" on either side matches anything. Otherwise the base names must be equal
            // and both sides must agree on having an instance, so "Outlet_*" matches "Outlet_3"
            // but not "Outlet".
            if ((this.IsWildcard == false) && (ToCompare.IsWildcard == false))
            {
                ret = (String.Compare(this.BaseName, ToCompare.BaseName) == 0);

                if (true == ret)
                {
                    ret = (this.HasInstance == ToCompare.HasInstance);
                }

                if ((true == ret) && (true == this.HasInstance) && (this.InstanceIsWildcard == false) && (ToCompare.InstanceIsWildcard == false))
                {
                    ret = (this.InstanceId == ToCompare.InstanceId);
                }
            }
            return ret;
        }

        /// <summary>
        /// Takes a component name and parses it, populating the result class fields for later use.
        /// </summary>
        /// <param name="nameToParse">a complete or subset of the full name of a valid Ion2 component, including by name syntax or full name comprehensive name syntax.</param>
        /// <returns>  null if it could not parse </returns>
        public static SubComponentNameParserResult Parse(String nameToParse)
        {
            SubComponentNameParserResult ret = null;

            try
            {
                bool mustComposeFullName = true;
                SubComponentNameParserResult result = new SubComponentNameParserResult();

                // Split always returns at least one part, so only a second '_' fails: "Outlet_1_2"
                // gives null, and a base name cannot contain '_'.
                string[] nameSemiParsed = nameToParse.Split('_'); // portions are BaseName_InstanceId

                if ((nameSemiParsed.Length < 1) || (nameSemiParsed.Length > 2))
                {
                    mustComposeFullName = false;
                }

                if (true == mustComposeFullName)
                {
                    result.BaseName = nameSemiParsed[0];

                    if (1 == nameSemiParsed.Length)
                    {
                        // Only a bare "*" sets IsWildcard. "*_*" is a base named "*" with a
                        // wildcard instance.
                        if ("*" == nameSemiParsed[0])
                        {
                            result.IsWildcard = true;
                        }
                        else
                        {
                            result.IsWildcard = false; //default
                        }
                        result.HasInstance = false;
                    }
                    else //there is an instance portion"_######" or "*_*"
                    {
                        if ("*" == nameSemiParsed[1])
                        {
                            result.IsWildcard = false; //default
                            result.HasInstance = true;
                            result.InstanceIdStr = "_*";
                            result.InstanceIsWildcard = true;
                        }
                        else
                        {
                            UInt16 instanceID = 0;
                            // Instances must fit UInt16 (0 to 65535), so an empty or non-numeric
                            // instance such as "Outlet_" or "Outlet_A" fails. The number is
                            // reprinted, so "Outlet_007" gets FullName "Outlet_7".
                            if (UInt16.TryParse(nameSemiParsed[1], out instanceID) == false)
                            {
                                mustComposeFullName = false;
                            }
                            else
                            {
                                result.IsWildcard = false; //default  
                                result.HasInstance = true;
                                result.InstanceId = instanceID;
                                result.InstanceIdStr = String.Format("_{0}", instanceID);
                                result.InstanceIsWildcard = false;
                            }
                        }
                    }
                }

                if (true == mustComposeFullName)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append(result.BaseName);

                    if (true == result.HasInstance)
                    {
                        builder.Append(result.InstanceIdStr);
                    }

                    result.FullName = builder.ToString();

                    ret = result;
                }
            }
            catch { }

            return ret;
        }

        /// <summary>
        /// Helper to recompose instance string.
        /// </summary>
        public StringBuilder AppendInstanceString(StringBuilder sb)
        {
            sb.Append(FullName);
            return sb;
        }

        public override string ToString()
        {
            return FullName;
        }

    }


    /// <summary>
    /// Parse level for a Component name.
    /// It will be parsed into the base component name, instance number, board number, subComponent.
    /// A subcomponent is another class.  its parsed into component BaseName, instance, IsWildcard
    /// </summary>
    public class ComponentNameParserResult
    {
        /// <summary>
        /// Parse splits on '.', then ':', then '_', so the accepted shape is
        /// BaseName[_instance][:board][.subcomponent], as in "PDU_2:1.Outlet_3".
        /// </summary>
        private ComponentNameParserResult() { }

        public Boolean IsWildcard { get; private set; }
        public String BaseName { get; private set; }
        public Boolean HasInstance { get; private set; }
        public Boolean InstanceIsWildcard { get; private set; }
        public String InstanceIdStr { get; private set; }            /* string starting with '_' html safe for use in URL*/
        public int InstanceId { get; private set; }                 /* int id*/
        public Boolean BoardIsWildcard { get; private set; }
        public String BoardIdStr { get; private set; }           /* string starting with ':' html safe for use in URL */
        public int BoardId { get; private set; }                   /* int id*/
        public Boolean IsSubComponent { get; private set; }
        public SubComponentNameParserResult SubComponent { get; private set; }
        /// <summary>
        /// Normal Full Name
        /// </summary>
        public String FullName { get; private set; }
        /// <summary>
        /// Explicit Full Name will not lead to ambiguity in a SocketBroker registration. (Useful for generating keys)
        /// </summary>
        public String FullNameExplicit { get; private set; }

        /// <summary>
        /// This Compare methods sees if attribute's component is a match.
        /// </summary>
        /// <param name="ToCompare">a valid and properly parsed attribute name component parse result</param>
        /// <returns>true if the components match</returns>
        public Boolean IsMatch(ComponentNameParserResult ToCompare)
        {
            Boolean ret = true;
            // A root wildcard on either side makes this true without comparing anything else.
            if ((this.IsWildcard == false) && (ToCompare.IsWildcard == false))   // Handle ROOT [*] Wildcard first
            {
                ret = this.IsRootComponentOnlyMatch(ToCompare);
                if (true == ret)
                {
                    // A side with a subcomponent never matches one without, which also ensures
                    // ToCompare.SubComponent is not null in the call below.
                    ret = ((null == SubComponent) == (null == ToCompare.SubComponent));
                }
                if ((true == ret) && (null != SubComponent))
                {
                    ret = SubComponent.IsMatch(ToCompare.SubComponent);
                }
            }
            return ret;
        }


        /// <summary>
        /// This Compare methods sees if a basename is a match.
        /// </summary>
        /// <param name="basename">a candidate basename</param>
        /// <returns>true if the components match</returns>
        public Boolean IsBasenameMatch(String basename)
        {
            Boolean ret = true;
            // Only BaseName is compared, ignoring instance, board and subcomponent. A root
            // wildcard matches every base name.
            if (!IsWildcard)   // Handle ROOT [*] Wildcard first
            {
                ret = (String.Compare(BaseName, basename) == 0);
            }
            return ret;
        }


        /// <summary>
        /// IsRootComponentOnlyMatch Matching Alogithm
        /// </summary>
        /// <param name="ToCompare">a valid and properly parsed attribute name component parse result</param>
        /// <returns>success</returns>
        public Boolean IsRootComponentOnlyMatch(ComponentNameParserResult ToCompare)
        {
            Boolean ret = true;
            if ((this.IsWildcard == false) && (ToCompare.IsWildcard == false))// Handle ROOT [*] Wildcard first
            {
                ret = (String.Compare(this.BaseName, ToCompare.BaseName) == 0);

                if ((true == ret) && (this.HasInstance == ToCompare.HasInstance))
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }

                if ((true == ret) && (true == this.HasInstance) && (this.InstanceIsWildcard == false) && (ToCompare.InstanceIsWildcard == false))
                {
                    ret = (this.InstanceId == ToCompare.InstanceId);
                }

                // A missing board parses as 0, so "PDU_2" matches "PDU_2:0" but not "PDU_2:1". A
                // ":*" board on either side skips this check. Subcomponents are never compared
                // here.
                if ((true == ret) && (this.BoardIsWildcard == false) && (ToCompare.BoardIsWildcard == false))
                {
                    ret = (this.BoardId == ToCompare.BoardId);
                }
            }
            return ret;
        }


        /// <summary>
        /// Takes a component name and parses it, populating the result class fields for later use.
        /// </summary>
        /// <param name="nameToParse">a complete or subset of the full name of a valid Ion2 component, including by name syntax or full name comprehensive name syntax.</param>
        /// <returns>  null if it could not parse </returns>
        public static ComponentNameParserResult Parse(String nameToParse)
        {
            ComponentNameParserResult ret = null;

            try
            {
                bool mustComposeFullName = true;
                ComponentNameParserResult result = new ComponentNameParserResult();

                // Only one '.' is allowed, so "A.B.C" fails and at most one subcomponent level is
                // accepted.
                string[] nameParsed = nameToParse.Split('.'); //seperate out the subComponent if there is one this leaves many cases


                if ((nameParsed.Length < 1) || (nameParsed.Length > 2))
                {
                    mustComposeFullName = false;
                }

                if ((mustComposeFullName == true) && (nameParsed.Length == 2) && ("*" == nameParsed[0]))
                {
                    mustComposeFullName = false;   // no subcomponents on a wildcard registration
                }

                string nameCompAndInstance = null;
                string subNameCompAndInstance = null;

                if (true == mustComposeFullName)
                {
                    nameCompAndInstance = nameParsed[0];
                    if (2 == nameParsed.Length)
                    {
                        subNameCompAndInstance = nameParsed[1]; //save this for after
                    }
                }

                if ("*" == nameParsed[0])
                {
                    result.IsWildcard = true;
                }
                else
                {
                    result.IsWildcard = false; //default
                }

                if ((mustComposeFullName == true) && (false == result.IsWildcard))
                {
                    //now we need to process 
                    string[] nameAndBoard = nameCompAndInstance.Split(':'); // portions are BaseName_InstanceId:BoardId

                    // A second ':' fails. The board is split off before the instance, so it must
                    // come after it: "PDU_2:1" parses, while "PDU:1_2" fails on the board number.
                    if ((nameAndBoard.Length < 1) || (nameAndBoard.Length > 2))
                    {
                        mustComposeFullName = false;
                    }

                    if (true == mustComposeFullName)
                    {
                        nameCompAndInstance = nameAndBoard[0];   //portion prior to ':'

                        // the other portion is the boardID
                        if (1 == nameAndBoard.Length)
                        {
                            // With no board given, BoardId is 0 and BoardIdStr is ":0", so "PDU_2"
                            // and "PDU_2:0" parse alike.
                            result.BoardId = 0;
                            result.BoardIdStr = ":0";
                            result.BoardIsWildcard = false;
                        }
                        else
                        {
                            if ("*" == nameAndBoard[1])
                            {
                                // A wildcard board leaves BoardId at 0. Matching checks
                                // BoardIsWildcard before it compares ids.
                                result.BoardIdStr = ":*";
                                result.BoardIsWildcard = true;
                            }
                            else
                            {
                                UInt16 boardId = 0;
                                if (false == UInt16.TryParse(nameAndBoard[1], out boardId))
                                {
                                    mustComposeFullName = false;
                                }
                                else
                                {
                                    result.BoardId = boardId;
                                    // Reprinting the number drops leading zeros, so ":03" becomes
                                    // ":3".
                                    result.BoardIdStr = String.Format(":{0}", boardId);
                                    result.BoardIsWildcard = false;
                                }
                            }
                        }
                    }
                }

                if ((mustComposeFullName == true) && (result.IsWildcard == false))
                {
                    // As at the subcomponent level, a second '_' fails, so the base name cannot
                    // contain '_', and the instance must fit UInt16.
                    string[] nameSemiParsed = nameCompAndInstance.Split('_'); // portions are BaseName_InstanceId

                    if ((nameSemiParsed.Length < 1) || (nameSemiParsed.Length > 2))
                    {
                        mustComposeFullName = false;
                    }

                    if (true == mustComposeFullName)
                    {
                        result.BaseName = nameSemiParsed[0];

                        if (1 == nameSemiParsed.Length)
                        {
                            result.HasInstance = false;
                        }
                        else //there is an instance portion"_######" or "*_*"
                        {

                            if ("*" == nameSemiParsed[1])
                            {
                                result.HasInstance = true;
                                result.InstanceIdStr = "_*";
                                result.InstanceIsWildcard = true;
                            }
                            else
                            {

                                UInt16 instanceID = 0;
                                if (false == UInt16.TryParse(nameSemiParsed[1], out instanceID))
                                {
                                    mustComposeFullName = false;
                                }
                                else
                                {
                                    result.HasInstance = true;
                                    result.InstanceId = instanceID;
                                    result.InstanceIdStr = String.Format("_{0}", instanceID);
                                    result.InstanceIsWildcard = false;
                                }
                            }
                        }
                    }
                }

                // Empty text after the '.' still parses, as a subcomponent with an empty BaseName,
                // so "PDU." is accepted here.
                if ((mustComposeFullName == true) && (result.IsWildcard == false) && nameParsed.Length == 2)
                {
                    //ok we need to parse the subcomponents

                    result.SubComponent = SubComponentNameParserResult.Parse(subNameCompAndInstance);

                    if (null == result.SubComponent)
                    {
                        mustComposeFullName = false;
                    }
                }

                if (true == mustComposeFullName)
                {

                    StringBuilder builder = new StringBuilder();
                    result.FullName = result.AppendInstanceStringInternal(builder, false).ToString();
                    builder.Clear();
                    result.FullNameExplicit = result.AppendInstanceStringInternal(builder, true).ToString();
                    ret = result;
                }
            }
            catch { }

            return ret;
        }


        /// <summary>
        /// Helper ? recompose instance string.
        /// </summary>
        public StringBuilder AppendInstanceString(StringBuilder sb, Boolean PrintFullName)
        {
            // The explicit name always includes the board. The plain one omits board 0.
            if (true == PrintFullName)
            {
                sb.Append(FullNameExplicit);
            }
            else
            {
                sb.Append(FullName);
            }
            return sb;
        }


        public override string ToString()
        {
            return FullName;
        }


        /// <summary>
        /// Helper to recompose instance string.
        /// </summary>
        private StringBuilder AppendInstanceStringInternal(StringBuilder sb, Boolean PrintFullName)
        {
            // The root wildcard prints "*" for both names, and its BaseName stays null.
            if (true == IsWildcard)
            {
                sb.Append('*');// special case            
            }
            else
            {
                sb.Append(BaseName);

                if (true == HasInstance)
                {
                    sb.Append(InstanceIdStr);
                }

                // The board is printed when it is a wildcard, non-zero, or explicitly requested.
                // Board 0 therefore appears only in FullNameExplicit, as "PDU_2:0" against
                // "PDU_2", which gives one key for both spellings.
                if ((true == BoardIsWildcard) || (true == PrintFullName) || (BoardId != 0))
                {
                    sb.Append(BoardIdStr);
                }

                // The subcomponent follows the board: "PDU_2:1.Outlet_3".
                if (null != SubComponent)
                {
                    sb.Append('.');
                    SubComponent.AppendInstanceString(sb);
                }
            }
            return sb;
        }
    }
}
