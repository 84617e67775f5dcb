using System;
using ThaiRegex = Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Compiles regular expressions for the callers outside the schema validator (the XPath
    /// functions matches, replace and tokenize), over the validator's regex engine.
    /// </summary>
    public sealed class RegexEngine
    {
        /// <summary>XML Schema syntax: the expression must match the whole string.</summary>
        public const int COMPILE_XSD = 0;
        /// <summary>XPath 2.0 syntax: anchors, back references, flags, partial matches.</summary>
        public const int COMPILE_XPATH = 1;

        private readonly ThaiRegex.RegexEngine m_engine;

        internal RegexEngine(ThaiRegex.RegexEngine engine)
        {
            m_engine = engine;
        }

        /// <exception cref="SchemaValidatorException">The expression or the flags are not valid
        /// (XSC036).</exception>
        public Regex compile(string pattern, int mode, RegexOptions options)
        {
            try
            {
                return new Regex(m_engine.compile(pattern, mode, options != null ? options.Flags : null));
            }
            catch (ThaiRegex.RegexSyntaxException e)
            {
                SchemaValidatorException sve = new SchemaValidatorException(MessageId.XSC036, new string[] { pattern });
                sve.setException(e);
                throw sve;
            }
        }
    }

    /// <summary>
    /// The flags of an XPath regular expression ("s", "m", "i", "x").
    /// </summary>
    public sealed class RegexOptions
    {
        private readonly string m_flags;

        public RegexOptions(string flags)
        {
            m_flags = flags != null ? flags : "";
        }

        public string Flags
        {
            get { return m_flags; }
        }
    }

    /// <summary>
    /// A compiled regular expression.
    /// </summary>
    public sealed class Regex
    {
        private readonly ThaiRegex.Regex m_regex;

        internal Regex(ThaiRegex.Regex regex)
        {
            m_regex = regex;
        }

        /// <summary>Whether the expression matches a part of the string.</summary>
        public bool matches(string str)
        {
            return m_regex.matches(str);
        }

        /// <summary>Whether the expression matches the whole string.</summary>
        public bool matchesAsWhole(string str)
        {
            return m_regex.matchesAsWhole(str);
        }

        /// <exception cref="RegexException">The replacement is not valid.</exception>
        public void setReplacement(string replacement)
        {
            try
            {
                m_regex.setReplacement(replacement);
            }
            catch (ThaiRegex.RegexException e)
            {
                throw new RegexException(e.Message, e);
            }
        }

        /// <exception cref="RegexException">The expression matches the empty string.</exception>
        public string replace(string str)
        {
            try
            {
                return m_regex.replace(str);
            }
            catch (ThaiRegex.RegexException e)
            {
                throw new RegexException(e.Message, e);
            }
        }

        /// <exception cref="RegexException">The expression matches the empty string.</exception>
        public System.Collections.ArrayList tokenize(string str)
        {
            try
            {
                return m_regex.tokenize(str);
            }
            catch (ThaiRegex.RegexException e)
            {
                throw new RegexException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// A failure of replace or tokenize, or a replacement string that is not valid.
    /// </summary>
    [Serializable]
    public class RegexException : Exception
    {
        public RegexException(string message, Exception cause) : base(message, cause) {}
    }
}
