/*
 * Grabs one JPEG frame from each video input and uploads it to an FTP server, either on a
 * background thread or on demand through TriggerUpload. The service's properties read and write a
 * shared configuration store, and setting Enabled starts or stops the upload thread, which waits
 * UploadInterval seconds between rounds on a shutdown event. Each round runs under one lock shared
 * with TriggerUpload and the JPEG mode updater: UploadImages sizes a shared frame buffer, then
 * InputUploadImages lazily registers a sink per input, requests its MJPEG stream, copies a frame
 * out of native memory and writes it as folder/input.N.jpg. A reference count frees the sinks and
 * streams once it drops back to zero.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using FluentFTP;

namespace Ion.Services.Media.JpegUpload
{
	[System.ComponentModel.DisplayName("JPEG Image Upload Service")]
	[System.ComponentModel.Description("This service periodically uploads JPEG images from each video input to a FTP server.")]
	[ServiceIdentifier("JpegUploadService")]
	[ServiceCategory("9F6B3F98-B25A-4708-BB26-75D79E223A33")]
	[ServiceVersion("1.0")]
	[ServiceConfiguration("Ion.Services.Media.Data.JpegUploadServiceConfiguration, Ion.Services.Media")]
	[HealthCheck("JpegUploadService", "JPEG Image Upload Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
	public sealed class JpegUploadService : BaseService,
		IJpegUpload, IEventSubscribers
	{
		#region Constructor, destructor, others.

		public JpegUploadService() : base("jpegupload", true)
		{
			// Every configurable property is registered with IsAttributeActive, so the whole set
			// is reported active or inactive together, depending on the jpeg.upload feature.
			AddPropertyRegInfo("Enabled", IsAttributeActive);
			AddPropertyRegInfo("FtpServerAddress", IsAttributeActive);
			AddPropertyRegInfo("FtpServerPort", IsAttributeActive);
			AddPropertyRegInfo("FtpServerFolder", IsAttributeActive);
			AddPropertyRegInfo("FtpUsername", IsAttributeActive);
			AddPropertyRegInfo("FtpPassword", IsAttributeActive);
			AddPropertyRegInfo("UploadInterval", IsAttributeActive);
			AddPropertyRegInfo("PreviousImagesToKeep", IsAttributeActive);
			AddPropertyRegInfo("JpegMode", IsAttributeActive);

		}

		/// <summary>
		/// Initializes the service database.
		/// </summary>
		/// <returns>True if the service was correctly initialized.</returns>
		public override bool InitializeDatabase()
		{
			// The configuration database is created from the embedded resource before
			// m_Configuration is retrieved. Every property below indexes m_Configuration, so this
			// must succeed before they are used.
			try
			{
				CreateDatabase("JpegUploadServiceConfiguration.xml",
					"JpegUploadServiceConfiguration",
					Resource.ResourceManager);
				m_Configuration = Framework.Service.Configuration.Retrieve(
					"JpegUploadService", GetType().Name,
					typeof(Services.Media.Data.JpegUploadServiceConfiguration), false
				);
			}
			catch
			{
				// On any failure the health state is set to critical and a database creation error
				// code is recorded before returning false.
				Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = Framework.HealthCheckState.critical;
				Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, Framework.HealthCheckErrorCode.database_creation_failure);
				return false;
			}
			return true;
		}

		public override bool Initialize()
		{
			try
			{
				base.Initialize();
			}
			catch (Exception e)
			{
				Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = Framework.HealthCheckState.critical;
				Framework.Core.HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, Framework.HealthCheckErrorCode.initialization);
				m_Logger.Log(TraceModule.TRC_VIDEO_JPEG, "Initialization error", e);
				return false;
			}
			// The service is only marked healthy after base initialization completes without
			// throwing.
			Framework.Core.HealthCheckManager.GetInstance()[Description.Identifier] = Framework.HealthCheckState.healthy;
			return true;
		}

		public override void Shutdown()
		{
			// Signals the upload thread through the shutdown event and stops it. The thread then
			// releases its share of the resource count.
			StopUploadThread();
		}

		public override bool Validate()
		{
			return true;
		}

		#endregion
		#region IService Members

		public override bool IsServiceEnabled()
		{
			// IsFeatureSupported yields a nullable bool, and a null answer is treated as not
			// supported.
			return (ProductManager.GetInstance().IsFeatureSupported("jpeg.upload")) ?? false;
		}

		[Framework.Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public override bool Enabled {
			get {
				return Convert.ToBoolean(m_Configuration["Enabled"]);
			}
			set {
				// The new value is persisted before the thread is started or stopped. Both helpers
				// check m_UploadThreadId, so setting the same value twice does nothing extra.
				m_Configuration["Enabled"] = value;
				if (value)
					StartUploadThread();
				else
					StopUploadThread();
			}
		}
		[Framework.Property(ComponentAttributeName = "#.ftpserveraddress", ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive", MaxSize = 1024)]
		public string FtpServerAddress
		{
			get
			{
				return m_Configuration["FtpServerAddress"] as string;
			}
			set
			{
				m_Configuration["FtpServerAddress"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.ftpserverport", MinValue = 1, MaxValue = 65535, DefaultValue = 21, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public UInt16 FtpServerPort
		{
			get
			{
				return Convert.ToUInt16(m_Configuration["FtpServerPort"]);
			}
			set
			{
				// A UInt16 cannot exceed 65535, so 0 is the only value this check can reject.
				if (value < 1 || value > 65535)
				{
					throw new InvalidRangeException();
				}
				m_Configuration["FtpServerPort"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.ftpserverfolder", MinSize = 0, MaxSize = 256, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public string FtpServerFolder
		{
			get
			{
				return m_Configuration["FtpServerFolder"] as string;
			}
			set
			{
				// Folder values are normalized to start with a slash: null or empty becomes "/",
				// and "images" becomes "/images".
				if (String.IsNullOrEmpty(value)) value = "/";
				if (!value.StartsWith("/")) value = "/" + value;
				m_Configuration["FtpServerFolder"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.ftpusername", MinSize = 0, MaxSize = 32, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public string FtpUsername
		{
			get
			{
				return m_Configuration["FtpUsername"] as string;
			}
			set
			{
				m_Configuration["FtpUsername"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.ftppassword", IsPassword = true, MaxSize = 32, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public string FtpPassword
		{
			get
			{
				return FtpPasswordInternal;
			}
			set
			{
				FtpPasswordInternal = value;
			}
		}
		/// <summary>
		/// InputUploadImages reads the password through this private accessor when it builds the
		/// FTP credentials.
		/// </summary>
		private string FtpPasswordInternal
		{
			get
			{
				return m_Configuration["FtpPassword"] as string;
			}
			set
			{
				m_Configuration["FtpPassword"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.uploadinterval", MinValue = 10, MaxValue = 3600, DefaultValue = 60, MeasuringUnit = "seconds", ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public int UploadInterval
		{
			get
			{
				return Convert.ToInt32(m_Configuration["UploadInterval"]);
			}
			set
			{
				// The interval is in seconds, from 10 to 3600. UploadThread reads it before every
				// wait, so a change applies from the next round onward.
				if (value < 10 || value > 3600)
				{
					throw new InvalidRangeException();
				}
				m_Configuration["UploadInterval"] = value;
			}
		}
		[Framework.Property(ComponentAttributeName = "#.previousimagestokeep", MinValue = 0, MaxValue = 100, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public uint PreviousImagesToKeep
		{
			get
			{
				return Convert.ToUInt32(m_Configuration["PreviousImagesToKeep"]);
			}
			set
			{
				if (value < 0 || value > 100)
				{
					throw new InvalidRangeException();
				}
				m_Configuration["PreviousImagesToKeep"] = value;
			}
		}

		[Framework.Property(ComponentAttributeName = "#.jpegmode", PossibleValues = "JpegModePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, HttpServiceName="media", ServiceName="JpegUploadService", IsAttributeActiveProperty="IsAttributeActive")]
		public string JpegMode
		{
			get
			{
				return m_Configuration["JpegMode"] as string;
			}
			set
			{
				// The value must be one of the comma-separated names from JpegModePossibleValues.
				if (!AttributeValidation.CheckStringPossibleValue(value, JpegModePossibleValues))
				{
					throw new InvalidRangeException();
				}
				m_Configuration["JpegMode"] = value;
				// Save time to return from the call and set the compression level in a thread.
				IThreadManager thrdmgr = ThreadManager.GetInstance();
				// The mode is stored right away, and the pool thread then pushes it to every input
				// with an active buffer under the upload lock.
				thrdmgr.GetPoolThread(thrdmgr.SystemThreadPoolId, "JpegModeUpdate", UpdateJpegModeThread, true);
			}

		}
		public string JpegModePossibleValues
		{
			get
			{
				StringBuilder strBuilder = new StringBuilder();
				// Joins the enum member names in declaration order with commas and no spaces, for
				// example "A,B" for a two-member enum.
				foreach (JpegUploadJpegMode value in Enum.GetValues(typeof(JpegUploadJpegMode)))
				{
					if (strBuilder.Length > 0)
					{
						strBuilder.Append(',');
					}
					strBuilder.Append(value.ToString());
				}

				return strBuilder.ToString();
			}
		}
		
		public JpegUploadJpegMode JpegModeEnum
		{
			get
			{
				// The parse ignores case. A stored value that names no enum member makes
				// Enum.Parse throw.
				return (JpegUploadJpegMode) Enum.Parse(typeof (JpegUploadJpegMode), JpegMode, true);
			}
		}


		[EventSubscriber("VideoInput/RegisterVideoSource")]
		public void OnRegisterVideoInput(object sender, String topicName, EventArgs e)
		{
			// A newly registered video source starts the upload thread if the service is enabled.
			// If the thread is already running, StartUploadThread does nothing.
			if (Enabled)
				StartUploadThread();
		}


		public bool TriggerUpload(out string errorCode, out string errorParam)
		{

			bool retValue = true;

			// A manual upload is refused with an exception, not an error code, while the service
			// is disabled.
			if (!Enabled)
			{
				throw new Exception("JpegUpload is disabled, upload cannot be triggered now.");
			}

			// The increment keeps the upload thread's count from reaching zero during the call.
			// With no thread running, the count goes from 0 to 1 and back to 0, so the sinks and
			// streams are freed right after this single upload. The upload uses the current
			// m_ImageSequenceNumber without advancing it, which is 0 if the thread has never run.
			lock (m_UploadMutex)
			{
				m_RessouceCnt++;
				JpegUploadResult ret = UploadImages();
				errorCode = ret.ErrorCode;
				errorParam = ret.ErrorParam;
				retValue = ret.Success;
				m_RessouceCnt--;
				if (m_RessouceCnt == 0)
				{
					FreeRessources();
				}
			}

			return retValue;
		}

		#endregion

		#region IService Helper methods
		/// <summary>
		/// Return the "Active" status for certain attributes
		/// </summary>
		private bool IsAttributeActive()
		{
			if ((ProductManager.GetInstance().IsFeatureSupported("jpeg.upload")) ?? false)
			{
				return true;
			}
			return false;
		}
		private void StartUploadThread()
		{
			// A value of -1 means no upload thread exists. The shutdown event is reset first so
			// that the new thread's first wait does not return at once.
			if (m_UploadThreadId == -1)
			{
				m_ShutdownEvent.Reset();
				m_UploadThreadId = ThreadManager.GetInstance().CreateThread("JpegUpload", UploadThread, true);
			}
		}
		private void StopUploadThread()
		{
			if (m_UploadThreadId != -1)
			{
				m_ShutdownEvent.Set();
				// After the event is set, the waiting thread wakes, leaves its loop and drops its
				// resource count, and the id returns to the sentinel.
				ThreadManager.GetInstance().StopThread(m_UploadThreadId, 100);
				m_UploadThreadId = -1;
			}
		}
		private void UploadThread()
		{
			bool retval = true;

			int uploadError = 0;
			
			// The sequence number restarts at 1 for each new thread. It names the remote file, so
			// successive rounds rotate through a fixed set of file names.
			m_ImageSequenceNumber = 1;

			m_RessouceCnt++;

			while (retval)
			{
				// WaitOne returns true only when the shutdown event is set, which ends the loop. A
				// timeout of UploadInterval seconds (at most 3,600,000 ms) starts the next round
				// instead.
				if (m_ShutdownEvent.WaitOne(UploadInterval*1000, false))
				{
					retval = false;
					break;
				}

				try
				{
					lock (m_UploadMutex)
					{
						JpegUploadResult ret = UploadImages();

						if (ret.Success)
						{
							uploadError = 0;
						}
						else
						{
							// Consecutive failures are counted and only the first five are logged.
							// For example, failures 1 to 5 are logged, the sixth and later are
							// silent, and a success resets the count to 0.
							uploadError++;
							if (uploadError <= 5)
							{
								m_Logger.Log(TraceModule.TRC_VIDEO_JPEG_UPLOAD,
									TraceLevel.Debug,
									"JpegUpload failed to upload the images ({0}).  Code: {1}, Param: {2}.",
									uploadError, ret.ErrorCode, ret.ErrorParam);
							}
						}
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.TRC_VIDEO_JPEG_UPLOAD, ex);
				}

				m_ImageSequenceNumber++;
				// The number wraps after PreviousImagesToKeep. With a value of 3 the sequence runs
				// 1,2,3,1,2,3, while 0 or 1 keeps it at 1, so the same file is overwritten every
				// round.
				if (m_ImageSequenceNumber > PreviousImagesToKeep)
				{
					m_ImageSequenceNumber = 1;
				}
				
			}

			// The decrement and the possible release happen under the same lock as the uploads, so
			// a concurrent TriggerUpload cannot be mid-upload when resources are freed.
			lock (m_UploadMutex)
			{
				m_RessouceCnt--;
				if (m_RessouceCnt == 0)
				{
					FreeRessources();
				}
			}
		}

		private JpegUploadResult UploadImages()
		{
			// The video input manager is looked up lazily and cached. If it is still missing, the
			// round fails with E_NOVIDEOINPUT and makes no FTP attempt.
			if (m_VideoInputManager == null)
			{
				m_VideoInputManager = (IVideoInputManager)Ion.Framework.Core.ServiceManager.GetInstance().GetService("VideoInputManagerService");
				if (m_VideoInputManager == null)
				{
					return new JpegUploadResult() { Success = false, ErrorCode = "E_NOVIDEOINPUT", ErrorParam = string.Empty };
				}
			}

			// Lookup the biggest frame size (could have changed since last round)
			uint maxJpegFrameSize = m_VideoInputManager.GetJpegMaxFrameSize();
			// if exceeding the largest, release the sinks and enlarge the buffer for all
			if (maxJpegFrameSize > m_LargestJpegSize)
			{
				// m_LargestJpegSize starts at 0, so the first round allocates the buffer. Sinks
				// are sized from this value when created, so on any growth they are torn down, and
				// InputUploadImages recreates them with the new size.
				m_LargestJpegSize = maxJpegFrameSize;
				List<string> keyList = new List<string>(m_Sinks.Keys);
				for (int i = 0; i < keyList.Count; ++i)
				{
					m_Sinks[keyList[i]].Unregister();
					m_Sinks[keyList[i]].Dispose();
					m_Sinks.Remove(keyList[i]);
				}

				m_JpegFrameBuffer = new byte[maxJpegFrameSize];
			}

			// ret starts as a failure and is replaced by each input's result until one succeeds,
			// after which it stays successful. For example, inputs A failing, B succeeding and C
			// failing give success, while A and B both failing give B's error. With no inputs the
			// round reports E_NOVIDEOINPUT.
			JpegUploadResult ret = new JpegUploadResult() { Success = false, ErrorCode = "E_NOVIDEOINPUT", ErrorParam = string.Empty };

			// Get a list of enabled video
			foreach (string fullVideoInputName in m_VideoInputManager.VideoInputNameList)
			{
				JpegUploadResult ret2 = InputUploadImages(fullVideoInputName);
				if (!ret.Success)
				{
					ret = ret2;
				}
			}

			return ret;
		}

		private JpegUploadResult InputUploadImages(string fullVideoInputName)
		{

			MediaBufferCallbackSink jpegSink = null;

			// Removes every ":0" from the name, so "Video1:0" becomes "Video1". The stripped name
			// keys both dictionaries and forms the remote file name.
			string videoInputName = fullVideoInputName.Replace(":0", "");
			if (!m_VideoInputManager.IsVideoInputValid(videoInputName))
			{
				return new JpegUploadResult() { Success = false, ErrorCode = "E_NOVIDEOINPUT", ErrorParam = string.Empty };
			}
			if (m_VideoInputManager.IsJpegEnabled(videoInputName))
			{
				uint jpegStreamID = m_VideoInputManager.GetJpegStreamId(videoInputName);
				// From there the encoder is enabled
				if (!m_Sinks.TryGetValue(videoInputName, out jpegSink))
				{
					// Each input gets one sink per resource lifetime, created with capacity 1 and
					// the current largest frame size and registered on that input's JPEG stream
					// id.
					jpegSink = new MediaBufferCallbackSink(1, m_LargestJpegSize);
					jpegSink.Register(jpegStreamID, true);
					m_Sinks[videoInputName] = jpegSink;
				}

				try
				{
					// A new FTP connection is opened for every input in every round and disposed
					// at the end of the block.
					using (FtpClient conn = new FtpClient())
					{
						conn.Host = FtpServerAddress;
						conn.Port = FtpServerPort;

						conn.SocketKeepAlive = true;

						// Credentials are only set when a username is configured. Otherwise the
						// client's default credentials apply.
						if (!string.IsNullOrEmpty(FtpUsername))
						{
							conn.Credentials = new System.Net.NetworkCredential(FtpUsername, FtpPasswordInternal);
						}

						// The path is folder/input.sequence.jpg. A root folder "/" becomes empty,
						// so input "Video1" at sequence 2 is written as "/Video1.2.jpg", while
						// folder "/images" gives "/images/Video1.2.jpg".
						using (System.IO.Stream imgFile = conn.OpenWrite(string.Format("{0}/{1}.{2}.jpg", FtpServerFolder == "/" ? string.Empty : FtpServerFolder, videoInputName, m_ImageSequenceNumber), FtpDataType.Binary))
						{
							MediaBufferCallbackBuffer jpegBuffer = null;

							if (!m_Buffers.TryGetValue(videoInputName, out jpegBuffer))
							{
								// The first upload for an input requests its MJPEG stream and, in
								// optimized mode, enables the FTP JPEG mode. Keeping the buffer in
								// m_Buffers marks the input for ReleaseStream and
								// SetFtpJpegMode(false) in FreeRessources.
								jpegBuffer = new MediaBufferCallbackBuffer();
								m_Buffers[videoInputName] = jpegBuffer;
								m_VideoInputManager.RequestStream(videoInputName, VideoSourceType.mjpeg, 0);
								if (JpegModeEnum == JpegUploadJpegMode.JpegUploadOptimized)
								{
									m_VideoInputManager.SetFtpJpegMode(videoInputName, true);
								}
							}

							using (jpegBuffer)
							{
								jpegSink.ResetOnlyOnce();
								jpegSink.GetFrame(jpegBuffer, 1250);

								IntPtr frameBufPtr = IntPtr.Zero;
								uint frameSize = 0;
								jpegBuffer.GetBuffer(0, ref frameBufPtr, ref frameSize);

								if (frameBufPtr != IntPtr.Zero && frameSize > 0)
								{
									// The frame is copied from native memory into the shared
									// managed buffer before being written. This relies on
									// frameSize not exceeding the buffer length set from
									// GetJpegMaxFrameSize.
									Marshal.Copy(frameBufPtr, m_JpegFrameBuffer, 0, (int)frameSize);
									imgFile.Write(m_JpegFrameBuffer, 0, (int)frameSize);
								}
								else
								{
									// A missing or empty frame fails this input with
									// E_JPEGFRAMENOTAVAIL, naming the input in ErrorParam.
									return new JpegUploadResult() { Success = false, ErrorCode = "E_JPEGFRAMENOTAVAIL", ErrorParam = videoInputName };
								}
							}

							imgFile.Close();
						}
					}
				}
				catch (SocketException)
				{
					Console.WriteLine("E_SERVERNOTFOUND");
					return new JpegUploadResult() { Success = false, ErrorCode = "E_SERVERNOTFOUND", ErrorParam = string.Empty };
				}
				catch (FtpCommandException scex)
				{
					// FTP reply 530 means not logged in and 550 means the file or path is
					// unavailable. Any other reply code is returned as E_FTPSTATUSCODE with the
					// code in ErrorParam.
					if (scex.CompletionCode == "530")
					{
						return new JpegUploadResult() { Success = false, ErrorCode = "E_LOGINFAILED", ErrorParam = string.Empty };
					}
					else if (scex.CompletionCode == "550")
					{
						return new JpegUploadResult() { Success = false, ErrorCode = "E_PATHNOTFOUND", ErrorParam = string.Empty };
					}
					else
					{
						return new JpegUploadResult() { Success = false, ErrorCode = "E_FTPSTATUSCODE", ErrorParam = scex.CompletionCode };
					}
					
				}
				catch (System.Exception)
				{
					// Any other exception is reported with the same E_SERVERNOTFOUND code as a
					// socket failure.
					return new JpegUploadResult() { Success = false, ErrorCode = "E_SERVERNOTFOUND", ErrorParam = string.Empty };
				}
			}
			else
			{
				return new JpegUploadResult() { Success = false, ErrorCode = "E_JPEGENCODERNOTENABLED", ErrorParam = videoInputName };
			}

			return new JpegUploadResult() { Success = true, ErrorCode = "E_SUCCESS", ErrorParam = string.Empty };		
		}
		/// <summary>
		/// Callers invoke this only when m_RessouceCnt reaches zero. It unregisters and disposes
		/// every sink, then, for each input with a buffer, turns the FTP JPEG mode off and releases
		/// the MJPEG stream requested in InputUploadImages.
		/// </summary>
		private void FreeRessources()
		{
			// Unregister sinks
			List<string> keys = new List<string>(m_Sinks.Keys);
			for (int i = 0; i < keys.Count; ++i)
			{
				m_Sinks[keys[i]].Unregister();
				m_Sinks[keys[i]].Dispose();
				m_Sinks.Remove(keys[i]);
			}

			// free buffers
			keys = new List<string>(m_Buffers.Keys);
			for (int i = 0; i < keys.Count; ++i)
			{
				m_VideoInputManager.SetFtpJpegMode(keys[i], false);
				m_VideoInputManager.ReleaseStream(keys[i], VideoSourceType.mjpeg, 0);
				m_Buffers.Remove(keys[i]);
			}
		}
		private void UpdateJpegModeThread()
		{
			// This runs on a pool thread started by the JpegMode setter. The lock keeps it from
			// changing modes during an upload round or while resources are being freed.
			lock (m_UploadMutex)
			{
				List<string> keys = new List<string>(m_Buffers.Keys);
				foreach (string key in keys)
				{
					m_VideoInputManager.SetFtpJpegMode(key, (JpegModeEnum == JpegUploadJpegMode.JpegUploadOptimized));
				}
			}
		}
		#endregion
		#region IEventSubscribers Members

		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			return new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("VideoInput/RegisterVideoSource", OnRegisterVideoInput)
            }.GetEnumerator();
		}

		#endregion

		#region Private variables
		/// <summary>
		/// Fetched lazily in UploadImages and kept for the service's lifetime.
		/// </summary>
		private IVideoInputManager m_VideoInputManager;

		/// <summary>
		/// Holds -1 while no upload thread exists.
		/// </summary>
		private int m_UploadThreadId = -1;
		/// <summary>
		/// Set to stop the upload thread, and reset before a new one starts.
		/// </summary>
		private ManualResetEvent m_ShutdownEvent = new ManualResetEvent(false);

		/// <summary>
		/// Used only as the object for lock statements, which serialize uploads, resource release
		/// and mode updates.
		/// </summary>
		private Mutex m_UploadMutex = new Mutex();

		/// <summary>
		/// Both maps are keyed by the input name with ":0" removed. Sinks are recreated when the
		/// frame size grows, while buffers mark inputs whose stream has been requested.
		/// </summary>
		private Dictionary<string, MediaBufferCallbackSink> m_Sinks = new Dictionary<string, MediaBufferCallbackSink>();
		private Dictionary<string, MediaBufferCallbackBuffer> m_Buffers = new Dictionary<string, MediaBufferCallbackBuffer>();
		/// <summary>
		/// Shared between all inputs, and sized to the largest JPEG frame size reported so far.
		/// </summary>
		private byte[] m_JpegFrameBuffer;
		private uint m_LargestJpegSize;
		/// <summary>
		/// Current rotation slot used in remote file names, from 1 to PreviousImagesToKeep.
		/// </summary>
		private uint m_ImageSequenceNumber;
		/// <summary>
		/// Counts active users of the sinks and streams: the upload thread for its lifetime and
		/// TriggerUpload for each call.
		/// </summary>
		private int m_RessouceCnt;
		#endregion
	}
}
