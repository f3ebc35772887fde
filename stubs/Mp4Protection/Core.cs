// Stand-in for the Mp4Protection signing library (Mp4Protection.Core*), which no registry serves:
// the models, the signer and the MP4 signature box that Ion.Services.ThirdParties'
// GarsavikBwcService uses, written from its callers on System.Security.Cryptography.
//
// A signed MP4 ends with one top-level 'uuid' box (ISO/IEC 14496-12 lets readers skip boxes they do
// not know) whose payload is: version (1 byte), hash algorithm name (1 length byte + ASCII), RSA
// signature (4-byte big-endian length + bytes), signer certificate (4-byte big-endian length + DER).
// The signature is over the hash of every byte before that box.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Mp4Protection.Core.Models
{
    /// <summary>
    /// The signed hash of one file: its name and the Base64 signature over its content hash.
    /// </summary>
    public sealed class SignedFileHash
    {
        public SignedFileHash(string fileName, string hashValue)
        {
            FileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
            HashValue = hashValue ?? throw new ArgumentNullException(nameof(hashValue));
        }

        public string FileName { get; }

        public string HashValue { get; }
    }

    /// <summary>
    /// How a file is hashed before it is signed.
    /// </summary>
    public sealed class VerificationProfile
    {
        public static readonly VerificationProfile Default = new VerificationProfile(HashAlgorithmName.SHA256);

        public VerificationProfile(HashAlgorithmName hashAlgorithm)
        {
            HashAlgorithm = hashAlgorithm;
        }

        public HashAlgorithmName HashAlgorithm { get; }
    }
}

namespace Mp4Protection.Core.Cryptography
{
    /// <summary>
    /// Signs content hashes and names the certificate that checks them.
    /// </summary>
    public interface ISignatureProvider
    {
        byte[] CertificateDer { get; }

        byte[] SignHash(byte[] hash, HashAlgorithmName hashAlgorithm);
    }

    /// <summary>
    /// Signs with the RSA private key of a certificate (PKCS#1 v1.5 padding).
    /// </summary>
    public sealed class RsaPrivateKeySignatureProvider : ISignatureProvider
    {
        private readonly X509Certificate2 m_Certificate;

        public RsaPrivateKeySignatureProvider(X509Certificate2 certificate)
        {
            m_Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
            if (!certificate.HasPrivateKey)
            {
                throw new ArgumentException("The signing certificate has no private key.", nameof(certificate));
            }
        }

        public byte[] CertificateDer => m_Certificate.RawData;

        public byte[] SignHash(byte[] hash, HashAlgorithmName hashAlgorithm)
        {
            using (RSA rsa = m_Certificate.GetRSAPrivateKey())
            {
                if (rsa == null)
                {
                    throw new CryptographicException("The signing certificate has no RSA private key.");
                }

                return rsa.SignHash(hash, hashAlgorithm, RSASignaturePadding.Pkcs1);
            }
        }
    }

    /// <summary>
    /// Checks a signature against the RSA public key of a certificate.
    /// </summary>
    public static class RsaSignatureVerifier
    {
        public static bool VerifyHash(byte[] certificateDer, byte[] hash, byte[] signature, HashAlgorithmName hashAlgorithm)
        {
            using (var certificate = new X509Certificate2(certificateDer))
            using (RSA rsa = certificate.GetRSAPublicKey())
            {
                return rsa != null && rsa.VerifyHash(hash, signature, hashAlgorithm, RSASignaturePadding.Pkcs1);
            }
        }
    }
}

namespace Mp4Protection.Core
{
    /// <summary>
    /// The signature box at the end of a signed MP4.
    /// </summary>
    public sealed class Mp4SignatureBox
    {
        private const byte c_Version = 1;

        /// <summary>
        /// The extended type that marks the box as this library's signature.
        /// </summary>
        private static readonly byte[] s_UserType = new Guid("6d703470-726f-7465-6374-7369676e0001").ToByteArray();

        public Mp4SignatureBox(HashAlgorithmName hashAlgorithm, byte[] signature, byte[] certificateDer)
        {
            HashAlgorithm = hashAlgorithm;
            Signature = signature;
            CertificateDer = certificateDer;
        }

        public HashAlgorithmName HashAlgorithm { get; }

        public byte[] Signature { get; }

        public byte[] CertificateDer { get; }

        /// <summary>
        /// Offset of the box in the file; every byte before it is signed content.
        /// </summary>
        public long Offset { get; private set; }

        /// <summary>
        /// Walks the top-level boxes and returns the signature box when the last one is it, or null.
        /// A stream that is not a sequence of boxes throws.
        /// </summary>
        public static Mp4SignatureBox Find(Stream stream)
        {
            long position = 0;
            long lastOffset = -1;
            long lastSize = 0;
            var header = new byte[16];
            while (position < stream.Length)
            {
                stream.Position = position;
                ReadExactly(stream, header, 8);
                long size = ReadUInt32(header, 0);
                if (size == 1)
                {
                    ReadExactly(stream, header, 8);
                    size = (long)ReadUInt64(header, 0);
                }
                else if (size == 0)
                {
                    size = stream.Length - position;
                }

                if (size < 8 || position + size > stream.Length)
                {
                    throw new InvalidDataException($"The MP4 box at offset {position} has an invalid size {size}.");
                }

                lastOffset = position;
                lastSize = size;
                position += size;
            }

            if (lastOffset < 0)
            {
                throw new InvalidDataException("The MP4 file holds no box.");
            }

            stream.Position = lastOffset;
            var box = new byte[lastSize];
            ReadExactly(stream, box, box.Length);
            if (lastSize < 8 + 16 + 1 || Encoding.ASCII.GetString(box, 4, 4) != "uuid")
            {
                return null;
            }

            for (int i = 0; i < 16; i++)
            {
                if (box[8 + i] != s_UserType[i])
                {
                    return null;
                }
            }

            int index = 24;
            if (box[index++] != c_Version)
            {
                throw new InvalidDataException("Unknown MP4 signature box version.");
            }

            int nameLength = box[index++];
            string algorithm = Encoding.ASCII.GetString(box, index, nameLength);
            index += nameLength;
            byte[] signature = ReadBlock(box, ref index);
            byte[] certificate = ReadBlock(box, ref index);
            return new Mp4SignatureBox(new HashAlgorithmName(algorithm), signature, certificate) { Offset = lastOffset };
        }

        /// <summary>
        /// The box as written at the end of the file.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] name = Encoding.ASCII.GetBytes(HashAlgorithm.Name);
            int size = 8 + 16 + 1 + 1 + name.Length + 4 + Signature.Length + 4 + CertificateDer.Length;
            var box = new byte[size];
            WriteUInt32(box, 0, (uint)size);
            Encoding.ASCII.GetBytes("uuid", 0, 4, box, 4);
            Array.Copy(s_UserType, 0, box, 8, 16);
            int index = 24;
            box[index++] = c_Version;
            box[index++] = (byte)name.Length;
            Array.Copy(name, 0, box, index, name.Length);
            index += name.Length;
            WriteBlock(box, ref index, Signature);
            WriteBlock(box, ref index, CertificateDer);
            return box;
        }

        /// <summary>
        /// Hashes the first <paramref name="length"/> bytes of the stream.
        /// </summary>
        public static async Task<byte[]> HashAsync(Stream stream, long length, HashAlgorithmName hashAlgorithm, CancellationToken cancellationToken)
        {
            using (var hash = IncrementalHash.CreateHash(hashAlgorithm))
            {
                var buffer = new byte[81920];
                stream.Position = 0;
                long left = length;
                while (left > 0)
                {
                    int read = await stream.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, left), cancellationToken).ConfigureAwait(false);
                    if (read == 0)
                    {
                        throw new EndOfStreamException();
                    }

                    hash.AppendData(buffer, 0, read);
                    left -= read;
                }

                return hash.GetHashAndReset();
            }
        }

        private static byte[] ReadBlock(byte[] box, ref int index)
        {
            int length = (int)ReadUInt32(box, index);
            index += 4;
            if (length < 0 || index + length > box.Length)
            {
                throw new InvalidDataException("Truncated MP4 signature box.");
            }

            var block = new byte[length];
            Array.Copy(box, index, block, 0, length);
            index += length;
            return block;
        }

        private static void WriteBlock(byte[] box, ref int index, byte[] block)
        {
            WriteUInt32(box, index, (uint)block.Length);
            index += 4;
            Array.Copy(block, 0, box, index, block.Length);
            index += block.Length;
        }

        private static void ReadExactly(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }

                offset += read;
            }
        }

        private static uint ReadUInt32(byte[] buffer, int offset)
        {
            return (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
        }

        private static ulong ReadUInt64(byte[] buffer, int offset)
        {
            return (ulong)ReadUInt32(buffer, offset) << 32 | ReadUInt32(buffer, offset + 4);
        }

        private static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
