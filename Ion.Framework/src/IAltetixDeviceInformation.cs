namespace Ion.Framework
{
    /// <summary>
    /// Adds per-type input and output counts, all unsigned, so zero is the smallest value.
    /// </summary>
    public interface IAltetixDeviceInformation : IDeviceInformation
    {
        /// <summary>
        /// Separate Ion API ports, alongside the ApiPort pair inherited from IDeviceInformation.
        /// </summary>
        ushort IonApiPort { get; set; }
        ushort IonApiSecurePort { get; set; }

        /// <summary>
        /// Gets or sets the nb video inputs.
        /// </summary>
        uint NbVideoInputs { get; set; }

        /// <summary>
        /// Gets or sets the nb video outputs.
        /// </summary>
        uint NbVideoOutputs { get; set; }

        /// <summary>
        /// Gets or sets the nb audio inputs.
        /// </summary>
        uint NbAudioInputs { get; set; }

        /// <summary>
        /// Gets or sets the nb audio outputs.
        /// </summary>
        uint NbAudioOutputs { get; set; }

        /// <summary>
        /// Gets or sets the nb digital inputs.
        /// </summary>
        uint NbInputPins { get; set; }

        /// <summary>
        /// Gets or sets the nb digital outputs.
        /// </summary>
        uint NbOutputRelays { get; set; }

        /// <summary>
        ///Gets or sets the nb serial ports.
        /// </summary>
        uint NbSerialPorts { get; set; }

    }
}
