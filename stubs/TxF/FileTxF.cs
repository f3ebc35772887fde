// Stand-in for the TxF library's FileTxF (namespace TxF), which wraps the transactional NTFS file
// calls of Windows and which no registry serves. It holds only the members Ion.Services.Core's
// EventRecorderData calls and does the same file work with System.IO. Linux has no transactional
// file system, so the calls take effect at once instead of with the ambient transaction.
using System.IO;

namespace TxF
{
    public static class FileTxF
    {
        /// <summary>
        /// Appends the bytes to the file, creating it when it is missing.
        /// </summary>
        public static void AppendTextToFile(string path, byte[] data)
        {
            using (var stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        public static void Delete(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// Moves the file; the destination must not exist.
        /// </summary>
        public static void MoveFile(string source, string destination)
        {
            File.Move(source, destination);
        }
    }
}
