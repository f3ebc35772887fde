/*
 * Hosts the RTSP client's configuration as a service with health reporting. Its one setting,
 * SendRtcpReports, is read from and written to m_Configuration, which InitializeDatabase loads, so
 * the property depends on that step having succeeded. InitializeDatabase and Initialize turn
 * failures into a critical health state with an error code instead of throwing. A successful
 * Initialize marks the service healthy.
 */
using Ion.Services.Core.Common;
using System;
using System.ComponentModel;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Rtsp
{
    [DisplayName("Rtsp Client Service")]
    [Description("This is the Rtsp Client Service")]
    [ServiceIdentifier("RtspClientService")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.RtspClientServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("RtspClientService", "RTSP Client Service", "internalservice", "Internal Services", HealthCheckState.disabled)]

    public sealed class RtspClientService : BaseService
    {
        #region constructor
        public RtspClientService()
        : base("rtspclientservice", true)
        {
            // Registers the SendRtcpReports setting with the base service.
            AddPropertyRegInfo(Constants.Configuration.SendRtcpReports);
        }
        #endregion


        /// <summary>
        /// Gets the send RTCP Reports.
        /// </summary>
        [Property(ComponentAttributeName = Constants.Configuration.SendRtcpReportsComponentAttributeName,
            WriteAccess = IonRole.Administrator, ReadAccess = IonRole.Administrator, IsPublic = true,
            HttpServiceName = ServicesDescriptors.MediaServiceName,
            ServiceName = ServicesDescriptors.RtspClientServiceName)]
        public bool SendRtcpReports
        {
            // Convert.ToBoolean turns a stored null into false and "True" or "False" strings into
            // their values; other strings throw FormatException.
            get { return Convert.ToBoolean(m_Configuration[Constants.Configuration.SendRtcpReports]); }
            set { m_Configuration[Constants.Configuration.SendRtcpReports] = value; }
        }

        #region IBaseService Members

        /// <summary>
        /// Any failure while creating the database or retrieving the configuration is swallowed; it
        /// marks health critical with invalid_data_format and returns false.
        /// </summary>
        public override bool InitializeDatabase()
        {
            try
            {
                CreateDatabase(Constants.Configuration.FileName, Constants.Configuration.CollectionName, Resource.ResourceManager);
                m_Configuration = Configuration.Retrieve(ServicesDescriptors.RtspClientServiceName,
                                      GetType().Name, typeof(RtspClientServiceConfiguration), false);
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);

                return false;
            }

            return true;
        }

        /// <summary>
        /// An exception and a false result from base.Initialize both set critical health with the
        /// initialization code; only the exception is logged.
        /// </summary>
        public override bool Initialize()
        {
            bool serviceInit = true;
            try
            {
                serviceInit = base.Initialize();
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.Media, "Initialization error", ex);
                return false;
            }

            if (!serviceInit)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
            }
            else
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            }

            return serviceInit;
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// No validation is performed; the service always reports valid.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
        #endregion
    }
}
