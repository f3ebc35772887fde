using Ion.Framework.Core;

namespace Ion.Framework.Interfaces
{
    /// <summary>
    /// The product definition (iondata/database/Product.Definition.xml): which features the
    /// product has, supports, licenses and lets the user configure.
    /// </summary>
    public interface IProductManager
    {
        /// <summary>
        /// Whether a product definition is loaded.
        /// </summary>
        bool IsProductDefined { get; }

        /// <summary>
        /// Whether the loaded definition is the default one.
        /// </summary>
        bool IsDefault { get; }

        /// <summary>
        /// Whether the feature is enabled; null when no product is loaded or the id is unknown.
        /// </summary>
        bool? IsFeatureSupported(string id);

        /// <summary>
        /// Whether the feature is listed, enabled or not.
        /// </summary>
        bool IsFeaturePresent(string id);

        bool? IsFeatureMandatory(string id);

        bool IsConfigurable();

        /// <summary>
        /// License id of the feature.
        /// </summary>
        string FeatureLicensed(string id);

        ProductDefinitionFeature GetFeature(string id);

        /// <summary>
        /// Writes the definition back to its file.
        /// </summary>
        void Persist();

        string GetProductDefinition();

        void EnableDependentFeatures(string id);

        void DisableDependentFeatures(string id);
    }
}
