/*
 * Declares a disposable contract that signs a hash into signature bytes and checks a signature
 * against a hash.
 */
using System;
using Org.BouncyCastle.Crypto.Digests;
using System.ServiceProcess;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;

namespace Ion.FirmwareUpdate
{
    internal interface IEcdsaSignerVerifier : IDisposable
    {
        byte[] SignHash(byte[] hash);
        bool VerifyHash(byte[] hash, byte[] signature);
    }
}
