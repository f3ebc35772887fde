// Stand-in for the tar-cs library's TarReader (namespace tar_cs), which no registry serves.
// It holds only the members the project calls (IonFwUpdateService's FirmwareWinInstaller,
// Ion.Services.Core's GarsavikQrCodeParser) and hands the reading of the archive on to
// SharpZipLib's TarInputStream.
using System.IO;
using ICSharpCode.SharpZipLib.Tar;

namespace tar_cs
{
    /// <summary>
    /// Walks the entries of an uncompressed tar stream one at a time.
    /// </summary>
    public class TarReader
    {
        private readonly TarInputStream m_TarStream;
        private TarEntry m_CurrentEntry;

        /// <summary>
        /// The stream stays owned by the caller, which closes it.
        /// </summary>
        public TarReader(Stream tarredData)
        {
            m_TarStream = new TarInputStream(tarredData, null);
            m_TarStream.IsStreamOwner = false;
        }

        /// <summary>
        /// Header of the entry the reader stands on after MoveNext returned true.
        /// </summary>
        public TarEntryHeader FileInfo
        {
            get
            {
                return m_CurrentEntry == null ? null : new TarEntryHeader(m_CurrentEntry.Name);
            }
        }

        /// <summary>
        /// Moves to the next entry; false at the end of the archive. The data of the current entry
        /// that was not read is skipped either way.
        /// </summary>
        public bool MoveNext(bool skipData)
        {
            m_CurrentEntry = m_TarStream.GetNextEntry();
            return m_CurrentEntry != null;
        }

        /// <summary>
        /// Copies the data of the current entry into the destination.
        /// </summary>
        public void Read(Stream dataDestination)
        {
            m_TarStream.CopyEntryContents(dataDestination);
        }
    }

    /// <summary>
    /// The name of a tar entry as stored in its header; directories end with '/'.
    /// </summary>
    public class TarEntryHeader
    {
        public TarEntryHeader(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
