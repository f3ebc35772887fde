namespace Ion.Services.Ports.Data
{
    using Ion.Framework;
    using Ion.Framework.Service;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Base class for payload presets.
    /// </summary>
    public class PayloadPreset : DataObject, IPtzPreset
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PayloadPreset"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadPreset(int id) : base(id)
        {
        }

        /// <summary>
        /// Constructor for creating a preset from base configuration
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadPreset(PayloadPresetConfiguration configuration) : base(configuration.UniqueId, configuration.Name)
        {
            // Support, PresetName and the override settings are not set here and keep their
            // defaults.
            this.IsConfigured = configuration.IsConfigured;
            this.PresetId = configuration.PresetId;
            this.Source = configuration.Source;
            this.Protocol = configuration.Protocol;
        }

        /// <summary>
        /// Constructor for making a new payload preset that has the provided preset as a default
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayloadPreset(int id, PayloadPreset defaultPreset, int presetId, string source, PtzProtocol protocol) : base(id, defaultPreset.Name)
        {
            this.IsConfigured = defaultPreset.IsConfigured;
            // Preset number, source and protocol come from the arguments; only the name,
            // configured flag and Support are taken from the default preset.
            this.PresetId = presetId;
            this.Source = source;
            this.Protocol = protocol;
            // Called after Protocol is assigned, so it receives the protocol passed in rather than
            // the default preset's.
            this.SetProtocol(this.Protocol);
            this.Support = defaultPreset.Support;
        }

        /// <summary>
        /// Gets the preset Id
        /// </summary>
        /// <value>
        /// The preset id.
        /// </value>
        public int PresetId { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Gets the name of the video source to which the preset point refers.
        /// </summary>
        /// <value>
        /// The name of the video source.
        /// </value>
        public string Source { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Gets the protocol of the video source to which the preset point refers.
        /// </summary>
        /// <value>
        /// The protocol of the video source.
        /// </value>
        public PtzProtocol Protocol { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// Gets or sets the name of the preset.
        /// </summary>
        /// <value>
        /// The name of the preset.
        /// </value>
        public string PresetName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Copied from the configuration or default preset and settable afterwards.
        /// </summary>
        public bool IsConfigured { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Optional; null until assigned.
        /// </summary>
        public string OverridePresetSource { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Optional; zero until assigned.
        /// </summary>
        public int OverridePresetId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Converts the value of this instance to an equivalent string representation.
        /// </summary>
        /// <returns>
        /// A string that is an equivalent representation of the value of this instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }
}
