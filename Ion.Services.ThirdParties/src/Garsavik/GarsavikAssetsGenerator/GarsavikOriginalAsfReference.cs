/*
 * Wraps an existing ASF recording as an archive asset without reading or copying it. Path and size
 * come from a FileInfo built in the constructor. The start and end times are stored exactly as
 * passed, with no conversion to UTC.
 */
using System;
using System.IO;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator;
using Ion.Services.AssetArchiver.Common.Assets;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    internal sealed class GarsavikOriginalAsfReference : BaseGarsavikAsset
    {
        private readonly FileInfo m_File;
        private readonly DateTime m_StartTimeUtc;
        private readonly DateTime m_EndTimeUtc;

        public GarsavikOriginalAsfReference(string originalAsfPath, DateTime start, DateTime end)
        {
            // The constructor does not check that the file exists; reading Size later throws
            // FileNotFoundException if it is missing.
            m_File = new FileInfo(originalAsfPath);
            m_StartTimeUtc = start;
            m_EndTimeUtc = end;
        }

        public override AssetType Type => AssetType.RecordedAsf;
        public override AssetFileFormat Format => AssetFileFormat.Asf;
        public override long Size => m_File.Length;
        public override string Path => m_File.FullName;
        public override string DisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(Path))
                {
                    return System.IO.Path.GetFileNameWithoutExtension(Path);
                }

                return string.Empty;
            }
        }
        public override DateTime StartDateUtc => m_StartTimeUtc;
        public override DateTime EndDateUtc => m_EndTimeUtc;
        public override string SourceId => string.Empty;
    }
}
