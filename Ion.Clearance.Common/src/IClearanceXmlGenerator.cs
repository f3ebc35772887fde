using System;
using System.Security.Cryptography.X509Certificates;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// Represents the functionality required of a clearance XML generator.
    /// </summary>
    public interface IClearanceXmlGenerator : IDisposable
    {
        /// <summary>
        /// Adds media segment (metadata information) to be included in the generated XML upload descriptor.
        /// </summary>
        /// <param name="metadata">The metadata to add as a clearance package.</param>
        /// <param name="segment">The associated segment for which the metadata package is to be added.</param>
        /// <remarks>
        /// The segment referenced must match the segment to which the metadata belongs to and the metadata must contain
        /// the required set of packaged metadata as described in the design documents.
        /// If there are multiple associated metadata with the same segment this method should be used subsequently
        /// for multiple metadata entries but same media key argument.
        /// </remarks>
        void AddMetadata(IMetadata metadata, ISegment segment);

        /// <summary>
        /// Adds a certificate to the certificate thumbprint table that is inserted into the generated XML file.
        /// </summary>
        /// <param name="certificate">A certificate object representing the certificate to store.</param>
        void AddCertificate(X509Certificate2 certificate);

        /// <summary>
        /// Generates the XML file using the added image and certificate.
        /// </summary>
        /// <returns>The path of the XML file that was generated.</returns>
        /// <remarks>
        /// This method generates an XML file containing the information required by Clearance PUBS component to be able to process the media correctly.
        /// The file will be generated according to the XML generator configuration. For example if a prefix or suffix is defined,
        /// or an upload directory is defined, this will be taken into account.
        /// The method returns the path to the XML file that was generated.
        /// This method will generate a complete package of all library have been provided and will be generated according to the xml generator configuration.
        /// The thumbprint table can contain multiple certificates.
        /// A package has been added when it would be sufficient to upload with one XML.
        /// This method works best when no more than 100 media gets added to the XML.
        /// When media are added, the created property of the resource element should state the time where the media started so that the media can be time registered.
        /// </remarks>
        string GenerateXMLs();
    }
}
