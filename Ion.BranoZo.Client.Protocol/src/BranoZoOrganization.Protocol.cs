/*
 * Wraps an organization helper obtained for a security key, checks during setup that the server
 * knows the organization, and removes cached device activations whose devices no longer exist in
 * the cloud. Initialize must run first; until then, or if it gets no helper, every member that
 * goes through the helper returns null or does nothing. Disposing releases the helper under the
 * same key and disposes it when it implements IDisposable.
 */
using System;
using System.Collections.Generic;
using Ion.Services.Cloud;
using Ion.Services.Media.Common;
using static Ion.BranoZo.Client.Protocol.BranoZoOrganizationClientHelper;

namespace Ion.BranoZo.Client.Protocol
{
    public class BranoZoOrganization : IDisposable
    {
        private readonly string m_SecurityKey;
        /// <summary>
        /// Set only by Initialize; the other members reach it through null-conditional calls, so
        /// they tolerate it being missing.
        /// </summary>
        private IBranoZoOrganizationClientHelper m_BranoZoOrganizationClientHelper;
        private bool m_Disposed;

        public BranoZoOrganization( string securityKey )
        {
            m_SecurityKey = securityKey;
        }

        /// <summary>
        /// Returns false when no helper is obtained or the helper reports no organization id; a
        /// null cloud device list skips the cleanup but still returns true.
        /// </summary>
        public bool Initialize( ICollection<string> supportedProperties, ICollection<string> supportedCommands )
        {
            // Create an organization helper
            m_BranoZoOrganizationClientHelper = GetOrganizationClientHelperInstance( m_SecurityKey, supportedProperties, supportedCommands);
            if ( m_BranoZoOrganizationClientHelper == null )
            {
                // Without a helper the organization cannot be used.
                return false;
            }

            // If we can't get any info from the server on this organization, something is wrong.
            if ( string.IsNullOrEmpty( m_BranoZoOrganizationClientHelper.OrganizationId ) )
            {
                return false;
            }

            List<CloudDevice> devicesInfo = m_BranoZoOrganizationClientHelper.DevicesInformation;
            List<BranoZoDeviceActivationInfo> devicesActivationInfo = GetDevicesActivationInfo();

            if ( devicesInfo != null)
            {
                // Each cached activation with a device id is matched against the cloud list
                // ignoring case: a cached "ABC" matches cloud id "abc" and is kept, while a cached
                // "XYZ" with no match is deleted through the helper. Cloud entries without
                // DeviceInformation never match.
                for ( int i = 0; i < devicesActivationInfo.Count; ++i )
                {
                    if ( devicesActivationInfo[i].DeviceId != null )
                    {
                        // Get this Percept as in memory device
                        var inMemoryDevice = devicesInfo.Find( y => y.DeviceInformation?.Id.Equals( devicesActivationInfo[i].DeviceId, StringComparison.OrdinalIgnoreCase ) ?? false );
                        if ( inMemoryDevice == null )
                        {
                            // We found an active device deleted from the cloud
                            m_BranoZoOrganizationClientHelper.DeleteDevice( devicesActivationInfo[i].DeviceId );
                        }
                    }
                }
            }

            return true;
        }

        public string SecurityKey
        {
            get
            {
                return m_SecurityKey;
            }
        }

        public string Id
        {
            get
            {
                return m_BranoZoOrganizationClientHelper?.OrganizationId;
            }
        }

        public CloudOrganizationV1 OrganizationInfo
        {
            get
            {
                return m_BranoZoOrganizationClientHelper?.OrganizationInfo;
            }
        }

        public List<CloudDevice> DevicesInfo
        {
            get
            {
                return m_BranoZoOrganizationClientHelper?.DevicesInformation;
            }
        }

        public List<BranoZoDeviceActivationInfo> GetDevicesActivationInfo()
        {
            return m_BranoZoOrganizationClientHelper?.GetDevicesActivationInfo();
        }

        public BranoZoDeviceActivationInfo GetDeviceActivationInfo( string cloudDeviceId )
        {
            return m_BranoZoOrganizationClientHelper?.GetDeviceActivationInfo( cloudDeviceId );
        }

        public void DeleteOrganization()
        {
            m_BranoZoOrganizationClientHelper?.DeleteOrganization();
        }

        public void DeleteDevice( string cloudDeviceId )
        {
            m_BranoZoOrganizationClientHelper?.DeleteDevice( cloudDeviceId );
        }

        /// <summary>
        /// Static and independent of Initialize, because the lookup is done entirely by
        /// BranoZoClient from the app key and credential type.
        /// </summary>
        public static string GetOrganizationId( string appKey, TokenServiceCredentialType tokenCredentialType )
        {
            return BranoZoClient.GetOrganizationId( appKey, tokenCredentialType );
        }

        ~BranoZoOrganization()
        {
            // Passes false, so the helper is released and disposed only through an explicit
            // Dispose call, never from the finalizer.
            Dispose( false );
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose( bool disposing )
        {
            // The flag turns any later Dispose call into a no-op.
            if ( !m_Disposed )
            {
                if ( disposing )
                {
                    // The helper is released under the same security key it was obtained with, and
                    // only then disposed if it implements IDisposable.
                    m_BranoZoOrganizationClientHelper?.ReleaseOrganizationClientHelperInstance( m_SecurityKey );
                    (m_BranoZoOrganizationClientHelper as IDisposable)?.Dispose();
                }

                m_Disposed = true;
            }
        }
    }
}
