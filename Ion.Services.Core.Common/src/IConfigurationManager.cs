using System;


namespace Ion.Services.Core.Common
{
	/// <summary>
	/// Reads and writes configuration items by name as untyped objects; callers must cast or
	/// convert the values.
	/// </summary>
	public interface IConfigurationManager
	{
		/// <summary>
		/// This method can be used to read a configuration item based on its name.
		/// </summary>
		/// <param name="name">The name of the configuration item to fetch.</param>
		/// <exception cref="ArgumentNullException">Is thrown if the name argument was null or an empty string.</exception>
		/// <exception cref="AccessViolationException">Is thrown if the caller are not authorized to read the configuration item.</exception>
		/// <exception cref="ArgumentException">Is thrown if the fetch configuration item does not exist.</exception>
		/// <returns>The configuration value.</returns>
		object ReadConfiguration(string name);

		/// <summary>
		/// This method can be used to write a configuration value.
		/// </summary>
		/// <param name="name">The name of the configuration item.</param>
		/// <param name="value">The value to write.</param>
		/// <exception cref="ArgumentNullException">Is thrown if the name argument was null or an empty string.</exception>
		/// <exception cref="AccessViolationException">Is thrown if the caller are not authorized to write the configuration item.</exception>
		/// <exception cref="ArgumentException">Is thrown if the write configuration item does not exist.</exception>
		/// <exception cref="ArgumentException">Is thrown if the conversion to from the input value to the configuration type failed.</exception>
		/// <exception cref="FormatException">Is thrown if the input value could not be parsed to the same format as the input configuration.</exception>
		/// <exception cref="InvalidCastException">Is thrown if  dependent data have to be updated and the conversion to from the input value to the configuration type failed.</exception>
		/// <exception cref="OverflowException">Is thrown if  dependent data have to be updated and the input value was outside the range of the underlying data representation (32-bit single-precision floating point value).</exception>
		/// <exception cref="OverflowException">Is thrown if the input value was outside the range of the underlying configuration data representation.</exception>
		void WriteConfiguration(string name, object value);
	}
}
