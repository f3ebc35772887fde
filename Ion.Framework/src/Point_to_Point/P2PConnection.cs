using System;

namespace Ion.Framework.Point_to_Point
{
    /// <summary>
    /// This class holds plain state for one point-to-point link: its direction, whether it is
    /// connected or modified, the id assigned by unmanaged code, the media type and the stream id.
    /// </summary>
    public class P2PConnection : Ion.Framework.Service.DataObject, IP2PConnection
    {
        /// <summary>
        ///  true if the connection is an accepting (input) connection, false otherwise
        /// </summary>
        protected bool m_isInputConnection = false;
        /// <summary>
        /// true if the connection is an executing (output) connection, false otherwise
        /// </summary>
        protected bool m_isOutputConnection = false;
        /// <summary>
        /// true if the connection is connected to a remote end point, false otherwise
        /// </summary>
        protected bool m_connected = false;
        /// <summary>
        /// True if the connection has been modified, false otherwise
        /// </summary>
        protected bool m_modified = true;
        /// <summary>
        /// The unique connection id of this P2PConnectionHandler as specified by the unmanaged code
        /// </summary>
        protected int m_connectionUnmanagedId = 0;
        /// <summary>
        /// The MediaBufferMediaType enum identifier of the media stream
        /// </summary>
        protected MediaBufferMediaType m_streamMediaType = MediaBufferMediaType.UNKNOWN;
        /// <summary>
        /// The unique stream id to identify different streams between a pair of input and output block
        /// </summary>
        protected UInt32 m_streamId = 0;

        /*
         * IsInputConnection
         */
        public bool IsInputConnection
        {
            get { return m_isInputConnection; }
        }

        /*
         * IsOutputConnection
         */
        public bool IsOutputConnection
        {
            get { return m_isOutputConnection; }
        }

        /*
         * Connected
         */
        public bool Connected
        {
            get { return m_connected; }
            set { m_connected = value; }
        }

        /*
         * Modified
         */
        public bool Modified
        {
            get { return m_modified; }
            set { m_modified = value; }
        }

        /*
         * ConnectionUnamangedId
         */
        public int ConnectionUnamangedId
        {
            get { return m_connectionUnmanagedId; }
            set { m_connectionUnmanagedId = value; }
        }

        /*
         * StreamMediaType
         */
        public MediaBufferMediaType StreamMediaType
        {
            get { return m_streamMediaType; }
            set { m_streamMediaType = value; }
        }

        /*
         * StreamId
         */
        public UInt32 StreamId
        {
            get { return m_streamId; }
            set { m_streamId = value; }
        }

        /// <summary>
        /// Name of the connection as a component ("videoinput_1.p2pconnection_2"); the
        /// connection kinds give their own form.
        /// </summary>
        public virtual string FullName
        {
            get { return ComponentName; }
        }

        /// <summary>
        /// Publishes the connection's attributes; the connection kinds first set their
        /// configuration, component name and attribute list.
        /// </summary>
        protected virtual void RegisterDataObject()
        {
            Ion.Framework.Core.ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }
    }
}
