// Stand-in for the XTSSharp library (not served by any registry): XTS mode (IEEE P1619) over a
// .NET block cipher, with only the members the agent calls, written from those callers.
using System;
using System.Security.Cryptography;

namespace XTSSharp
{
    /// <summary>
    /// XTS mode over two keys of a 128-bit block cipher: key1 encrypts the data, key2 the tweak
    /// (the data unit, or sector, number).
    /// </summary>
    public class Xts
    {
        private readonly Func<SymmetricAlgorithm> m_Create;
        private readonly byte[] m_Key1;
        private readonly byte[] m_Key2;

        protected Xts(Func<SymmetricAlgorithm> create, byte[] key1, byte[] key2)
        {
            if (create == null)
                throw new ArgumentNullException("create");
            if (key1 == null)
                throw new ArgumentNullException("key1");
            if (key2 == null)
                throw new ArgumentNullException("key2");
            m_Create = create;
            m_Key1 = (byte[])key1.Clone();
            m_Key2 = (byte[])key2.Clone();
        }

        public XtsCryptoTransform CreateEncryptor()
        {
            return new XtsCryptoTransform(CreateEcb(m_Key1, true), CreateEcb(m_Key2, true), false);
        }

        public XtsCryptoTransform CreateDecryptor()
        {
            return new XtsCryptoTransform(CreateEcb(m_Key1, false), CreateEcb(m_Key2, true), true);
        }

        private ICryptoTransform CreateEcb(byte[] key, bool encrypt)
        {
            using (SymmetricAlgorithm algorithm = m_Create())
            {
                algorithm.Mode = CipherMode.ECB;
                algorithm.Padding = PaddingMode.None;
                algorithm.Key = key;
                return encrypt ? algorithm.CreateEncryptor() : algorithm.CreateDecryptor();
            }
        }
    }
}
