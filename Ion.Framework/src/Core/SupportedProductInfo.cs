/*
 * Parses a product spec of the form board[:product[:version]] and answers whether a board type, a
 * product id or a version is covered. Int32.MaxValue, the default in the board and product fields,
 * stands for any value, and a spec without a version means any version.
 */
using System;

namespace Ion.Framework.Core
{
    public class SupportedProductInfo
    {
        public SupportedProductInfo()
        {
        }

        /// <summary>
        /// "5" gives board 5 with any product and any version, and "5:*" also keeps any product.
        /// "5:3:1.2" gives board 5, product 3 and version 1.2 only. Fields past the third are
        /// ignored, and a non-numeric board or product throws from Convert.ToInt32.
        /// </summary>
        public SupportedProductInfo(string product)
        {
            string[] parameters = product.Split(new char[]{':'});
            if (parameters.Length == 1)
            {
                m_BoardType = Convert.ToInt32(parameters[0]);
            }
            else if (parameters.Length == 2)
            {
                m_BoardType = Convert.ToInt32(parameters[0]);
                if (parameters[1] != "*")
                {
                    m_ProductId = Convert.ToInt32(parameters[1]);                
                }        
            }
            else
            {
                m_BoardType = Convert.ToInt32(parameters[0]);
                if (parameters[1] != "*")
                {
                    m_ProductId = Convert.ToInt32(parameters[1]);
                }
                m_Version = new Version(parameters[2]);
                m_AllVersion = false;
            }            
        }

        public bool SupportAllProduct
        {
            get
            {
                // True only when the board field still holds its any-value default.
                return (m_BoardType == Int32.MaxValue);
            }            
        }

        public int BoardType
        {
            get
            { 
                return m_BoardType; 
            }            
        }

        public int ProductId
        {
            get
            { 
                return m_ProductId; 
            }            
        }

        public Version Version
        {
            get 
            { 
                return m_Version; 
            }
        }

        public bool SupportBoardType(BoardInfoBoardType boardType)
        {
            if (m_BoardType == Int32.MaxValue)
            {
                return true;
            }
            else if (m_BoardType == (int)boardType)
            {
                return true;
            }
            return false;
        }

        public bool SupportProductId(BoardInfoProductId productId)
        {
            if (m_ProductId == Int32.MaxValue)
            {
                return true;
            }
            else if (m_ProductId == (int)productId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Version equality compares by value, so 1.2 matches 1.2 but not 1.2.0, whose build part
        /// differs.
        /// </summary>
        public bool SupportVersion(Version version)
        {
            if (m_AllVersion)
            {
                return true;
            }
            else if (version == m_Version)
            {
                return true;
            }
            return false;
        }

        private Version m_Version;

        private int m_BoardType = Int32.MaxValue;
        private int m_ProductId = Int32.MaxValue;
        private bool m_AllVersion = true;
    }
}
