using System;
using System.IO;
using Ion.FirmwareUpdate;
using IonFwUpdateService;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Xunit;

namespace IonFwUpdateService.Tests
{
    /// <summary>
    /// The service's validation job (IonFwUpdateService.CheckFirmwareValidity) run against an
    /// archive that BaseFirmwareArchive creates and signs with a P-256 key made here. The
    /// service's Windows folders are relative paths on Linux, so each test runs in its own
    /// working folder.
    /// </summary>
    public class FirmwareArchiveValidationTests : IDisposable
    {
        private readonly string m_OldDirectory;
        private readonly string m_WorkDirectory;
        private readonly string m_KeyPair;
        private readonly string m_PublicKey;

        public FirmwareArchiveValidationTests()
        {
            m_OldDirectory = Directory.GetCurrentDirectory();
            m_WorkDirectory = Path.Combine(Path.GetTempPath(), "fwupd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_WorkDirectory);
            Directory.SetCurrentDirectory(m_WorkDirectory);

            // As the service's OnStart and the agent's installer leave them: the update folder,
            // and update.progress at the InstallFirmware step with no retry.
            Directory.CreateDirectory(FirmwareWinInstaller.FwUpdateTempPath);
            File.WriteAllBytes(Path.Combine(FirmwareWinInstaller.FwUpdateTempPath, FirmwareWinInstaller.ProgressFileName),
                new byte[] { (byte)FirmwareWinInstaller.FirmwareInstallStep.InstallFirmware, 0 });

            var generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, new SecureRandom()));
            var pair = generator.GenerateKeyPair();
            byte[] d = ((ECPrivateKeyParameters)pair.Private).D.ToByteArrayUnsigned();
            byte[] q = ((ECPublicKeyParameters)pair.Public).Q.GetEncoded(false);
            var keyPair = new byte[32 + q.Length];
            d.CopyTo(keyPair, 32 - d.Length);
            q.CopyTo(keyPair, 32);
            m_KeyPair = Convert.ToBase64String(keyPair);
            m_PublicKey = Convert.ToBase64String(q);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_OldDirectory);
            Directory.Delete(m_WorkDirectory, true);
        }

        [Fact]
        public void Validation_AcceptsArchiveSignedWithTheKey()
        {
            string archivePath = CreateArchive();

            Assert.True(ValidateLikeTheService(archivePath));
            Assert.Equal("payload", File.ReadAllText(Path.Combine(FirmwareWinInstaller.FwUpdateTempPath, "update.bin")));
        }

        [Fact]
        public void Validation_RefusesArchiveWhoseFileHashDoesNotMatch()
        {
            string archivePath = CreateArchive();
            using (var file = new FileStream(archivePath, FileMode.Open))
            {
                // The stored file data starts right after the 64 KiB header area.
                file.Seek(65536, SeekOrigin.Begin);
                file.WriteByte((byte)'P');
            }

            Assert.False(ValidateLikeTheService(archivePath));
        }

        private string CreateArchive()
        {
            string payloadPath = Path.Combine(m_WorkDirectory, "update.bin");
            File.WriteAllText(payloadPath, "payload");

            var archive = new BaseFirmwareArchive { EcdsaKey = m_KeyPair, FirmwareVersion = "1.2.3.4" };
            archive.AddFirmwareFile(payloadPath, "update.bin", BaseFirmwareArchive.FileStorageMethod.Store);
            string archivePath = Path.Combine(m_WorkDirectory, "new.iof");
            Assert.True(archive.Create(archivePath));
            archive.Close();
            return archivePath;
        }

        /// <summary>
        /// The calls of IonFwUpdateService.CheckFirmwareValidity, with the test's public key in
        /// place of the built-in one.
        /// </summary>
        private bool ValidateLikeTheService(string archivePath)
        {
            var updater = new FirmwareWinInstaller(new Logger()) { EcdsaKey = m_PublicKey };
            bool valid = false;
            if (updater.Open(archivePath))
            {
                valid = updater.IsFirmwareCompatible;
                valid &= updater.ExtractFirmware(FirmwareWinInstaller.FwUpdateTempPath);
            }
            updater.Close();
            return valid;
        }
    }
}
