/*
 * Defines the data objects for Altetix assets and a helper that reads and writes a session GUID in
 * JPEG EXIF metadata. AltetixFileAsset describes one stored file on top of AssetInfo and can
 * collect link relations. AltetixSpanAssets groups the assets of one session and derives the
 * session's time range from its video assets alone. AltetixSnapshotExif wraps AltetixExifHelper so
 * that every failure, including exceptions, becomes a false result, usually with a log entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Framework.Helpers;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.AssetArchiver.AltetixAssetsGenerator
{
	public sealed class AltetixFileAsset : AssetInfo
	{
		/// <summary>
		/// The asset name comes from the path's file name without its extension; for example, a
		/// path ending in clips/0001.mp4 gives the name 0001. The base receives null and
		/// AssetProperties.None for its remaining slots.
		/// </summary>
		public AltetixFileAsset(
			Guid assetGuid,
			AssetType type,
			AssetFileFormat format,
			string path,
			long size,
			string sourceId,
			DateTime startDateUtc,
			DateTime endDateUtc,
			Guid spanId = default(Guid),
			string sourceAssetId = null,
			string localPath = null,
			IReadOnlyList<string> assetSourceIds = null,
			IReadOnlyList<string> assetMetadataIds = null)
			: base(
				assetGuid,
				spanId,
				type,
				format,
				size,
				path,
				System.IO.Path.GetFileNameWithoutExtension(path),
				startDateUtc,
				endDateUtc,
				null,
				AssetProperties.None,
				sourceId)
		{
			SourceAssetId = sourceAssetId;
			LocalPath = localPath;
			// Null id lists become empty lists, so these getter-only properties are never null.
			AssetSourceIds = assetSourceIds ?? new List<string>();
			AssetMetadataIds = assetMetadataIds ?? new List<string>();
		}

		public string SourceAssetId { get; }
		public string LocalPath { get; }
		public IReadOnlyList<string> AssetSourceIds { get; }
		public IReadOnlyList<string> AssetMetadataIds { get; }

		/// <summary>
		/// The Links entry in the inherited Relations dictionary is created on first use, and guids
		/// are then appended to it; GUIDs already present are added again, not merged.
		/// </summary>
		public void AddLinks(List<Guid> guids)
		{
			List<Guid> links;
			if (!Relations.TryGetValue(AssetRelation.Links, out links))
			{
				links = new List<Guid>();
				Relations[AssetRelation.Links] = links;
			}

			links.AddRange(guids);
		}
	}

	internal sealed class AltetixSnapshotExif
	{
		readonly Ion.Framework.Logging.ILogger m_Logger;

		public AltetixSnapshotExif(Ion.Framework.Logging.ILogger logger)
		{
			m_Logger = logger;
		}

		/// <summary>
		/// Returns true only for a non-empty GUID read from the file. An unsupported helper and a
		/// missing tag return false without logging, while load errors, bad values and exceptions
		/// are logged before returning false.
		/// </summary>
		public bool TryGetSessionId(string jpegPath, out Guid sessionId)
		{
			sessionId = Guid.Empty;
			if (!AltetixExifHelper.IsSupported)
			{
				return false;
			}

			try
			{
				string loadError;
				using (var helper = AltetixExifHelper.LoadFromJpeg(jpegPath, out loadError))
				{
					if (helper == null)
					{
						m_Logger.Log(
							Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
							Ion.Framework.Logging.TraceLevel.Error,
							"AltetixSnapshotExif::TryGetSessionId: failed to load EXIF from " + jpegPath + ": " + loadError);
						return false;
					}

					string value;
					var result = helper.GetSessionId(out value);
					if (result == AltetixExifResult.MetadataNotFound)
					{
						return false;
					}

					// A non-success read, text that does not parse as a GUID and Guid.Empty are
					// all treated as invalid, and the raw result and text are logged.
					if (result != AltetixExifResult.Success || !Guid.TryParse(value, out sessionId) || sessionId == Guid.Empty)
					{
						m_Logger.Log(
							Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
							Ion.Framework.Logging.TraceLevel.Error,
							"AltetixSnapshotExif::TryGetSessionId: invalid session ID in " + jpegPath + ": " +
							result + " '" + value + "'");
						sessionId = Guid.Empty;
						return false;
					}

					return true;
				}
			}
			catch (Exception ex)
			{
				m_Logger.Log(
					Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
					Ion.Framework.Logging.TraceLevel.Error,
					"AltetixSnapshotExif::TryGetSessionId: failed to read " + jpegPath + ": " + ex);
				return false;
			}
		}

		/// <summary>
		/// Writes the GUID in its default hyphenated form, such as
		/// 00112233-4455-6677-8899-aabbccddeeff, and then calls UpdateFile with the same path the
		/// EXIF was loaded from. If any step fails it logs and returns false; the caller decides
		/// what happens next.
		/// </summary>
		public bool TrySetSessionId(string jpegPath, Guid sessionId)
		{
			if (!AltetixExifHelper.IsSupported)
			{
				return false;
			}

			try
			{
				string loadError;
				using (var helper = AltetixExifHelper.LoadFromJpeg(jpegPath, out loadError))
				{
					if (helper == null)
					{
						m_Logger.Log(
							Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
							Ion.Framework.Logging.TraceLevel.Error,
							"AltetixSnapshotExif::TrySetSessionId: failed to load EXIF from " + jpegPath + ": " + loadError);
						return false;
					}

					var result = helper.SetSessionId(sessionId.ToString());
					if (result != AltetixExifResult.Success)
					{
						m_Logger.Log(
							Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
							Ion.Framework.Logging.TraceLevel.Error,
							"AltetixSnapshotExif::TrySetSessionId: failed to set session ID in " + jpegPath + ": " + AltetixExifHelper.ResultToString(result));
						return false;
					}

					string updateError;
					result = helper.UpdateFile(jpegPath, out updateError);
					if (result != AltetixExifResult.Success)
					{
						m_Logger.Log(
							Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
							Ion.Framework.Logging.TraceLevel.Error,
							"AltetixSnapshotExif::TrySetSessionId: failed to update " + jpegPath + ": " + updateError);
						return false;
					}

					return true;
				}
			}
			catch (Exception ex)
			{
				m_Logger.Log(
					Ion.Framework.Logging.TraceModule.TRACE_ASSETARCHIVER,
					Ion.Framework.Logging.TraceLevel.Error,
					"AltetixSnapshotExif::TrySetSessionId: failed to write " + jpegPath + ": " + ex);
				return false;
			}
		}
	}

	/// <summary>
	/// Assets are kept in insertion order, with no null or duplicate check. SessionGuid can be set
	/// at construction or later through the setter or SetSessionGuid.
	/// </summary>
	public class AltetixSpanAssets : ISpanAssets
	{
		public Guid SessionGuid { get; set; } = Guid.Empty;

		public AltetixSpanAssets()
		{
		}

		public AltetixSpanAssets(Guid sessionId, IEnumerable<IAsset> assets)
		{
			SessionGuid = sessionId;
			// A null sequence throws before any asset is added.
			m_Assets.AddRange(assets ?? throw new ArgumentNullException(nameof(assets)));
		}

		/// <summary>
		/// Returns the live list typed as read-only, so later AddAsset calls show through it;
		/// GetAssetsWithType returns a new filtered copy instead.
		/// </summary>
		public IReadOnlyList<IAsset> AllAssets => m_Assets;
		public int AssetCount => m_Assets.Count;

		public void AddAsset(IAsset asset)
		{
			m_Assets.Add(asset);
		}

		public List<IAsset> GetAssetsWithType(AssetType type)
		{
			return m_Assets.Where(asset => asset.Type == type).ToList();
		}

		/// <summary>
		/// Only video assets count. With videos spanning 10:00–10:05 and 10:03–10:10, the start is
		/// 10:00 and the end is 10:10, and snapshots outside that range are ignored. With no video
		/// assets, both ends are DateTime.MinValue.
		/// </summary>
		public DateTime StartTimeUtc =>
			m_Assets
				.Where(asset => asset.Type == AssetType.Video)
				.Select(asset => asset.StartDateUtc)
				.DefaultIfEmpty(DateTime.MinValue)
				.Min();

		public DateTime EndTimeUtc =>
			m_Assets
				.Where(asset => asset.Type == AssetType.Video)
				.Select(asset => asset.EndDateUtc)
				.DefaultIfEmpty(DateTime.MinValue)
				.Max();

		/// <summary>
		/// Format N gives 32 hex digits without hyphens.
		/// </summary>
		public string DisplayName => SessionGuid.ToString("N");

		public void SetSessionGuid(Guid sessionGuid)
		{
			SessionGuid = sessionGuid;
		}

		readonly List<IAsset> m_Assets = new List<IAsset>();
	}
}
