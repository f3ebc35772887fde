using System;

namespace Ion.Clearance.Common
{
    /// <summary>
    /// Represents the functionality required of a clearance packager that packages metadata.
    /// </summary>
    /// <remarks>
    /// A packager is created for packaging a number metadata, typically more than one as this reduces machine impact.
    /// The packager can be used to package any number of metadata.
    /// </remarks>
    public interface IClearanceMetadataPackager
    {
        /// <summary>
        /// Package the metadata defined by the arguments.
        /// </summary>
        /// <param name="startTime">The start date of the metadata to package (in UTC).</param>
        /// <param name="endTime">The end date of the metadata to package (in UTC).</param>
        /// <param name="userdata">The user metadata to package.</param>
        /// <returns>A <see cref="IMetadata"/> that represents the packaged metadata.</returns>
        /// <remarks>
        /// The metadata that are packaged by this method are the physical metadata
        /// that Clearance always need and additional metadata as defined by the user.
        /// </remarks>
        IMetadata PackageMetadata(DateTime startTime, DateTime endTime, IUserMetadata userdata);
    }
}
