/*
 * Checks block upload against local development blob storage. A container is created with a
 * one-hour SAS granting all permissions, and a blob path is appended to the SAS URI.
 * AzureBlobUploader stages two blocks through a block blob client on that URI. The test then
 * commits the block list itself and checks that the result is a block blob whose content is the
 * two blocks joined in commit order. Finally it deletes the container.
 */
using System;
using System.Text;
using System.Threading;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Azure.Storage.Sas;
using Xunit;

namespace Ion.Services.Cloud.Tests
{
    /// <summary>
    /// The asset uploaders' block upload against the blob storage on this machine (azurite on
    /// 127.0.0.1:10000, as .ci/run starts it), with a SAS URI as the cloud hands it out.
    /// </summary>
    public class AssetUploadTests
    {
        [Fact]
        public void StagedBlocksBecomeOneBlockBlobAtTheSasUri()
        {
            var container = new BlobContainerClient("UseDevelopmentStorage=true", "assets-" + Guid.NewGuid().ToString("N"));
            container.Create();
            var sasUri = new UriBuilder(container.GenerateSasUri(BlobContainerSasPermissions.All, DateTimeOffset.UtcNow.AddHours(1)));
            // The blob path is added to the path part only, leaving the SAS query string intact,
            // so the client is authorised by the container's SAS.
            sasUri.Path += "/sources/videoinput_1_0/spans/1/clip.mp4";
            var client = new BlockBlobClient(sasUri.Uri);
            // Both IDs are the base64 of four-byte integers, so they have the same length, which a
            // block blob requires of all its block IDs.
            string first = Convert.ToBase64String(BitConverter.GetBytes(0));
            string second = Convert.ToBase64String(BitConverter.GetBytes(1));

            using (var uploader = new AzureBlobUploader(client))
            {
                uploader.StageBlockAsync(first, Encoding.ASCII.GetBytes("first "), CancellationToken.None).GetAwaiter().GetResult();
                uploader.StageBlockAsync(second, Encoding.ASCII.GetBytes("second"), CancellationToken.None).GetAwaiter().GetResult();
            }
            // Staged blocks join the blob only when committed, and the list order sets the
            // content: "first " followed by "second".
            client.CommitBlockList(new[] { first, second });

            var blob = container.GetBlobClient("sources/videoinput_1_0/spans/1/clip.mp4");
            Assert.Equal(BlobType.Block, blob.GetProperties().Value.BlobType);
            Assert.Equal("first second", blob.DownloadContent().Value.Content.ToString());
            container.Delete();
        }
    }
}
