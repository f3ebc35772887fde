/*
 * Evaluates a condition string by recursive descent, computing values while it parses instead of
 * building a tree. Evaluate tokenizes the string anew on each call and stores the tokens, a read
 * position, the context and the arguments in fields. ParseOr, ParseAnd, ParseComparison and
 * ParseUnary then consume tokens from that shared position, one precedence level per method, with
 * ParseUnary recursing back into ParseOr for parentheses. The static helpers at the end decide how
 * two values compare and when a value counts as true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ion.Framework
{
    /// <summary>
    /// A scripted condition: a boolean expression over the event arguments and the workflow
    /// properties, such as <c>state == 'on' &amp;&amp; (count &gt;= 3 || !muted)</c>.
    /// </summary>
    /// <remarks>
    /// Operands are names (looked up in the event arguments first, then in the workflow
    /// context's properties; an unknown name is null), numbers, 'single' or "double" quoted
    /// strings, true, false and null. Operators, by increasing precedence: ||, &amp;&amp;, the
    /// comparisons == != &lt; &lt;= &gt; &gt;=, and the negation !. Two values compare as numbers
    /// when both read as numbers, otherwise as text ignoring case. A bare value is true when it
    /// is true, a non-zero number or a non-empty text other than "false".
    /// </remarks>
    public class Condition : ICondition
    {
        private readonly string m_Expression;
        /// <summary>
        /// Parse state shared by the Parse methods; it is only meaningful while Evaluate holds the
        /// lock.
        /// </summary>
        private List<string> m_Tokens;
        private int m_Position;
        /// <summary>
        /// Set for one Evaluate call and cleared in its finally block, so the instance keeps no
        /// reference to a context or an argument set between calls.
        /// </summary>
        private IWorkflowContext m_Context;
        private Dictionary<string, object> m_Args;

        public Condition(string expression)
        {
            m_Expression = expression ?? string.Empty;
        }

        public string Expression
        {
            get { return m_Expression; }
        }

        /// <summary>
        /// Evaluates the expression; an empty expression is true. Throws FormatException for an
        /// expression that does not parse.
        /// </summary>
        public bool Evaluate(IWorkflowContext context, Dictionary<string, object> args)
        {
            // The lock is needed because the parse state lives in instance fields; two threads
            // evaluating the same instance would otherwise move each other's read position.
            lock (this)
            {
                m_Tokens = Tokenize(m_Expression);
                // A null expression was made empty in the constructor, so an empty or
                // all-whitespace string yields no tokens and is true.
                if (m_Tokens.Count == 0)
                    return true;

                m_Position = 0;
                m_Context = context;
                m_Args = args;
                try
                {
                    object result = ParseOr();
                    // Catches input left over after a complete expression: for a == b == c, the
                    // first comparison returns at the second ==, no level above accepts it, and
                    // this throws on it, so chained comparisons need parentheses.
                    if (m_Position != m_Tokens.Count)
                        throw new FormatException(string.Format("Unexpected '{0}' in condition: {1}", m_Tokens[m_Position], m_Expression));
                    return IsTrue(result);
                }
                finally
                {
                    m_Context = null;
                    m_Args = null;
                }
            }
        }

        public override string ToString()
        {
            return m_Expression;
        }

        #region Parsing
        private object ParseOr()
        {
            object left = ParseAnd();
            while (Accept("||"))
            {
                object right = ParseAnd();
                // Both operands are parsed before combining, since parsing and evaluating are one
                // step; the result is a bool, not the operand's own value.
                left = IsTrue(left) || IsTrue(right);
            }
            return left;
        }

        private object ParseAnd()
        {
            object left = ParseComparison();
            while (Accept("&&"))
            {
                object right = ParseComparison();
                left = IsTrue(left) && IsTrue(right);
            }
            return left;
        }

        private object ParseComparison()
        {
            object left = ParseUnary();
            string op = Peek();
            if (op == "==" || op == "!=" || op == "<" || op == "<=" || op == ">" || op == ">=")
            {
                m_Position++;
                object right = ParseUnary();
                // Only the sign is used: for count >= 3 with count the string "5", both sides read
                // as numbers, 5 against 3 is positive, so the result is true.
                int comparison = Compare(left, right);
                switch (op)
                {
                    case "==": return comparison == 0;
                    case "!=": return comparison != 0;
                    case "<": return comparison < 0;
                    case "<=": return comparison <= 0;
                    case ">": return comparison > 0;
                    default: return comparison >= 0;
                }
            }
            return left;
        }

        private object ParseUnary()
        {
            // Negation recurses into itself and binds tighter than comparisons, so !a == b
            // compares the negated a with b.
            if (Accept("!"))
                return !IsTrue(ParseUnary());

            if (Accept("("))
            {
                object value = ParseOr();
                if (!Accept(")"))
                    throw new FormatException("Missing ')' in condition: " + m_Expression);
                return value;
            }

            string token = Peek();
            if (token == null)
                throw new FormatException("Incomplete condition: " + m_Expression);
            m_Position++;

            // A quoted token always ends with its opening quote, as Tokenize guarantees, so
            // dropping the first and last characters gives the text; a text cannot contain the
            // quote character that delimits it.
            if (token.Length >= 2 && (token[0] == '\'' || token[0] == '"'))
                return token.Substring(1, token.Length - 2);

            double number;
            // Every bare token is tried as a number first, with the invariant culture so '.' is
            // always the decimal point; -5, 3.5 and 1e3 are numbers.
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;

            // Keywords are matched ignoring case before any lookup, so an argument or property
            // named true, false or null cannot be referenced.
            switch (token.ToLowerInvariant())
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
            }

            // A token starting with anything else, such as 3x or -a (kept whole by Tokenize), is
            // rejected here instead of being looked up.
            if (!char.IsLetter(token[0]) && token[0] != '_')
                throw new FormatException(string.Format("Unexpected '{0}' in condition: {1}", token, m_Expression));
            return Lookup(token);
        }

        private object Lookup(string name)
        {
            object value;
            // An argument found by name wins even when its value is null, hiding a workflow
            // property of the same name.
            if (m_Args != null && m_Args.TryGetValue(name, out value))
                return value;

            if (m_Context != null && m_Context.Properties != null)
            {
                IProperty property;
                if (m_Context.Properties.TryGetValue(name, out property) && property != null)
                    return property.Value;
            }
            return null;
        }

        private string Peek()
        {
            return m_Position < m_Tokens.Count ? m_Tokens[m_Position] : null;
        }

        private bool Accept(string token)
        {
            if (Peek() == token)
            {
                m_Position++;
                return true;
            }
            return false;
        }
        #endregion

        #region Values
        private static int Compare(object left, object right)
        {
            // Null sorts below every other value and equals only null, so for an unknown name x,
            // both x == null and x < 1 are true.
            if (left == null || right == null)
                return left == null && right == null ? 0 : (left == null ? -1 : 1);

            double l;
            double r;
            // Numbers are compared only when both sides read as numbers: 10 and "9" give 10
            // against 9, while "10" and "abc" fall back to text, where case is ignored.
            if (TryNumber(left, out l) && TryNumber(right, out r))
                return l.CompareTo(r);

            return string.Compare(ToText(left), ToText(right), StringComparison.OrdinalIgnoreCase);
        }

        private static bool TryNumber(object value, out double number)
        {
            if (value is bool)
            {
                number = (bool)value ? 1 : 0;
                return true;
            }
            if (value is IConvertible && !(value is string))
            {
                try
                {
                    number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (FormatException)
                {
                }
                catch (InvalidCastException)
                {
                }
            }
            return double.TryParse(ToText(value), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool IsTrue(object value)
        {
            if (value == null)
                return false;
            if (value is bool)
                return (bool)value;

            // Numbers, numeric text included, are true when non-zero, so "0" is false; any other
            // text is true unless it is empty or "false" in any case, so "no" is true.
            double number;
            if (TryNumber(value, out number))
                return number != 0;

            string text = ToText(value);
            return text.Length > 0 && string.Compare(text, "false", StringComparison.OrdinalIgnoreCase) != 0;
        }

        private static List<string> Tokenize(string expression)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < expression.Length)
            {
                char c = expression[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }

                if (c == '\'' || c == '"')
                {
                    int end = expression.IndexOf(c, i + 1);
                    if (end < 0)
                        throw new FormatException("Unterminated text in condition: " + expression);
                    tokens.Add(expression.Substring(i, end - i + 1));
                    i = end + 1;
                    continue;
                }

                // Two-character operators are matched first, so <= is not split into < and a stray
                // =.
                if (i + 1 < expression.Length)
                {
                    string two = expression.Substring(i, 2);
                    if (two == "==" || two == "!=" || two == "<=" || two == ">=" || two == "&&" || two == "||")
                    {
                        tokens.Add(two);
                        i += 2;
                        continue;
                    }
                }

                // A lone = or & is not an operator; it falls through to the word scan, which
                // rejects it, so a = b throws.
                if (c == '(' || c == ')' || c == '!' || c == '<' || c == '>')
                {
                    tokens.Add(c.ToString());
                    i++;
                    continue;
                }

                int start = i;
                // Words run over letters, digits, _, ., - and /, so a-b and x/y are single names,
                // while a<b splits at <.
                while (i < expression.Length && (char.IsLetterOrDigit(expression[i]) || expression[i] == '_' || expression[i] == '.' || expression[i] == '-' || expression[i] == '/'))
                {
                    i++;
                }
                if (i == start)
                    throw new FormatException(string.Format("Unexpected '{0}' in condition: {1}", c, expression));
                tokens.Add(expression.Substring(start, i - start));
            }
            return tokens;
        }
        #endregion
    }
}
