/*
 * Decodes an application/octet-stream body by copying the whole stream into a new .tmp file and
 * returning an HttpForm that holds that one file under the field "file0". Files go to the
 * repository given to the constructor, which deletes any .tmp files already there, or else to a
 * tmp folder under the Internet cache or OSHelper.TempDir. A failed or short copy deletes its
 * partial file and yields HttpForm.EmptyForm.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using Ion.Framework.Helpers;

namespace Ion.Framework.Http.FormDecoders
{
    public class ByteStreamDecoder : IFormDecoder
    {
        #region Member Variables

        private String m_Repository;

        #endregion

        #region Contructors
        public ByteStreamDecoder()
        {
        }
        
        /// <summary>
        /// The directory must already exist, since GetFiles throws DirectoryNotFoundException
        /// otherwise.
        /// </summary>
        public ByteStreamDecoder(String repository)
        {
            m_Repository = repository;

            DirectoryInfo directory = new DirectoryInfo(m_Repository);
            FileInfo[] files = directory.GetFiles("*.tmp");
            foreach (FileInfo file in files)
            {
                file.Delete();
            }
        }

        #endregion Contructors

        #region Public Properties Methods Functions

        /// <summary>
        /// The whole body is one part here, so this is Decode with singlePart set.
        /// </summary>
        public HttpForm Decode(Stream stream, String contentType, Encoding encoding)
        {
            return Decode(stream, contentType, encoding, true);
        }

        /// <summary>
        /// Throws for a null stream or encoding, a null or empty content type, or one that CanParse
        /// rejects; the stored name is always "file0.bin".
        /// </summary>
        public HttpForm Decode(Stream stream, String contentType, Encoding encoding, Boolean singlePart)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            if (String.IsNullOrEmpty(contentType))
            {
                throw new ArgumentNullException("contentType");
            }

            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }

            if (!CanParse(contentType))
            {
                throw new InvalidOperationException("Cannot parse contentType: " + contentType);
            }

            return MoveFileContent(stream, encoding, "file0.bin");
        }

        #endregion Public Properties Methods Functions

        #region Private Properties Methods Functions

        private HttpForm MoveFileContent(Stream stream, Encoding encoding, String filename)
        {
            if (!String.IsNullOrEmpty(filename))
            {
                String repository;

                if (m_Repository != null)
                {
                    repository = m_Repository;
                }
                else
                {
                    String internetCachePath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);
                    // Doubled backslashes in the cache path are collapsed before "tmp" is
                    // appended; an empty cache path falls back to OSHelper.TempDir.
                    repository = String.IsNullOrEmpty(internetCachePath) ? OSHelper.TempDir : Path.Combine(internetCachePath.Replace(@"\\", @"\"), "tmp");
                }
                
                if (!Directory.Exists(repository))
                {
                    Directory.CreateDirectory(repository);
                }                
                
                // The name is the hash of filename, then hash+1, hash+2 and so on until no such
                // file exists; with hash 100 and 100.tmp present, 101.tmp is tried. CreateNew
                // below fails rather than overwrite if a file appears meanwhile.
                String filepath = Path.Combine(repository, filename.GetHashCode().ToString() + ".tmp");
                Int32 suffix = 1;
                while (File.Exists(filepath))
                {
                    filepath = Path.Combine(repository, (filename.GetHashCode() + suffix++).ToString() + ".tmp");
                }                                   

                // Copies in blocks of 0x40000 bytes, which is 256 KiB.
                Byte[] buffer = new Byte[0x40000];

                // Rewinding needs a seekable stream and copies the whole body even if it was read
                // before.
                stream.Seek(0, SeekOrigin.Begin);
                int bytesRead = 1;
                int bytesToCopy = 0;
                // The last block asks for exactly the bytes left, and a request of 0 makes Read
                // return 0, which ends the loop. For example, 600000 bytes copy as 262144, 262144
                // and 75712; an empty stream gives an empty file and a form.
                long bytesRemaining = stream.Length;
                if (bytesRemaining > buffer.Length)
                {
                    bytesToCopy = buffer.Length;
                }
                else
                {
                    bytesToCopy = (int)bytesRemaining;
                }

                Boolean success = true;
                try
                {

                    using (FileStream fs = new FileStream(filepath, FileMode.CreateNew, FileAccess.Write))
                    {
                        while (bytesRead > 0)
                        {
                            bytesRead = stream.Read(buffer, 0, bytesToCopy);

                            fs.Write(buffer, 0, bytesRead);

                            fs.Flush();

                            bytesRemaining -= bytesRead;

                            if (bytesRemaining > buffer.Length)
                            {
                                bytesToCopy = buffer.Length;
                            }
                            else
                            {
                                bytesToCopy = (int)bytesRemaining;
                            }
                        }
                    }
                }
                catch
                {
                    success = false;
                }

                // bytesRemaining above 0 means Read returned 0 before Length bytes arrived.
                if ((bytesRemaining > 0) || !success)
                {
                    try
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    catch
                    {
                    }
                    return HttpForm.EmptyForm;
                }

                HttpForm form = new HttpForm();

                form.AddFile(new HttpFile("file0", filepath, MimeType, filename));

                return form;
            }
            else
            {
                return HttpForm.EmptyForm;
            }
        }

        #endregion Private Properties Methods Functions

        #region Public Const, Static Readonly And Enum Members

        public const String MimeType = "application/octet-stream";

        #endregion Public Const, Static Readonly And Enum Members

        /// <summary>
        /// Is specified <paramref name="contentType">request content type</paramref> parseable
        /// by current decoder
        /// </summary>
        /// <param name="contentType">Request content type.</param>
        /// <returns>True if request data can be parsed by current decoder, false otherwise.</returns>
        public bool CanParse(string contentType)
        {
            // Case-insensitive prefix test, so a type with parameters such as
            // "application/octet-stream; x=y" is accepted.
            return contentType.StartsWith(MimeType, true, CultureInfo.InvariantCulture);
        }
    }
}
