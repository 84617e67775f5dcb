using System;
using System.Collections;
using System.Text;
using SysRegex = System.Text.RegularExpressions.Regex;
using SysRegexOptions = System.Text.RegularExpressions.RegexOptions;
using Match = System.Text.RegularExpressions.Match;
using Group = System.Text.RegularExpressions.Group;

namespace Pelvitia.XML.XBRL.Thaiopensource.datatype.xsd.regex.dotnet
{

    /// <summary>
    /// Implementation of <see cref="Regex"/> for .NET
    /// </summary>
    internal class RegexImpl : Regex
    {
        /// <summary>
        /// Compiled once from the translated pattern and shared by partial-match,
        /// replace and tokenize checks.
        /// </summary>
        private readonly SysRegex pattern;

        /// <summary>
        /// The translated pattern anchored at both ends, used for whole-match checks.
        /// </summary>
        private readonly SysRegex wholePattern;

        private readonly Parentheses parentheses;
        /// <summary>
        /// Parsed replacement as a sequence of literal strings and group numbers; null means no
        /// replacement is set, so replace returns its input unchanged.
        /// </summary>
        private ArrayList units;

        /// <summary>
        /// Creates a <see cref="RegexImpl"/> for .NET
        /// </summary>
        /// <param name="translated">Regex for .NET</param>
        /// <param name="options">Options for .NET</param>
        /// <param name="parentheses"></param>
        public RegexImpl(String translated, SysRegexOptions options, Parentheses parentheses)
        {
            pattern = new SysRegex(translated, options);
            wholePattern = new SysRegex("\\A(?:" + translated + ")\\z", options);
            this.parentheses = parentheses;
            units = null;
        }

        /// <summary>
        /// The pattern is anchored at both ends, so any alternative that covers the whole string
        /// counts, not only the first one the engine tries.
        /// </summary>
        public bool matchesAsWhole(String str)
        {
            return wholePattern.IsMatch(str);
        }

        /// <summary>
        /// True if the pattern matches anywhere in the string, not only as a whole.
        /// </summary>
        public virtual bool matches(String str)
        {
            return pattern.IsMatch(str);
        }


        // .NET Specifics starts from here
        private class UnitVariant
        {
            /// <summary>
            /// Constant representing the int UnitType.
            /// </summary>
            public const short UNIT_INT = 1;

            /// <summary>
            /// Constant representing the String UnitType.
            /// </summary>
            public const short UNIT_STRING = 2;

            /// <summary>
            /// Says which of the two value fields is meaningful; the other keeps its placeholder of
            /// -1 or an empty string.
            /// </summary>
            private readonly short m_unitType;
            private readonly int m_intValue;
            private readonly String m_stringValue;

            internal UnitVariant(int intValue)
            {
                m_unitType = UNIT_INT;
                m_intValue = intValue;
                m_stringValue = "";
            }


            internal UnitVariant(String stringValue)
            {
                m_unitType = UNIT_STRING;
                m_intValue = -1;
                m_stringValue = stringValue;
            }

            public short getUnitType()
            {
                return m_unitType;
            }

            public int getIntValue()
            {
                return m_intValue;
            }

            public String getStringValue()
            {
                return m_stringValue;
            }
        }

        /// <summary>
        /// Set a replacement.<P>
        /// The special escape sequences in the replacement are as follows.
        /// $0 represents the match,
        /// \$ represents the character $,
        /// \\ represents the character \(backslash),
        /// and a character preceded by \ other than the characters mentioned above are error.
        /// Other characters can be used as the replacement as is.
        /// If null given, stops replacing with regular expressions.<P>
        /// For example, if a regular expression ([a-zA-Z]+):([a-zA-Z]+) and
        /// if a replacement $1::$2 given, it will be possible to convert
        /// "Java:Language" to "Java::Language".
        /// </summary>
        /// <param name="replacement">Regular expressions of Replacement. Specify the serial number after $ to represent the character string corresponding to the group. Write $ 0 to represent all the expressions corresponding to the regular expression</param>
        public void setReplacement(String replacement)
        {
            // Null clears any earlier replacement, so later replace calls return their input
            // unchanged.
            if (replacement == null)
            {
                units = null;
                return;
            }

            ArrayList iUnits = null;
            try
            {
                iUnits = parseReplacement(replacement);
            }
            finally
            {
                // Assigned in finally so a failed parse leaves units null rather than keeping an
                // earlier replacement.
                units = iUnits;
            }

            return;
        }


        /// <summary>
        /// Creates a string which replaced the matched part of <CODE>String str</CODE>
        /// using an instance of <CODE>RegularExpression</CODE> as it was set.
        /// If no replacement is set, <CODE>String str</CODE> is returned as is.
        /// <p>
        /// Types of control characters in <CODE>replacement</CODE> are as follows:
        /// <p>
        /// <CODE>$0() $1() $2() ... $9()</CODE>
        /// <UL>
        /// <LI> Replaced by a character string corresponding to the parenthesized expression regarded as a group
        /// </LI>
        /// </UL>
        /// <CODE>\$ \\</CODE>
        /// <UL>
        /// <LI> Escape of $ or \
        /// </LI>
        /// </UL>
        /// </summary>
        /// <param name="str">the character string to be replaced</param>
        /// <returns><code>str</code> that was replaced</returns>
        public String replace(String str)
        {
            if (units == null)
            {
                return str;
            }

            Match matcher = null;
            StringBuilder result = new StringBuilder();
            int regionStart = 0;
            // Each search resumes right after the previous match, so matches never overlap.
            while ((matcher = pattern.Match(str, regionStart)).Success)
            {
                int matchStart;
                if ((matchStart = matcher.Index) > regionStart)
                {
                    result.Append(str.Substring(regionStart, matchStart - regionStart));
                }

                // An empty match would leave regionStart unchanged and search the same spot
                // forever, so it is rejected here.
                if ((regionStart = matchStart + matcher.Length) == matchStart)
                {
                    throw new RegexException(RegexRErrorMessageModel.empltyStringReuslutsInInfiniteLoop, null);
                }

                for (int i = 0, n = units.Count; i < n; i++)
                {
                    UnitVariant u = (UnitVariant)units[i];
                    switch (u.getUnitType())
                    {
                        case UnitVariant.UNIT_STRING:
                            result.Append(u.getStringValue());
                            break;
                        case UnitVariant.UNIT_INT:
                            int groupNumber = u.getIntValue();
                            Group group;
                            // Group numbers come from the parentheses serials stored at parse
                            // time; 0 stands for the whole match.
                            if ((group = matcher.Groups[groupNumber]) != null)
                            {
                                String submatch = str.Substring(group.Index,group.Length);
                                result.Append(submatch);
                            }
                            break;
                    }
                }
            }

            // Appends the text after the last match, or the whole string if nothing matched.
            if (regionStart < str.Length)
            {
                result.Append(str.Substring(regionStart, str.Length - regionStart));
            }

            return result.ToString();
        }

        /// <summary>
        /// .NETの置換文字列を解析します。
        /// </summary>
        /// <param name="replacement"></param>
        /// <returns></returns>
        private ArrayList parseReplacement(String replacement)
        {
            ArrayList ret = new ArrayList();
            StringBuilder stringUnit = new StringBuilder();
            int pos = 0;
            int length = replacement.Length;

            while (pos < length)
            {
                char c;
                switch (c = replacement[pos])
                {
                    case '$':// 置換文字列で指定（$は特殊文字）された場合
                        // A $ must be followed by at least one character, otherwise the throw
                        // after this block is reached.
                        if ((++pos) < length)
                        {
                            // Flushes pending literal text so units keep the order they had in the
                            // replacement.
                            if (stringUnit.Length != 0)
                            {
                                // マッチした前の文字をstringUnitから読み出して、配列変数retに格納する。
                                ret.Add(new UnitVariant(stringUnit.ToString()));
                                stringUnit.Length = 0;
                            }

                            // $の後に続く文字を読み出す。
                            c = replacement[pos++];
                            if (c < '0' || c > '9')
                            {
                                // $の直後の文字が0～9以外（数字以外）の場合は、
                                // RegexException例外をスローする
                                throw new RegexException(RegexRErrorMessageModel.notANumberAfterDolorInReplacement, null);
                            }

                            // $の直後に数字が続く場合

                            Parentheses.ParenthesisPair targetParenPair = null;
                            int no = 0;
                            bool finished = false;

                            // Reads digits greedily while each longer number still names an
                            // existing parenthesis; with 12 groups, "$12" refers to group 12, but
                            // with only 3 groups, "$12" means group 1 followed by the literal 2.
                            do
                            {
                                int newNo = no * 10 + (c - '0');
                                // Leading zeros add nothing, so "$0" and "$00" both mean the whole
                                // match.
                                if (newNo != 0)
                                {
                                    Parentheses.ParenthesisPair foundParenPair;
                                    if ((foundParenPair = parentheses.getTranscribedParenthesis(newNo)) == null)
                                    {
                                        // 該当する括弧が正規表現中に無い場合
                                        if (newNo < 10)
                                        {
                                            ret.Add(new UnitVariant(""));
                                        }
                                        else
                                        {
                                            // Steps back so the digit that did not extend the
                                            // number is read again as a literal.
                                            pos--;
                                            // The stored value is the serial plus one, the group
                                            // index used when replacing; 0 means the whole match.
                                            ret.Add(new UnitVariant((no > 0) ? targetParenPair.Serial + 1 : 0)); // Literal文字
                                        }
                                        finished = true;
                                        break;
                                    }
                                    // 正規表現中に括弧がある場合
                                    targetParenPair = foundParenPair;
                                    no = newNo;
                                }

                                // The replacement ended inside the number, so the reference is
                                // emitted now and the loop must not read past the end.
                                if (pos == length)
                                {
                                    ret.Add(new UnitVariant((no > 0) ? targetParenPair.Serial + 1 : 0)); // 置換文字列の最後の番号が指す括弧から生成される文字列
                                    finished = true;
                                    break;
                                }

                                c = replacement[pos++];
                            } while (c >= '0' && c <= '9');

                            if (finished)
                            {
                                continue;
                            }

                            // The loop has already consumed the first non-digit, so it steps back
                            // to reparse that character.
                            pos--; // ポインタposをデクリメントする。

                            ret.Add(new UnitVariant((no > 0) ? targetParenPair.Serial + 1 : 0)); // 置換文字列の最後の番号が指す括弧から生成される文字列
                            continue;
                        }
                        throw new RegexException(RegexRErrorMessageModel.NothingAfterDolorInReplacement, null);
                    case '\\':// エスケープの場合（正規表現文字列中の$と\記号の場合？）
                        // Only \$ and \\ are allowed; a backslash before any other character, or
                        // at the end, is an error.
                        if ((++pos) < length)
                        {
                            switch (c = replacement[pos])
                            {
                                case '$':
                                case '\\':
                                    stringUnit.Append(c);
                                    pos++;
                                    continue;
                                default:
                                    throw new RegexException(RegexRErrorMessageModel.ldQuoteListedCharCanOnlyBePrecededByLdBackSlashQuoteInReplacement, null);
                            }
                        }
                        throw new RegexException(RegexRErrorMessageModel.nothingAfterBackSlashInReplacement, null);
                }
                // Ordinary characters collect in stringUnit until the next $ reference or the end
                // of the replacement.
                stringUnit.Append(c);
                pos++;
                continue;
            }

            // Flushes trailing literal text after the last reference.
            if (stringUnit.Length != 0)
            {
                ret.Add(new UnitVariant(stringUnit.ToString()));
                stringUnit.Length = 0;
            }

            return ret;
        }

        /// <summary>
        /// Returns a copy of the array describing <CODE>Replacement</CODE>.
        /// </summary>
        /// <returns>A copy of the array describing Replacement if Replacement is set, otherwise null
        /// </returns>
        /// <example>
        /// If Replacement is $0, for example, the array containing one object
        /// which is Integer(0) is returned.
        /// </example>
        public object[] getReplacement()
        {
            object[] ret = null;

            if (units != null)
            {
                int size = units.Count;
                ret = new object[size];
                for (int i = 0; i < size; i++)
                {
                    UnitVariant u = (UnitVariant)units[i];
                    // Group references come back as boxed ints and literals as strings, so "$0"
                    // yields one element, 0.
                    ret[i] = (u.getUnitType() == UnitVariant.UNIT_STRING) ? u.getStringValue() : (object)u.getIntValue();
                }
            }

            return ret;
        }

        /// <summary>
        /// Creates an array containing character strings convided by regex's that match the character string
        /// in such way that the regex appears as a boundary.
        /// </summary>
        /// <param name="str">Character string to be converted</param>
        /// <returns>If there is no match, an array containing just one element of <CODE>str</CODE> is returned
        /// Returns <CODE>null</CODE> if <CODE>str == null</CODE>.</returns>
        public ArrayList tokenize(String str)
        {
            // An empty string yields an empty list rather than a list holding one empty string.
            if (str == null) return null;

            ArrayList ret = new ArrayList();
            if (str.Length != 0)
            {
                Match matcher = null;
                int regionStart = 0;
                while ((matcher = pattern.Match(str, regionStart)).Success)
                {
                    int matchStart = matcher.Index;
                    // May add an empty string when two matches are adjacent or a match starts at
                    // index 0; for pattern "," on ",a" the result is "" and "a".
                    ret.Add(str.Substring(regionStart, matchStart - regionStart));

                    // Same guard as in replace: an empty match would never move regionStart
                    // forward.
                    if ((regionStart = matchStart + matcher.Length) == matchStart)
                    {
                        throw new RegexException(RegexRErrorMessageModel.emptyStringResultsInInfiniteLoopInTokenize, null);
                    }
                }
                // The final piece after the last match is always added, even if empty, so n
                // matches give n+1 pieces.
                ret.Add(str.Substring(regionStart, str.Length - regionStart));
            }

            return ret;
        }
    }
}
