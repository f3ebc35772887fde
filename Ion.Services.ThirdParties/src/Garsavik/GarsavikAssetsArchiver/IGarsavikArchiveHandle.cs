using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework.Logging;
using Ion.Services.AssetArchiver.Common.Archive;
using Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsArchiver
{
    /// <summary>
    /// Workspaces are keyed by session or span ID; a span is written into a workspace, then either
    /// committed or discarded.
    /// </summary>
    internal interface IGarsavikArchiveHandle : IArchiveHandle
    {
        string GetWorkspacePath(Guid sessionId);

        /// <summary>
        /// Gets the full path to a segment directory.
        /// </summary>
        /// <param name="sessionId">Session/span ID.</param>
        /// <param name="directoryName">Directory name.</param>
        /// <returns>Full path to the segment directory.</returns>
        string GetSegmentDirectory(Guid sessionId, string directoryName);

        /// <summary>
        /// Deletes a segment directory from the workspace.
        /// </summary>
        /// <param name="sessionId">Session/span ID.</param>
        /// <param name="directoryName">The segment directory name to delete.</param>
        void DeleteSegmentDirectory(Guid sessionId, string directoryName);

        // Commits a fully-written GARSAVIK span.
        bool CommitSpan(GarsavikSpanLayout layout, GarsavikSpanAssets spanAssets);

        // Deletes a workspace without committing.
        void DiscardWorkspace(Guid sessionId);

        /// <summary>
        /// Workspaces that were neither committed nor discarded.
        /// </summary>
        List<Guid> GetPendingWorkspaces();

        /// <summary>
        /// Handles spans already committed before a restart.
        /// </summary>
        void RecoverCommittedSpans();
    }

}
