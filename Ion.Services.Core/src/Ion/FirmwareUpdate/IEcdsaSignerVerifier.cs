/*
 * Internal disposable contract for ECDSA signing and verification of precomputed hashes.
 */
using System;

namespace Ion.FirmwareUpdate
{
    internal interface IEcdsaSignerVerifier : IDisposable
    {
        byte[] SignHash(byte[] hash);
        bool VerifyHash(byte[] hash, byte[] signature);
    }
}
