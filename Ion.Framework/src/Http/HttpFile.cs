using System;
using System.IO;

namespace Ion.Framework.Http
{
    /// <summary>
    /// A file uploaded with a request, stored in a temporary file until it is handled. Dispose
    /// deletes the temporary file.
    /// </summary>
    public class HttpFile : IDisposable
    {
        private readonly string m_Name;
        private readonly string m_Filename;
        private readonly string m_ContentType;
        private string m_UploadFilename;

        /// <param name="name">Form field name.</param>
        /// <param name="filename">Full path of the temporary file holding the content.</param>
        /// <param name="contentType">Content type sent by the client.</param>
        /// <param name="uploadFilename">File name given by the client.</param>
        public HttpFile(string name, string filename, string contentType, string uploadFilename)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException("filename");
            m_Name = name;
            m_Filename = filename;
            m_ContentType = contentType;
            m_UploadFilename = uploadFilename;
        }

        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Full path of the temporary file.
        /// </summary>
        public string Filename
        {
            get { return m_Filename; }
        }

        public string ContentType
        {
            get { return m_ContentType; }
        }

        /// <summary>
        /// File name given by the client; CopyTo stores the file under this name.
        /// </summary>
        public string UploadFilename
        {
            get { return m_UploadFilename; }
            set { m_UploadFilename = value; }
        }

        /// <summary>
        /// Copies the uploaded content into the directory, under UploadFilename, replacing a file
        /// of that name.
        /// </summary>
        public string CopyTo(string directory)
        {
            if (string.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory");
            if (string.IsNullOrEmpty(m_UploadFilename))
                throw new InvalidOperationException("The file has no upload name.");

            string destination = Path.Combine(directory, Path.GetFileName(m_UploadFilename));
            File.Copy(m_Filename, destination, true);
            return destination;
        }

        public void Dispose()
        {
            try
            {
                if (File.Exists(m_Filename))
                    File.Delete(m_Filename);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
