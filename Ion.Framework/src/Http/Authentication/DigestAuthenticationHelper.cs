/*
 * Supports HTTP Digest authentication: it maps algorithm names to DigestAlgorithm and back, splits
 * a Digest header into lowercase keys and unquoted values, and computes the response hash from HA1
 * and HA2. ComputeHash does all hashing for Encrypt and GetMD5HashBinHex2 and produces lowercase
 * hex of the UTF-8 bytes, so the hashes chained inside Encrypt are hashed as hex text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Security;

namespace Ion.Framework.Http.Authentication
{
    public static class DigestAuthenticationHelper
    {
        public static DigestAlgorithm ParseAlgorithm(string algorithmString, DigestAlgorithm defaultAlgorithm = DigestAlgorithm.SHA256)
        {
            if (String.IsNullOrEmpty(algorithmString))
                return defaultAlgorithm;

            // The "-sess" suffix is removed before matching, so "SHA-256-sess" and "sha256" both
            // give SHA256; unknown names fall back to defaultAlgorithm.
            var resultAlgorithm = algorithmString.Replace("-sess", string.Empty).Trim().ToUpperInvariant();
            switch (resultAlgorithm)
            {
                case "MD5":
                    return DigestAlgorithm.MD5;
                case "SHA-256":
                case "SHA256":
                    return DigestAlgorithm.SHA256;
                case "SHA-512":
                case "SHA512":
                    return DigestAlgorithm.SHA512;
                case "SHA-512-256":
                case "SHA-512/256":
                case "SHA512-256":
                case "SHA512/256":
                    return DigestAlgorithm.SHA512_256;
                default:
                    return defaultAlgorithm;
            }
        }

        /// <summary>
        /// Produces the hyphenated names, such as "SHA-512-256"; any other value gives "SHA-256".
        /// </summary>
        public static string AlgorithmToString(DigestAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case DigestAlgorithm.MD5:
                    return "MD5";
                case DigestAlgorithm.SHA256:
                    return "SHA-256";
                case DigestAlgorithm.SHA512:
                    return "SHA-512";
                case DigestAlgorithm.SHA512_256:
                    return "SHA-512-256";
                default:
                    return "SHA-256";
            }
        }

        /// <summary>
        /// The algorithm parameter defaults to MD5, unlike ParseAlgorithm, which defaults to
        /// SHA256.
        /// </summary>
        public static string Encrypt(string realm, string userName, string password, string method, string uri, string qop, string nonce, string nc, string cnonce, DigestAlgorithm algorithm = DigestAlgorithm.MD5)
        {
            // HA1 = H(username:realm:password)
            var ha1Buffer = String.Format("{0}:{1}:{2}", userName, realm, password);
            String ha1 = ComputeHash(ha1Buffer, algorithm);

            // HA2 = H(method:digestURI)
            var ha2Buffer = String.Format("{0}:{1}", method, uri);
            String ha2 = ComputeHash(ha2Buffer, algorithm);

            // chalenge = H(HA1:nonce:HA2)
            // chalenge = H(HA1:nonce:nounceCount:cnonce:qop:HA2)            
            String chalenge;
            // Only null selects the short form; an empty qop still takes the long form with empty
            // fields.
            if (qop != null)
            {
                // qop present: nonce count, client nonce and qop are included
                chalenge = String.Format("{0}:{1}:{2}:{3}:{4}:{5}", ha1, nonce, nc, cnonce, qop, ha2);
            }
            else
            {
                // No qop: only nonce is included
                chalenge = String.Format("{0}:{1}:{2}", ha1, nonce, ha2);
            }

            // Compute response
            return ComputeHash(chalenge, algorithm);
        }

        /// <summary>
        /// Returns null when the text breaks the expected key=value grammar or yields no pairs. For
        /// example, the header Digest realm="a b", nc=00000001 gives realm "a b" and nc "00000001".
        /// </summary>
        public static NameValueCollection Decode(string buffer, Encoding encoding)
        {
            if (buffer.Length >= 7 && String.Compare(buffer.Substring(0, 7), "Digest ", true) == 0)
            {
                buffer = buffer.Remove(0, 7).Trim(' ');
            }

            NameValueCollection collection = new NameValueCollection();

            // cursorType 0 skips spaces before a key, 1 reads the key until a space or '=', 2
            // skips spaces and '=' before the value, and 3 reads the value until it ends.
            int cursorType = 0;
            Boolean inString = false;

            String key = String.Empty;

            int startpos = 0;
            for (int pos = startpos; pos < buffer.Length; ++pos)
            {
                Char ch = buffer[pos];
                // Quotes toggle inString, so commas and spaces inside a quoted value do not end
                // it.
                if (ch == '"')
                {
                    inString = !inString;
                }

                switch (cursorType)
                {
                    case 0:
                        {
                            if (!Char.IsWhiteSpace(ch))
                            {
                                if (!Char.IsLetterOrDigit(ch) && (ch != '"'))
                                {
                                    // A key must start with a letter, a digit or a quote.
                                    return null;
                                }
                                startpos = pos;
                                cursorType++;
                            }

                            break;
                        }
                    case 1:
                        {
                            if (Char.IsWhiteSpace(ch) || (ch == '='))
                            {
                                if (startpos == -1)
                                {
                                    return null;
                                }
                                key = buffer.Substring(startpos, pos - startpos);
                                startpos = -1;
                                cursorType++;
                            }
                            else if (!Char.IsLetterOrDigit(ch) && (ch != '"'))
                            {
                                return null;
                            }

                            break;
                        }
                    case 2:
                        {
                            if (!Char.IsWhiteSpace(ch) && (ch != '='))
                            {
                                startpos = pos;
                                cursorType++;
                            }

                            break;
                        }
                }

                if (cursorType == 3 && !inString)
                {
                    // A value ends at a comma or space outside quotes, or at the last character of
                    // the buffer.
                    if ((ch == ',') || Char.IsWhiteSpace(ch) || (pos == (buffer.Length - 1)))
                    {
                        if (startpos == -1)
                        {
                            return null;
                        }
                        var currentPosition = pos;
                        // For a quoted value the opening quote is skipped and the end moves back
                        // one place, onto the closing quote, so neither quote is kept.
                        if (buffer[startpos] == '"')
                        {
                            startpos++;
                            currentPosition--;
                        }
                        // At the end of the buffer the end moves forward one place, so an unquoted
                        // last value such as nc=01 keeps its final "1". A quoted last value such
                        // as nonce="abc" still stops before its closing quote and gives "abc".
                        if (pos == (buffer.Length - 1) || (pos == (buffer.Length - 2) && buffer[buffer.Length - 1] == '"'))
                        {
                            currentPosition++;
                        }
                        // Keys are lowercased; a repeated key is added again, and
                        // NameValueCollection returns such values comma-joined.
                        collection.Add(key.ToLower(), buffer.Substring(startpos, currentPosition - startpos));

                        key = String.Empty;
                        startpos = -1;
                        cursorType = 0;
                    }
                }
            }

            return collection.Count != 0 ? collection : null;
        }

        /// <summary>
        /// Hex results are 32 characters for MD5, 128 for SHA-512 and 64 for SHA-256 and
        /// SHA-512/256; unknown enum values hash with SHA-256.
        /// </summary>
        public static string ComputeHash(string toBeHashed, DigestAlgorithm algorithm)
        {
            HashAlgorithm hash;

            switch (algorithm)
            {
                case DigestAlgorithm.MD5:
                    hash = MD5.Create();
                    break;
                case DigestAlgorithm.SHA256:
                    hash = SHA256.Create();
                    break;
                case DigestAlgorithm.SHA512:
                    hash = SHA512.Create();
                    break;
                case DigestAlgorithm.SHA512_256:
                    // SHA-512/256 has its own initial values, so it is not SHA-512 cut to 32
                    // bytes; the framework has none, and BouncyCastle computes it below.
                    hash = SHA512.Create();
                    break;
                default:
                    hash = SHA256.Create();
                    break;
            };

            using (hash)
            {
                var bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(toBeHashed));
                if (algorithm == DigestAlgorithm.SHA512_256)
                {
                    bytes = DigestUtilities.CalculateDigest("SHA-512/256", Encoding.UTF8.GetBytes(toBeHashed));
                }
                var sb = new StringBuilder();
                foreach (var hashUnit in bytes)
                {
                    sb.Append(hashUnit.ToString("x2"));
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Same as ComputeHash with MD5: lowercase hex of the UTF-8 bytes.
        /// </summary>
        public static string GetMD5HashBinHex2(string toBeHashed)
        {
            return ComputeHash(toBeHashed, DigestAlgorithm.MD5);
        }
    }
}
