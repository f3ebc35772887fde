/*
 * Builds command-line text for Process. Join wraps each argument in backslash-escaped double
 * quotes when needed, so the command line splits back into the same arguments. ShellQuote wraps a
 * value in single quotes for use inside sh script text.
 */
using System.Text;

namespace Ion.Services.Core
{
    internal static class ProcessArguments
    {
        public static string Join(params string[] args)
        {
            var sb = new StringBuilder();

            foreach (var arg in args)
            {
                if (sb.Length > 0)
                    sb.Append(' ');

                AppendQuoted(sb, arg ?? "");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Closes the quote, adds an escaped single quote and reopens it, so it's becomes
        /// 'it'\''s'. A null value gives ''.
        /// </summary>
        public static string ShellQuote(string value)
        {
            return "'" + (value ?? "").Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// A non-empty argument without spaces, tabs, newlines or double quotes is appended as is.
        /// Otherwise backslashes are doubled only when they precede a quote or the closing quote,
        /// so a\"b becomes "a\\\"b" and c d\ becomes "c d\\". An empty argument becomes "".
        /// </summary>
        private static void AppendQuoted(StringBuilder sb, string arg)
        {
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '\n', '"' }) < 0)
            {
                sb.Append(arg);
                return;
            }

            sb.Append('"');
            int backslashes = 0;

            foreach (char c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                    sb.Append('"');
                }
                else
                {
                    sb.Append('\\', backslashes);
                    sb.Append(c);
                }

                backslashes = 0;
            }

            sb.Append('\\', backslashes * 2);
            sb.Append('"');
        }
    }
}
