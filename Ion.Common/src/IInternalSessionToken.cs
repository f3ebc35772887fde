/*
 * Issues tokens that expire at a UTC time, validates them and releases them.
 */
using System;

namespace Ion.Common {
    public interface IInternalSessionToken {
        string Generate(DateTime expirationUtc);
        bool Validate(string token);
        void Release(string token);
    }
}
