/*
 * Exposes a QR-code key and IV as static, get-only byte array properties.
 */
namespace Ion.Common.Common {
    public static class Secrets {
        public static byte[] GarsavikQrCodeKey { get; } = new byte[0];
        public static byte[] GarsavikQrCodeIv { get; } = new byte[0];
    }
}
