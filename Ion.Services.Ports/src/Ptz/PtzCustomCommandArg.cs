/*
 * Defines argument validators for PTZ custom commands. Each one reports its kind through ArgType,
 * describes its allowed values as text through ValueOption, and checks a supplied string through
 * ValidateArg. ValidateArg returns whether the value is accepted and also outputs a corrected
 * value. A raw value outputs its stored constant, an enum outputs its listed spelling, an integer
 * outputs the normalised number, and binary and string arguments pass the input through unchanged.
 * ValueOption gives the exact value, a comma-joined list, "min,max", or a single size limit,
 * depending on the type. A null name becomes an empty ArgName, and all fields are fixed once
 * construction finishes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using Ion.Framework;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Argument that accepts only one exact value.
    /// </summary>
    public class PtzCustomArgRawValue : IPtzCustomCommandArg
    {
	    /// <summary>
	    /// A null constructor argument leaves these as empty strings, so neither ArgName nor
	    /// ValueOption ever returns null.
	    /// </summary>
	    String m_ArgName = String.Empty;
	    String m_Value = String.Empty;

        public PtzCustomArgRawValue(String name, String value)
        {
            if (name != null)
            {
                m_ArgName = name;
            }
            if (value != null)
            {
                m_Value = value;
            }
        }
        
        #region IPtzCustomCommandArg Members
        public String ArgName
        {
            get { return m_ArgName; }
        }
        public PtzCustomCommandArgType ArgType
        {
            get { return PtzCustomCommandArgType.RawValue; }
        }
        public String ValueOption
        {
            get { return m_Value; }
        }
        public bool ValidateArg(String argValue, out String correctedValue)
        {
            bool result = false;
            
            // This is set before the comparison, so the caller receives the stored value even when
            // validation fails.
            correctedValue = m_Value;
            // Exact, case-sensitive match; a null argument never matches a non-null stored value.
            if(String.Compare(argValue, m_Value) == 0)
            {
                result = true;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Argument restricted to a fixed list of values, matched without regard to case.
    /// </summary>
    public class PtzCustomArgEnum : IPtzCustomCommandArg
    {
        List<String> m_PossVals;
        String       m_ArgName = String.Empty;

        public PtzCustomArgEnum(String Name, List<String> PossibleValues)
        {
            if (Name != null)
            {
                m_ArgName = Name;
            }
            // Copied so later changes to the caller's list do not affect validation; a null list
            // throws here.
            m_PossVals = new List<String>(PossibleValues);
        }

        #region IPtzCustomCommandArg Members

        public String ArgName
        {
            get { return m_ArgName; }
        }
        public PtzCustomCommandArgType ArgType
        {
            get { return PtzCustomCommandArgType.Enum; }
        }
        public String ValueOption
        {
            get 
            {
                // Lists choices joined by commas, for example "on,off".
                StringBuilder sb = new StringBuilder();
                // An empty list gives an empty ValueOption, and ValidateArg then rejects every
                // value.
                for (int i = 0; i < m_PossVals.Count; i++)
                {
                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(m_PossVals[i]);
                }
                return sb.ToString();
            }
        }
        public bool ValidateArg(String ArgValue, out String CorrectedValue)
        {
            bool result = false;

            // When no entry matches, the input is passed back unchanged.
            CorrectedValue = ArgValue;
            // The loop stops at the first match. If two entries differ only in case, the earlier
            // entry's spelling is the one returned.
            for (int i = 0; i < m_PossVals.Count && result == false; i++)
            {
                // The true argument makes this a case-insensitive comparison that uses the current
                // culture's rules.
                if (String.Compare(ArgValue, m_PossVals[i], true) == 0)
                {
                    // Returns the listed spelling, so "ON" becomes "on".
                    CorrectedValue = m_PossVals[i];
                    result = true;
                }
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Integer argument within an inclusive range.
    /// </summary>
    public class PtzCustomArgInt : IPtzCustomCommandArg
    {
        int m_Min;
        int m_Max;
        String m_ArgName = String.Empty;

        /// <summary>
        /// Both bounds are inclusive, so (1, 10) accepts "1" and "10". If Min is greater than Max,
        /// no value passes.
        /// </summary>
        public PtzCustomArgInt(String Name, int Min, int Max)
        {
            if (Name != null)
            {
                m_ArgName = Name;
            }
            m_Min = Min;
            m_Max = Max;
        }
        #region IPtzCustomCommandArg Members

        public String ArgName
        {
            get { return m_ArgName; }
        }
        public PtzCustomCommandArgType ArgType
        {
            get { return PtzCustomCommandArgType.Int; }
        }
        public String ValueOption
        {
            get 
            {
                // A range of 0 to 255 gives "0,255".
                return String.Format("{0},{1}", m_Min, m_Max);
            }
        }
        public bool ValidateArg(String ArgValue, out String CorrectedValue)
        {
            bool result = false;
            
            CorrectedValue = ArgValue;
            int value;
            // TryParse returns false for null, empty, fractional or out-of-range text such as
            // "3000000000", so those values fail without throwing. Surrounding whitespace and a
            // sign are allowed, so " +007 " is accepted.
            if (Int32.TryParse(ArgValue, out value) &&
                value >= m_Min && 
                value <= m_Max)
            {
                result = true;
                // Normalises the text, so "+007" becomes "7".
                CorrectedValue = value.ToString();
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Binary argument given as base64 text and limited in decoded size.
    /// </summary>
    public class PtzCustomArgBin : IPtzCustomCommandArg
    {
        /// <summary>
        /// This is a byte count compared only with the estimated decoded size. The text is never
        /// decoded, so its base64 form is not checked.
        /// </summary>
        int m_MaxSize;
        String m_ArgName = String.Empty;

        public PtzCustomArgBin(String name, int maxSize)
        {
            if (name != null)
            {
                m_ArgName = name;
            }
            m_MaxSize = maxSize;
        }

        #region IPtzCustomCommandArg Members

        public String ArgName
        {
            get { return m_ArgName; }
        }
        public PtzCustomCommandArgType ArgType
        {
            get { return PtzCustomCommandArgType.Binary; }
        }
        public String ValueOption
        {
            get
            {
                return String.Format("{0}", m_MaxSize);
            }
        }

        public bool ValidateArg(String argValue, out String correctedValue)
        {
            correctedValue = argValue;
            // Estimates decoded bytes from base64 length, for example 8 characters give 6 bytes;
            // padding is not subtracted, so the estimate can run high by up to 2 bytes.
            int argSize = (argValue.Length * 3 / 4);
            // The truncated estimate lets very short text through. With a limit of 0, a single
            // character estimates to 0 bytes and is accepted.
            return argSize <= m_MaxSize;
        }

        #endregion
    }

    /// <summary>
    /// Argument that accepts any text up to a maximum length.
    /// </summary>
    public class PtzCustomArgString : IPtzCustomCommandArg
    {
        int m_MaxLength;
        String m_ArgName = String.Empty;

        public PtzCustomArgString(String Name, int MaxLength)
        {
            if (Name != null)
            {
                m_ArgName = Name;
            }
            m_MaxLength = MaxLength;
        }

        #region IPtzCustomCommandArg Members

        public String ArgName
        {
            get { return m_ArgName; }
        }

        public PtzCustomCommandArgType ArgType
        {
            get { return PtzCustomCommandArgType.String; }
        }

        public String ValueOption
        {
            get 
            {
                // Produces only the limit, for example "32".
                return String.Format("{0}", m_MaxLength);
            }
        }

        /// <summary>
        /// Length is counted in UTF-16 code units; a null argument throws.
        /// </summary>
        public bool ValidateArg(String ArgValue, out String CorrectedValue)
        {
            bool result = false;

            CorrectedValue = ArgValue;
            // A MaxLength of 0 accepts only the empty string, and a negative MaxLength rejects
            // every value.
            if (ArgValue.Length <= m_MaxLength)
            {
                result = true;
            }
            return result;
        }

        #endregion
    }
}
