using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Services.Media.Common;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    /// <summary>
    /// The host keys this service on "DisplayManagerService". That string also appears as
    /// ServiceName in every PropertyAttribute here and in DisplayView, so every occurrence must
    /// change together.
    /// </summary>
    [Description("Display Manager Service")]
    [DisplayName("ION Display Manager Service")]
    [HealthCheck("DisplayManagerService", "Display Manager", "internalservice", "Internal Services")]
    [ServiceCategoryAttribute("C91ACAF0-A36A-49C1-B2DE-98ED2E35C3E9")]
    [ServiceIdentifier("DisplayManagerService")]
    [ServiceVersion("1.0")]
    public class DisplayManagerService : BaseService, IDisplayManager, IEventSubscribers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisplayManagerService()
        {
        }


        #region IIonServiceProvider Interface

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Reports success for every combination of resetConfiguration and toDefault.
            return true;
        }

        /// <summary>
        /// This service initialization is run on a every service start, either in this process
        /// (core service container) or a remote service container process. This method is discussed
        /// in detail in the "Service Container Life Times" topic.
        /// 
        /// @returns
        ///		true if the service initialization is ok, otherwise false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// @param componentName
        ///		The component name to get instance IDs of
        ///  
        /// @return
        ///		If successful, the method returns an array of instances of any
        ///		form from within the service. If the method fails, the method
        ///		returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string[] GetInstanceNames(string componentName)
        {
            // Per the contract above, null means failure, so callers must handle null rather than
            // expect an empty array.
            return null;
        }

        /// <summary>
        /// Validate the consistency of the service. This method 
        /// returns false only when relevant service database is corrupted.
        /// 
        /// @return
        ///    The method returns true, if there is no corrupted relevant service database otherwise false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            // Always reports a consistent database.
            return true;
        }

        /// <summary>
        /// This method allows the module to shutdown. It may terminate any threads and clear
        /// instance-vars as required.
        /// This method is run in the service container process. The service container process
        /// may shutdown or recycle the service container periodically; when the service container
        /// recycles, it calls the Service.Shutdown() method on this class to allow service specific
        /// shutdown operations to occur. This method is discussed in detail in the "Service Container
        /// Life Times" topic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown()
        {
        }

        /// <summary>
        /// Handle the certificate state changed event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCertificateStateChanged()
        {
        }

        /// <summary>
        /// Convert current carousel actions to the new style and create correspondent
        /// carousels in the media library if needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertCarouselsToMediaLibrary()
        {
        }

        #endregion


        #region Metadata

        /// <summary>
        /// Read-only and not public: there is no setter and no WriteAccess, and it is excluded from
        /// exports.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.datasourcecount", IsPublic = false, IsExportable = false, ReadAccess = IonRole.User, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public int DatasourceCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Public, read and write for all, limited to 0 through 32. Zero is a valid value.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.datasourceentitycount", IsPublic = true, MinValue = 0, MaxValue = 32, ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public int DataSourceEntityCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Returns the amount of used Video Output ports in this service. Each used port will be added for the active configuration.
        /// The maximum number of outputconnections is limited by the capacity of the license
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.displayoutputcount", IsPublic = true, IsExportable = false, ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsCodeDefined = true, ServiceName = "DisplayManagerService", HttpServiceName = "media")]
        public int DisplayOutputCount
        {
            // There is only a getter, so this value cannot be assigned through the property.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public int OsdCount
        {
            get;
        }

        public int ViewCount
        {
            get;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Implements IEventSubscribers
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null rather than an empty enumerator, so callers must check before
            // iterating.
            return null;
        }

        /// <summary>
        /// The subscription is bound by the topic string, so the topic names in these attributes
        /// must match what publishers send exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/OnAgentStarted")]
        public void OnAgentStarted(object sender, string topicName, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("VideoOutput/ActiveConnStateChanged")]
        public void OnActiveConnectionStateChange(object sender, string topicName, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("Media/SelectTile")]
        public void OnSelectTile(object sender, string topicName, EventArgs e)
        {
        }

        #endregion

        #region Operations

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int StartVideoOutput(string identifier, string ip, int port)
        {
            // Returns 0 as the session id whatever identifier, ip or port is passed.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopVideoOutput(int sessionId)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TestDataSourceConnection(string datasource)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetTotalTileCount()
        {
            return 0;
        }

        /// <summary>
        /// All four out values are always set to 0 before returning, so callers always get
        /// initialized values even for an unknown tile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LocateTile(string tile, out int displayId, out int viewId, out int tileId, out int globalTileId)
        {
            displayId = 0;
            viewId = 0;
            tileId = 0;
            globalTileId = 0;
            // Returns true for any tile string, including null or empty.
            return true;
        }

        /// <summary>
        /// Select specified tile on the last display which was selected
        /// </summary>
        /// <returns>true if succeeded</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SelectTile(string tile)
        {
            // Returns true for any tile string.
            return true;
        }

        /// <summary>
        /// Select a previous tile
        /// </summary>
        /// <param name="tile">Receives selected tile name</param>
        /// <returns>true if succeeded</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SelectPreviousTile(ref string tile)
        {
            // The tile argument is passed by ref but is never reassigned here, so the caller keeps
            // the value it passed in.
            return true;
        }

        /// <summary>
        /// Select a next tile
        /// </summary>
        /// <param name="tile">Receives selected tile name</param>
        /// <returns>true if succeeded</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SelectNextTile(ref string tile)
        {
            // As with SelectPreviousTile, tile is left unchanged and the result is always true.
            return true;
        }

        /// <summary>
        /// Gets datasource for a tile.
        /// NOTE: If datasource is in Trigger wait state, this function returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDataSource GetDatasourceForTile(int viewId, int tileId)
        {
            // Callers must treat null as a normal result, not as an error, because null is also
            // what the trigger wait state yields.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPreviousDatasource(int datasourceId, bool skipDisabled)
        {
            // Returns 0 regardless of datasourceId or skipDisabled.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetNextDatasource(int datasourceId, bool skipDisabled)
        {
            // Returns 0 regardless of datasourceId or skipDisabled.
            return 0;
        }

        /// <summary>
        /// No display output is created by this service, so the collection is empty.
        /// </summary>
        public IReadOnlyList<IDisplayOutput> GetDisplayOutputs()
        {
            return new List<IDisplayOutput>();
        }

        public byte[] GetDisplayOutputSnapshot(string output)
        {
            throw new Ion.Framework.Http.Exceptions.NotFoundException("Display output not found: " + output);
        }

        public void SetDisplayOutputSnapshot(string output, byte[] image)
        {
            throw new Ion.Framework.Http.Exceptions.NotFoundException("Display output not found: " + output);
        }

        #endregion
    }
}
