/*
 * Wraps a PropertyAttribute and exposes its name, component, export, password and access settings
 * to the web layer, and decides whether the attribute applies to the board it runs on. Board type,
 * product id and version are read once through BoardInfoWrapper into static fields shared by every
 * instance; only the PropertyAttribute constructor fills that cache. IsCurrentProductSupported
 * matches these cached values against an allow list of product entries and then an exclusion list.
 * Reset drops the wrapped attribute, after which the members that read it can no longer be used.
 */
namespace Ion.Services.Web.Core
{
    using System.Linq;
    using System.Collections.Generic;
    using Ion.Framework;
    using Ion.Framework.Core;

    public class HttpAttributeInfo : IResettable
    {
        #region Public

        /// <summary>
        /// Keeps only a new PropertyAttribute built from the name: the board cache is not filled
        /// and no product entry is added, so with an empty allow list IsCurrentProductSupported
        /// returns false.
        /// </summary>
        public HttpAttributeInfo(string name) 
        {
            m_PropertyAttribute = new PropertyAttribute(name);
        }


        public HttpAttributeInfo(PropertyAttribute propAttribute)
        {
            // Runs before any product check so the static board values are in place for
            // IsCurrentProductSupported.
            CacheBoardInfo();

            m_PropertyAttribute = propAttribute;

            // Adds one default-built entry, so the allow list holds exactly one entry for
            // attributes made this way.
            SupportedProductInfo product = new SupportedProductInfo();
            m_SupportedProductList.Add(product);
        }


        public string Name
        {
            get { return m_PropertyAttribute.AttributeName; }
        }

        public string Component
        {
            get { return m_PropertyAttribute.ComponentName; }
        }

        public bool IsSubcomponent
        {
            get { return !string.IsNullOrEmpty(m_PropertyAttribute.SubComponentName); }
        }

        public bool IsExportable
        {
            get { return m_PropertyAttribute.IsExportable; }
            set { m_PropertyAttribute.IsExportable = value; }
        }

        public int ExportOrder
        {
            get { return m_PropertyAttribute.ExportOrder; }
            set { m_PropertyAttribute.ExportOrder = value; }
        }

        public bool IsPublic
        {
            get { return m_PropertyAttribute.IsPublic; }
        }

        public bool IsInstance
        {
            // Treats a component name containing an underscore as an instance, e.g. a name like
            // "port_1" gives true.
            get { return m_PropertyAttribute.ComponentName.Contains('_'); }
        }

        public bool IsPassword
        {
            get { return m_PropertyAttribute.IsPassword; }
            set { m_PropertyAttribute.IsPassword = value; }
        }


        public string IonServiceIdentifier
        {
            get { return m_PropertyAttribute.ServiceName; }
        }


        public string IonServiceProperty
        {
            get { return m_PropertyAttribute.PropertyName; }
        }

        public int SupportedVersion
        {
            get { return m_SupportedVersion; }
        }

        public string GetAccessRole(bool isGetAccess)
        {
            // Picks the read or the write access value from the attribute and returns its text
            // form.
            return isGetAccess ? m_PropertyAttribute.ReadAccess.ToString() : m_PropertyAttribute.WriteAccess.ToString();
        }

        public bool IsCurrentProductSupported
        {
            get
            {
                // Starts false, so an empty allow list means unsupported.
                bool isSupported = false;
                for (int i = 0; i < m_SupportedProductList.Count; i++)
                {
                    var supportedProduct = m_SupportedProductList[i];
                    if (supportedProduct.SupportAllProduct)
                    {
                        isSupported = true;
                        break;
                    }

                    // An entry matches only when board type, product id and version all match the
                    // cached board values.
                    if (supportedProduct.SupportBoardType(s_CachedBoardType) && supportedProduct.SupportProductId(s_CachedProductId) && supportedProduct.SupportVersion(s_CachedVersion))
                    {
                        isSupported = true;
                        break;
                    }
                }

                // The exclusion list runs after any allow match, including a support-all entry,
                // and a single match there turns the result back to false.
                if (isSupported)
                {
                    for (int i = 0; i < m_NotSupportedProductList.Count; i++)
                    {
                        var supportedProduct = m_NotSupportedProductList[i];
                        if (supportedProduct.SupportBoardType(s_CachedBoardType) && supportedProduct.SupportProductId(s_CachedProductId) && supportedProduct.SupportVersion(s_CachedVersion))
                        {
                            isSupported = false;
                            break;
                        }
                    }
                }
                return isSupported;
            }
        }

        #endregion
        
        #region Private
        private static void CacheBoardInfo()
        {
            // Invalid board type marks the cache as empty; if the wrapper itself returns Invalid,
            // the next call queries all three values again.
            if (s_CachedBoardType == BoardInfoBoardType.Invalid)
            {
                s_CachedBoardType = BoardInfoWrapper.GetBoardType();
                s_CachedProductId = BoardInfoWrapper.GetProductId();
                s_CachedVersion = BoardInfoWrapper.GetBoardVersion();
            }
        }

        private static BoardInfoBoardType s_CachedBoardType = BoardInfoBoardType.Invalid;
        private static BoardInfoProductId s_CachedProductId = BoardInfoProductId.Invalid;

        #endregion

        #region IResettable

        /// <summary>
        /// Clears the wrapped attribute; properties that read it will throw NullReferenceException
        /// until a new instance is used.
        /// </summary>
        public void Reset()
        {
            m_PropertyAttribute = null;
        }

        #endregion


        PropertyAttribute m_PropertyAttribute;
        /// <summary>
        /// Static like the other cached values, so it is shared by all instances and set together
        /// with them in CacheBoardInfo.
        /// </summary>
        static IonVersion s_CachedVersion = null;

        readonly int m_SupportedVersion = -1;
        readonly List<SupportedProductInfo> m_SupportedProductList = new List<SupportedProductInfo>();

        readonly List<SupportedProductInfo> m_NotSupportedProductList = new List<SupportedProductInfo>();
    }
}
