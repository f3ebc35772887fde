namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// This interface is present to allow for future expansion into the arguments for custom commands
    /// For example, a list of possible values can be automatically generated for the available images on the cameras
    /// This could potentially populate dropdowns instead of requiring the user to know the possible values
    /// </summary>
    public interface IPtzCustomCommandArg
    {
        /// <summary>
        /// Returns the expected name that will be passed to the drive as the argument
        /// The argument must be a unique name, but if it is used in multipled custom commands and revers
        /// to the same semantic value in each of those commands, then it does not need to be unique
        /// </summary>
        string ArgName { get; }

        /// <summary>
        /// Returns the type of the argument.
        /// An object should be created for Enum types if the ValueOption is null.
        /// If ValueOption is not null, the string form of the option is in the correct result.
        /// This MUST be validated by the driver
        /// </summary>
        PtzCustomCommandArgType ArgType { get; }

        /// <summary>
        /// If the argument type is enum, then this value must be set.
        /// This is a comma delimited list of valid arguments (i.e. true,false,on,off)
        /// This MUST be validated by the driver
        /// </summary>
        string ValueOption { get; }

        /// <summary>
        /// This method gives the driver the opportunity to validate the value and possibly to correct entries that are not in the correct format.
        /// ArgValue is the value that will be validated.
        /// CorrectedValue is populated if ArgValue needs a correction, but this is optional. 
        ///     The UI must honor the CorrectedValue is there is one, or the Arg if there is not
        ///     The Control must use the CorrectedValue
        /// The return value is true if it validates
        /// </summary>
        bool ValidateArg(string ArgValue, out string CorrectedValue);
    }
}
