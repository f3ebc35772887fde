/*
 * Declares a pan-tilt-zoom management service that the hosting framework discovers through its
 * attributes: a health-check entry, a service identifier, one published event topic and three
 * subscribed topics. Configuration values are exposed as attributed properties whose metadata
 * (component attribute name, unit, bounds, read access, HTTP service name) tells the framework how
 * to publish them. The public PTZ, imaging and payload operations mostly take a source string, and
 * private Internal-prefixed methods with matching parameters sit beside most of them. The class
 * declares no fields, so no state is shared between calls. Every method shown either returns a
 * fixed value (true, 0 or null) or has an empty body, and every setter discards its value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Xml;
using Ion.Framework.Utility;
using Ion.Framework.App;

using Ion.Common.Db.Persistence;

using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;
using Ion.Services.Ports.Routing;


namespace Ion.Services.Ports.Ptz {
    /// <summary>
    /// The health check starts in the unknown state, the framework finds the service by the
    /// identifier "PtzManager", and the class declares Ptz/StatusChanged as the one topic it
    /// publishes on.
    /// </summary>
    [HealthCheck("PtzManager", "PTZ Manager", "internalservice", HealthCheckState.unknown)]
    [ServiceVersion("1.0")]
    [DisplayName("PtzManager")]
    [EventPublisher("Ptz/StatusChanged")]
    [Description("This is the Ptz Manager IonService")]
    [ServiceIdentifier("PtzManager")]
    public class PtzManager : BaseService,
                              IPtzManager,
                              IPayloadControl,
                              IPtzControl,
                              IImagingControl,
                              IEventSubscribers,
                              IStatisticProviders {

        #region Public Members
        /// <summary>
        /// Subscribers receive a single string argument when this event is raised.
        /// </summary>
        public event Action<string> OnMotionTimeout;
        #endregion

        #region Constructors
        /// <summary>
        /// Performs no setup, since the class declares no fields to initialize.
        /// </summary>
        public PtzManager() {
        }
        #endregion

        #region BaseService Inherited Members
        /// <summary>
        /// Returns true whatever the two flags are, so callers see success whether or not a reset
        /// or a restore to defaults was requested.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault) {
            return true;
        }

        /// <summary>
        /// Reports success to the base service lifecycle without preparing anything.
        /// </summary>
        public override bool Initialize() {
            return true;
        }

        private void RegisterPtzProtocolComponentAttributes() {
        }

        /// <summary>
        /// Releases nothing, because nothing is acquired elsewhere in the class.
        /// </summary>
        public override void Shutdown() { }

        /// <summary>
        /// Returns true unconditionally, so the service counts as enabled under every
        /// configuration.
        /// </summary>
        public override bool IsServiceEnabled() {
            return true;
        }



        /// <summary>
        /// An out parameter must be assigned before returning, which is why instance is set to
        /// null; with a null PropertyInfo returned for any name, lookups through this override find
        /// no property.
        /// </summary>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance) {
            instance = null;
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list, so any caller that iterates the result must
        /// check for null first.
        /// </summary>
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute) {
            return null;
        }

        #endregion BaseService Inherited Members

        #region Properties

        /// <summary>
        /// Read-only because there is no setter, and IsExportable is false, so this value is left
        /// out of exports; the getter yields 0.
        /// </summary>
        [Property(ComponentAttributeName = "#.count", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
        public int Count {
            get {
                return 0;
            }
        }

        /// <summary>
        /// The getter always yields true and the setter keeps nothing, so writing false and reading
        /// back still gives true.
        /// </summary>
        [Property(ComponentAttributeName = "#.includebuiltincustomcommands", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public bool IncludeBuiltInCustomCommands {
            get {
                return true;
            }
            set {
            }
        }

        /// <summary>
        /// Metadata bounds the value to 10–150 ms; the setter stores nothing, so a later read
        /// yields 0 whatever was written.
        /// </summary>
        [Property(ComponentAttributeName = "#.twowirecommanddelay", MeasuringUnit = "ms", MinValue = 10, MaxValue = 150, IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public Int32 TwoWireCommandDelay {
            get {
                return 0;
            }
            set {
            }
        }

        /// <summary>
        /// Bounds run from 100 ms to 30000 ms, that is 0.1 s to 30 s. IsAttributeActiveProperty
        /// names the activity check only as a string, so the compiler does not catch a rename of
        /// that method.
        /// </summary>
        [Property(ComponentAttributeName = "#.keepaliveinterval", MeasuringUnit = "ms", MinValue = 100, MaxValue = 30000, IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsAttributeActiveProperty = "IsKeepAliveIntervalActive")]
        public Int32 KeepAliveInterval {
            get {
                return 0;
            }
            set {
            }
        }

        /// <summary>
        /// Returns true, so the keep-alive interval attribute is treated as active in every
        /// configuration.
        /// </summary>
        private bool IsKeepAliveIntervalActive() {
            return true;
        }

        /// <summary>
        /// Reads true regardless of what was last written, since the setter keeps nothing.
        /// </summary>
        [Property(ComponentAttributeName = "#.enablemovecommandtimeout", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public bool EnableMoveCommandTimeout {
            get {
                return true;
            }
            set {
            }
        }

        /// <summary>
        /// Unlike the millisecond settings above, this one is measured in seconds and bounded to
        /// 1–30.
        /// </summary>
        [Property(ComponentAttributeName = "#.movecommandtimeout", MeasuringUnit = "s", MinValue = 1, MaxValue = 30, IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public Int32 MoveCommandTimeout {
            get {
                return 0;
            }
            set {
            }
        }


        /// <summary>
        /// Returns true, so validation never blocks the service.
        /// </summary>
        public override bool Validate() {
            return true;
        }

        /// <summary>
        /// Ignores alternatePropertyName and reports every component as valid.
        /// </summary>
        public override bool IsComponentValid(string alternatePropertyName) {
            return true;
        }

        #region CCTV Properties
        /// <summary>
        /// Like the other range values in this group, this one has no setter and its getter returns
        /// 0; only the true-north offset below accepts writes.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvrangemaximumpreset", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeMaximumPreset {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangepanleftlimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangePanLeftLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangepanrightlimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangePanRightLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangepanhomeposition", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangePanHomePosition {
            get {

                return 0;
            }
        }

        /// <summary>
        /// This is the only range value with a setter, but the setter keeps nothing, so reads still
        /// return 0.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvrangetruenorthoffset", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeTrueNorthOffset {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangetiltuplimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeTiltUpLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangetiltdownlimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeTiltDownLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangezoomlimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeZoomLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangefocuslimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeFocusLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangeirislimit", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeIrisLimit {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangeminimumpanstepangle", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeMinimumPanStepAngle {
            get {

                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvrangeminimumtiltstepangle", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvRangeMinimumTiltStepAngle {
            get {

                return 0;
            }
        }

        /// <summary>
        /// The timeout group is settable but declares no measuring unit or bounds, unlike
        /// MoveCommandTimeout; every getter returns 0 and every setter discards its value.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvtimeoutpan", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvTimeoutPan {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvtimeouttilt", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvTimeoutTilt {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvtimeoutzoom", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvTimeoutZoom {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvtimeoutfocus", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvTimeoutFocus {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvtimeoutiris", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvTimeoutIris {
            get {

                return 0;
            }
            set {
            }
        }

        /// <summary>
        /// Preset goto and store are writable, while the preset position query below is read-only;
        /// all three read as 0.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvpresetgotoposition", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPresetGotoPosition {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpresetstoreposition", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPresetStorePosition {
            get {

                return 0;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpresetpositionquery", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPresetPositionQuery {
            get {

                return 0;
            }
        }

        /// <summary>
        /// The PositionReference properties for pan, tilt, zoom, focus and iris lenses all read as
        /// null, so consumers must null-check before dereferencing.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvpositionpan", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public PositionReference CctvPositionPan {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositiontilt", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public PositionReference CctvPositionTilt {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionzoomlens", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public PositionReference CctvPositionZoomLens {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionfocuslens", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public PositionReference CctvPositionFocusLens {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionirislens", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public PositionReference CctvPositionIrisLens {
            get {
                return null;
            }
            set {
            }
        }

        /// <summary>
        /// The position query values are read-only and each returns 0.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvpositionquerypan", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPositionQueryPan {
            get {
                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionquerytilt", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPositionQueryTilt {
            get {
                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionqueryzoom", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPositionQueryZoom {
            get {
                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionqueryfocus", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPositionQueryFocus {
            get {
                return 0;
            }
        }

        [Property(ComponentAttributeName = "#.cctvpositionqueryiris", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public int CctvPositionQueryIris {
            get {
                return 0;
            }
        }

        /// <summary>
        /// The camera feature control is writable and reads null; the status and equipped
        /// properties that follow share the CameraFeatureStatus type and are read-only.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvsystemcamerafeaturecontrol", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public CameraFeatureControl CctvSystemCameraFeatureControl {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvsystemcamerafeaturestatus", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public CameraFeatureStatus CctvSystemCameraFeatureStatus {
            get {
                return null;
            }
        }

        [Property(ComponentAttributeName = "#.cctvsystemcameraequipped", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public CameraFeatureStatus CctvSystemCameraEquipped {
            get {
                return null;
            }
        }

        /// <summary>
        /// The lens group mirrors the camera group: one writable control plus read-only status and
        /// equipped values, all returning null.
        /// </summary>
        [Property(ComponentAttributeName = "#.cctvsystemlensfeaturecontrol", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public LenFeatureControl CctvSystemLensFeatureControl {
            get {
                return null;
            }
            set {
            }
        }

        [Property(ComponentAttributeName = "#.cctvsystemlensfeaturestatus", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public LenFeatureStatus CctvSystemLensFeatureStatus {
            get {
                return null;
            }
        }

        [Property(ComponentAttributeName = "#.cctvsystemlensequipped", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true)]
        public LenFeatureStatus CctvSystemLensEquipped {
            get {
                return null;
            }
        }
        #endregion CCTV Properties
        #endregion

        #region Event Subscriptions
        /// <summary>
        /// The EventSubscriber attribute binds this handler to the System/ActivateLog topic; with
        /// an empty body, receiving the event changes nothing.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e) {
        }

        /// <summary>
        /// Bound to Configuration/ConfigurationChanged; because the property setters store nothing,
        /// no cached configuration exists to refresh here.
        /// </summary>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigChanged(object sender, string topicName, EventArgs e) {
        }

        /// <summary>
        /// Bound to Ptz/CommandProgress, which is a different topic from the Ptz/StatusChanged
        /// topic the class declares it publishes.
        /// </summary>
        [EventSubscriber("Ptz/CommandProgress")]
        public void PtzCommandProgress(object sender, string topicName, EventArgs e) {
        }

        /// <summary>
        /// Statistics are reported under the "ptz" category; the getter returns null instead of a
        /// list, so consumers must null-check.
        /// </summary>
        [Statistic("ptz", true)]
        public List<StatisticElement> Statistics {
            get {
                return null;
            }
        }
        #endregion

        #region IPtzManager implementation
        /// <summary>
        /// Returns true for any source, including null or a name that was never passed to Register.
        /// </summary>
        public bool IsRegistered(string source) {
            return true;
        }

        /// <summary>
        /// Neither Register overload stores anything, so registration does not change what
        /// IsRegistered or IsPtzRegistered return.
        /// </summary>
        public void Register(IPayloadCommon payload) {
        }

        public void Register(ICommonVideoPtz videoPtz) {
        }

        /// <summary>
        /// Its void(object) signature matches the parameterized thread-start delegate, so it can be
        /// handed to a thread with one argument.
        /// </summary>
        private void PtzRegistrationThread(object obj) {
        }

        /// <summary>
        /// Unregistering has no effect on the registration checks, which keep returning true.
        /// </summary>
        public void Unregister(ICommonVideoPtz videoPtz) {
        }

        /// <summary>
        /// Returns null for every protocol value.
        /// </summary>
        public PtzAttibuteInfo GetPtzAttributeInfo(PtzProtocol protocol) {
            return null;
        }

        /// <summary>
        /// Both feature queries return null, so a caller cannot tell apart a source with no
        /// features and an unknown source.
        /// </summary>
        public PtzFeatures SupportedPtzFeatures(String source) {
            return null;
        }

        public PtzMoveOptions SupportedPtzMoveOptions(String source) {
            return null;
        }

        /// <summary>
        /// Returns null for any source, so no sensor is ever found.
        /// </summary>
        public ICommonVideoSensor GetVideoSensor(string source) {
            return null;
        }

        public void OverrideMaximumNumberOfProgrammablePresets(ICommonVideoPtz videoPtz) {
        }

        /// <summary>
        /// Reports position querying as supported for every source, while QueryPtzPosition below
        /// returns null.
        /// </summary>
        public bool SupportPositionQuerying(string source) {
            return true;
        }

        /// <summary>
        /// Mirrors IsRegistered: true for any source.
        /// </summary>
        public bool IsPtzRegistered(string Source) {
            return true;
        }

        public void SetHomePosition(string source) {
        }

        public void MoveToHomePosition(string source) {
        }

        /// <summary>
        /// Pan, tilt, duration and the zoom arguments are accepted and ignored.
        /// </summary>
        public void Move(string source, PtzMoveCommand moveCommands, int pan, int tilt, int duration, PtzZoomCommand zoomCommand, int zoom) {
        }

        public void Zoom(string source, PtzZoomCommand zoomCommands, int zoom) {
        }

        /// <summary>
        /// Ignores the reported zoom value.
        /// </summary>
        public void ZoomQueryResponse(string source, int zoom) {
        }

        public void SendRawCommand(string source, string command) {
        }

        /// <summary>
        /// The ref arguments are left untouched, so the caller gets back what it passed in; for
        /// example, passing 1 and 64 returns 1 and 64.
        /// </summary>
        public void PresetRange(string source, ref int lowerPresetId, ref int higherPresetId) {
        }

        /// <summary>
        /// Returns 0, which together with PresetRange leaves callers with no programmable range of
        /// their own.
        /// </summary>
        public int HighestProgrammablePresetId(string source) {
            return 0;
        }

        public List<IPtzPreset> GetPresets(string source) {
            return null;
        }

        /// <summary>
        /// Both label lookups return null for any payload and id.
        /// </summary>
        public string GetPresetLabel(int payloadId, int presetId) {
            return null;
        }

        public string GetPayloadParameterLabel(int payloadId, int parameterId) {
            return null;
        }

        /// <summary>
        /// The out parameter must be assigned, so maxValue is set to 0; with a return of 0, current
        /// and maximum both read as 0.
        /// </summary>
        public ushort GetPayloadParameterValue(int payloadId, int parameterId, out ushort maxValue) {
            maxValue = 0;
            return 0;
        }

        /// <summary>
        /// Neither setter keeps anything, so a later read still returns null or 0.
        /// </summary>
        public void SetPayloadParameterLabel(int payloadId, int parameterId, string label) {
        }

        public void SetPayloadParameterValue(int payloadId, int parameterId, ushort value) {
        }

        /// <summary>
        /// The public overload has no InTour flag, while the private one below takes it; both
        /// bodies are empty.
        /// </summary>
        public void GotoPreset(string source, int presetId) {
        }

        private void GotoPreset(string source, int presetId, bool InTour) {
        }

        private void CallPayloadPreset(string source, int presetId) {
        }

        /// <summary>
        /// The three bool-returning SetPreset overloads report success for any id, name or override
        /// values.
        /// </summary>
        public bool SetPreset(string source, int presetId) {
            return true;
        }

        public bool SetPreset(string source, int presetId, string name) {
            return true;
        }

        public bool SetPreset(string source, int presetId, int overridePresetId, string overridePresetSource, string name) {
            return true;
        }

        /// <summary>
        /// The name-only overload returns 0 as the preset id for any name.
        /// </summary>
        public int SetPreset(string source, string name) {
            return 0;
        }

        public void ClearPreset(string source, int presetId) {
        }

        /// <summary>
        /// The keypad command list is ignored, whether it is null, empty or populated.
        /// </summary>
        public void SendKeyPadCommand(string source, List<PtzKeyPadCommand> keypadCommands) {
        }

        public void SetCameraType(string source, PtzCameraType cameraType) {
        }

        public void QueryPosition(string source) {
        }

        public void GetStatus(string source) {
        }

        public void QueryVersion(string source) {
        }
        #endregion IPtzManager implementation

        #region IPtzControl implementation
        /// <summary>
        /// Returns null for any PTZ id, so no id maps to a source.
        /// </summary>
        public string GetSourceFromPtzId(int ptzId) {
            return null;
        }

        public IPtzPositionInformation QueryPtzPosition(string source) {
            return null;
        }

        /// <summary>
        /// Returns true and leaves the caller's dictionary reference and its contents unchanged.
        /// </summary>
        public bool GetPtzVersion(string source, ref Dictionary<string, string> values) {
            return true;
        }

        /// <summary>
        /// Returns true for both on and off.
        /// </summary>
        public bool PtzTest(bool on) {
            return true;
        }

        public void StopTest() {
        }

        /// <summary>
        /// Position type and per-element values are accepted and ignored.
        /// </summary>
        public void GotoPosition(string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values) {
        }

        public void SetNorth(string source) {
        }

        public void ClearNorth(string source) {
        }

        /// <summary>
        /// The tour id is ignored, and StopTour below has nothing to stop.
        /// </summary>
        public void StartTour(string source, int TourId) {
        }

        public void StopTour(string source) {
        }

        /// <summary>
        /// Reports every command as supported and leaves RequiredArgs as passed, so no required
        /// arguments are added.
        /// </summary>
        public bool CustomPtzCommandSupported(string Source, string Command, ref List<IPtzCustomCommandArg> RequiredArgs) {
            return true;
        }

        /// <summary>
        /// Returns true for any command and arguments.
        /// </summary>
        public bool CustomPtzCommand(string Source, string Command, Dictionary<string, string> inArgs) {
            return true;
        }

        public Dictionary<string, IPtzCustomCommand> ListCustomPtzCommands(string Source) {
            return null;
        }

        /// <summary>
        /// Every query is reported supported, yet CustomPtzQuery below returns null for it, so
        /// callers must accept a null result from a supported query.
        /// </summary>
        public bool CustomPtzQuerySupported(string Source, string Query) {
            return true;
        }

        public Object CustomPtzQuery(string Source, string Query) {
            return null;
        }

        /// <summary>
        /// Returns null instead of a dictionary, matching ListCustomPtzCommands.
        /// </summary>
        public Dictionary<string, IPtzCustomQuery> ListCustomPtzQueries(string Source) {
            return null;
        }

        public IPtzCustomQuery GetQueryInfo(string Source, string Query) {
            return null;
        }

        public void UpdatePtzPosition(string source) {
        }

        /// <summary>
        /// Both move-status queries return null.
        /// </summary>
        public PtzMoveStatus PanTiltMoveStatus(string source) {
            return null;
        }

        public PtzMoveStatus ZoomMoveStatus(string source) {
            return null;
        }

        /// <summary>
        /// The id and the persist flag are both ignored.
        /// </summary>
        public void Auxiliary(string source, int id, bool setAuxiliary, bool persist) {
        }

        public void Analog(string source, int id, PtzAnalogDirection direction, int speed) {
        }

        /// <summary>
        /// Exposure mode and the two imaging capability queries return null.
        /// </summary>
        public ExposureMode GetExposureMode(string source) {
            return null;
        }

        public ImagingFeatures SupportedImagingFeatures(string source) {
            return null;
        }

        public ImagingMoveOptions SupportedImagingMoveOptions(string source) {
            return null;
        }

        public void Iris(string source, PtzIrisCommand irisCommand) {
        }

        public void AutoIrisOn(string source) {
        }

        public void AutoIrisOff(string source) {
        }

        /// <summary>
        /// The iris and focus mode queries return null, and so do their supported-mode lists.
        /// </summary>
        public LensFeatureMode AutoIrisMode(string source) {
            return null;
        }

        public List<LensFeatureMode> SupportedIrisModes(string source) {
            return null;
        }

        /// <summary>
        /// The nullable float lets null mean no level is reported, which is what this returns for
        /// any source.
        /// </summary>
        public float? CurrentIrisLevel(string source) {
            return null;
        }

        public void Focus(string source, PtzFocusCommand focusCommand, int speed) {
        }

        public void AutoFocusOn(string source) {
        }

        public void AutoFocusOff(string source) {
        }

        public void TriggerFocus(string source) {
        }

        /// <summary>
        /// Returns 0, and SetDefaultFocusSpeed below keeps nothing, so the default stays 0 after
        /// any set.
        /// </summary>
        public int GetDefaultFocusSpeed(string source) {
            return 0;
        }

        public void SetDefaultFocusSpeed(string source, int speed) {
        }

        public LensFeatureMode AutoFocusMode(string source) {
            return null;
        }

        public List<LensFeatureMode> SupportedFocusModes(string source) {
            return null;
        }

        public float? CurrentFocusLevel(string source) {
            return null;
        }

        /// <summary>
        /// The supplied status is ignored, so ZoomMoveStatus keeps returning null.
        /// </summary>
        public void UpdateZoomMoveStatus(string source, PtzMoveStatus status) {
        }
        #endregion IPtzControl implementation

        #region Private Methods
        /// <summary>
        /// Sets outArgs to null and returns true, so a success result comes with a null dictionary
        /// that callers must check.
        /// </summary>
        private bool ValidateCustomQueryArguments(Dictionary<string, string> args, List<IPtzCustomCommandArg> CustomArgs, out Dictionary<string, string> outArgs) {
            outArgs = null;
            return true;
        }

        private void QuerySensorPosition(string source) {
        }

        /// <summary>
        /// Takes a driver and a source but registers nothing, so ListCustomPtzCommands stays null.
        /// </summary>
        private void RegisterCustomCommands(IPtzControlDriver ptzDriver, String source) {
        }

        private void ClearPresetsFromDatabase(List<IPtzPreset> presets) {
        }

        /// <summary>
        /// The recreate flag is accepted but changes nothing, since the body is empty.
        /// </summary>
        private void LoadOrCreatePresets(String source, IPtzControlDriver ptzDriver, bool recreate) {
        }

        /// <summary>
        /// The Internal-prefixed methods from here on take the same parameters as their public
        /// counterparts, and each body is empty.
        /// </summary>
        private void InternalSetHomePosition(string source) {
        }

        private void InternalMoveToHomePosition(string source) {
        }

        private void InternalMove(string source, PtzMoveCommand moveCommands, int pan, int tilt, int duration, PtzZoomCommand zoomCommands, int zoom) {
        }

        private void InternalZoom(string source, PtzZoomCommand zoomCommands, int zoom) {
        }

        private void InternalQueryZoomResponse(string source, int zoom) {
        }

        /// <summary>
        /// Unlike the public Iris method, this one also takes a speed.
        /// </summary>
        private void InternalIris(string source, PtzIrisCommand irisCommand, int speed) {
        }

        private void InternalFocus(string source, PtzFocusCommand focusCommand, int speed) {
        }

        private void InternalSendRawCommand(string source, string command) {
        }

        private void InternalPresetRange(string source, ref int lowerPresetId, ref int higherPresetId) {
        }

        private void InternalGotoPreset(string source, int presetId) {
        }

        private void InternalSetPreset(string source, int presetId) {
        }

        private void InternalClearPreset(string source, int presetId) {
        }

        private void InternalSendKeyPadCommand(string source, List<PtzKeyPadCommand> keypadCommands) {
        }

        private void InternalGetStatus(string source) {
        }

        private void InternalQueryPosition(string source) {
        }

        private void InternalQuerySensorPosition(string source) {
        }

        private void InternalQueryVersion(string source) {
        }

        private void InternalAutoFocusOn(string source) {
        }

        private void InternalAutoFocusOff(string source) {
        }

        private void InternalTriggerFocus(string source) {
        }

        private void InternalAutoIrisOn(string source) {
        }

        private void InternalAutoIrisOff(string source) {
        }

        private void InternalGotoPosition(string source, PtzPositionType Type, Dictionary<PtzPositionElement, int> Values) {
        }

        private void InternalSetNorth(string source) {
        }

        private void InternalClearNorth(string source) {
        }

        /// <summary>
        /// Takes a PtzMotion and a PositionReference rather than the separate pan and tilt integers
        /// that InternalMove uses.
        /// </summary>
        private void InternalNtcipMove(string source, PtzMotion motion, PositionReference moveCommand) {
        }

        /// <summary>
        /// Takes a PtzProcessorInfo instead of a source string.
        /// </summary>
        private void InternalNtcipUpdateContinous(PtzProcessorInfo ptzInfo) {
        }

        private void ProcessPtzCommand() {
        }

        /// <summary>
        /// Returns nothing, so it cannot report whether the sensor accepts the command.
        /// </summary>
        private void CheckSensorCommand(string source, PtzCommandType Command) {
        }

        /// <summary>
        /// Returns true for any sensor and command, including a null sensor.
        /// </summary>
        private bool CheckCommandSupportOnSensor(ICommonVideoSensor Sensor, PtzCommandType Command) {
            return true;
        }

        /// <summary>
        /// Returns true although no thread is started.
        /// </summary>
        private bool StartPtzPosUpdateThread(PtzProcessorInfo ppi) {
            return true;
        }

        private void StopPtzPosUpdateSendThread() {
        }

        /// <summary>
        /// The stop handlers share an (int threadId, Exception) to bool shape, and each returns
        /// true.
        /// </summary>
        private bool StopPtzPosUpdatepHandler(int threadId, Exception exception) {
            return true;
        }

        private bool StopPtzHeartbeatpHandler(int threadId, Exception exception) {
            return true;
        }

        /// <summary>
        /// Like PtzRegistrationThread, its void(object) signature fits a parameterized thread
        /// start.
        /// </summary>
        private void PtzKeepAliveThread(object obj) {
        }

        /// <summary>
        /// Returns true without reading the processor, data processor, wait object or update info
        /// passed in.
        /// </summary>
        private bool GetStatusUpdatePos(PtzProcessorInfo ppi, SerialDataProcessor sdp, MessageWaitObject waitObj, PtzPosUpdateInfo ppui) {
            return true;
        }

        private void PtzPosUpdateThread() {
        }

        private void PtzHeartbeatThread() {
        }

        /// <summary>
        /// Returns true without starting a test thread.
        /// </summary>
        private bool StartPtzTestThread() {
            return true;
        }

        private void StopPtzTestThread() {
        }

        private bool StopPtzTestHandler(int threadId, Exception exception) {
            return true;
        }

        private void PtzTestThread() {
        }

        private void InternalStartTour(string source, int TourId) {
        }

        private void InternalStopTour(string source) {
        }

        /// <summary>
        /// This private overload takes a TourInfo, while the public StopTour takes a source string.
        /// </summary>
        private void StopTour(TourInfo Tour) {
        }

        /// <summary>
        /// Its void(object) signature fits a parameterized thread start, like the other
        /// object-taking thread methods.
        /// </summary>
        private void PresetTourThread(object obj) {
        }

        private void InternalCustomCommand(string source, string command, Dictionary<string, string> args) {
        }

        private void InternalCustomQuery(string Source, string Query) {
        }

        private void InternalAuxiliary(string source, int id, bool setAuxiliary, bool persist) {
        }

        /// <summary>
        /// The payload label and parameter helpers accept a payload id with a preset or parameter
        /// id and produce nothing.
        /// </summary>
        private void InternalGetPayloadPresetLabel(int payloadId, int id) {
        }

        private void InternalSetPayloadPresetLabel(int payloadId, int id, string label) {
        }

        private void InternalCallPayloadPreset(int payloadId, int id) {
        }

        private void InternalGetPayloadParameterLabel(int payloadId, int parameterId) {
        }

        private void InternalSetPayloadParameterLabel(int payloadId, int parameterId, string label) {
        }

        private void InternalGetPayloadParameterValue(int payloadId, int parameterId) {
        }

        private void InternalSetPayloadParameterValue(int payloadId, int parameterId, ushort value) {
        }

        private void InternalAnalog(string source, int id, PtzAnalogDirection direction, int speed) {
        }

        /// <summary>
        /// The custom command name and arguments are accepted and ignored.
        /// </summary>
        private void OnCustomCommandExecuted(PtzProcessorInfo ppi, string customCommand, Dictionary<string, string> args) {
        }

        /// <summary>
        /// Nothing is written to any serial port; buffer, size and forceLog are all ignored.
        /// </summary>
        private void SendDataToSerial(PtzProcessorInfo ppi, byte[] buffer, int size, bool forceLog) {
        }

        /// <summary>
        /// Returns true, like the other thread stop handlers.
        /// </summary>
        private bool MoveTimeoutCheckThreadStopHandler(int threadId, Exception exception) {
            return true;
        }

        private void MoveTimeoutCheckThread() {
        }

        /// <summary>
        /// Returns null rather than an enumerator, so callers must null-check before iterating.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers() {
            return null;
        }

        /// <summary>
        /// Returns null, matching the null Statistics getter.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders() {
            return null;
        }
        #endregion Private Methods
    }
}
