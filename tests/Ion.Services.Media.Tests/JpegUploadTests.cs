/*
 * Runs the shared agent's JpegUploadService against an FTP server that each test starts on a free
 * local port, rooted in a fresh temporary folder with a "snaps" subfolder. The constructor starts
 * the server, and Dispose stops it and deletes the folder, so no uploaded file outlives a test.
 * Each connection gets a CameraSession, whose authenticator admits only the credentials that the
 * successful upload passes.
 */
using System;
using System.IO;
using System.Security.Principal;
using FtpServer.Net;
using FtpServer.Net.Ftp;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// JpegUploadService of the running agent uploading the JPEG of each video input to the
    /// project's own FTP server (FtpServer) on this machine.
    /// </summary>
    [Collection("MediaServices")]
    public class JpegUploadTests : IDisposable
    {
        private readonly MediaServices m_Services;
        private readonly string m_FtpRoot = Path.Combine(Path.GetTempPath(), "ion-ftp-" + Guid.NewGuid().ToString("N"));
        private readonly FtpServer<CameraSession> m_Ftp;
        private readonly int m_FtpPort;

        public JpegUploadTests(MediaServices services)
        {
            m_Services = services;
            Directory.CreateDirectory(Path.Combine(m_FtpRoot, "snaps"));
            m_FtpPort = MediaServices.FreePort();
            m_Ftp = new FtpServer<CameraSession>(m_FtpRoot);
            m_Ftp.Start(m_FtpPort);
        }

        public void Dispose()
        {
            m_Ftp.Dispose();
            Directory.Delete(m_FtpRoot, true);
        }

        [Fact]
        public void TriggeredUploadStoresTheInputsJpegInTheFolder()
        {
            // Null means TriggerUpload succeeded; the last argument sets how many earlier images
            // the service keeps.
            Assert.Null(m_Services.Agent.UploadJpeg(m_FtpPort, "snaps", "camera", "Upload-42", 2));

            byte[] image = File.ReadAllBytes(Path.Combine(m_FtpRoot, "snaps", "videoinput_1.1.jpg"));
            // 0xFF 0xD8 is the JPEG start-of-image marker, so the stored file holds a JPEG image.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { image[0], image[1] });
        }

        [Fact]
        public void UploadWithAWrongPasswordFails()
        {
            // The authenticator refuses this password, so the service returns an error code
            // instead of null, and nothing reaches the folder.
            Assert.NotNull(m_Services.Agent.UploadJpeg(m_FtpPort, "snaps", "camera", "wrong", 2));
            Assert.Empty(Directory.GetFiles(Path.Combine(m_FtpRoot, "snaps")));
        }

        [Fact]
        public void DisablingTheUploadReleasesTheImageStreamsItRequested()
        {
            // Zero means each RequestStream the upload made was matched by a ReleaseStream once
            // the service was disabled.
            Assert.Equal(0, m_Services.Agent.StreamsHeldAfterUpload(m_FtpPort));
        }

        public class CameraSession : FtpSession
        {
            public CameraSession()
            {
                Authenticator = new CameraAuthenticator();
            }
        }

        private class CameraAuthenticator : IFtpAuthenticator
        {
            /// <summary>
            /// The password is asked for until one is set, and Reset nulls it, so the next login
            /// asks again.
            /// </summary>
            public bool NeedPassword { get { return string.IsNullOrEmpty(Password); } }
            public bool NeedAccount { get { return false; } }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Account { get; set; }

            public void Reset()
            {
                Username = Password = Account = null;
            }

            public IIdentity Authenticate(string username, string password, string account)
            {
                // A null identity refuses the login.
                return username == "camera" && password == "Upload-42" ? new GenericIdentity(username) : null;
            }
        }
    }
}
