/*
 * Checks that licences which do not validate are refused, and that a licensing package carrying
 * such a licence is neither accepted nor stored. The first test signs a licence with a freshly
 * generated RSA key, which the validator must reject. It also feeds the validator a licence of
 * another type and one with no attributes. The second test builds a password-protected zip holding
 * a licence entry and an empty companion entry, and hands it to the licence manager. It then
 * checks that the manager stays invalid, reports no options and leaves no licence file behind.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Ion.Integration;
using Ionic.Zip;
using Xunit;

namespace Ion.Integration.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void LicenseSignedWithAnotherKey_IsRefused()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<license type='AltetixSDK' cpu.id='9853D0AD-3A6A-4389-9A81-465335B833A9' os.id='44EF18B0-FF74-40A5-9061-37C80E7F3105'><option id='1' name='ip.camera'>4</option></license>");
            // The key is generated anew on each run. The enveloped transform lets the signature
            // cover the whole document while being stored inside it.
            var signer = new SignedXml(doc) { SigningKey = new RSACryptoServiceProvider(1024) };
            var reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signer.AddReference(reference);
            signer.ComputeSignature();
            // The signature element is imported into the licence document and appended under the
            // root, which makes the signature enveloped.
            doc.DocumentElement.AppendChild(doc.ImportNode(signer.GetXml(), true));

            // Any exception is accepted for the wrongly signed licence. The two unsigned licences
            // must throw InvalidDataException specifically.
            Assert.ThrowsAny<Exception>(() => new LicenseValidator(doc.OuterXml).ValidateLicense());
            Assert.Throws<InvalidDataException>(() => new LicenseValidator("<license type='TVMOnBoard'/>").ValidateLicense());
            Assert.Throws<InvalidDataException>(() => new LicenseValidator("<license/>").ValidateLicense());
        }

        [Fact]
        public void LicensingPackage_WithoutAValidLicence_IsNotStored()
        {
            string directory = Path.Combine(Path.GetTempPath(), "ion-lic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                string package = Path.Combine(directory, "package.zip");
                using (var zip = new ZipFile())
                {
                    zip.Password = "9853D0AD-3A6A-4389-9A81-465335B833A9:44EF18B0-FF74-40A5-9061-37C80E7F3105";
                    zip.AddEntry("1", "<license type='AltetixSDK' cpu.id='9853D0AD-3A6A-4389-9A81-465335B833A9' os.id='44EF18B0-FF74-40A5-9061-37C80E7F3105'/>");
                    zip.AddEntry("1.9853D0AD-3A6A-4389-9A81-465335B833A9", "");
                    zip.Save(package);
                }

                var manager = LicenseManager.GetInstance();
                Assert.False(manager.SetLicensingPackage(package));
                Assert.False(manager.IsValid);
                Assert.Equal(string.Empty, manager.GetLicenseOptions());
                // This is where a stored licence would land, relative to the folder of the
                // manager's assembly. It must not exist after the refusal.
                string stored = Path.Combine(Path.GetDirectoryName(typeof(LicenseManager).Assembly.Location), "../../ionprod/license.lic");
                Assert.False(File.Exists(stored));
            }
            finally
            {
                // The recursive delete removes the package and its folder whether or not the
                // assertions passed.
                Directory.Delete(directory, true);
            }
        }
    }
}
