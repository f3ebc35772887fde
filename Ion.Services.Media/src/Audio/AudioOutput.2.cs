using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Services.Media.Data;
using Ion.Framework.Point_to_Point;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// Class containing information on a single Audio Output.
    /// </summary>
    public class AudioOutput : DataObject, IAudioOutput
    {
        /// <summary>
        /// Static, so one counter is shared by every AudioOutput in the process rather than kept
        /// per output. It starts at 1, not 0.
        /// </summary>
        private static int s_Id = 1;

        //Public Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioOutput(IntPtr unmanagedInst, int id) { }

        /// <summary>
        /// Audio Output constructor using an instance of AudioOutputConfiguration class
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioOutput(IntPtr unmanagedInst, AudioOutputConfiguration aoc) { }

        /// <summary>
        /// Audio Output constructor using Id or Board input
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioOutput(IntPtr unmanagedInst, int LocalBoardInput, AudioOutputConfiguration defaultAO) { }

        /// <summary>
        /// Get the Id of the audio output
        /// </summary>
        public string AudioOutputId { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        /// <summary>
        /// The board input number that this audio output element corresponds to.
        /// </summary>
        public int BoardInput { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(int); } } //0-based

        //See base class
        [Property(ComponentAttributeName = "#.enabled", IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
        public override bool Enabled { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        //See base class
        [Property(ComponentAttributeName = "#.gain", MinValue = 0, MaxValue = 20, IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true)]
        public int Gain { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(int); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        //See base class
        [Property(ComponentAttributeName = "#.decoder", IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true)]
        public string Decoder { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        /// <summary>
        /// The codec to be used on this audio out
        /// </summary>
        public string Codec { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// List of possible codec values allowed for this output
        /// </summary>
        public string CodecPossibleValues { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //See base class
        [Property(ComponentAttributeName = "#.ptl", PossibleValues = "PtlPossibleValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = "PtlAvailable")]
        public string Ptl { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        //See base class
        public string PtlPossibleValues { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //See base class
        [Property(ComponentAttributeName = "#.ptlio", PossibleValues = "PttIoPossibleValues", IsPossibleValuesDynamic = true, IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = "PtlAvailable")]
        public string PtlIo { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
        //See base class
        public string PttIoPossibleValues { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //See base class
        [Property(ComponentAttributeName = "#.ptlpushedstate", PossibleValues = "on,off", IsPublic = true, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = "PtlAvailable")]
        public string PtlPushedState { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        //See base class
        [Property(ComponentAttributeName = "#.codecs", IsPublic = false, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true)]
        public string Codecs { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //See base class
        [Property(ComponentAttributeName = "#.connectiontype", IsPublic = false, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true)]
        public string ConnectionType { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        /// <summary>
        /// Get the Uri of this Audio Output
        /// </summary>
        [Property(ComponentAttributeName = "#.rtspabsolutepath", ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false, MaxSize = 1024)]
        public string Uri { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        //See base class
        [Property(ComponentAttributeName = "#.customname", IsPublic = true, MinSize = 0, MaxSize = 32, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true)]
        public string CustomName { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Called to update the Full Name with newer values.
        /// </summary>
        public string FullName { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(string); } }

        /// <summary>
        /// RemoteCpu has no Property attribute, unlike Gain or Ptl, so it is not published under a
        /// "#." component path. It is reachable only through code.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(BoardInfoBoardCpuInfo); } }

        /// <summary>
        /// Ptl, PtlIo and PtlPushedState name this method by string in IsAttributeActiveProperty =
        /// "PtlAvailable". Renaming it breaks that link without any compile error, so the three
        /// attributes must be renamed with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PtlAvailable() { return true; }

        /// <summary>
        /// Indicates that the silent mode has been activated on the board.
        /// </summary>
        public bool SilentMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Calls resolve when the component is initialized.
        /// Initialize method is called when a component is constructed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize() { }

        /// <summary>
        /// Calls resolve when the component is registered.
        /// RegisterDataObject method is called when a component is added to the list of children in the Component constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterDataObject() { }

        /// <summary>
        /// Resolves an object if there are names that need to be resolved.
        /// Calls to the audiooutput manager's functions are queued up until this component is resolved and can be processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Resolve() { }

        /// <summary>
        /// Checks the cache at startup for the state of the InputPin
        /// </summary>
        /// <param name="PinName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetInputPinStateFromCache(string PinName) { }

        /// <summary>
        /// Being static, this acts on no single output. A call affects the id state shared by every
        /// AudioOutput instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMaxUniqueId(int NewMaxUniqId) { }

        /// <summary>
        /// Called by the AudioOutputManager to assign instances of AudioDecoder
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAudioDecoder(IAudioDecoder audioDecoder) { }

        /// <summary>
        /// Gets or sets the P2P connection for this audio output. This parameter is generally required for Event
        /// messages, status messages and other operations that require specific information about P2P connection,
        /// including but not limited to the source location data.
        /// </summary>
        public IP2PMediaOutputConnection P2PConnection { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(IP2PMediaOutputConnection); } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// Updates the input pin state
        /// </summary>
        /// <param name="state"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateInputPinState(string state) { }

        /// <summary>
        /// Configures the output using the values passed in on the destination board.
        /// In the case that this Audio Output is local, only one board configuration
        /// will be required.  However, it is necessary to support the API.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(PropertyNameList propNameList) { }

        /// <summary>
        /// Sends the propertyName/value pairs to the audiooutput service on the destination board.
        /// In the case that this Audio Output is local, only one board will be required.  However,
        /// It is necessary to support the API.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendCommandsToDestination(Dictionary<string, object> Commands) { }

        /// <summary>
        /// Configures the output using the values passed in
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoConfigureOutput(VariantList ConfigList) { }

        /// <summary>
        /// Accessor for the list of audio decoder objects outside this class.
        /// </summary>
        public List<IAudioDecoder> AudioDecoderList { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(List<IAudioDecoder>); } }

        /// <summary>
        /// Overrides object.ToString, so string formatting, logging and the debugger display use
        /// whatever this returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return default(string); }

    }
}
