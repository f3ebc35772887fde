/*
 * Sends AI encoder and model commands over the Unix-domain socket connection that CmdManager
 * opens, through one process-wide instance. Each public command method takes a shared lock, writes
 * the header with SendHead, writes its arguments in a fixed order, and returns the result of
 * CheckStatus, which reads the reply to that same command. When the configuration reports an
 * emulator, every method only logs what it would send and returns true without touching the
 * socket. Dispose stops the AI encoder before the base class closes the socket.
 */
using System;
using System.Text;
using System.Net.Sockets;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Android
{
	public class CmdAiManager : CmdManager, ICmdAiManager
	{
        private static readonly string SOCKET_ADDRESS = "altetix.android.manager.ai";

        private static readonly string CMD_SETUP_AI_ENCODER = "setup_ai_encoder";
        private static readonly string CMD_START_AI_ENCODER = "start_ai_encoder";
        private static readonly string CMD_STOP_AI_ENCODER = "stop_ai_encoder";
        private static readonly string CMD_BIND_AI_ENCODER = "bind_ai_encoder";
        private static readonly string CMD_UNBIND_AI_ENCODER = "unbind_ai_encoder";

        private static readonly string CMD_START_MODEL = "start_model";
        private static readonly string CMD_STOP_MODEL = "stop_model";
        private static readonly string CMD_SET_OVERLAY_TYPE = "set_overlay_type";
        private static readonly string CMD_SET_CONFIDENCE_LEVEL = "set_confidence_level";

        /// <summary>
        /// Created on the first GetInstance call and assigned nowhere else. The base constructor
        /// connects the socket, so outside the emulator the connection is made during that first
        /// call.
        /// </summary>
        private static CmdAiManager s_CmdManager = null;
        private static readonly object s_SingletonLockObj = new Object();

        /// <summary>
        /// Static lock held across a whole exchange of header, arguments and status. This keeps two
        /// threads from interleaving bytes on the socket or reading each other's replies.
        /// </summary>
        private static readonly object s_LockObj = new object();

        private CmdAiManager() : base(SOCKET_ADDRESS)
		{
		}

		/// <summary>
		/// The null check runs inside the lock, so two threads calling at once still create only
		/// one instance. The reference is read after the lock is released, and the field is
		/// assigned only inside the lock.
		/// </summary>
		public static ICmdAiManager GetInstance()
		{
			lock(s_SingletonLockObj)
			{
				if(s_CmdManager == null)
				{
					s_CmdManager = new CmdAiManager();
				}
			}
			return s_CmdManager;
		}

        /// <summary>
        /// The wire order is width, height, then six UTF-8 arrays (modelId, modePath, dexFileName,
        /// modelName, classFilter, colorSpace), then the confidence level. The receiver reads these
        /// fields by position, so reordering them changes which field is which. A null string makes
        /// Encoding.UTF8.GetBytes throw ArgumentNullException.
        /// </summary>
        public bool StartModel(uint modelWidth, uint modelHeight, string modelId, string modePath, string dexFileName, string modelName, string classFilter, string colorSpace, int confidenceLevel)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "StartModel sent: " + CMD_START_MODEL +
                   " - " + modelWidth.ToString() + " x " + modelHeight.ToString() + " modelId " + modelId + " modePath " + modePath + 
                   " dexFileName " + dexFileName + " classFilter " + classFilter + " colorSpace " + colorSpace + " confidenceLevel " + confidenceLevel.ToString());
                return true;
            }

            // Everything from SendHead to CheckStatus must stay under this lock, because the reply
            // is matched by the command id that SendHead just assigned.
            lock (s_LockObj)
            {
                // SEND HEADER
                SendHead(CMD_START_MODEL);

                m_Socket.Send16(modelWidth);
                m_Socket.Send16(modelHeight);
                m_Socket.SendArray(Encoding.UTF8.GetBytes(modelId));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(modePath));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(dexFileName));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(modelName));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(classFilter));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(colorSpace));
                // The signed level is cast to uint before Send16. Under the default unchecked
                // context, -1 becomes 4294967295 before Send16 handles it.
                m_Socket.Send16((uint)confidenceLevel);

                return CheckStatus();
            }
        }

        /// <summary>
        /// Width and then height go out through Send16 right after the header.
        /// </summary>
        public bool SetupAiEncoder(uint width, uint height)
        {
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, string.Format("SetupAiEncoder sent: {0} - {1} x {2}", CMD_SETUP_AI_ENCODER, width, height));
				return true;
			}

			lock(s_LockObj)
			{		
				// SEND HEADER
				SendHead(CMD_SETUP_AI_ENCODER);

				m_Socket.Send16(width);
				m_Socket.Send16(height);

				return CheckStatus();
			}               
        }

        /// <summary>
        /// Takes no arguments: the command name in the header is the whole request, and CheckStatus
        /// still verifies the reply's id.
        /// </summary>
        public bool StartAiEncoder()
        {
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "StartAiEncoder sent: " + CMD_START_AI_ENCODER);
				return true;
			}


			lock(s_LockObj)
			{		
				// SEND HEADER
				SendHead(CMD_START_AI_ENCODER);

				return CheckStatus();
			}
        }

        public bool StopAiEncoder()
        {
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "StopAiEncoder sent: " + CMD_STOP_AI_ENCODER);
				return true;
			}

			lock(s_LockObj)
			{		
				// SEND HEADER
				SendHead(CMD_STOP_AI_ENCODER);

				return CheckStatus();
			}
        }

		/// <summary>
		/// The camera id is sent as a single UTF-8 array after the header.
		/// </summary>
		public bool BindEncoder(string cameraId)
		{
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "BindEncoder sent: " + CMD_BIND_AI_ENCODER +
				  " - cameraId " + cameraId);
				return true;
			}

			lock(s_LockObj)
			{		
				// SEND HEADER
				SendHead(CMD_BIND_AI_ENCODER);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(cameraId));

                return CheckStatus();
			}
		}

		public bool UnbindEncoder()
		{
			
			if(ConfigurationSettings.GetInstance().IsEmulator)
			{
				IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "UnbindEncoder sent: " + CMD_UNBIND_AI_ENCODER);
				return true;
			}


			lock(s_LockObj)
			{
				// SEND HEADER
				SendHead(CMD_UNBIND_AI_ENCODER);

				return CheckStatus();
			}
		}

        public bool StopModel(string modelId)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "StopModel sent: " + CMD_STOP_MODEL + " - modelId " + modelId);
                return true;
            }

            lock (s_LockObj)
            {
                // SEND HEADER
                SendHead(CMD_STOP_MODEL);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(modelId));

                return CheckStatus();
            }
        }

        /// <summary>
        /// Here the level goes before the model id, while StartModel sends its level last. Each
        /// command's field order is fixed by its command name.
        /// </summary>
        public bool SetConfidenceLevel(int confidenceLevel, string modelId)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetConfidenceLevel sent: " + CMD_SET_CONFIDENCE_LEVEL + 
                    " - " + confidenceLevel.ToString() + " modelId - " + modelId);
                return true;
            }

            lock (s_LockObj)
            {
                // SEND HEADER
                SendHead(CMD_SET_CONFIDENCE_LEVEL);

                m_Socket.Send16((uint)confidenceLevel);
                m_Socket.SendArray(Encoding.UTF8.GetBytes(modelId));

                return CheckStatus();
            }
        }

        /// <summary>
        /// Sends two UTF-8 arrays, overlay type first and model id second.
        /// </summary>
        public bool SetOverlayType(string overlayType, string modelId)
        {
            if (ConfigurationSettings.GetInstance().IsEmulator)
            {
                IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info, "SetOverlayType sent: " + CMD_SET_OVERLAY_TYPE + 
                    " - " + overlayType + " modelId - " + modelId);
                return true;
            }

            lock (s_LockObj)
            {
                // SEND HEADER
                SendHead(CMD_SET_OVERLAY_TYPE);

                m_Socket.SendArray(Encoding.UTF8.GetBytes(overlayType));
                m_Socket.SendArray(Encoding.UTF8.GetBytes(modelId));

                return CheckStatus();
            }
        }

        /// <summary>
        /// Sends the stop command while the socket is still open, because base.Dispose closes it.
        /// In the emulator, StopAiEncoder only logs.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            StopAiEncoder();
            base.Dispose(disposing);
        }
	}
}
