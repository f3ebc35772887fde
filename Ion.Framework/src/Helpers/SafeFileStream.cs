using System;
using System.IO;

namespace Ion.Framework.Helpers
{
  /// <summary>
  /// Summary description: FileRecovery
  /// 
  /// Recovering files in case FileIO operations had cause to be interrupted
  /// in the middle.
  /// FileIO performed using filePath.tmp followed by actual filePath.
  /// This class helps identify the right file to use, correct interrupted operation 
  /// and cleanup un-necessary files on next file open operations.
  /// </summary>
  public class SafeFileStream : FileStream
  {
    private string m_FilePath;
    private bool m_Closed = false;

    /// <summary>
    /// Clean up the file and make it transacted 
    /// </summary>
    /// <param name="filePath">The filePath to recover</param>
    public static void RecoverFile(string filePath)
    {
      // .tmp is a write in progress; .tmp2 is a completed write not yet moved over the real file.
      string fileName = filePath + ".tmp";
      string fileName2 = filePath + ".tmp2";

      try
      {
        bool foundSomethingToRecover = false;
        // An unfinished .tmp is discarded, leaving the last complete file in place.
        if (File.Exists(fileName))
        {
          File.Delete(fileName);
          foundSomethingToRecover = true;
        }

        // A .tmp2 holds a finished write, so it replaces the real file.
        if (File.Exists(fileName2))
        {
          if (File.Exists(filePath))
          {
            File.Delete(filePath);
          }

          File.Move(fileName2, filePath);
          foundSomethingToRecover = true;
        }
      }
      catch (Exception)
      {
      }
    } 

    public static new FileStream CreateFileStream(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, int bufferSize)
    {
      string fileName = filePath + ".tmp";
      SafeFileStream fileStream = null;
      try
      {
        RecoverFile(filePath);
        // Writes go to filePath.tmp with WriteThrough; the real file is untouched until Close.
        fileStream = new SafeFileStream(fileName, fileMode, fileAccess, fileShare, bufferSize, FileOptions.WriteThrough);
        fileStream.m_FilePath = filePath;
      }
      catch (Exception)
      {
        throw;
      }
      return fileStream;
    }

    SafeFileStream(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, int bufferSize, FileOptions fileOptions)
      : base(filePath, fileMode, fileAccess, fileShare, bufferSize, fileOptions)
    {

    }


    public override void Close()
    {
      // Makes Close run only once; Stream.Dispose also calls Close.
      if (m_Closed)
        return;

      Flush();

      base.Close();

      m_Closed = true;

      try
      {
        string newFileName = m_FilePath + ".tmp2";
        // Renaming to .tmp2 first marks the write complete, so RecoverFile finishes the swap if
        // the process stops before the final move.
        File.Move(m_FilePath + ".tmp", newFileName);

        if (File.Exists(m_FilePath))
        {
          File.Delete(m_FilePath);
        }

        File.Move(newFileName, m_FilePath);
      }
      catch (Exception)
      {
        throw;
      }
    }
  }
}
