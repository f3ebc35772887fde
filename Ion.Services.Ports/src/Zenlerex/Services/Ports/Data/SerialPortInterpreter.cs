/*
 * Wraps a SerialPortInterpreterBase and publishes its settings as component attributes. The
 * constructor names the object after the referenced serial port's SerialId, passes the base's
 * BoardId and DataConfiguration to DataObject, adds the Interpreter and Source properties, and
 * then registers with the service manager. Interpreter and Source are read from and written to
 * m_Configuration, and each setter checks the value against a comma-separated list of allowed
 * values. InterpreterType and InterpreterSource parse those stored strings into enums, while
 * Enable, SerialPortUniqueId and LogActive act on the wrapped base object.
 */
using System;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;
using Ion.Services.Core.Common;

namespace Ion.Services.Ports.Data
{
    /// <summary>
    /// Public, validated view of an interpreter entry, registered with the service manager under
    /// serialport_&lt;SerialId&gt;.interpreter.
    /// </summary>
    public class SerialPortInterpreter : DataObject, ISerialPortInterpreter
    {
        // attributes
        private SerialPortInterpreterBase m_Base;
        /// <summary>
        /// Set only through LogActive, which copies the same value to the base object.
        /// </summary>
        protected bool m_logActive;

        #region Constructors

        // constructors
        public SerialPortInterpreter( SerialPortInterpreterBase Base )
            : base( string.Format( "serialport_{0}.interpreter", Base.ReferencedSerialPort().SerialId ), Base.ReferencedSerialPort().BoardId, Base.DataConfiguration, false )
        {
            // Enable, SerialPortUniqueId, SerialPort and ToString all read through m_Base, so it
            // must be set before any of them is used.
            m_Base = Base;
            // The names added here are the same strings that the Interpreter and Source accessors
            // use as keys in m_Configuration.
            AddPropertyRegInfo("Interpreter");
            AddPropertyRegInfo("Source");

            // Registration comes last, after both properties are added, so they are included.
            ServiceManager.GetInstance().RegisterComponentAttributes( this );
        }

        #endregion

        #region ISerialPortInterpreter Members

        public int SerialPortUniqueId
        {
            get
            {
                return m_Base.SerialPortUniqueId;
            }
        }

        /// <summary>
        /// Unlike Interpreter and Source, Enable is not validated and is not kept in
        /// m_Configuration; both get and set go straight to the base object.
        /// </summary>
        public bool Enable
        {
            get
            {
                return m_Base.Enable;
            }

            set
            { 
                m_Base.Enable = value;
            }
                
        }


        /// <summary>
        /// PossibleValues holds the name of the private InterpreterPossibleValues property, so
        /// renaming that property means changing this string as well.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.interpreter",
                           IsPublic = true,
                           ReadAccess = IonRole.User,
                           HttpServiceName = "io",
                           ServiceName = "SerialPortManager",
                           PossibleValues = "InterpreterPossibleValues",
                           IsPossibleValuesDynamic = true)]
        public string Interpreter
        {
            get
            {
                // When the stored value is null, Convert.ToString gives an empty string, and
                // InterpreterType then throws because it parses this value.
                return Convert.ToString(m_Configuration["Interpreter"]);
            }

            set
            {
                // Values outside the allowed list are rejected before anything is stored.
                if (AttributeValidation.CheckStringPossibleValue(value, InterpreterPossibleValues) == false)
                {
                    throw new InvalidRangeException();
                }

                // For example, "privarenlook" is stored, while "incoming" throws
                // InvalidRangeException and leaves the old value in place.
                m_Configuration["Interpreter"] = value;

            }
        }

        /// <summary>
        /// Only "privarenlook" is offered, whatever the board type or OEM id.
        /// </summary>
        private string InterpreterPossibleValues
        {
            get
            {
                string interpreter = "";
                int boardType = (int)BoardInfoWrapper.GetBoardType(BoardInfoBoard.LocalBoard);
                int oemId = (int)BoardInfoWrapper.GetOemId();

                interpreter = "privarenlook";
                return interpreter;
            }
        }

        [Ion.Framework.PropertyAttribute(ComponentAttributeName = "#.source",
                           IsPublic = true,
                           ReadAccess = IonRole.User,
                           HttpServiceName = "io",
                           ServiceName = "SerialPortManager",
                           PossibleValues = "SourcePossibleValues",
                           IsPossibleValuesDynamic = true)]
        public string Source
        {
            get
            {
                return Convert.ToString(m_Configuration["Source"]);
            }

            set
            {
                // For example, "outgoing" passes, while "both" is not in the list, so it throws
                // and Source keeps its previous value.
                if (AttributeValidation.CheckStringPossibleValue(value, SourcePossibleValues) == false)
                {
                    throw new InvalidRangeException();
                }

                m_Configuration["Source"] = value;
            }
        }

        private string SourcePossibleValues
        {
            get
            {
                // Comma-separated list of the allowed values for Source.
                return "incoming,outgoing";
            }
        }

        /// <summary>
        /// Gives the same name that the constructor passed to the base class; a port whose SerialId
        /// is 2 yields "serialport_2.interpreter".
        /// </summary>
        public override string ToString()
        {
            return string.Format( "serialport_{0}.interpreter", m_Base.ReferencedSerialPort().SerialId);
        }

        public SerialPortInterpreterType InterpreterType
        {
            get
            {
                // Enum.Parse ignores case here and throws if the stored value names no enum
                // member, including an empty value.
                return (SerialPortInterpreterType)Enum.Parse(typeof(SerialPortInterpreterType), this.Interpreter, true);
            }
        }

        /// <summary>
        /// Reads the port from the base object on every call and does not keep its own copy.
        /// </summary>
        public ISerialPort SerialPort
        {
            get { return m_Base.ReferencedSerialPort(); }
        }

        public SerialPortInterpreterSource InterpreterSource
        {
            // Parses Source the same way InterpreterType parses Interpreter: case is ignored, and
            // it throws if the stored value names no enum member.
            get { return (SerialPortInterpreterSource)Enum.Parse(typeof(SerialPortInterpreterSource), Source, true); }
        }

        internal bool LogActive
        {
            get { return m_logActive; }
            // The flag is passed on to the base object, so both always hold the same value.
            set { m_logActive = value; m_Base.LogActive = m_logActive; }
        }
        #endregion

    }
}
