using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    /// <summary>
    /// Enum arguments must supply ValueOption; Raw values have to be checked by the backend.
    /// </summary>
    public enum PtzCustomCommandArgType
    {
        Enum,   // Value Option must be set if this is the arg type. (For UI display, the backend should check for a valid option)
        Int,
        String,
        Raw, // Backend needs to verify these
        Binary,

        // Other spellings callers use for the members above.
        RawValue = Raw,
    }
    /// <summary>
    /// The lowercase names are kept as they are.
    /// </summary>
    public enum PtzCustomCommandCategory
    {
        ptz,
        camera,

        // Values that callers name and no member above holds.
        Imaging = 2,
        Internal = 3,
        Maintenance = 4,
        Movement = 5,
        OSD = 6,
        Operation = 7,
        Setup = 8,
        Toggle = 9,
    }
    /// <summary>
    /// Describes a driver-specific command that can be listed and invoked by Name.
    /// </summary>
    public interface IPtzCustomCommand
    {
        /// <summary>
        /// Internal name of the command. No spaces or special characters are listed. 
        /// This is the name that must be passed to the SendCommand method
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Category of the command (i.e. ptz or camera)
        /// </summary>
        PtzCustomCommandCategory Category { get; }

        /// <summary>
        /// A list of arguments for the command. Should be set before the object is returned to the user.
        /// </summary>
        IList<IPtzCustomCommandArg> ArgumentList { get; }

        /// <summary>
        /// Whether or not this command requires the user to confirm that it should be executed
        /// </summary>
        bool NeedConfirmation { get; }

        /// <summary>
        /// Whether or not this command is built-in
        /// </summary>
        bool BuiltIn { get; }

        /// <summary>
        /// User friendly name of the command. No character restrictions
        /// </summary>
        string FriendlyName { get; }

        /// <summary>
        /// Indicates whether or not a mimic should listen for updates on this command and its result
        /// </summary>
        bool Updates { get; }
    }
}
