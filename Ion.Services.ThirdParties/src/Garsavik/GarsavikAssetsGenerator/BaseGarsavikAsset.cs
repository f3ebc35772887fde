/*
 * An abstract base class for generated GARSAVIK assets that implements the shared parts of
 * IAssetFile. Each instance gets a new GUID when it is built, starts with an empty relation map
 * and has its properties set to None. Subclasses supply the type, format, size, path, display
 * name, time range and source id. Callers fill in relations and flags afterwards, through the
 * update and mark methods.
 */
using System;
using Ion.Services.AssetArchiver.Common.Assets;
using System.Collections.Generic;

namespace Ion.Services.ThirdParties.Garsavik.GarsavikAssetsGenerator
{
    internal abstract class BaseGarsavikAsset : IAssetFile
    {
        private readonly Guid m_AssetGuid;
        /// <summary>
        /// Keyed by relation kind, so each kind holds at most one GUID list at a time.
        /// </summary>
        private readonly Dictionary<AssetRelation, List<Guid>> m_Relation;

        protected BaseGarsavikAsset()
        {
            m_AssetGuid = Guid.NewGuid();
            m_Relation = new Dictionary<AssetRelation, List<Guid>>();
            this.Properties = AssetProperties.None;
        }

        /// <summary>
        /// Each Update method replaces the whole list for its relation kind rather than merging
        /// with it. It stores the caller's list object itself, so later changes to that list show
        /// through Relations.
        /// </summary>
        public void UpdateLinks(List<Guid> guids)
        {
            m_Relation[AssetRelation.Links] = guids;
        }

        public void UpdateChildOf(List<Guid> guids)
        {
            m_Relation[AssetRelation.ChildOf] = guids;
        }

        public void UpdateParentOf(List<Guid> guids)
        {
            m_Relation[AssetRelation.ParentOf] = guids;
        }

        public void MarkAsUnreliable()
        {
            // OR-ing keeps any flags already set, and calling it again changes nothing.
            this.Properties |= AssetProperties.Unreliable;
        }

        #region IAssetFile Properties

        public Guid AssetGuid { get { return m_AssetGuid; } }

        public abstract AssetType Type { get; }

        public abstract AssetFileFormat Format { get; }

        public abstract long Size { get; }

        public abstract string Path { get; }

        public abstract string DisplayName { get; }

        public abstract DateTime StartDateUtc { get; }

        public abstract DateTime EndDateUtc { get; }

        public abstract string SourceId { get; }

        public Dictionary<AssetRelation, List<Guid>> Relations { get { return m_Relation; } }

        public AssetProperties Properties { get; private set; }

        #endregion
    }
}
