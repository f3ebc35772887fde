/*
 * Declares a media service that the framework discovers through its attributes and whose settings
 * are published as "#."-prefixed component attributes readable at administrator level through the
 * "media" HTTP service. The lifecycle overrides, validation, enablement check and manual upload
 * trigger all report success without doing any work. The password properties return null and
 * discard writes, and the upload and result methods return null. The event hook and the thread and
 * cleanup methods have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media.JpegUpload
{
	[HealthCheck("JpegUploadService", "JPEG Image Upload Service", "internalservice", "Internal Services", HealthCheckState.healthy)]
	[ServiceVersion("1.0")]
	[ServiceIdentifier("JpegUploadService")]
	[ServiceConfiguration("Ion.Services.Media.Data.JpegUploadServiceConfiguration, Ion.Services.Media")]
	[Description("This service periodically uploads JPEG images from each video input to a FTP server.")]
	[ServiceCategory("9F6B3F98-B25A-4708-BB26-75D79E223A33")]
	[DisplayName("JPEG Image Upload Service")]
	public sealed class JpegUploadService : BaseService, IJpegUpload, IEventSubscribers
	{
		/// <summary>
		/// The getter returns true whatever is assigned and the setter drops its value, so writing
		/// "#.enabled" never changes what the service reports.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public override bool Enabled
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.ftpserveraddress", ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true, MaxSize = 1024)]
		public string FtpServerAddress
		{
			get;
			set;
		}

		/// <summary>
		/// The attribute declares a range of 1–65535 with a default of 21; ushort already caps the
		/// top at 65535, so only the lower bound narrows the type, and the auto-property holds 0
		/// until something assigns it.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.ftpserverport", MinValue = 1, MaxValue = 65535, DefaultValue = 21, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public ushort FtpServerPort
		{
			get;
			set;
		}

		[PropertyAttribute(ComponentAttributeName = "#.ftpserverfolder", MinSize = 0, MaxSize = 256, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public string FtpServerFolder
		{
			get;
			set;
		}

		[PropertyAttribute(ComponentAttributeName = "#.ftpusername", MinSize = 0, MaxSize = 32, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public string FtpUsername
		{
			get;
			set;
		}

		/// <summary>
		/// IsPassword marks this attribute as a secret; reads here yield null and writes are
		/// discarded.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.ftppassword", IsPassword = true, MaxSize = 32, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public string FtpPassword
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Declared in seconds within 10–3600, default 60, yet as a plain int auto-property it
		/// stays 0 until assigned.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.uploadinterval", MinValue = 10, MaxValue = 3600, DefaultValue = 60, MeasuringUnit = "seconds", ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public int UploadInterval
		{
			get;
			set;
		}

		/// <summary>
		/// The declared range is 0–100; uint already excludes negatives, so only the 100 ceiling is
		/// an added constraint.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.previousimagestokeep", MinValue = 0, MaxValue = 100, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public uint PreviousImagesToKeep
		{
			get;
			set;
		}

		/// <summary>
		/// PossibleValues names the JpegModePossibleValues property below, and
		/// IsPossibleValuesDynamic marks that list as supplied at run time rather than fixed in the
		/// attribute.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.jpegmode", PossibleValues = "JpegModePossibleValues", IsPossibleValuesDynamic = true, ReadAccess = AccessLevel.Administrator, HttpServiceName = "media", ServiceName = "JpegUploadService", IsAttributeActiveProperty = "IsAttributeActive", IsCodeDefined = true)]
		public string JpegMode
		{
			get;
			set;
		}

		public string JpegModePossibleValues => null;

		/// <summary>
		/// Yields the enum's zero value regardless of the JpegMode string.
		/// </summary>
		public JpegUploadJpegMode JpegModeEnum => default(JpegUploadJpegMode);

		/// <summary>
		/// Like FtpPassword, reads return null and the setter ignores its value.
		/// </summary>
		private string FtpPasswordInternal
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public JpegUploadService()
		{
		}

		/// <summary>
		/// Subscribed to the "VideoInput/RegisterVideoSource" topic; the handler body does nothing
		/// with the sender or arguments.
		/// </summary>
		[EventSubscriber("VideoInput/RegisterVideoSource")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Initialize()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Shutdown()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsServiceEnabled()
		{
			return true;
		}

		/// <summary>
		/// Clears both out parameters and returns true, so every caller sees success with no error
		/// code or parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TriggerUpload(out string errorCode, out string errorParam)
		{
			errorCode = null;
			errorParam = null;
			return true;
		}

		/// <summary>
		/// Every PropertyAttribute in this class names this method through
		/// IsAttributeActiveProperty; returning true marks each of those attributes active.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsAttributeActive()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartUploadThread()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopUploadThread()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UploadThread()
		{
		}

		/// <summary>
		/// Returns null instead of a JpegUploadResult, as does InputUploadImages for any input
		/// name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private JpegUploadResult UploadImages()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private JpegUploadResult InputUploadImages(string fullVideoInputName)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FreeRessources()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateJpegModeThread()
		{
		}

		/// <summary>
		/// Returns null rather than an enumerator, so code iterating the result has to handle null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			return null;
		}
	}
}
