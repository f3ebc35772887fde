/*
 * Exercises the asset archive index both directly and through a producer written against
 * IAssetArchive. The test producer keeps the index handle it is initialised with and routes
 * producing and span deletion through that handle. Indexing, type and time-window queries, span
 * queries, deletion, suspension and service registration are all checked against a real index file
 * under a temporary root. MakeSpan builds a five-minute span holding a video asset and a metadata
 * asset linked to it; the web tests use it too. Each test class instance deletes its root on
 * disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.AssetArchiver.Common.Assets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Services.AssetArchiver.Tests
{
    /// <summary>
    /// An asset producer as the archiver's producers are written: it keeps the index handle the
    /// archiver gives it at registration, indexes its spans through it and deletes through it.
    /// </summary>
    internal sealed class TestArchive : IAssetArchive
    {
        /// <summary>
        /// Set only by Initialize. Produce and DeleteSpanAsset dereference it, so Initialize must
        /// come first.
        /// </summary>
        public IAssetArchiveIndexHandle Handle { get; private set; }
        public string DrivePath { get; private set; }
        /// <summary>
        /// Counts Initialize calls so a test can see whether the service initialised the producer
        /// once or more than once.
        /// </summary>
        public int InitializeCount { get; private set; }

        public IEnumerable<string> StoragePaths => new string[0];

        public void Initialize(IAssetArchiveIndexHandle indexHandle, string drivePath)
        {
            InitializeCount++;
            Handle = indexHandle;
            DrivePath = drivePath;
        }

        public bool Produce(ISpanAssets span) => Handle.IndexSpanAssets(span);

        public void DeleteSpanAsset(Guid sessionGuid) => Handle.UnindexSpanAssets(sessionGuid);

        public void ClipRemoved(string clipFullPath) { }
        public void DeleteAsset(Guid assetGuid, Guid sessionGuid) { }
        public void RequestRecovery() { }
        public void SuspendStorage() { }
        public void ResumeStorage() { }
        public void StorageRebase(string oldRootPath, string newRootPath) { }
    }

    public class AssetArchiverTests : IDisposable
    {
        private static readonly DateTime s_Start = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "assetarchiver-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_Root))
                Directory.Delete(m_Root, true);
        }

        /// <summary>
        /// Both assets share the session and the source, start at s_Start and end five minutes
        /// later. The metadata asset lists the video under the Links relation. The span is named
        /// "span" and holds two assets; the index and web tests check both values. The video is
        /// passed out so callers can look it up by its guid.
        /// </summary>
        internal static SpanAssetInfo MakeSpan(Guid session, out AssetInfo video)
        {
            video = new AssetInfo(Guid.NewGuid(), session, AssetType.Video, AssetFileFormat.Mp4, 1000, "/media/clip1.mp4", "clip1",
                s_Start, s_Start.AddMinutes(5), null, AssetProperties.None, "videoinput_1");
            var metadata = new AssetInfo(Guid.NewGuid(), session, AssetType.VideoMetadata, AssetFileFormat.Json, 10, "/media/clip1/m.metadata", "m",
                s_Start, s_Start.AddMinutes(5), new Dictionary<AssetRelation, List<Guid>> { { AssetRelation.Links, new List<Guid> { video.AssetGuid } } },
                AssetProperties.None, "videoinput_1");
            return new SpanAssetInfo(session, "span", new List<IAsset> { video, metadata });
        }

        [Fact]
        public void ProducedSpanIsIndexedUnderTheStorageAndAnsweredByTimeQueries()
        {
            var index = new AssetArchiveIndex(m_Root);
            var producer = new TestArchive();
            producer.Initialize(index, m_Root);
            var session = Guid.NewGuid();

            Assert.True(producer.Produce(MakeSpan(session, out var video)));

            // Indexing creates the database file under an Asset folder of the root the index was
            // given.
            Assert.True(File.Exists(Path.Combine(m_Root, "Asset", "AssetArchiveIndex.db")));
            // A type query inside the window returns only the video, with its values kept.
            var videos = index.QueryAssets(new[] { AssetType.Video }, s_Start.AddMinutes(-1), s_Start.AddMinutes(10));
            // Of the two assets, only the video has the Video type, so exactly one comes back
            // inside the one-to-ten-minute window.
            Assert.Equal(video.AssetGuid, Assert.Single(videos).AssetGuid);
            Assert.Equal(AssetFileFormat.Mp4, videos[0].Format);
            Assert.Equal(s_Start.AddMinutes(5), videos[0].EndDateUtc);
            Assert.Equal(session, index.GetSpanIdFromAsset(videos[0]));
            // An asset crossing the window's end is left out.
            Assert.Empty(index.QueryAssets(new[] { AssetType.Video }, s_Start, s_Start.AddMinutes(4)));
            // The span query returns the span with both assets and its display name.
            var span = Assert.Single(index.QuerySpanAssets(s_Start.AddMinutes(1), s_Start.AddMinutes(2)));
            Assert.Equal(2, span.AssetCount);
            Assert.Equal("span", span.DisplayName);
            // The span query above used minutes one to two, which lie inside the span, and still
            // returned it. A window an hour later returns nothing.
            Assert.Empty(index.QuerySpanAssets(s_Start.AddHours(1), s_Start.AddHours(2)));
        }

        [Fact]
        public void OverlappingSpansLeaveOutAssetsOfNoSessionOutsideTheWindow()
        {
            var index = new AssetArchiveIndex(m_Root);
            // Both images have an empty session guid, so neither belongs to a span. One lies at
            // s_Start, inside the query window, and the other three days later.
            var inWindow = new AssetInfo(Guid.NewGuid(), Guid.Empty, AssetType.Image, AssetFileFormat.Jpg, 10, "/media/a.jpg", "a",
                s_Start, s_Start, null, AssetProperties.None, "videoinput_1");
            var otherDay = new AssetInfo(Guid.NewGuid(), Guid.Empty, AssetType.Image, AssetFileFormat.Jpg, 10, "/media/b.jpg", "b",
                s_Start.AddDays(3), s_Start.AddDays(3), null, AssetProperties.None, "videoinput_1");
            Assert.True(index.IndexAssets(Guid.Empty, new IAssetFile[] { inWindow, otherDay }));

            // Even with the extra true argument, assets without a session must fall inside the
            // window, so only the first image comes back.
            var assets = index.QueryAssets(new[] { AssetType.Image }, s_Start.AddMinutes(-1), s_Start.AddMinutes(1), true);

            Assert.Equal(inWindow.AssetGuid, Assert.Single(assets).AssetGuid);
        }

        [Fact]
        public void DeletedSpanLeavesTheIndex()
        {
            var index = new AssetArchiveIndex(m_Root);
            var producer = new TestArchive();
            producer.Initialize(index, m_Root);
            var session = Guid.NewGuid();
            producer.Produce(MakeSpan(session, out var video));
            Assert.True(index.ContainsSpanAssets(session));

            // Deletion goes through the producer's handle, as it would for a real producer.
            // Afterwards the span, its video and any query over the full date range are all empty.
            producer.DeleteSpanAsset(session);

            Assert.False(index.ContainsSpanAssets(session));
            Assert.Null(index.QueryAsset(video.AssetGuid));
            Assert.Empty(index.QueryAssets(new AssetType[0], DateTime.MinValue, DateTime.MaxValue));
        }

        [Fact]
        public void SuspendedIndexRefusesWritesAndLookups()
        {
            var index = new AssetArchiveIndex(m_Root);
            // While suspended, indexing reports false instead of throwing, but a lookup throws
            // InvalidOperationException.
            index.SuspendStorage();

            Assert.False(index.IndexSpanAssets(MakeSpan(Guid.NewGuid(), out _)));
            Assert.Throws<InvalidOperationException>(() => index.ContainsSpanAssets(Guid.NewGuid()));

            // After resuming, the index answers queries again. It is empty because the suspended
            // write was refused.
            index.ResumeStorage();
            Assert.Empty(index.QueryAssets(DateTime.MinValue, DateTime.MaxValue));
        }

        [Fact]
        public void ServiceHandsItsIndexToAProducerOnceAndRefusesASecondRegistration()
        {
            var service = new AssetArchiverService();
            var producer = new TestArchive();

            // Registration must call Initialize exactly once with the service's handle. A second
            // registration of the same producer throws without initialising it again.
            service.Register(producer);

            Assert.Equal(1, producer.InitializeCount);
            Assert.NotNull(producer.Handle);
            Assert.Throws<InvalidOperationException>(() => service.Register(producer));
            Assert.Equal(1, producer.InitializeCount);
            service.Unregister(producer);
        }
    }
}
