using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;
using System.Transactions;

using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Keeps one product definition loaded from disk, rebuilt from the embedded resource when the
    /// version or hardware changes. Feature queries return null or false until a definition is
    /// loaded.
    /// </summary>
    public class ProductManager : IProductManager
    {
        private string m_DataPath;
        private ProductDefinition m_Product;

        private ILogger m_Logger = IonLogger.GetInstance();

        private const string PRODUCT_DEFINITION_FILE = "Product.Definition.xml";

        /// <summary>
        /// The path is fixed here, but SaveProduct resolves the database directory again on each
        /// save.
        /// </summary>
        private ProductManager()
        {
            var dataPath = EnvironmentInfo.GetDatabaseDirectory();
            m_DataPath = Path.Combine(dataPath.FullName, PRODUCT_DEFINITION_FILE);
        }

        static ProductManager s_Singleton = null;
        static object s_LockObject = new object();
        static int reentryCount = 0;

        /// <summary>
        /// Gets the single instance of this class
        /// </summary>
        /// <returns></returns>
        public static IProductManager GetInstance()
        {
            // Creation and the first Initialize run under this lock, so a second caller waits
            // until loading has finished.
            lock (s_LockObject)
            {
                if (s_Singleton == null)
                {
                    // A nonzero count means Initialize reached GetInstance while the singleton was
                    // still null on this thread, so the call fails at once instead of looping.
                    if (reentryCount != 0)
                    {
                        throw new Exception(String.Format(
                            "ProductManager GetInstance called from GetInstance {0}",
                            Helpers.Reflection.StackTrace(10)
                            ));
                    }
                    reentryCount++;

                    // Assigned before Initialize so that the reset step below can read m_DataPath
                    // from it.
                    s_Singleton = new ProductManager();

                    // Verify if reset to factory default was requested
                    if (ConfigurationSettings.GetInstance().IsResetConfigurationRequested)
                    {
                        IonLogger.GetInstance()?.Log(
                            TraceModule.System, TraceLevel.Warn, 
                            $"Reset to factory default requested; deleting ({s_Singleton.m_DataPath})"
                        );

                        // Deleting the file makes Initialize rebuild the definition from the
                        // resource defaults and save it if the result is not default.
                        if (File.Exists(s_Singleton.m_DataPath))
                        {
                            File.Delete(s_Singleton.m_DataPath);
                        }
                    }

                    Mutex systemMutex = null;
                    try
                    {
                        // A named Global mutex serializes Initialize across processes that share
                        // the same definition file.
                        systemMutex = new Mutex(false, @"Global\ALTETIX.ProductManager.Initialize");
                    }
                    catch (Exception e)
                    {
                        s_Singleton.m_Logger.Log(TraceModule.System, TraceLevel.Critical, String.Format(
                            "ProductManager initialization exception: {0}", e)
                        );
                    }
                    finally
                    {
                        if (systemMutex != null)
                        {
                            systemMutex.WaitOne();
                        }

                        // Initialize runs even when the mutex could not be created, just without
                        // the cross-process lock.
                        s_Singleton.Initialize();

                        systemMutex?.ReleaseMutex();
                    }

                    // Skipped if Initialize throws, so later calls fail the reentry check while
                    // the singleton is set and still returned.
                    reentryCount--;
                }
            }

            return s_Singleton;
        }

        /// <summary>
        /// Gets whether the product is defined
        /// </summary>
        public bool IsProductDefined
        {
            get
            {
                if (m_Product == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// True when no product is loaded, so an unloaded manager counts as default.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                bool defaultProduct = true;

                if (m_Product != null)
                {
                    defaultProduct = m_Product.IsDefault;
                }

                return defaultProduct;
            }
        }

        /// <summary>
        /// Gets whether the feature is supported by the product
        /// </summary>
        /// <param name="id">The feature id to query</param>
        /// <returns>A nullable bool indicating if the feature id is supported</returns>
        public bool? IsFeatureSupported(string id)
        {
            if (m_Product == null)
            {
                return null;
            }

            ProductDefinitionFeature feature = m_Product.GetFeature(id);

            bool isSupported = false;
            if (feature != null)
            {
                isSupported = feature.Enable;
            }

            return isSupported;
        }

        /// <summary>
        /// Gets whether the feature is present (does not consider the feature
        /// 'Enabled' value, just its presence).
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsFeaturePresent(string id)
        {
            if (m_Product == null)
            {
                return false;
            }

            ProductDefinitionFeature feature = m_Product.GetFeature(id);
            return (feature != null);
        }

        /// <summary>
        /// Null when no product is loaded or the id is unknown.
        /// </summary>
        public bool? IsFeatureMandatory(string id)
        {
            if (m_Product == null)
            {
                return null;
            }

            ProductDefinitionFeature feature = m_Product.GetFeature(id);

            return feature?.Mandatory;
        }


        /// <summary>
        /// Gets whether the product is configurable
        /// </summary>
        /// <returns></returns>
        public bool IsConfigurable()
        {
            bool hasMandatoryFeatures = false;

            foreach (ProductDefinitionFeature feature in m_Product.Features)
            {
                hasMandatoryFeatures |= feature.Mandatory == false;
            }

            return hasMandatoryFeatures;
        }

        /// <summary>
        /// Gets the LicenseID of the given feature.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string FeatureLicensed(string id)
        {
            if (m_Product == null)
            {
                return null;
            }

            return m_Product.GetFeature(id)?.LicenseId;
        }

        /// <summary>
        /// Gets the product definition feature.
        /// </summary>
        /// <param name="id">The feature id to query</param>
        /// <returns>The ProductDefinitionFeature object or null if the product isn't loaded</returns>
        public ProductDefinitionFeature GetFeature(string id)
        {
            if (m_Product == null)
            {
                return null;
            }

            return m_Product.GetFeature(id);
        }

        public void Persist()
        {
            SaveProduct();
        }

        public string GetProductDefinition()
        {
            if (m_Product == null)
            {
                return null;
            }
            else
            {
                return m_Product.ToString();
            }
        }

        /// <summary>
        /// Enables each feature id depends on, after first enabling that feature's own
        /// dependencies. The list is copied before the loop so the source can change during
        /// iteration.
        /// </summary>
        public void EnableDependentFeatures(string id)
        {
            foreach (ProductDefinitionFeature f in new List<ProductDefinitionFeature>(
                m_Product.GetFeatureDependencies(id)))
            {
                EnableDependentFeatures(f.Id);
                f.Enable = true;
            }
        }

        /// <summary>
        /// Disables each feature that depends on id, after first disabling its own dependents.
        /// </summary>
        public void DisableDependentFeatures(string id)
        {
            foreach (ProductDefinitionFeature f in m_Product.GetDependentFeatures(id))
            {
                DisableDependentFeatures(f.Id);
                f.Enable = false;
            }
        }

        /// <summary>
        /// Gets the version number of the product defintions
        /// </summary>
        /// <param name="ress"></param>
        /// <returns></returns>
        private int GetProductsVersion(string ress)
        {
            int pos1 = ress.IndexOf(@"<products version=""") + @"<products version=""".Length;
            int pos2 = ress.IndexOf('"', pos1);
            return int.Parse(ress.Substring(pos1, pos2 - pos1));
        }

        /// <summary>
        /// Checks version between local and ressource file and updates
        /// arguments depending on result. If the localDoc is bogus it is 
        /// set to null and the current ressource version is returned. If
        /// the versions don't match, updateLocalVer is set to true.
        /// </summary>
        /// <param name="localDoc">The local product definition file or null if it
        /// is bogus or otherwise unavailable</param>
        /// <param name="currResVer">Populated with the current version from
        /// ressources</param>
        /// <param name="updateLocalVer">True if the current ressource version
        /// is greater than that of the local file</param>
        private void CheckVersions(ref XDocument localDoc, string localFile, ref int currResVer, ref bool updateLocalVer)
        {
            // Null when the document, its products element or the version attribute is absent.
            // That case drops localDoc.
            XAttribute vdoc = localDoc?.Element("products")?.Attribute("version");

            if (vdoc != null)
            {
                if (int.TryParse(vdoc.Value, out int locVer))
                {
                    currResVer = GetProductsVersion(Ion.Framework.Properties.Resources.Product_Definitions);
                    // An older local file keeps localDoc so its enabled settings can be overlaid
                    // on the newer resource.
                    if (locVer < currResVer)
                    {
                        updateLocalVer = true;
                        return;
                    }
                    else if (locVer > currResVer)
                    {
                        // A newer local file than the resource is dropped, so the definition is
                        // rebuilt from the resource.
                        m_Logger.Log(TraceModule.System, TraceLevel.Warn,
                            "Product definition file downgrade detected", localFile);
                        localDoc = null;
                        return;
                    }
                }
                else
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Critical,
                        "Unable to get version of the Product definition file", localFile);
                    // Clears an older .corrupted copy first, because File.Move does not
                    // overwrite.
                    if (File.Exists(localFile + ".corrupted"))
                    {
                        File.Delete(localFile + ".corrupted");
                    }
                    File.Move(localFile, localFile + ".corrupted");
                    localDoc = null;
                    return;
                }
            }
            else
            {
                currResVer = GetProductsVersion(Ion.Framework.Properties.Resources.Product_Definitions);
                localDoc = null;
            }
        }


        /// <summary>
        /// Loads the product from an embedded ressource. It takes information from the
        /// local file and overlays it to the current ressource. It also takes into account
        /// features that were removed or added in the ressource product definition.
        /// </summary>
        /// <param name="localDoc">The loaded local product definition file as an XML document</param>
        /// <param name="currResVer">The current ressource versions</param>
        /// <param name="newHardware">Specifies that new hardware may have been detected</param>
        /// <param name="prodDef">Out argument populated with the product information</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException" />
        /// <exception cref="Exception" />
        private void LoadProductWithRessources(XDocument localDoc, int currResVer, bool newHardware, ref ProductDefinition prodDef)
        {
            ProductDefinition dstDef;
            XDocument ressDoc = null;
            ProductDefinitions ressProdDef = null;
            ProductDefinition srcDef;
            bool isDefault = false;

            ressDoc = XDocument.Parse(Ion.Framework.Properties.Resources.Product_Definitions);
            ressProdDef = ProductDefinitions.Parse(ressDoc);
            if (ressProdDef == null)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Critical, "Current product not found");
                return;
            }

            isDefault = ressProdDef.IsDefault;

            if (localDoc == null)
            {
                // With no local file, the resource product serves as both source and target.
                srcDef = new ProductDefinition(currResVer,
                    ressProdDef.CurrentProductNode,
                    ressProdDef.GetFeatureDependencies()
                );
            }
            else
            {
                // When the local file's validity check fails, it is discarded and its enabled
                // values are not carried over.
                srcDef = new ProductDefinition(localDoc, ressProdDef.GetFeatureDependencies());
                if (!srcDef.IsValid)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Critical, "LoadProductWithRessources Local file signature invalid");
                    srcDef = null;
                }
            }

            // On new hardware the resource product is the base, but enabled values from a valid
            // local file are still kept below.
            if (newHardware || (srcDef == null))
            {
                dstDef = new ProductDefinition(currResVer,
                    ressProdDef.CurrentProductNode,
                    ressProdDef.GetFeatureDependencies()
                );
            }
            else
            {
                dstDef = srcDef;
            }

            // Iterates over a copy because RemoveFeature changes dstDef.Features.
            var dstFeatures = new List<ProductDefinitionFeature>(dstDef.Features);

            dstFeatures.ForEach((x) =>
            {
                if (ressProdDef.ContainsFeature(x.Id) == false)
                {
                    dstDef.RemoveFeature(x);
                }
            });

            // Each resource feature replaces its entry in dstDef. It takes mandatory and
            // license.id from the resource and enabled from the source when the source has that
            // feature. A missing attribute throws.
            foreach (XElement feature in ressProdDef.Features)
            {
                string id = feature.Attribute("id").Value;
                bool enabled = bool.Parse(feature.Attribute("enabled").Value);

                ProductDefinitionFeature pdf = srcDef?.GetFeature(id);
                if (pdf != null)
                {
                    enabled = pdf.Enable;
                }

                dstDef.RemoveFeature(dstDef.GetFeature(id));
                dstDef.AddFeature(
                    id,
                    enabled,
                    bool.Parse(feature.Attribute("mandatory").Value),
                    feature.Attribute("license.id").Value);
            }

            // Dependencies are set after all features are added so that every key resolves to the
            // final feature object. An unknown key resolves to null.
            foreach (ProductDefinitionFeature feature in dstDef.Features)
            {
                feature.SetDependencies(
                    ressProdDef.GetFeatureDependencies(feature.Id).Select((key) => { return dstDef.GetFeature(key); }).ToList());
            }

            dstDef.UpdateVersion(currResVer);

            prodDef = dstDef;
            prodDef.IsDefault = isDefault;
        }

        /// <summary>
        /// Initializes the product manager
        /// </summary>
        private void Initialize()
        {
            bool updateLocalVer = false;
            bool newHardware = false;
            int currResVer = 0;

            XDocument localDoc = null;
            ProductDefinition localProdDef = null;
            bool savePersistent = false;

            // Existence is checked through TransactedFile, but the load and any rename use plain
            // File calls.
            if (TransactedFile.Exists(m_DataPath))
            {
                try
                {
                    localDoc = XDocument.Load(m_DataPath);
                }
                catch
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Critical,
                        "Product definition file {0} is corrupted", m_DataPath);

                    var corruptedPath = m_DataPath + ".corrupted";
                    // Clears an older .corrupted copy first so the move cannot fail on an existing
                    // name.
                    if (File.Exists(corruptedPath))
                    {
                        File.Delete(corruptedPath);
                    }
                    File.Move(m_DataPath, m_DataPath + ".corrupted");
                    localDoc = null;
                }
            }

            CheckVersions(ref localDoc, m_DataPath, ref currResVer, ref updateLocalVer);

            //Verify if the local product match with the hardware
            if (localDoc != null)
            {
                XElement prods = localDoc.Element("products")?.Element("product.definitions")?.Element("product");

                if (!(ProductDefinitions.IsProductMatch(prods)))
                {
                    newHardware = true;
                    m_Logger.Log(TraceModule.System, TraceLevel.Warn, "Current hardware does not match local Product definition file");
                }
            }

            localProdDef = null;
            savePersistent = false;

            if ((localDoc == null) || updateLocalVer || newHardware)
            {
                m_Logger.Log(TraceModule.System, TraceLevel.Info, "ProductManager.Initialize LoadProductWithRessources {0} {1} {2}", localDoc == null, updateLocalVer, newHardware);
                LoadProductWithRessources(localDoc, currResVer, newHardware, ref localProdDef);

                // Resource-built definitions are written back only for non-default products.
                // Nothing is saved if LoadProductWithRessources left it null.
                if (localProdDef?.IsDefault == false)
                {
                    savePersistent = true;
                }
            }
            else
            {
                localProdDef = new ProductDefinition(localDoc);
                if (!localProdDef.IsValid)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Critical, "Initialize Local file signature invalid");
                    localProdDef = null;
                    // A local file that fails its validity check is replaced by the resource
                    // definition and saved.
                    LoadProductWithRessources(null, currResVer, false, ref localProdDef);
                    savePersistent = true;
                }
            }

            // An invalid or missing result leaves m_Product null, and every feature query then
            // reports an unloaded product.
            if (localProdDef?.IsValid == true)
            {
                m_Product = localProdDef;
            }

            if (savePersistent && m_Product != null)
            {
                SaveProduct();
            }
        }

        /// <summary>
        /// Saves the product to the persistent storage
        /// </summary>
        private void SaveProduct()
        {
            var dataPath = EnvironmentInfo.GetDatabaseDirectory();
            var documentPath = Path.Combine(dataPath.FullName, PRODUCT_DEFINITION_FILE);

            // The write is enlisted in a transaction, so the file is replaced only when
            // scope.Complete runs. An exception inside the block leaves the old file in place.
            using (var scope = new TransactionScope(TransactionScopeOption.Required))
            {
                using (var fileStream = TransactedFile.CreateFileStream(documentPath, TransactedFile.CreationOption.CreateAlways))
                {
                    m_Product.Persist(fileStream);
                    fileStream.Close();
                }
                scope.Complete();
            }
        }
    }
}
