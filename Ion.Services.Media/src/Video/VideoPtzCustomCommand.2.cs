/*
 * VideoPtzCustomCommand takes a VideoPtzCustomCommandBase and publishes a named raw command as
 * component attributes for VideoInputManagerService. Each attribute declares only ReadAccess at
 * Administer level, with no WriteAccess. Every getter returns a fixed value, and the setters and
 * SetConfigToDestination ignore their input.
 */
using System;
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// A VideoPtzCustomCommand class with internal property handling.
	/// </summary>
	public class VideoPtzCustomCommand : DataObject, IVideoPtzCustomCommand
	{
		/// <summary>
		/// The body is empty, so the argument is not kept and Base cannot return it.
		/// </summary>
		public VideoPtzCustomCommand(VideoPtzCustomCommandBase videoPtzCustomCommandBase)
		{
		}

		/// <summary>
		/// Returns null regardless of the constructor argument.
		/// </summary>
		public IVideoPtzCustomCommandBase Base { get { return null; } }

		/// <summary>
		/// Reads 0, as does InternalId below.
		/// </summary>
		public int VideoInputUniqueId { get { return 0; } }
		public int InternalId { get { return 0; } }

		/// <summary>
		/// Both name properties return null.
		/// </summary>
		public String InstanceName { get { return null; } }
		public string FullName { get { return null; } }

		//****************** VideoPtzCustomCommand Inner Object Attributes *******************

		[Property(ComponentAttributeName = "#.enabled",
		ReadAccess = AccessLevel.Administer, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public override bool Enabled { get { return true; } set { } }

		/// <summary>
		/// Limited to 32 characters by MaxSize; it reads null whatever was set.
		/// </summary>
		[Property(ComponentAttributeName = "#.name",
			ReadAccess = AccessLevel.Administer, HttpServiceName = "media", ServiceName = "VideoInputManagerService",
			IsCodeDefined = true, MaxSize = 32)]
		public string Name { get { return null; } set { } }

		/// <summary>
		/// Holds up to 1024 characters; the setter discards the value, and the getter returns null.
		/// </summary>
		[Property(ComponentAttributeName = "#.rawcommand",
			ReadAccess = AccessLevel.Administer, HttpServiceName = "media", ServiceName = "VideoInputManagerService",
			IsCodeDefined = true, MaxSize = 1024)]
		public string RawCommand { get { return null; } set { } }

		/// <summary>
		/// Reads true regardless of any value assigned.
		/// </summary>
		[Property(ComponentAttributeName = "#.needconfirmation",
			ReadAccess = AccessLevel.Administer, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public bool NeedConfirmation { get { return true; } set { } }

		/// <summary>
		/// Set this instance's configuration to a destination Configuration Instance
		/// </summary>
		public void SetConfigToDestination(PropertyNameList propNameList) { }
		//****************** VideoPtzComponent Inner Object Attributes *******************

		public override string ToString() { return null; }
	}
}
