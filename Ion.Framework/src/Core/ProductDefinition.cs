/*
 * Keeps a product definition XML document (a products root with a version, a product entry with
 * its supported features, feature dependency definitions and a signature) and picks which product
 * entry fits the local hardware. ProductDefinition wraps one document: its constructors build or
 * load it, wrap each supported feature element in a ProductDefinitionFeature, and check the stored
 * SHA-1 signature. Edits go straight into the shared XML tree, and Persist re-signs before saving.
 * ProductDefinitions scans a document of many product entries, takes the first that matches the
 * local board, falling back to a -1 default entry, and merges features inherited through
 * base.product chains.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Ion.Common;
using Ion.Integration;
using Ion.Framework.Helpers;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Every node and attribute field points into m_xDoc, so feature and version edits change the
    /// document that is later signed and saved; m_Features holds one wrapper per supported feature
    /// element, keyed by id.
    /// </summary>
    public class ProductDefinition
    {
        private System.Xml.Linq.XDocument m_xDoc = null;

        private XElement m_RootNode = null;
        private XAttribute m_VersionAttribute = null;

        private XElement m_ProductNode = null;
        private XElement m_SupportedFeaturesNode = null;

        private XElement m_SignatureNode = null;
        /// <summary>
        /// Set only by the constructors, so IsValid reports the state at construction and is not
        /// refreshed by later edits or GenerateSignature.
        /// </summary>
        private bool m_SignatureValid = false;
        private bool m_IsDefault = false;

        private Dictionary<string, ProductDefinitionFeature> m_Features = new Dictionary<string, ProductDefinitionFeature>();

        /// <summary>
        /// Copies only the attributes of the resource product node, not its children, and writes
        /// one feature.definitions entry per resource key with its dependency ids joined by commas;
        /// supported.features and the signature start empty, and the result counts as valid without
        /// any check.
        /// </summary>
        public ProductDefinition(int version, XElement ressourceProductNode, Dictionary<string, List<string>> ressourceFeatureDefinitions)
        {
            this.m_xDoc = new XDocument(
                m_RootNode = new XElement("products",
                    m_VersionAttribute = new XAttribute("version", version),
                    new XElement("product.definitions",
                        m_ProductNode = new XElement("product", ressourceProductNode.Attributes(), m_SupportedFeaturesNode = new XElement("supported.features")
                        )
                    ),
                    new XElement("feature.definitions", (ressourceFeatureDefinitions.Keys.Select(key => new XElement("feature",
                           new XAttribute("id", key),
                           new XAttribute("dependencies", string.Join(",", ressourceFeatureDefinitions[key]))))
                    )),
                    m_SignatureNode = new XElement("signature")
                )
            );

            m_SignatureValid = true;
        }

        /// <summary>
        /// The signature is checked before feature.definitions is replaced with the resource
        /// definitions, so it is judged against the document as loaded; the next GenerateSignature
        /// or Persist signs the replaced content.
        /// </summary>
        public ProductDefinition(XDocument xDoc, Dictionary<string, List<string>> ressourceFeatureDefinitions)
        {
            this.m_xDoc = xDoc;
            this.m_RootNode = xDoc.Element("products");

            m_VersionAttribute = m_RootNode.Attribute("version");
            m_ProductNode = m_RootNode.Element("product.definitions").Element("product");

            m_SupportedFeaturesNode = m_ProductNode.Element("supported.features");
            m_SignatureNode = m_RootNode.Element("signature");

            // Dictionary.Add throws ArgumentException if two supported feature elements share an
            // id.
            foreach (XElement el in m_SupportedFeaturesNode.Elements("feature"))
            {
                ProductDefinitionFeature feature = new ProductDefinitionFeature(el);
                m_Features.Add(feature.Id, feature);
            }

            this.m_SignatureValid = ValidateSignature();

            //Update content of feature definitions
            XElement defNode = this.m_RootNode.Element("feature.definitions");
            defNode.RemoveAll(); //replace all content
            defNode.Add(ressourceFeatureDefinitions.Keys.Select(key => new XElement("feature",
                            new XAttribute("id", key),
                            new XAttribute("dependencies", string.Join(",", ressourceFeatureDefinitions[key])))));

        }

        /// <summary>
        /// Parses features from internal xml document
        /// </summary>
        /// <param name="xDoc"></param>
        public ProductDefinition(XDocument xDoc)
        {
            this.m_xDoc = xDoc;
            this.m_RootNode = xDoc.Element("products");

            m_VersionAttribute = m_RootNode.Attribute("version");
            m_ProductNode = m_RootNode.Element("product.definitions").Element("product");

            m_SupportedFeaturesNode = m_ProductNode.Element("supported.features");
            m_SignatureNode = m_RootNode.Element("signature");

            foreach (XElement el in m_SupportedFeaturesNode.Elements("feature"))
            {
                ProductDefinitionFeature feature = new ProductDefinitionFeature(el);
                m_Features.Add(feature.Id, feature);
            }
            var featureDefinitions = ProductDefinitionFeatureParser.Parse(m_RootNode.Element("feature.definitions"));

            foreach (ProductDefinitionFeature f in m_Features.Values)
            {
                // Every supported feature id needs a definition entry and every dependency id must
                // itself be a supported feature, otherwise the indexers throw
                // KeyNotFoundException.
                f.SetDependencies(featureDefinitions[f.Id].Select(dep => this.m_Features[dep]).ToList());
            }

            this.m_SignatureValid = ValidateSignature();
        }

        public void GenerateSignature()
        {
            this.m_SignatureNode.Value = ComputeSignature();
        }

        /// <summary>
        /// Signs first so the saved file carries a signature for its current content; the stream is
        /// not closed here.
        /// </summary>
        public void Persist(FileStream toFile)
        {
            GenerateSignature();
            this.m_xDoc.Save(toFile);
        }

        /// <summary>
        /// The new element is appended to supported.features; a duplicate id makes the dictionary
        /// throw ArgumentException, and the feature has no dependencies until SetDependencies is
        /// called.
        /// </summary>
        public ProductDefinitionFeature AddFeature(string id, bool enable, bool mandatory, string licenseId)
        {
            ProductDefinitionFeature feature;
            m_Features.Add(id, feature = new ProductDefinitionFeature(m_SupportedFeaturesNode, id, enable, mandatory, licenseId));
            return feature;
        }

        /// <summary>
        /// Dispose detaches the feature's element from the document; a null argument does nothing.
        /// </summary>
        public void RemoveFeature(ProductDefinitionFeature toRemove)
        {
            if (toRemove != null)
            {
                this.m_Features.Remove(toRemove.Id);
                toRemove?.Dispose();
            }
        }

        public ProductDefinitionFeature GetFeature(string id)
        {
            ProductDefinitionFeature feature = null;

            // Unknown ids give null; a null id makes the dictionary throw ArgumentNullException.
            if (!m_Features.TryGetValue(id, out feature))
            {
                feature = null;
            }

            return feature;
        }

        /// <summary>
        /// Returns direct dependencies only, or null rather than an empty sequence for an unknown
        /// id.
        /// </summary>
        public IEnumerable<ProductDefinitionFeature> GetFeatureDependencies(string id)
        {
            ProductDefinitionFeature feature = GetFeature(id);
            
            if (feature != null)
            {
                return feature.Dependencies;
            }

            return null;
        }

        /// <summary>
        /// Returns all features where is a dependencie for the given feature
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<ProductDefinitionFeature> GetDependentFeatures(string id)
        {
            // Only direct dependents are collected: if C depends on B and B on A, asking for A
            // returns B but not C.
            List<ProductDefinitionFeature> featureCollection = new List<ProductDefinitionFeature>();
            foreach (ProductDefinitionFeature x in m_Features.Values)
            {
                if (x.HasDependenciesWith(id))
                {
                    featureCollection.Add(x);
                }
            }

            return featureCollection;
        }

        /// <summary>
        /// Not re-signed here; the signature catches up on the next GenerateSignature or Persist.
        /// </summary>
        public void UpdateVersion(int version)
        {
            m_VersionAttribute.SetValue(version);
        }

        public override string ToString()
        {
            ILicenseManager li = LicenseManager.GetInstance();

            // Works on a deep copy of the product element so the signed document stays unchanged
            // while attributes are rewritten for display.
            XElement toSave = new XElement(m_ProductNode);

            XElement supported = toSave.Element("supported.features");
            supported.SortById(false);

            foreach (XElement el in supported.Elements("feature"))
            {
                ProductDefinitionFeature feature = this.GetFeature(el.Attribute("id").Value);

                el.Add(new XAttribute("dependencies", string.Join(",", feature.Dependencies.Select(dep => dep.Id))));

                // Writes Enable rather than the stored flag, so a feature with a disabled
                // dependency shows False even if its own attribute says True.
                el.Attribute("enabled").SetValue(feature.Enable);

                el.Attribute("license.id").Remove();

                // An empty license id gives none, an id with no option text from the license
                // manager gives invalid, otherwise the option text is shown.
                string licenseText = string.Empty;
                if (String.IsNullOrWhiteSpace(feature.LicenseId))
                {
                    licenseText = "none";
                }
                else
                {
                    string optionText = li.GetLicenseOption(feature.LicenseId);
                    if (String.IsNullOrWhiteSpace(optionText))
                    {
                        licenseText = "invalid";
                    }
                    else
                    {
                        licenseText = optionText;
                    }
                }
                el.Add(new XAttribute("license", licenseText));
            }

            return toSave.ToString();
        }

        public bool IsValid
        {
            get { return this.m_SignatureValid; }
        }

        public bool IsDefault
        {
            get { return this.m_IsDefault; }
            set { m_IsDefault = value; }
        }

        public IEnumerable<ProductDefinitionFeature> Features
        {
            get { return m_Features.Values; }
        }

        /// <summary>
        /// The stored value is read before ComputeSignature runs, since the left operand is
        /// evaluated first; afterwards the signature node holds the freshly computed value, not the
        /// loaded one.
        /// </summary>
        private bool ValidateSignature()
        {
            return m_SignatureNode.Value == this.ComputeSignature();
        }

        /// <summary>
        /// Removes the signature element, hashes the serialized document with SHA-1, then appends a
        /// new signature element with the Base64 hash as the root's last child. Because the
        /// signature itself is excluded, its position does not matter, but any change to values,
        /// attributes or element order changes the hash.
        /// </summary>
        private string ComputeSignature()
        {
            m_SignatureNode.Remove();

            MemoryStream toHash = new MemoryStream();
            m_xDoc.Save(toHash);

            toHash.Seek(0, SeekOrigin.Begin);

            SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider();
            string signature = Convert.ToBase64String(sha1Provider.ComputeHash(toHash));

            m_RootNode.Add(m_SignatureNode = new XElement("signature", signature));

            return signature;
        }
    }

    /// <summary>
    /// Built only through Parse; exposes the chosen product entry, its merged supported features as
    /// raw elements, and the feature dependency ids.
    /// </summary>
    internal class ProductDefinitions
    {
        System.Xml.Linq.XElement m_CurrentProduct = null;
        Dictionary<string, XElement> m_ProductFeatures = null;
        bool m_IsDefault = false;
        Dictionary<string, List<string>> m_FeatureDependencies = new Dictionary<string, List<string>>();

        public XElement CurrentProductNode
        {
            get { return m_CurrentProduct; }
        }

        public bool IsDefault
        {
            get { return m_IsDefault; }
        }

        private ProductDefinitions(XElement product, Dictionary<string, XElement> features)
        {
            this.m_CurrentProduct = product;
            this.m_ProductFeatures = features;
        }

        public bool ContainsFeature(string Id)
        {
            return this.m_ProductFeatures.ContainsKey(Id);
        }

        public XElement GetFeature(string Id)
        {
            XElement feature = null;

            if (!this.m_ProductFeatures.TryGetValue(Id, out feature))
            {
                feature = null;
            }

            return feature;
        }

        /// <summary>
        /// Unknown ids give an empty read-only list rather than null.
        /// </summary>
        public ReadOnlyCollection<string> GetFeatureDependencies(string Id)
        {
            ReadOnlyCollection<string> features = new List<string>().AsReadOnly();
            if (m_FeatureDependencies.TryGetValue(Id, out List<string> list))
            {
                features = list.AsReadOnly();
            }

            return features;
        }
        
        /// <summary>
        /// Returns the dictionary itself, so caller changes show up in this instance.
        /// </summary>
        internal Dictionary<string, List<string>> GetFeatureDependencies()
        {
            return m_FeatureDependencies;
        }

        public IEnumerable<XElement> Features
        {
            get { return this.m_ProductFeatures.Values; }
        }

        /// <summary>
        /// Returns null when nothing matches. The first pass uses the local board, product and OEM
        /// ids; the second accepts entries with board.id and oem.id of -1 whose product.id pattern
        /// matches -1, and marks the result IsDefault. Both passes still check firmware and board
        /// version, and only the first match in document order is used.
        /// </summary>
        public static ProductDefinitions Parse(XDocument xDoc)
        {
            ProductDefinitions retVal = null;

            bool nonExactMatch = false;
            IEnumerable<XElement> productList = xDoc.Element("products").Element("product.definitions").Elements("product");
            
            var availListRes = from x in productList
                                where (ProductDefinitions.IsProductMatch(x))
                                select x;
            
            List<XElement> availList = availListRes.ToList();
            XElement currentProduct = null;

            if (availList.Count > 0)
            {
                currentProduct = availList[0];
            }
            else
            {
                if (availList.Count == 0)
                {
                    availListRes = from x in productList
                                   where (ProductDefinitions.IsProductMatch(x, "-1", "-1", "-1"))
                                   select x;

                    availList = availListRes.ToList();

                    if (availList.Count > 0)
                    {
                        currentProduct = availList[0];
                        nonExactMatch = true;
                    }
                }
            }
 
            if (currentProduct != null)
            {
                Dictionary<string, XElement> features = new Dictionary<string, XElement>();
                GetProductFeatures(productList, currentProduct, features);
                retVal = new ProductDefinitions(currentProduct, features);
                retVal.m_IsDefault = nonExactMatch;
                retVal.m_FeatureDependencies = ProductDefinitionFeatureParser.Parse(xDoc.Element("products").Element("feature.definitions"));
            }

            return retVal;
        }

        /// <summary>
        /// The hardware ids are turned into decimal strings so they compare with the attribute
        /// text.
        /// </summary>
        public static bool IsProductMatch(XElement productElement)
        {
            string boardId = Convert.ToString((int)BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL));
            string productId = Convert.ToString((int)BoardInfoWrapper.GetProductId());
            string oemId = Convert.ToString((int)BoardInfoWrapper.GetOemId());
            
            return IsProductMatch(productElement, boardId, productId, oemId);
        }

        /// <summary>
        /// All five attributes read below must be present. Board and OEM are exact string
        /// comparisons, while product id and board version are patterns for IsRegexMatch; every
        /// condition runs because &amp;= does not short-circuit.
        /// </summary>
        public static bool IsProductMatch(XElement productElement, string board, string product, string oem)
        {
            if (productElement == null)
                return false;

            IonVersion boardVersion = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
            IonVersion fwVersion = BoardInfoWrapper.GetFirmwareVersion();
            string productBoard = productElement.Attribute("board.id").Value;
            string productString = productElement.Attribute("product.id").Value;
            string productBoardVersion = productElement.Attribute("board.version").Value;
            string productOem = productElement.Attribute("oem.id").Value;
            IonVersion productMinFw = new IonVersion(productElement.Attribute("min.firmware.version").Value);

            bool ret = true;

            ret &= (productBoard == board);
            ret &= (productOem == oem);
            ret &= (fwVersion >= productMinFw || fwVersion == new IonVersion(0, 1, 2, 3));  //fw 0.1.2.3 is the initial state of the FPGAs and no fw was written so onlyt this case should be unlocked
            ret &= IsRegexMatch(productString, product);
            //We do not check the boardversion on the LC, because it would be a one time password
            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                ret &= IsRegexMatch(productBoardVersion, boardVersion.ToString());
            }

            return ret;
        }

        /// <summary>
        /// A dot in the pattern is literal, $$ stands for any one character, and the whole input
        /// must match. Example: 1.$$ becomes ^(1\..){1}$, matching 1.2 but not 1.23; other regex
        /// syntax passes through, so 10|11 matches 10 or 11. Invalid patterns or null input count
        /// as no match.
        /// </summary>
        private static bool IsRegexMatch(string baseRegex, string toMatch)
        { 
            bool ret = false;

            try
            {               
                // Dots are escaped before $$ turns into a dot, so the inserted wildcard is not
                // escaped again.
                Regex regex = new Regex("^(" + baseRegex.Replace(".", "\\.").Replace("$$", ".") + "){1}$", RegexOptions.Singleline);
                ret = regex.IsMatch(toMatch);
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// The base product is merged first, so the current product overrides it. Each listed
        /// feature removes any inherited entry with its id and is re-added unless remove is true.
        /// Example: base has A and B, derived lists B with remove=true and C with remove=false,
        /// giving A and C.
        /// </summary>
        private static void GetProductFeatures(IEnumerable<XElement> productList, XElement product, Dictionary<string, XElement> features)
        {
            string baseProduct = product.Attribute("base.product")?.Value;

            if (!string.IsNullOrWhiteSpace(baseProduct))
            {
                var response = from x in productList
                               where x.Attribute("id")?.Value == baseProduct
                               select x;
                // First throws InvalidOperationException when no product has the named id.
                XElement newProduct = response.First();
                GetProductFeatures(productList, newProduct, features);
            }

            var featureList = from x in product.Element("supported.features").Elements("feature")
                              select x;

            foreach (XElement feature in featureList)
            {
                string feat_id = feature.Attribute("id")?.Value;
                // Each feature element must carry a remove attribute holding true or false.
                bool remove = Boolean.Parse(feature.Attribute("remove").Value);

                features.Remove(feat_id);

                if (!remove)
                {
                    features.Add(feat_id, feature);
                }
            }
        }
    }
}
