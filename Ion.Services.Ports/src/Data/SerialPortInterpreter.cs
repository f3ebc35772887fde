using Ion.Framework;
using Ion.Framework.Data.Database;
using Ion.Framework.Diagnostic;
using Ion.Framework.Service;
using Ion.Services.Ports.Common;
using System;

namespace Ion.Services.Ports.Data
{
	/// <summary>
	/// Serial port interpreter.
	/// </summary>
	public class SerialPortInterpreter : DataObject, IDatabase, ISerialPortInterpreter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Ion.Services.Ports.Data.SerialPortInterpreter"/> class.
		/// </summary>
		/// <param name="Base">Base.</param>
		public SerialPortInterpreter(SerialPortInterpreterBase Base) : base(Base)
		{

		}

		/// <summary>
		/// Gets the serial port unique identifier.
		/// </summary>
		/// <value>The serial port unique identifier.</value>
		public int SerialPortUniqueId { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Ion.Services.Ports.Data.SerialPortInterpreter"/> is enable.
		/// </summary>
		/// <value><c>true</c> if enable; otherwise, <c>false</c>.</value>
		public bool Enable { get; set; } = true;


		/// <summary>
		/// Gets or sets the interpreter.
		/// </summary>
		/// <value>The interpreter.</value>
		[Property
		(
			ComponentAttributeName = "#.interpreter",
			IsPublic = true,
			ReadAccess = CandyBoxUserGroup.User,
			HttpServiceName = "io",
			ServiceName = "SerialPortManager",
			IsCodeDefined = true,
			PossibleValues = "InterpreterPossibleValues",
			IsPossibleValuesDynamic = true
		)]
		public string Interpreter { get; set; }

		/// <summary>
		/// Gets the interpreter possible values.
		/// </summary>
		/// <value>The interpreter possible values.</value>
		private string InterpreterPossibleValues
		{
			// The Property attribute on Interpreter names this private getter only by the string
			// "InterpreterPossibleValues", so a rename must be copied there by hand, and the
			// compiler reports no mismatch.
			get
			{
				// Nothing is appended before returning, so every read yields the same value
				// whatever Interpreter or Source hold.
				string Options = "";
				return Options;
			}
		}

		/// <summary>
		/// Gets the type of the interpreter.
		/// </summary>
		/// <value>The type of the interpreter.</value>
		public SerialPortInterpreterType InterpreterType { get; }

		/// <summary>
		/// Gets the serial port.
		/// </summary>
		/// <value>The serial port.</value>
		public ISerialPort SerialPort { get; }

		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		[Property
		(
			ComponentAttributeName = "#.source",
			IsPublic = true,
			ReadAccess = CandyBoxUserGroup.User,
			HttpServiceName = "io",
			ServiceName = "SerialPortManager",
			IsCodeDefined = true,
			PossibleValues = "SourcePossibleValues",
			IsPossibleValuesDynamic = true
		)]
		public string Source { get; set; }

		/// <summary>
		/// Gets the source possible values.
		/// </summary>
		/// <value>The source possible values.</value>
		private string SourcePossibleValues
		{
			// Source's attribute points here only by the name "SourcePossibleValues", so renaming
			// this private getter without updating that string breaks the link, and the compiler
			// will not flag it.
			get
			{
				string Options = "";

				// As with the interpreter list, the result depends on no field, so it stays the
				// same across reads.
				return Options;
			}
		}

		/// <summary>
		/// Gets the type of the interpreter source.
		/// </summary>
		/// <value>The type of the interpreter source.</value>
		public SerialPortInterpreterSource InterpreterSource { get;  }

		/// <summary>
		/// Gets or sets a value indicating whether the log is active.
		/// </summary>
		/// <value><c>true</c> if log active; otherwise, <c>false</c>.</value>
		internal bool LogActive { get; set; } = true;

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Ion.Services.Ports.Data.SerialPortInterpreter"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="Ion.Services.Ports.Data.SerialPortInterpreter"/>.</returns>
		public override string ToString() => Enable ? "Sim" : "Nao";
	}

}
