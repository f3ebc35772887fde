/*
 * Sends email through MailKit, opening a fresh SMTP connection for each call with a five-second
 * timeout, then connecting, authenticating, sending and disconnecting in that order. Send takes
 * every setting as an argument and logs failures to the console. SendOnPrimary and SendOnSecondary
 * read the host, port, encryption flag and credentials from the ServiceManager singleton's
 * properties under two sets of keys. All three methods return true on success and turn any
 * exception into false instead of throwing.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Ion.Framework.Core;

using MailKit.Net.Smtp;

using MimeKit;

namespace Ion.Framework.Helpers {
    /// <summary>
    /// This class derives from SmtpClient, but its static methods never use an instance of it; each
    /// one creates a plain SmtpClient.
    /// </summary>
    public class IonSmtpClient : SmtpClient {
        public static bool Send(string host, int port, bool isSSL, string from, string to, string subject, string body, string username, string password) {
            try {
                // The password is masked in this log line, while the body and username are written
                // in full.
                Console.WriteLine($"Send - host: {host}, port: {port}, isSSl: {isSSL}, from: {from}, to: {to}, subject: {subject}, body: {body}, username: {username}, password: ***");

                MimeMessage message = new MimeMessage();

                // The sender's address is also used as its display name, and the recipient is
                // built the same way below.
                message.From.Add(new MailboxAddress(from, from));

                message.To.Add(new MailboxAddress(to, to));

                message.Subject = subject;

                message.Body = new TextPart("plain") {
                    Text = body
                };

                // Timeout is in milliseconds, so a server that stops responding fails the call
                // after about five seconds instead of blocking.
                using (SmtpClient smtpClient = new SmtpClient() {
                    Timeout = 5000
                }) {
                    smtpClient.Connect(host, port, isSSL);

                    // Removing XOAUTH2 makes Authenticate use a password-based mechanism rather
                    // than treat the password as an OAuth token.
                    smtpClient.AuthenticationMechanisms.Remove("XOAUTH2");

                    smtpClient.Authenticate(username, password);

                    smtpClient.Send(message);

                    smtpClient.Disconnect(true);
                }
            } catch (Exception e) {
                // A failure in any step, from building the message to disconnecting, ends up here
                // and becomes a false result.
                Console.WriteLine(e.ToString());

                return false;
            }

            return true;
        }

        public static bool SendOnPrimary(MimeMessage message) {
            IServiceManager manager = ServiceManager.GetInstance();

            try {
                // If the value is missing or is not a string, the host is null, and the empty-host
                // check below ends the call.
                string smptHost = manager.GetPropertyDescription("system.smtphost")?.Value as string;
                int? smtpPort = Convert.ToInt32(manager.GetPropertyDescription("system.smtpport")?.Value);
                bool? encrypted = Convert.ToBoolean(manager.GetPropertyDescription("system.smtpencrypted")?.Value);
                string smtpUsername = manager.GetPropertyDescription("system.smtpusername")?.Value as string;
                string smtpPassword = manager.GetPropertyDescription("system.smtppassword")?.Value as string;
                
                // With no host configured nothing is sent and the method returns false.
                if (string.IsNullOrEmpty(smptHost)) {
                    return false;
                }

                if (!string.IsNullOrEmpty(smptHost) && smtpPort.HasValue) {
                    using (SmtpClient smtpClient = new SmtpClient() {
                        Timeout = 5000
                    }) {
                        smtpClient.Connect(smptHost, smtpPort ?? 587, encrypted ?? false);

                        smtpClient.AuthenticationMechanisms.Remove("XOAUTH2");

                        // Missing credentials are passed as empty strings.
                        smtpClient.Authenticate(smtpUsername ?? string.Empty, smtpPassword ?? string.Empty);

                        smtpClient.Send(message);

                        smtpClient.Disconnect(true);
                    }
                }
            } catch {
                // Exceptions are swallowed here without logging, unlike in Send.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as SendOnPrimary, using the secondary host, port and credential
        /// keys but the same encryption flag key as the primary.
        /// </summary>
        public static bool SendOnSecondary(MimeMessage message) {
            IServiceManager manager = ServiceManager.GetInstance();

            try {
                string smptHost = manager.GetPropertyDescription("system.smtphostsecondary")?.Value as string;
                int? smtpPort = Convert.ToInt32(manager.GetPropertyDescription("system.smtpportsecondary")?.Value);
                bool? encrypted = Convert.ToBoolean(manager.GetPropertyDescription("system.smtpencrypted")?.Value);
                string smtpUsername = manager.GetPropertyDescription("system.smtpusernamesecondary")?.Value as string;
                string smtpPassword = manager.GetPropertyDescription("system.smtppasswordsecondary")?.Value as string;

                if (string.IsNullOrEmpty(smptHost)) {
                    return false;
                }
                
                if (!string.IsNullOrEmpty(smptHost) && smtpPort.HasValue) {
                    using (SmtpClient smtpClient = new SmtpClient() {
                        Timeout = 5000
                    }) {
                        smtpClient.Connect(smptHost, smtpPort ?? 587, encrypted ?? false);

                        smtpClient.AuthenticationMechanisms.Remove("XOAUTH2");

                        smtpClient.Authenticate(smtpUsername ?? string.Empty, smtpPassword ?? string.Empty);

                        smtpClient.Send(message);

                        smtpClient.Disconnect(true);
                    }
                }
            } catch {
                return false;
            }

            return true;
        }
    }
}
