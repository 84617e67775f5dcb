/*
 * Turns an XML Schema or XPath regular expression into a .NET pattern and wraps it as a Regex.
 * compile reads the flags and strips whitespace for the x flag. It then runs a one-pass
 * Translator, which walks the source character by character, appends .NET syntax to a buffer and
 * records each capturing group in a Parentheses object that is then handed to the resulting
 * RegexImpl. XML Schema mode wraps the body in anchors so the whole input must match, while XPath
 * mode leaves it unanchored. Syntax problems found by the translator or raised while building the
 * pattern surface as RegexSyntaxException.
 */
using System;
using System.Text;
using SysRegexOptions = System.Text.RegularExpressions.RegexOptions;
using ArgumentException = System.ArgumentException;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{
    /// <summary>
    /// Translates regular expressions of XML Schema (Part 2, appendix F) and XPath 2.0 into .NET
    /// regular expressions. The two differ from .NET in: '.' (no line ends), \s \w \i \c and
    /// their negations, '^' and '$' (literal in XML Schema, which also matches the whole
    /// string only), and the x flag of XPath (whitespace dropped).
    /// </summary>
    internal class RegexEngineImpl : RegexEngine
    {
        /// <summary>
        /// Unicode categories are written without brackets, so escape can either drop them into an
        /// enclosing class or wrap them in one of their own. NAME_START backs \i, NAME_CHAR backs
        /// \c, WORD backs \w, NON_WORD backs \W and SPACE backs \s.
        /// </summary>
        private const string NAME_START = "\\p{L}\\p{Nl}_:";
        /// <summary>
        /// The hyphen is escaped so that, once inlined into a class, it stays a literal rather than
        /// forming a range.
        /// </summary>
        private const string NAME_CHAR = "\\p{L}\\p{Nl}\\p{Nd}\\p{Mn}\\p{Mc}\\p{Lm}_:.\\-\u00B7";
        private const string WORD = "\\p{L}\\p{M}\\p{N}\\p{S}";
        private const string NON_WORD = "\\p{P}\\p{Z}\\p{C}";
        private const string SPACE = " \\t\\n\\r";

        /// <summary>
        /// Flags are read in either mode. A repeated flag is harmless, any letter other than s, m,
        /// i or x throws, and null or empty flags mean none.
        /// </summary>
        public Regex compile(String expr, int mode, String flags)
        {
            // Only mode 1 selects XPath; every other value is treated as XML Schema.
            bool xpath = mode == 1;
            bool dotAll = false, multiLine = false, ignoreCase = false, extended = false;
            if (flags != null)
            {
                foreach (char f in flags)
                {
                    switch (f)
                    {
                        case 's': dotAll = true; break;
                        case 'm': multiLine = true; break;
                        case 'i': ignoreCase = true; break;
                        case 'x': extended = true; break;
                        default: throw new RegexSyntaxException("unknown flag '" + f + "'");
                    }
                }
            }
            // The x flag removes space, tab, newline and carriage return everywhere before
            // translation, including inside character classes; for example "a b [ c]" becomes
            // "ab[c]".
            if (extended)
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in expr)
                    if (c != ' ' && c != '\t' && c != '\n' && c != '\r')
                        sb.Append(c);
                expr = sb.ToString();
            }
            Parentheses parentheses = new Parentheses();
            // The translator fills parentheses as it goes, so this same object must reach
            // RegexImpl for group numbers to line up with serials.
            String body = new Translator(expr, xpath, dotAll, parentheses).translate();
            // Example in XML Schema mode: "a.b" translates to "a[^\n\r]b" and is compiled as
            // "^(?:a[^\n\r]b)\z". So "a-b" matches, but "xa-b" and "a-b\n" do not; \z, unlike $,
            // rejects a trailing newline.
            String translated = xpath ? body : "^(?:" + body + ")\\z";
            // CultureInvariant is always set so that case-insensitive matching does not vary with
            // the current culture.
            SysRegexOptions options = SysRegexOptions.CultureInvariant;
            if (ignoreCase) options |= SysRegexOptions.IgnoreCase;
            // Multiline only has an effect in XPath mode, because XML Schema mode escapes '^' and
            // '$' as literals.
            if (multiLine) options |= SysRegexOptions.Multiline;
            try
            {
                return new RegexImpl(translated, options, parentheses);
            }
            catch (ArgumentException e)
            {
                // An ArgumentException raised while building the pattern is reported as a
                // RegexSyntaxException with position -1, and the original exception is not kept as
                // its cause.
                throw new RegexSyntaxException(e.Message);
            }
        }

        /// <summary>
        /// Single-use: translate must run once per instance, since pos, depth and buf are never
        /// reset.
        /// </summary>
        private sealed class Translator
        {
            private readonly String s;
            private readonly bool xpath;
            private readonly bool dotAll;
            private readonly Parentheses parentheses;
            private readonly StringBuilder buf = new StringBuilder();
            /// <summary>
            /// The index of the next unread character of s; error positions derive from it, often
            /// as pos - 1 for the character just read.
            /// </summary>
            private int pos;
            /// <summary>
            /// Counts open groups, capturing or not, so unbalanced parentheses can be reported.
            /// </summary>
            private int depth;

            internal Translator(String s, bool xpath, bool dotAll, Parentheses parentheses)
            {
                this.s = s;
                this.xpath = xpath;
                this.dotAll = dotAll;
                this.parentheses = parentheses;
            }

            internal String translate()
            {
                // Each character is read once; escape, charClass and quantity advance pos
                // themselves past whatever they consume.
                while (pos < s.Length)
                {
                    char c = s[pos++];
                    switch (c)
                    {
                        case '\\':
                            escape(false);
                            break;
                        case '[':
                            charClass();
                            break;
                        case '.':
                            // With the s flag, '.' becomes a class that matches any character.
                            // Without it, '.' matches anything except newline and carriage return,
                            // whereas .NET's own '.' excludes only newline.
                            buf.Append(dotAll ? "[\\s\\S]" : "[^\\n\\r]");
                            break;
                        case '^':
                        case '$':
                            // XML Schema has no anchors, so '^' and '$' are escaped as literals
                            // there; XPath keeps them as anchors.
                            if (xpath)
                                buf.Append(c);
                            else
                                buf.Append('\\').Append(c);
                            break;
                        case '(':
                            // Only "(?:" in XPath mode is accepted, as a group that is not
                            // recorded; any other "(?" is rejected at the '?'.
                            if (pos < s.Length && s[pos] == '?')
                            {
                                // (?: ... ) is allowed in XPath 3.0 only, and not by XML Schema.
                                if (!xpath || pos + 1 >= s.Length || s[pos + 1] != ':')
                                    throw new RegexSyntaxException("'(?' is not allowed", pos);
                                pos += 2;
                                buf.Append("(?:");
                            }
                            else
                            {
                                // The serial is the number of capturing groups recorded so far. In
                                // "(a)(?:b)(c)", the groups numbered 1 and 2 get serials 0 and 1.
                                parentheses.add(parentheses.Count);
                                buf.Append('(');
                            }
                            // Capturing and non-capturing groups both raise depth, which the ')'
                            // case lowers again.
                            depth++;
                            break;
                        case ')':
                            // A ')' with no open group is reported at its own index, pos - 1.
                            if (depth == 0)
                                throw new RegexSyntaxException("unbalanced ')'", pos - 1);
                            depth--;
                            buf.Append(')');
                            break;
                        case ']':
                            throw new RegexSyntaxException("']' outside a character class", pos - 1);
                        case '{':
                            quantity();
                            break;
                        // Quantifier characters are copied unchanged, so a form such as "*?"
                        // passes through as two characters.
                        case '?':
                        case '*':
                        case '+':
                            buf.Append(c);
                            break;
                        default:
                            // Any other character, including '|' and '}', is copied unchanged.
                            buf.Append(c);
                            break;
                    }
                }
                // Reaching the end with groups still open is reported at s.Length, one past the
                // last character.
                if (depth != 0)
                    throw new RegexSyntaxException("unbalanced '('", s.Length);
                return buf.ToString();
            }

            /// <summary>
            /// Called with pos just after '{'. It copies "{min}", "{min,}" or "{min,max}" unchanged
            /// after checking that min is nonempty and both parts are decimal digits. For "a{2,5}",
            /// q is "2,5", min is "2" and max is "5". "{2,}" passes because an empty max counts as
            /// digits, while "{,3}" and "{2,x}" are rejected at the index of '{'.
            /// </summary>
            private void quantity()
            {
                int start = pos - 1;
                int end = s.IndexOf('}', pos);
                if (end < 0)
                    throw new RegexSyntaxException("unterminated quantifier", start);
                String q = s.Substring(pos, end - pos);
                int comma = q.IndexOf(',');
                String min = comma < 0 ? q : q.Substring(0, comma);
                String max = comma < 0 ? "" : q.Substring(comma + 1);
                if (min.Length == 0 || !digits(min) || !digits(max))
                    throw new RegexSyntaxException("bad quantifier", start);
                buf.Append('{').Append(q).Append('}');
                pos = end + 1;
            }

            /// <summary>
            /// Returns true for an empty string, which is what lets "{n}" and "{n,}" through.
            /// </summary>
            private static bool digits(String t)
            {
                foreach (char c in t)
                    if (c < '0' || c > '9')
                        return false;
                return true;
            }

            /// <summary>Translates the escape after a backslash, inside or outside a class.</summary>
            private void escape(bool inClass)
            {
                // A trailing backslash is reported at its own index.
                if (pos >= s.Length)
                    throw new RegexSyntaxException("'\\' at the end", pos - 1);
                char c = s[pos++];
                switch (c)
                {
                    // Single-character escapes that mean the same in both syntaxes are copied
                    // unchanged.
                    case 'n': case 'r': case 't': case '\\': case '|': case '.': case '?': case '*': case '+':
                    case '(': case ')': case '{': case '}': case '-': case '[': case ']': case '^':
                        buf.Append('\\').Append(c);
                        break;
                    // "\$" is a valid escape only in XPath mode.
                    case '$':
                        if (!xpath)
                            throw new RegexSyntaxException("'\\$' is not allowed", pos - 1);
                        buf.Append("\\$");
                        break;
                    case 'd': case 'D':
                        buf.Append('\\').Append(c);
                        break;
                    case 's':
                        // Inside a class the set is inlined without brackets so it merges with the
                        // surrounding class; outside a class it is wrapped in a class of its own.
                        // For example "[\sa]" becomes "[ \t\n\ra]", and a lone "\s" becomes "[
                        // \t\n\r]".
                        buf.Append(inClass ? SPACE : "[" + SPACE + "]");
                        break;
                    case 'S':
                        buf.Append(inClass ? "\\S" : "[^" + SPACE + "]");
                        break;
                    case 'w':
                        buf.Append(inClass ? WORD : "[" + WORD + "]");
                        break;
                    case 'W':
                        buf.Append(inClass ? NON_WORD : "[" + NON_WORD + "]");
                        break;
                    case 'i':
                        buf.Append(inClass ? NAME_START : "[" + NAME_START + "]");
                        break;
                    case 'I':
                        if (inClass)
                            throw new RegexSyntaxException("'\\I' is not supported inside a character class", pos - 2);
                        buf.Append("[^" + NAME_START + "]");
                        break;
                    case 'c':
                        buf.Append(inClass ? NAME_CHAR : "[" + NAME_CHAR + "]");
                        break;
                    case 'C':
                        if (inClass)
                            throw new RegexSyntaxException("'\\C' is not supported inside a character class", pos - 2);
                        buf.Append("[^" + NAME_CHAR + "]");
                        break;
                    case 'p':
                    case 'P':
                        {
                            // The category is copied with its braces: "\p{Lu}" appends "\p" then
                            // "{Lu}" and moves pos past the '}'. Only the braces are checked here,
                            // not the name between them.
                            if (pos >= s.Length || s[pos] != '{')
                                throw new RegexSyntaxException("'{' expected after \\" + c, pos);
                            int end = s.IndexOf('}', pos);
                            if (end < 0)
                                throw new RegexSyntaxException("unterminated category", pos);
                            buf.Append('\\').Append(c).Append(s, pos, end - pos + 1);
                            pos = end + 1;
                        }
                        break;
                    default:
                        // In XPath mode, outside a class, a digit 1 to 9 is copied as a
                        // back-reference; only that one digit is consumed here.
                        if (xpath && !inClass && c >= '1' && c <= '9')
                        {
                            buf.Append('\\').Append(c);
                            break;
                        }
                        // Any other escape is reported at the backslash. This includes \0, and a
                        // digit escape inside a class or in XML Schema mode.
                        throw new RegexSyntaxException("bad escape '\\" + c + "'", pos - 2);
                }
            }

            /// <summary>Copies a character class, translating escapes; subtraction "-[...]" and
            /// negation "^" keep their .NET syntax, which is the same.</summary>
            private void charClass()
            {
                // Entered with pos just past '['; a leading '^' is copied as negation.
                buf.Append('[');
                if (pos < s.Length && s[pos] == '^')
                {
                    buf.Append('^');
                    pos++;
                }
                // Lets a ']' directly after "[" or "[^" be taken as a literal member rather than
                // closing the class.
                bool first = true;
                while (true)
                {
                    if (pos >= s.Length)
                        throw new RegexSyntaxException("unterminated character class", pos);
                    char c = s[pos++];
                    if (c == ']' && !first)
                    {
                        buf.Append(']');
                        return;
                    }
                    if (c == '\\')
                        escape(true);
                    else if (c == '-' && pos < s.Length && s[pos] == '[')
                    {
                        // "-[" starts a subtraction. The inner class is translated recursively,
                        // consuming through its own ']', and then the outer ']' must come next;
                        // the following pass of the loop reads it and closes the class.
                        // "[a-z-[aeiou]]" comes out as the same text. A '-' not followed by '[' is
                        // copied, so ranges such as "a-z" pass through.
                        buf.Append('-');
                        pos++;
                        charClass();
                        if (pos >= s.Length || s[pos] != ']')
                            throw new RegexSyntaxException("']' expected after a class subtraction", pos);
                    }
                    else if (c == '[')
                        throw new RegexSyntaxException("'[' inside a character class", pos - 1);
                    else
                        buf.Append(c);
                    // After any member, a ']' closes the class.
                    first = false;
                }
            }
        }
    }
}
