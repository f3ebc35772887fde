/*
 * Exposes file existence checks and write streams that go through SafeFileStream's temporary-file
 * scheme, mapping a creation option onto a FileMode.
 */
using System.IO;

namespace Ion.Framework.Helpers
{
  /// <summary>entity handled with transacted file operations. </summary>
  public static class TransactedFile
  {
    public enum CreationOption
    {
      CreateAlways,
      CreateNew,
      OpenAlways,
      OpenExisting,
      Truncate,
      // Other spelling used by other parts (same value).
      OverwriteOldFile = CreateAlways,
    }

    public static bool Exists(string filePath)
    {
      // Recovers first: a leftover .tmp is deleted and a .tmp2 moved onto the path, so the
      // existence check sees the completed file.
      SafeFileStream.RecoverFile(filePath);
      return File.Exists(filePath);
    }

    public static FileStream CreateFileStream(string path, CreationOption option)
    {
      FileMode fm;

      switch (option)
      {
        case CreationOption.CreateAlways: fm = FileMode.Create; break;
        case CreationOption.CreateNew: fm = FileMode.CreateNew; break;
        case CreationOption.OpenAlways: fm = FileMode.OpenOrCreate; break;
        case CreationOption.OpenExisting: fm = FileMode.Open; break;
        case CreationOption.Truncate: fm = FileMode.Truncate; break;
        // Values outside the listed options fall back to opening an existing file.
        default: fm = FileMode.Open; break;
      }

      return SafeFileStream.CreateFileStream(path, fm, FileAccess.ReadWrite, FileShare.None, 4096);
    }
  }
}
