/*
 * Wraps one video output whose settings live in a keyed configuration store. Most properties read
 * and write that store through Convert. Each constructor sets the configuration and then calls
 * Resolve, which maps the board id and input to a media location. Three collections (decoders,
 * point-to-point connections and texts) hold at most one entry per key when filled through their
 * add methods, and each list property returns a copy. Export, Refresh and Persist pass through to
 * the configuration; Refresh also pushes refreshed values back through the property setters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
	public class VideoOutputBase : IVideoOutputBase
	{
		/// <summary>
		/// Next id for the cloning constructor. It is shared by all instances and read or changed
		/// only under s_LockObject; UpdateMaxUniqueId moves it past ids already in use.
		/// </summary>
		private static int s_Id = 1;
		protected static object s_LockObject = new object();

		/// <summary>
		/// Holds every setting behind the properties below, so Resolve and the property getters
		/// need it assigned first.
		/// </summary>
		protected VideoOutputConfiguration m_VOConfiguration;
		/// <summary>
		/// Filled in place by Resolve through a ref argument; RemoteCpu reads it.
		/// </summary>
		protected BoardInfoMediaIoLocation m_MediaLocation;

		protected List<IVideoDecoder> m_VideoDecoders = new List<IVideoDecoder>(4);
        protected List<IP2PMediaOutputConnection> m_P2PVideoConnections = new List<IP2PMediaOutputConnection>(4);
		protected List<IVideoOutputText> m_VideoOutputTexts = new List<IVideoOutputText>(4);

		public VideoOutputBase(int id)
		{
			// The explicit cast throws if Retrieve returns another configuration type. Resolve
			// then reads BoardId and BoardInput from the result.
			m_VOConfiguration = (VideoOutputConfiguration)Framework.Service.Configuration.Retrieve(Convert.ToString(id), "VideoOutput", typeof(VideoOutputConfiguration), false);
			Resolve();
		}

		public VideoOutputBase(VideoOutputConfiguration voc)
		{
			m_VOConfiguration = voc;
			Resolve();
		}

		/// <summary>
		/// Builds a new output on another board input. Every setting is copied from defaultVO
		/// except BoardInput, which comes from LocalBoardInput.
		/// </summary>
		public VideoOutputBase(int LocalBoardInput, VideoOutputBase defaultVO)
		{
			int id;
			lock (s_LockObject)
			{
				// Taking and incrementing the id under the shared lock keeps two concurrent
				// constructions from getting the same id.
				id = s_Id++;
			}

			m_VOConfiguration =  Framework.Service.Configuration.CreateNew(Convert.ToString(id), "VideoOutput", typeof(VideoOutputConfiguration)) as VideoOutputConfiguration;
			m_VOConfiguration["BoardId"] = defaultVO.BoardId;
			m_VOConfiguration["BoardInput"] = LocalBoardInput;
			m_VOConfiguration["OutputConnector"] = defaultVO.OutputConnector;
			m_VOConfiguration["OutputFormat"] = defaultVO.OutputFormat;
			m_VOConfiguration["OutputHdFormat"] = defaultVO.OutputHdFormat;
			m_VOConfiguration["Brightness"] = defaultVO.Brightness;
			m_VOConfiguration["Contrast"] = defaultVO.Contrast;
			m_VOConfiguration["Saturation"] = defaultVO.Saturation;
			m_VOConfiguration["Hue"] = defaultVO.Hue;
			m_VOConfiguration["BgColor"] = defaultVO.BgColor;
			m_VOConfiguration["EnableContrastDivider"] = defaultVO.EnableContrastDivider;
			m_VOConfiguration["Layout"] = defaultVO.Layout;
			m_VOConfiguration["DecoderSequence"] = defaultVO.DecoderSequence;
			m_VOConfiguration["DecoderSequenceDuration"] = defaultVO.DecoderSequenceDuration;

			// Runs last, so it resolves the copied BoardId and the new BoardInput.
			Resolve();
		}

		public IConfiguration DataConfiguration
		{
			get { return m_VOConfiguration; }
		}

		public int Id
		{
			// Comes from the configuration's UniqueId, not from s_Id, so outputs loaded by id keep
			// their stored ids.
			get { return Convert.ToInt32(m_VOConfiguration.UniqueId); }
		}
		/// <summary>
		/// The input is shown one-based and placed before the board: BoardInput 0 on BoardId 3
		/// gives "1:3".
		/// </summary>
		public string VideoOutputId { get { return Convert.ToString(BoardInput + 1) + ":" + Convert.ToString(BoardId); } }

		public int BoardId
		{
			get { return Convert.ToInt32(m_VOConfiguration["BoardId"]); }
		}

		public int BoardInput
		{
			get { return Convert.ToInt32(m_VOConfiguration["BoardInput"]); }
		}

		/// <summary>
		/// These settings are virtual so subclasses can act on a change; Refresh reassigns them by
		/// reflection to trigger those setters.
		/// </summary>
		public virtual string OutputConnector
		{
			get { return Convert.ToString(m_VOConfiguration["OutputConnector"]); }
			set { m_VOConfiguration["OutputConnector"] = value; }
		}

		public virtual string OutputFormat
		{
			get { return Convert.ToString(m_VOConfiguration["OutputFormat"]); }
			set { m_VOConfiguration["OutputFormat"] = value; }
		}

		public virtual string OutputHdFormat
		{
			get { return Convert.ToString(m_VOConfiguration["OutputHdFormat"]); }
			set { m_VOConfiguration["OutputHdFormat"] = value; }
		}

		public virtual int Brightness
		{
			get { return Convert.ToInt32(m_VOConfiguration["Brightness"]); }
			set { m_VOConfiguration["Brightness"] = value; }
		}

		public virtual int Contrast
		{
			get { return Convert.ToInt32(m_VOConfiguration["Contrast"]); }
			set { m_VOConfiguration["Contrast"] = value; }
		}

		public virtual int Saturation
		{
			get { return Convert.ToInt32(m_VOConfiguration["Saturation"]); }
			set { m_VOConfiguration["Saturation"] = value; }
		}

		public virtual int Hue
		{
			get { return Convert.ToInt32(m_VOConfiguration["Hue"]); }
			set { m_VOConfiguration["Hue"] = value; }
		}

		public virtual string BgColor
		{
			get { return Convert.ToString(m_VOConfiguration["BgColor"]); }
			set { m_VOConfiguration["BgColor"] = value; }
		}

		public virtual bool EnableContrastDivider
		{
			get { return Convert.ToBoolean(m_VOConfiguration["EnableContrastDivider"]); }
			set { m_VOConfiguration["EnableContrastDivider"] = value; }
		}

		public virtual string Layout
		{
			get { return Convert.ToString(m_VOConfiguration["Layout"]); }
			set { m_VOConfiguration["Layout"] = value; }
		}

		public virtual string DecoderSequence
		{
			get { return Convert.ToString(m_VOConfiguration["DecoderSequence"]); }
			set { m_VOConfiguration["DecoderSequence"] = value; }
		}

		public virtual int DecoderSequenceDuration
		{
			get { return Convert.ToInt32(m_VOConfiguration["DecoderSequenceDuration"]); }
			set { m_VOConfiguration["DecoderSequenceDuration"] = value; }
		}

		/// <summary>
		/// Reflects the board and input seen by the last Resolve call, and only the constructors
		/// call it.
		/// </summary>
		public BoardInfoBoardCpuInfo RemoteCpu
		{
			get { return m_MediaLocation.Cpu; }
		}
		#region IVideoOutputBase Members

		private void Resolve()
		{
			// BoardId is cast to the BoardInfoBoard enum and BoardInput to uint before the lookup.
			BoardInfoWrapper.ResolveVideoOutput(
					 (BoardInfoBoard)this.BoardId,
					(uint)this.BoardInput,
					ref m_MediaLocation);
		}

		/// <summary>
		/// Called with the highest id already in use. With s_Id at 5, passing 7 makes it 8, while
		/// passing 3 leaves it at 5, so ids never move backwards.
		/// </summary>
		public static void UpdateMaxUniqueId(int newMaxUniqId)
		{
			lock (s_LockObject)
			{
				if (newMaxUniqId >= s_Id)
				{
					s_Id = newMaxUniqId + 1;
				}
			}
		}



		#region IVideoDecoder Members

		public List<IVideoDecoder> VideoDecoderList
		{
			get
			{
				// Copying under the lock lets callers iterate while other threads add or remove
				// decoders; the decoder objects themselves are shared, not copied.
				List<IVideoDecoder> videoDecoders = new List<IVideoDecoder>();
				
				lock (m_VideoDecoders)
				{
					foreach (IVideoDecoder decoder in m_VideoDecoders)
					{
						videoDecoders.Add(decoder);
					}
				}
				
				return videoDecoders;
			}
		}

		public virtual void AddVideoDecoder(
			IVideoDecoder videoDecoder)
		{
			// The field initializer already creates the list, so this only matters if a subclass
			// sets the field to null.
			if (m_VideoDecoders == null)
			{
				m_VideoDecoders = new List<IVideoDecoder>(4);
			}

			// This method locks the list itself, while the list, lookup, add and remove members
			// for connections and texts lock this instance. RemoveVideoDecoder, the list copy and
			// the lookup by type lock the list as well.
			lock (m_VideoDecoders)
			{
				IVideoDecoder cachedVideoDecoder = null;
				// Any decoder with the same Id is replaced, and the new one is appended at the
				// end, so replacing changes its position in the list.
				foreach (IVideoDecoder videoDec in m_VideoDecoders)
				{
					if (videoDec.Id == videoDecoder.Id)
					{
						cachedVideoDecoder = videoDec;
						break;
					}
				}

				if (cachedVideoDecoder != null)
				{
					m_VideoDecoders.Remove(cachedVideoDecoder);
				}

				m_VideoDecoders.Add(videoDecoder);
			}
		}


		public virtual void RemoveVideoDecoder(
			IVideoDecoder videoDecoder)
		{
			if (m_VideoDecoders != null)
			{
				lock (m_VideoDecoders)
				{
					// Removal matches by object equality, not by Id as AddVideoDecoder does, so a
					// different object carrying the same Id is not removed unless its Equals says
					// so.
					if (m_VideoDecoders.Contains(videoDecoder))
					{
						m_VideoDecoders.Remove(videoDecoder);
					}
				}
			}
		}


		/// <summary>
		/// Returns the first decoder of the type in list order, or null when none matches.
		/// </summary>
		public IVideoDecoder GetVideoDecoder(VideoDecoderType type)
		{
			lock (m_VideoDecoders)
			{
				foreach (IVideoDecoder decoder in m_VideoDecoders)
				{
					if (decoder.VideoDecoderType == type)
					{
						return decoder;
					}
				}
			}

			return null;
		}
		#endregion

		#region IP2PMediaOutputConnection Members

		public List<IP2PMediaOutputConnection> P2PConnectionList
		{
			get
			{
				List<IP2PMediaOutputConnection> p2pConnections = new List<IP2PMediaOutputConnection>();
				lock (this)
				{
					foreach (IP2PMediaOutputConnection connection in m_P2PVideoConnections)
					{
						p2pConnections.Add(connection);
					}
				}
				return p2pConnections;
			}
		}

		public virtual void AddP2PConnection(IP2PMediaOutputConnection connection)
		{
			if (m_P2PVideoConnections == null)
			{
				m_P2PVideoConnections = new List<IP2PMediaOutputConnection>(4);
			}
			lock (this)
			{
				IP2PMediaOutputConnection cachedConnection = null;
				
				// Connections are replaced by UniqueId here, while GetP2PConnection searches by
				// Instance.
				foreach (IP2PMediaOutputConnection conn in m_P2PVideoConnections)
				{
					if (conn.UniqueId == connection.UniqueId)
					{
						cachedConnection = conn;
						break;
					}
				}
				
				if (cachedConnection != null)
				{
					m_P2PVideoConnections.Remove(cachedConnection);
				}

				m_P2PVideoConnections.Add(connection);
			}
		}

		public virtual void RemoveP2PConnection(IP2PMediaOutputConnection connection)
		{
			if (m_P2PVideoConnections != null)
			{
				lock (this)
				{
					if (m_P2PVideoConnections.Contains(connection))
					{
						m_P2PVideoConnections.Remove(connection);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first connection with a matching Instance, or null.
		/// </summary>
		public IP2PMediaOutputConnection GetP2PConnection(int Instance)
		{
			lock (this)
			{
				foreach (IP2PMediaOutputConnection conn in m_P2PVideoConnections)
				{
					if (conn.Instance == Instance)
					{
						return conn;
					}
				}
			}

			return null;
		}

		#endregion

		#region IVideoOutputText Members

		public List<IVideoOutputText> VideoOutputTextList
		{
			get
			{
				List<IVideoOutputText> videoTexts = new List<IVideoOutputText>();
				lock (this)
				{
					foreach (IVideoOutputText text in m_VideoOutputTexts)
					{
						videoTexts.Add(text);
					}
				}
				return videoTexts;
			}
		}

		public void AddVideoOutputText(IVideoOutputText text)
		{
			if (m_VideoOutputTexts == null)
			{
				m_VideoOutputTexts = new List<IVideoOutputText>(4);
			}
			lock (this)
			{
				IVideoOutputText cachedText = null;
				// Texts use Instance as the key both here and in GetVideoOutputText, so a second
				// text with the same Instance replaces the first.
				foreach (IVideoOutputText vText in m_VideoOutputTexts)
				{
					if (vText.Instance == text.Instance)
					{
						cachedText = vText;
						break;
					}
				}

				if (cachedText != null)
				{
					m_VideoOutputTexts.Remove(cachedText);
				}

				m_VideoOutputTexts.Add(text);
			}
		}

		public void RemoveVideoOutputText(IVideoOutputText text)
		{
			if (m_VideoOutputTexts != null)
			{
				lock (this)
				{
					if (m_VideoOutputTexts.Contains(text))
					{
						m_VideoOutputTexts.Remove(text);
					}
				}
			}
		}

		/// <summary>
		/// Returns the matching text or null; the list holds at most one text per Instance if all
		/// adds go through AddVideoOutputText.
		/// </summary>
		public IVideoOutputText GetVideoOutputText(int instance)
		{
			lock (this)
			{
				foreach (IVideoOutputText vText in m_VideoOutputTexts)
				{
					if (vText.Instance == instance)
					{
						return vText;
					}
				}
			}

			return null;
		}

		#endregion

		#endregion
		
		public void Export(
			StreamWriter writer,
			bool memory)
		{
			// Writes the configuration only; the collections are not exported.
			m_VOConfiguration.Export(writer, memory);
		}

		public List<Framework.Service.PropertyDescription> Refresh(
			PropertyNameList propertyNames)
		{
			// The loop assumes ret holds one description per requested name, in the same order,
			// and indexes it with the counter i.
			List<Framework.Service.PropertyDescription> ret =  m_VOConfiguration.Refresh(propertyNames);

			int i = 0 ;
			foreach (PropertyName name in propertyNames)
			{
				if (ret[i].Status == AttributeStatus.ok)
				{
					// Need to synch the attribute value
					PropertyInfo prop = this.GetType().GetProperty(name.Name);
					if (prop != null && prop.CanWrite)
					{
						// Assigning the property its own value makes the getter read the refreshed
						// configuration entry and the setter, which may be overridden, act on it.
						prop.SetValue(this, prop.GetValue(this, null), null);
					}
				}
				i++;
			}

			return ret;

		}
		
		public List<Framework.Service.PropertyDescription> Persist(
			PropertyNameList propertyNames)
		{
			// Unlike Refresh, this does not reassign any properties.
			return m_VOConfiguration.Persist(propertyNames);

		}


	}
}
