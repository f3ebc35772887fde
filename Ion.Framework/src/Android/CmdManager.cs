/*
 * Owns one Unix-domain socket connection and frames each command as the CMD_HEADER constant, an
 * ASCII command name and a 64-bit command id. It then reads back a 16-bit status and the echoed
 * id. Subclasses call SendHead, write their arguments, then call CheckStatus. A failed or
 * mismatched reply sets a flag that makes the next SendHead discard any bytes still buffered.
 */
using System;
using System.Text;
using System.Net.Sockets;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Android
{
	public class CmdManager : IDisposable
	{
		private const UInt16 CMD_HEADER = 0xAF01;
		private const UInt16 CMD_STOP = 0xAF02;
		private const UInt16 CMD_OK = 0xFF01;
		
		private string m_sockAddr;
		internal UnixSocket m_Socket;
		private AbstractUnixEndPoint m_UnixEp;
		/// <summary>
		/// Incremented before each header is sent, so the first command carries id 1.
		/// </summary>
		private UInt64 m_cmdId;
		private bool m_CommErrorOccured;

		public CmdManager(string sockAddr)
		{	
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				return;
			}

			m_cmdId = 0;
			m_sockAddr = sockAddr;
			m_Socket = new UnixSocket();
			m_UnixEp = new AbstractUnixEndPoint(m_sockAddr);

			m_Socket.Connect(m_UnixEp);	
		}
		public UnixSocket Socket 
		{
			get { return m_Socket; }
		}

		public void SendHead(string str)
		{
			if(ConfigurationSettings.GetInstance().IsEmulator) return;

			m_cmdId++;

			if(this.m_CommErrorOccured)
			{
				// After a failed or mismatched exchange, leftover reply bytes are read and
				// dropped. This way the next CheckStatus reads its own command's reply rather than
				// a stale one.
				if(this.m_Socket.Available > 0)
				{
					Byte[] buffer = new Byte[this.m_Socket.Available];
					
					this.m_Socket.Receive(buffer);
				}
			}


			// SEND HEADER
			m_Socket.Send(BitConverter.GetBytes(CMD_HEADER));

			// SEND COMMAND
			m_Socket.SendArray(Encoding.ASCII.GetBytes(str));

			// SEND COMMAND ID
			m_Socket.Send(BitConverter.GetBytes(m_cmdId));
		}

		public bool CheckStatus()
		{
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				return true;
			}

			try
			{
				// RECV COMMAND STATUS
				UInt16 notUsed = m_Socket.Receive16();

				// RECV COMMAND ID
				UInt64 cmdId = m_Socket.Receive64();

				if(cmdId != m_cmdId)
				{
					this.m_CommErrorOccured = true;
				}
				else
				{
					this.m_CommErrorOccured = false;
				}


				// Returns true only when the status equals CMD_OK and the id matches. For example,
				// a reply carrying id 4 while m_cmdId is 5 returns false and sets the error flag.
				return (notUsed == CMD_OK && cmdId == m_cmdId);
			}
			catch(SocketException)
			{
				// The flag is set before rethrowing, so the next SendHead drains the socket before
				// writing.
				this.m_CommErrorOccured = true;
				throw;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if(m_Socket != null)
			{
				m_Socket.Close();
			}
		}
	}
}
