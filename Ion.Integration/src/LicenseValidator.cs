using System;
using System.Xml;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text;
using System.Security.Cryptography.Xml;
using Ion.Common;


namespace Ion.Integration
{
    /// <summary>
    /// Class that parse a license request and validate the result. 
    /// </summary>
    public class LicenseValidator
    {
        private MemoryStream m_License;

        /// <summary>
        /// Create an instance of LicenseValidator which will parse the license and process it.
        /// </summary>
        /// <param name="license">License content (format XML).</param>
        public LicenseValidator(string license)
        {
            // The text is encoded as UTF-8 before parsing.
            m_License = new MemoryStream(Encoding.UTF8.GetBytes(license));
        }

        /// <summary>
        /// Create an instance of LicenseValidator from a stream.
        /// </summary>
        /// <param name="stream"></param>
        public LicenseValidator(MemoryStream stream)
        {
            // The caller's stream is used directly. It is rewound so a stream already read or
            // written is parsed from the start.
            m_License = stream;
            m_License.Position = 0;
        }

        /// <summary>
        /// Validate the signature of the license and return its content.
        /// 
        /// If the license is not valid an InvalidDataException is thrown.
        /// </summary>
        /// <returns></returns>
        public XDocument ValidateLicense()
        {
            // With no resolver, external DTDs and entities are not fetched while loading.
            XmlDocument doc = new XmlDocument() { XmlResolver = null };

            doc.Load(m_License);

            XmlNode licenseNode = doc.SelectSingleNode("/license");
            // The root must be <license> and must carry a "type" attribute. Anything else falls
            // through to the throw at the end.
            if (licenseNode != null && licenseNode.Attributes["type"] != null)
            {
                LicenseTarget target = LicenseTarget.NoLicense;
                try
                {
                    // Enum.Parse matches names case-sensitively and also accepts numeric strings.
                    // For example, "3" parses to AltetixSDK.
                    target = (LicenseTarget)Enum.Parse(typeof(LicenseTarget), licenseNode.Attributes["type"].Value);
                }
                catch
                {
                    throw new InvalidDataException();
                }

                // Only the SDK targets have a verification key here. Every other target reaches
                // the final throw.
                switch (target)
                {
                    case LicenseTarget.AltetixSDK:
                    case LicenseTarget.AltetixSDKTrial:
                        if (TryGetValidDocument(Resources.altetixsdk_publicKey, doc))
                            return XDocument.Parse(doc.OuterXml);
                        else
                            throw new InvalidDataException();
                }
            }

            throw new InvalidDataException();
        }

        /// <summary>
        /// Verify if the license document has a valid certificate matching the license public key.
        /// </summary>
        /// <param name="licensePublicKey">Credential public key to verify.</param>
        /// <param name="doc">License document</param>
        /// <returns>Return True if signature is valid or False if the license is not matching the credential.</returns>
        bool TryGetValidDocument(string licensePublicKey, XmlDocument doc)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

            rsa.FromXmlString(licensePublicKey);

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("sig", "http://www.w3.org/2000/09/xmldsig#");

            SignedXml sxml = new SignedXml(doc);
            // The first xmldsig Signature anywhere in the document is used.
            XmlElement signatureNode = doc.SelectSingleNode("//sig:Signature", ns) as XmlElement;

            if (signatureNode == null)
                return false;

            sxml.LoadXml(signatureNode);

            // The signature is checked against the embedded public key, not against any key
            // carried in the document.
            return sxml.CheckSignature(rsa);
        }
    }
}
