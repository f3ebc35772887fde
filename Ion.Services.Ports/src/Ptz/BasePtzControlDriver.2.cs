/*
 * Forms an abstract base for PTZ control drivers that sits on DataObject and implements the PTZ
 * and imaging feature interfaces. Every member body yields a fixed result: the boolean flags
 * return true, reference-typed results and out values are null, value-typed results are their
 * default, and setters, registrations and the constructor do nothing. The virtual members let a
 * derived driver supply message decoding, bootstrap and heartbeat buffers, custom commands, lens
 * modes and feature sets. The non-virtual members keep these fixed results in every subclass. No
 * state is shared between members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;

namespace Ion.Services.Ports.Ptz
{
	public abstract class BasePtzControlDriver : DataObject, IPtzFeatures, IImagingFeatures
	{
		/// <summary>
		/// Nested message type whose getters return null or default(DateTime); only Value is
		/// virtual, so a derived message can carry a payload but cannot change its type or
		/// timestamp.
		/// </summary>
		protected class BaseControlerMessage : IPtzControlDriverMessage
		{
			public IPtzControlDriverMessageType MessageType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public DateTime TimeStamp
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return default(DateTime);
				}
			}

			public virtual object Value
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public BaseControlerMessage()
			{
			}
		}

		/// <summary>
		/// Neither the name and source nor the two pools are stored, so no later member can reach
		/// them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BasePtzControlDriver(string componentName, string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Shutdown()
		{
		}

		/// <summary>
		/// The setter discards its value, so reading after a write still gives 0 unless a subclass
		/// overrides both accessors.
		/// </summary>
		public virtual int LogLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// This flag and the bootstrap, initialization, post-initialization and position flags
		/// below are non-virtual and return true, so every subclass reports each step as required
		/// and bootstrap as already complete.
		/// </summary>
		public bool RequireBootstrap
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool BootstrapComplete
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool RequireInitialization
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool RequirePostInitialization
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool RequirePosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns null, so readers must handle a missing position record.
		/// </summary>
		public PtzPositionInfo LastPtzPositionInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// default(DateTime) is DateTime.MinValue, which looks like no incoming traffic was ever
		/// recorded.
		/// </summary>
		public DateTime LastIncomingPtzCommunication
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DateTime);
			}
		}

		/// <summary>
		/// Non-virtual and constant true, so every subclass reports the PTZ as faulty.
		/// </summary>
		public bool IsPtzFaulty
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The out list is null rather than empty, so a caller that iterates decodedMessages needs
		/// a null check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void ProcessIncommingData(ICanBusRxMessage rxMessage, out List<IPtzControlDriverMessage> decodedMessages)
		{
			decodedMessages = null;
		}

		public virtual bool SupportsCustomCommands
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Both virtual overloads ignore every argument; the second only adds builtIn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RegisterCustomCommand(string name, string rawCommand, PtzCustomCommandCategory category, bool needConfirmation, string tag)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void RegisterCustomCommand(string name, string rawCommand, PtzCustomCommandCategory category, bool needConfirmation, string tag, bool builtIn)
		{
		}

		/// <summary>
		/// Registration and update are non-virtual and keep nothing, so ListCustomCommands and
		/// ListCustomQueries still return null afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterCustomCommand(CustomPtzCommandInfo CmdInfo)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateCustomCommand(CustomPtzCommandInfo CmdInfo)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PtzCommandBufferList GetCustomCommand(Dictionary<string, string> args, ref int waitTimeMs)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterCustomQuery(CustomPtzQueryInfo QueryInfo)
		{
		}

		/// <summary>
		/// Reports support for any name, null included, and leaves RequiredArgs as the caller
		/// passed it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CustomCommandSupported(string Command, ref List<IPtzCustomCommandArg> RequiredArgs)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CustomQuerySupported(string Query)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dictionary<string, IPtzCustomCommand> ListCustomCommands()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dictionary<string, IPtzCustomQuery> ListCustomQueries()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IPtzCustomQuery GetQueryInfo(string Query)
		{
			return null;
		}

		/// <summary>
		/// Returns null for any command and leaves waitTimeMs unchanged, so the caller reads back
		/// its own value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PtzCommandBufferList CustomCommand(string command, Dictionary<string, string> args, ref int waitTimeMs)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PtzCommandBufferList CustomQuery(string Query)
		{
			return null;
		}

		/// <summary>
		/// default(LensFeatureMode) is the enum's zero value; subclasses override to report a real
		/// mode.
		/// </summary>
		public virtual LensFeatureMode AutoFocusMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(LensFeatureMode);
			}
		}

		public virtual LensFeatureMode AutoIrisMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(LensFeatureMode);
			}
		}

		public virtual List<LensFeatureMode> SupportedFocusModes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public virtual List<LensFeatureMode> SupportedIrisModes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// This and the initialization, post-initialization and heartbeat builders return null, so
		/// any caller sending their result needs a null check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IPtzCommandBuffer BootstrapMessage()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IPtzCommandBuffer PostInitilizationMessage()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IPtzCommandBuffer InitilizationMessage()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IPtzCommandBuffer Heartbeat()
		{
			return null;
		}

		/// <summary>
		/// The attribute binds the component attribute "#.analogtypes" to this property; the base
		/// getter returns null.
		/// </summary>
		[global::Ion.Framework.Property(ComponentAttributeName = "#.analogtypes")]
		public virtual string AnalogTypes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The requested preset count is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OverrideMaximumNumberOfProgrammablePresets(int maximumNumberOfProgrammablePresets)
		{
		}

		/// <summary>
		/// Feature and move-option sets here and below are the zero value of their types.
		/// </summary>
		public virtual PtzFeatures SupportedPtzFeatures
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(PtzFeatures);
			}
		}

		public virtual PtzMoveOptions SupportedPtzMoveOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(PtzMoveOptions);
			}
		}

		/// <summary>
		/// As with LogLevel, a written speed is not kept.
		/// </summary>
		public virtual int DefaultFocusSpeed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public virtual ImagingFeatures SupportedImagingFeatures
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(ImagingFeatures);
			}
		}

		public virtual ImagingMoveOptions SupportedImagingMoveOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(ImagingMoveOptions);
			}
		}

		/// <summary>
		/// Returns null whatever the id, direction or speed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PtzCommandBufferList MoveAnalog(int id, PtzAnalogDirection direction, int speed)
		{
			return null;
		}
	}
}
