/*
 * Sends AT commands to the modem through a character device and, for queries, collects the reply
 * on a background reader thread. Initialize picks the device path once: a fixed path on MSM8x26
 * boards, and an empty string elsewhere, which turns every operation into a no-op. A query starts
 * an AtReader, waits for it to open the device, and then writes the command. It then takes
 * whatever reply lines arrived within 100 ms. Every method except LteFunctionalityToggle holds
 * ms_Lock for the whole exchange, so those commands do not interleave.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Services.Core.Cellular
{
	internal class AtCmdHelper
	{
		/// <summary>
		/// Reads reply lines on a pool thread until a line equal to OK or ERROR, or end of stream.
		/// It sets m_ReadReady once the device is open and m_DoneEvt when reading stops normally.
		/// </summary>
		class AtReader : IDisposable
		{
			readonly IThreadManager m_ThreadMgr = ThreadManager.GetInstance();
			readonly ILogger m_Logger = IonLogger.GetInstance();

			private string m_CharDev;
			/// <summary>
			/// -1 means no reader thread is running; StopRead resets it, so disposing twice stops
			/// nothing the second time.
			/// </summary>
			private int m_ThreadId = -1;
			private StringBuilder m_Output = new StringBuilder();
			private ManualResetEvent m_ReadReady = new ManualResetEvent(false);
			private ManualResetEvent m_DoneEvt = new ManualResetEvent(false);

			public AtReader(string charDev)
			{
				m_CharDev = charDev;
			}

			public void Dispose()
			{
				StopRead();
			}

			public string Output
			{
				get
				{
					return m_Output.ToString();
				}
			}

			/// <summary>
			/// Both events are reset first so a reused reader does not see stale signals; returns
			/// false if the thread has not opened the device within 100 ms.
			/// </summary>
			public bool StartRead()
			{
				m_ReadReady.Reset();
				m_DoneEvt.Reset();
				m_ThreadId = m_ThreadMgr.GetPoolThread(m_ThreadMgr.SystemThreadPoolId, "SIM AT Read", this.ReadThread, true, null);
				return m_ReadReady.WaitOne(100);
			}

			/// <summary>
			/// m_ThreadId is assigned from GetPoolThread in StartRead, so this stops the reader
			/// thread it started.
			/// </summary>
			public void StopRead()
			{
				if (-1 != m_ThreadId)
				{
					m_ThreadMgr.StopThread(m_ThreadId, 0);
					m_ThreadId = -1;
				}
			}

			/// <summary>
			/// True if reading finished within the timeout; callers ignore the result and take
			/// whatever Output has collected.
			/// </summary>
			public bool Wait(int timeoutMs)
			{
				return m_DoneEvt.WaitOne(timeoutMs);
			}

			private void ReadThread()
			{
				try
				{
					using (StreamReader s = new StreamReader(new FileStream(ms_AtDev, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
						// Signalled only after the device is open, so the caller writes its
						// command only once a reader is listening.
						m_ReadReady.Set();
						bool done = false;
						do
						{
							// ReadLine returns null at end of stream, and the loop then stops.
							string line = s.ReadLine();
							if (line == null)
							{
								break;
							}
							m_Output.AppendLine(line);
							// ReadLine strips CR and LF, so a reply "OK\r\n" matches; a line with
							// any other trailing text does not end the loop.
							if (line == "OK" || line == "ERROR")
							{
								done = true;
							}
						} while (!done);
						m_DoneEvt.Set();
					}
				}
				catch (Exception ex)
				{
					// On an exception m_DoneEvt is never set, so the caller's Wait simply times
					// out.
					m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, string.Format("AtReader ReadThread {0} ex {1}", m_Output.Length, ex.ToString()));
				}
			}
		}

		private static object ms_Lock = new object();
		/// <summary>
		/// Null until Initialize runs; an empty string means this board has no device and all
		/// commands are skipped.
		/// </summary>
		private static string ms_AtDev = null;
		private static ILogger m_Logger = null;

		/// <summary>
		/// Double-checked initialization; callers already inside ms_Lock enter it again, which
		/// Monitor allows.
		/// </summary>
		private static void Initialize()
		{
			if (ms_AtDev == null)
			{
				lock (ms_Lock)
				{
					if (ms_AtDev == null)
					{
						if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Unknown) == BoardInfoBoardFamily.MSM8x26)
						{
							ms_AtDev = "/dev/smd7";
						}
						else
						{
							ms_AtDev = string.Empty;
						}
						m_Logger = IonLogger.GetInstance();
					}
				}
			}
		}
		/// <summary>
		/// Returns true for a nonzero stored value and false for zero. It returns null when there
		/// is no device, the reader did not start, the reply is incomplete, or parsing throws.
		/// </summary>
		private static bool? GetQnvf(string setting)
		{
			bool? result = null;

			lock (ms_Lock)
			{
				Initialize();
				// ignore for unit test environment
				if (!string.IsNullOrWhiteSpace(ms_AtDev))
				{
					try
					{
						string cmd = "AT+QNVFR=\"" + setting + "\"";
						string resp = string.Empty;
						using (AtReader reader = new AtReader(ms_AtDev))
						{
							// start reader thread before writing at command
							if (reader.StartRead())
							{
								using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
								{
									byte[] cmdBuf = Encoding.ASCII.GetBytes(cmd + "\r");
									fs.Write(cmdBuf, 0, cmdBuf.Length);
								}
								reader.Wait(100);
								resp = reader.Output;
							}
						}
						// Splitting on both CR and LF with empty entries removed drops the blank
						// lines around each reply line.
						string[] output = resp.Split("\n\r".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
						// Needs at least three lines: the echoed command first, a "+QNVFR: " line
						// second, and OK last, e.g. the echo, "+QNVFR: 01", "OK".
						if (output.Length >= 2 && output[0] == cmd && output[output.Length - 1] == "OK" &&
							output.Length > 2 && output[1].StartsWith("+QNVFR: "))
						{
							// Takes the text after the colon, e.g. " 01"; int.Parse accepts the
							// leading space and gives 1, so the result is true.
							int i = output[1].IndexOf(':') + 1;
							int val = int.Parse(output[1].Substring(i));
							if (val != 0)
							{
								result = true;
							}
							else
							{
								result = false;
							}
						}
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "GetQnvf " + setting + " ex " + ex.ToString());
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Write-only: the command is sent without reading any reply, so a rejection by the modem
		/// is not seen here.
		/// </summary>
		private static void SetQnvf(string setting, string value)
		{
			lock (ms_Lock)
			{
				Initialize();
				// ignore for unit test environment
				if (!string.IsNullOrWhiteSpace(ms_AtDev))
				{
					try
					{
						using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
						{
							// Example: setting S with value "01" sends AT+QNVFW="S",01 followed by
							// a carriage return.
							byte[] cmd = Encoding.ASCII.GetBytes("AT+QNVFW=\"" + setting + "\"," + value + "\r");
							fs.Write(cmd, 0, cmd.Length);
						}
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "SetQnvf " + setting + " ex " + ex.ToString());
					}
				}
			}
		}

		public static bool? GetUeUsage()
		{
			return GetQnvf("/nv/item_files/modem/mmode/ue_usage_setting");
		}

		public static void SetUeUsage(bool enable)
		{
			// true maps to "01" and false to "00"; the other two setters use the same mapping.
			SetQnvf("/nv/item_files/modem/mmode/ue_usage_setting", enable ? "01" : "00");
		}

		public static bool? GetImsEnable()
		{
			return GetQnvf("/nv/item_files/ims/IMS_enable");
		}

		public static void SetImsEnable(bool enable)
		{
			SetQnvf("/nv/item_files/ims/IMS_enable", enable ? "01" : "00");
		}

		public static bool? GetSmsMandatory()
		{
			return GetQnvf("/nv/item_files/modem/mmode/sms_mandatory");
		}

		public static void SetSmsMandatory(bool enable)
		{
			SetQnvf("/nv/item_files/modem/mmode/sms_mandatory", enable ? "01" : "00");
		}

		public static void ResetModem()
		{
			lock (ms_Lock)
			{
				Initialize();
				if (!string.IsNullOrWhiteSpace(ms_AtDev))
				{
					try
					{
						using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
						{
							byte[] cmd = Encoding.ASCII.GetBytes("AT+QCFG=\"reset\"\r");
							fs.Write(cmd, 0, cmd.Length);
						}
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "ResetModem ex " + ex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Returns the raw reply text of the list command, or an empty string when there is no
		/// device, the reader does not start, or an exception occurs.
		/// </summary>
		public static string GetMbnCfgList()
		{
			string result = string.Empty;

			lock (ms_Lock)
			{
				Initialize();
				if (!string.IsNullOrWhiteSpace(ms_AtDev))
				{
					try
					{
						using (AtReader reader = new AtReader(ms_AtDev))
						{
							// start reader thread before writing at command
							if (reader.StartRead())
							{
								using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
								{
									byte[] cmd = Encoding.ASCII.GetBytes("AT+QMBNCFG=\"List\"\r");
									fs.Write(cmd, 0, cmd.Length);
								}
								reader.Wait(100);
								result = reader.Output;
							}
						}
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "GetMbnCfgList ex " + ex.ToString());
					}
				}

				return result;
			}
		}

		public static void GetMbnCfgDeactivate()
		{
			lock (ms_Lock)
			{
				Initialize();
				if (!string.IsNullOrWhiteSpace(ms_AtDev))
				{
					try
					{
						using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
						{
							byte[] cmd = Encoding.ASCII.GetBytes("AT+QMBNCFG=\"Deactivate\"\r");
							fs.Write(cmd, 0, cmd.Length);
						}
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "GetMbnCfgDeactivate ex " + ex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Writes AT+CFUN=0 and then AT+CFUN=1 on one stream, flushing and sleeping 5 s after each,
		/// so the call blocks for about 10 s.
		/// </summary>
		public static void LteFunctionalityToggle()
		{
			Initialize();
			if (!string.IsNullOrWhiteSpace(ms_AtDev))
			{
				try
				{
					using (FileStream fs = new FileStream(ms_AtDev, FileMode.Open, FileAccess.Write, FileShare.Read))
					{
						byte[] cmd = Encoding.ASCII.GetBytes("AT+CFUN=0\r");
						fs.Write(cmd, 0, cmd.Length);
						fs.Flush();
						Thread.Sleep(5000);

						byte[] cmd1 = Encoding.ASCII.GetBytes("AT+CFUN=1\r");
						fs.Write(cmd1, 0, cmd1.Length);
						fs.Flush();
						Thread.Sleep(5000);
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.IONSERVICE, TraceLevel.ERROR, "LteFunctionalityToggle ex " + ex.ToString());
				}
			}
		}
	}
}
