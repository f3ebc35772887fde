using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

namespace Ion.FirmwareUpdate
{
    /// <summary>
    /// Verifies ECDSA P-256 signatures over a precomputed hash with BouncyCastle. A signature is
    /// the 32-byte r followed by the 32-byte s, both big-endian.
    /// </summary>
    internal class BouncyCastleEcdsaVerifier : IEcdsaSignerVerifier
    {
        protected const int CoordinateSize = 32;

        protected static readonly X9ECParameters s_Curve = ECNamedCurveTable.GetByName("P-256");
        protected static readonly ECDomainParameters s_Domain = new ECDomainParameters(s_Curve.Curve, s_Curve.G, s_Curve.N, s_Curve.H);

        private readonly ECPublicKeyParameters m_PublicKey;

        /// <summary>
        /// The public point is the 65-byte uncompressed form (0x04, X, Y). A point that is not on
        /// the curve throws ArgumentException.
        /// </summary>
        public BouncyCastleEcdsaVerifier(byte[] publicPoint)
        {
            m_PublicKey = new ECPublicKeyParameters(s_Curve.Curve.DecodePoint(publicPoint), s_Domain);
        }

        public virtual byte[] SignHash(byte[] hash)
        {
            throw new CryptographicException("Missing ECDSA private key material.");
        }

        public bool VerifyHash(byte[] hash, byte[] signature)
        {
            if (signature == null || signature.Length != 2 * CoordinateSize)
            {
                return false;
            }

            var r = new BigInteger(1, signature, 0, CoordinateSize);
            var s = new BigInteger(1, signature, CoordinateSize, CoordinateSize);

            var verifier = new ECDsaSigner();
            verifier.Init(false, m_PublicKey);
            return verifier.VerifySignature(hash, r, s);
        }

        public virtual void Dispose()
        {
            //Nothing to do
        }
    }

    /// <summary>
    /// Signs with the private scalar and verifies with the matching public point. Signing is
    /// deterministic (RFC 6979 with SHA-256), so it needs no random source.
    /// </summary>
    internal sealed class BouncyCastleEcdsaSigner : BouncyCastleEcdsaVerifier
    {
        private ECPrivateKeyParameters m_PrivateKey;

        public BouncyCastleEcdsaSigner(byte[] privateD, byte[] publicPoint)
            : base(publicPoint)
        {
            m_PrivateKey = new ECPrivateKeyParameters(new BigInteger(1, privateD), s_Domain);
        }

        public override byte[] SignHash(byte[] hash)
        {
            var signer = new ECDsaSigner(new HMacDsaKCalculator(new Sha256Digest()));
            signer.Init(true, m_PrivateKey);
            BigInteger[] rs = signer.GenerateSignature(hash);

            // r and s are left-padded with zeros to 32 bytes each.
            byte[] r = rs[0].ToByteArrayUnsigned();
            byte[] s = rs[1].ToByteArrayUnsigned();
            var signature = new byte[2 * CoordinateSize];
            r.CopyTo(signature, CoordinateSize - r.Length);
            s.CopyTo(signature, 2 * CoordinateSize - s.Length);
            return signature;
        }

        public override void Dispose()
        {
            m_PrivateKey = null;
        }
    }
}
