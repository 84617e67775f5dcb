/*
 * Sorts single UTF-16 characters into name-character classes using one shared lookup table, built
 * once when the class is first used. The static constructor walks each range list and ORs that
 * class's bit into a 65536-entry sbyte table indexed by the character's code unit. After that,
 * every query is one array read and one bit test. The composite tests isValidLetter and
 * isValidNCNameChar build on the simpler tests through virtual calls, so a subclass that overrides
 * a simple test also changes the composite results. Subclasses supply the whole-string check by
 * implementing isValid.
 */
using System;

//---------------------------------------
//  Class neme    Validator
//--------------------------------------- 
namespace com.pelvitia.xml.xbrl.processor.validator
{
    /// <summary>
    /// Abstract base for string validators. It holds no instance state; all classification data is
    /// static and shared by every subclass and instance, and it is only read after the static
    /// constructor finishes.
    /// </summary>
    internal abstract class Validator
    {
         //テーブルのビットマップ
        private readonly static sbyte T1_LETTER = 0x02;
        /// <summary>
        /// Each class gets its own bit, so one table entry can record several classes at once. The
        /// flags are tested with a bitwise AND against a single entry, so no two flags may share a
        /// bit.
        /// </summary>
        private readonly static sbyte T1_NCNAME_CHAR = 0x04;
        private readonly static sbyte T1_BASE_CHAR = 0x08;
        private readonly static sbyte T1_IDEOGRAPHIC = 0x10;
        private readonly static sbyte T1_DIGIT = 0x20;
        private readonly static sbyte T1_COMBINING_CHAR = 0x40;
        /// <summary>
        /// With this lowest bit in use, all seven non-sign bits of an sbyte are taken. A further
        /// class would need the sign bit 0x80, which would make entries negative and break the &gt;
        /// 0 tests below, or it would need a wider element type.
        /// </summary>
        private readonly static sbyte T1_EXTENDER = 0x01;

        private readonly static char[][] REG_LETTER = {};
        /// <summary>
        /// Each inner array is an inclusive {start, end} pair of characters, and single characters
        /// repeat the same value twice. Here '.', '-' and '_' are each marked as extra name
        /// characters on top of the letter, digit, combining and extender classes.
        /// </summary>
        private readonly static char[][] REG_NCNAME_CHAR =
        {
        new char[] {'.', '.'},
        new char[] {'-', '-'},
        new char[] {'_', '_'},
        };
        /// <summary>
        /// Inclusive {start, end} pairs that register marks with T1_BASE_CHAR. Entries need not be
        /// sorted or disjoint, because marking only ORs a bit in. A pair whose start exceeds its
        /// end marks nothing. For example {'A','Z'} marks table slots 65 through 90.
        /// </summary>
        private readonly static char[][] REG_BASE_CHAR =
        {
        new char[] {'A', 'Z'},
        new char[] {'a', 'z'},
        new char[] {'\u00c0', '\u00d6'},
        new char[] {'\u00d8', '\u00f6'},
        new char[] {'\u00f8', '\u00ff'},
        new char[] {'\u0100', '\u0131'},
        new char[] {'\u0134', '\u013e'},
        new char[] {'\u0141', '\u0148'},
        new char[] {'\u014a', '\u017e'},
        new char[] {'\u0180', '\u01c3'},
        new char[] {'\u01cd', '\u01f0'},
        new char[] {'\u01f4', '\u01f5'},
        new char[] {'\u01fa', '\u0217'},
        new char[] {'\u0250', '\u02a8'},
        new char[] {'\u02bb', '\u02c1'},
        new char[] {'\u0386', '\u0386'},
        new char[] {'\u0388', '\u038a'},
        new char[] {'\u038c', '\u038c'},
        new char[] {'\u038e', '\u03a1'},
        new char[] {'\u03a3', '\u03ce'},
        new char[] {'\u03d0', '\u03d6'},
        new char[] {'\u03da', '\u03da'},
        new char[] {'\u03dc', '\u03dc'},
        new char[] {'\u03de', '\u03de'},
        new char[] {'\u03e0', '\u03e0'},
        new char[] {'\u03e2', '\u03f3'},
        new char[] {'\u0401', '\u040c'},
        new char[] {'\u040e', '\u044f'},
        new char[] {'\u0451', '\u045c'},
        new char[] {'\u045e', '\u0481'},
        new char[] {'\u0490', '\u04c4'},
        new char[] {'\u04c7', '\u04c8'},
        new char[] {'\u04cb', '\u04cc'},
        new char[] {'\u04d0', '\u04eb'},
        new char[] {'\u04ee', '\u04f5'},
        new char[] {'\u04f8', '\u04f9'},
        new char[] {'\u0531', '\u0556'},
        new char[] {'\u0559', '\u0559'},
        new char[] {'\u0561', '\u0586'},
        new char[] {'\u05d0', '\u05ea'},
        new char[] {'\u05f0', '\u05f2'},
        new char[] {'\u0621', '\u063a'},
        new char[] {'\u0641', '\u064a'},
        new char[] {'\u0671', '\u06b7'},
        new char[] {'\u06ba', '\u06be'},
        new char[] {'\u06c0', '\u06ce'},
        new char[] {'\u06d0', '\u06d3'},
        new char[] {'\u06d5', '\u06d5'},
        new char[] {'\u06e5', '\u06e6'},
        new char[] {'\u0905', '\u0939'},
        new char[] {'\u093d', '\u093d'},
        new char[] {'\u0958', '\u0961'},
        new char[] {'\u0985', '\u098c'},
        new char[] {'\u098f', '\u0990'},
        new char[] {'\u0993', '\u09a8'},
        new char[] {'\u09aa', '\u09b0'},
        new char[] {'\u09b2', '\u09b2'},
        new char[] {'\u09b6', '\u09b9'},
        new char[] {'\u09dc', '\u09dd'},
        new char[] {'\u09df', '\u09e1'},
        new char[] {'\u09f0', '\u09f1'},
        new char[] {'\u0a05', '\u0a0a'},
        new char[] {'\u0a0f', '\u0a10'},
        new char[] {'\u0a13', '\u0a28'},
        new char[] {'\u0a2a', '\u0a30'},
        new char[] {'\u0a32', '\u0a33'},
        new char[] {'\u0a35', '\u0a36'},
        new char[] {'\u0a38', '\u0a39'},
        new char[] {'\u0a59', '\u0a5c'},
        new char[] {'\u0a5e', '\u0a5e'},
        new char[] {'\u0a72', '\u0a74'},
        new char[] {'\u0a85', '\u0a8b'},
        new char[] {'\u0a8d', '\u0a8d'},
        new char[] {'\u0a8f', '\u0a91'},
        new char[] {'\u0a93', '\u0aa8'},
        new char[] {'\u0aaa', '\u0ab0'},
        new char[] {'\u0ab2', '\u0ab3'},
        new char[] {'\u0ab5', '\u0ab9'},
        new char[] {'\u0abd', '\u0abd'},
        new char[] {'\u0ae0', '\u0ae0'},
        new char[] {'\u0b05', '\u0b0c'},
        new char[] {'\u0b0f', '\u0b10'},
        new char[] {'\u0b13', '\u0b28'},
        new char[] {'\u0b2a', '\u0b30'},
        new char[] {'\u0b32', '\u0b33'},
        new char[] {'\u0b36', '\u0b39'},
        new char[] {'\u0b3d', '\u0b3d'},
        new char[] {'\u0b5c', '\u0b5d'},
        new char[] {'\u0b5f', '\u0b61'},
        new char[] {'\u0b85', '\u0b8a'},
        new char[] {'\u0b8e', '\u0b90'},
        new char[] {'\u0b92', '\u0b95'},
        new char[] {'\u0b99', '\u0b9a'},
        new char[] {'\u0b9c', '\u0b9c'},
        new char[] {'\u0b9e', '\u0b9f'},
        new char[] {'\u0ba3', '\u0ba4'},
        new char[] {'\u0ba8', '\u0baa'},
        new char[] {'\u0bae', '\u0bb5'},
        new char[] {'\u0bb7', '\u0bb9'},
        new char[] {'\u0c05', '\u0c0c'},
        new char[] {'\u0c0e', '\u0c10'},
        new char[] {'\u0c12', '\u0c28'},
        new char[] {'\u0c2a', '\u0c33'},
        new char[] {'\u0c35', '\u0c39'},
        new char[] {'\u0c60', '\u0c61'},
        new char[] {'\u0c85', '\u0c8c'},
        new char[] {'\u0c8e', '\u0c90'},
        new char[] {'\u0c92', '\u0ca8'},
        new char[] {'\u0caa', '\u0cb3'},
        new char[] {'\u0cb5', '\u0cb9'},
        new char[] {'\u0cde', '\u0cde'},
        new char[] {'\u0ce0', '\u0ce1'},
        new char[] {'\u0d05', '\u0d0c'},
        new char[] {'\u0d0e', '\u0d10'},
        new char[] {'\u0d12', '\u0d28'},
        new char[] {'\u0d2a', '\u0d39'},
        new char[] {'\u0d60', '\u0d61'},
        new char[] {'\u0e01', '\u0e2e'},
        new char[] {'\u0e30', '\u0e30'},
        new char[] {'\u0e32', '\u0e33'},
        new char[] {'\u0e40', '\u0e45'},
        new char[] {'\u0e81', '\u0e82'},
        new char[] {'\u0e84', '\u0e84'},
        new char[] {'\u0e87', '\u0e88'},
        new char[] {'\u0e8a', '\u0e8a'},
        new char[] {'\u0e8d', '\u0e8d'},
        new char[] {'\u0e94', '\u0e97'},
        new char[] {'\u0e99', '\u0e9f'},
        new char[] {'\u0ea1', '\u0ea3'},
        new char[] {'\u0ea5', '\u0ea5'},
        new char[] {'\u0ea7', '\u0ea7'},
        new char[] {'\u0eaa', '\u0eab'},
        new char[] {'\u0ead', '\u0eae'},
        new char[] {'\u0eb0', '\u0eb0'},
        new char[] {'\u0eb2', '\u0eb3'},
        new char[] {'\u0ebd', '\u0ebd'},
        new char[] {'\u0ec0', '\u0ec4'},
        new char[] {'\u0f40', '\u0f47'},
        new char[] {'\u0f49', '\u0f69'},
        new char[] {'\u10a0', '\u10c5'},
        new char[] {'\u10d0', '\u10f6'},
        new char[] {'\u1100', '\u1100'},
        new char[] {'\u1102', '\u1103'},
        new char[] {'\u1105', '\u1107'},
        new char[] {'\u1109', '\u1109'},
        new char[] {'\u110b', '\u110c'},
        new char[] {'\u110e', '\u1112'},
        new char[] {'\u113c', '\u113c'},
        new char[] {'\u113e', '\u113e'},
        new char[] {'\u1140', '\u1140'},
        new char[] {'\u114c', '\u114c'},
        new char[] {'\u114e', '\u114e'},
        new char[] {'\u1150', '\u1150'},
        new char[] {'\u1154', '\u1155'},
        new char[] {'\u1159', '\u1159'},
        new char[] {'\u115f', '\u1161'},
        new char[] {'\u1163', '\u1163'},
        new char[] {'\u1165', '\u1165'},
        new char[] {'\u1167', '\u1167'},
        new char[] {'\u1169', '\u1169'},
        new char[] {'\u116d', '\u116e'},
        new char[] {'\u1172', '\u1173'},
        new char[] {'\u1175', '\u1175'},
        new char[] {'\u119e', '\u119e'},
        new char[] {'\u11a8', '\u11a8'},
        new char[] {'\u11ab', '\u11ab'},
        new char[] {'\u11ae', '\u11af'},
        new char[] {'\u11b7', '\u11b8'},
        new char[] {'\u11ba', '\u11ba'},
        new char[] {'\u11bc', '\u11c2'},
        new char[] {'\u11eb', '\u11eb'},
        new char[] {'\u11f0', '\u11f0'},
        new char[] {'\u11f9', '\u11f9'},
        new char[] {'\u1e00', '\u1e9b'},
        new char[] {'\u1ea0', '\u1ef9'},
        new char[] {'\u1f00', '\u1f15'},
        new char[] {'\u1f18', '\u1f1d'},
        new char[] {'\u1f20', '\u1f45'},
        new char[] {'\u1f48', '\u1f4d'},
        new char[] {'\u1f50', '\u1f57'},
        new char[] {'\u1f59', '\u1f59'},
        new char[] {'\u1f5b', '\u1f5b'},
        new char[] {'\u1f5d', '\u1f5d'},
        new char[] {'\u1f5f', '\u1f7d'},
        new char[] {'\u1f80', '\u1fb4'},
        new char[] {'\u1fb6', '\u1fbc'},
        new char[] {'\u1fbe', '\u1fbe'},
        new char[] {'\u1fc2', '\u1fc4'},
        new char[] {'\u1fc6', '\u1fcc'},
        new char[] {'\u1fd0', '\u1fd3'},
        new char[] {'\u1fd6', '\u1fdb'},
        new char[] {'\u1fe0', '\u1fec'},
        new char[] {'\u1ff2', '\u1ff4'},
        new char[] {'\u1ff6', '\u1ffc'},
        new char[] {'\u2126', '\u2126'},
        new char[] {'\u212a', '\u212b'},
        new char[] {'\u212e', '\u212e'},
        new char[] {'\u2180', '\u2182'},
        new char[] {'\u3041', '\u3094'},
        new char[] {'\u30a1', '\u30fa'},
        new char[] {'\u3105', '\u312c'},
        new char[] {'\uac00', '\ud7a3'},
        };
        /// <summary>
        /// Inclusive ranges for the ideographic bit. The list is not in ascending order, which is
        /// harmless because register handles each pair on its own. The first pair alone marks
        /// 0x9fa5 - 0x4e00 + 1 = 20902 slots.
        /// </summary>
        private readonly static char[][] REG_IDEOGRAPHIC =
        {
        new char[] {'\u4e00', '\u9fa5'},
        new char[] {'\u3007', '\u3007'},
        new char[] {'\u3021', '\u3029'},
        };
        private readonly static char[][] REG_DIGIT =
        {
        new char[] {'\u0030', '\u0039'},
        new char[] {'\u0660', '\u0669'},
        new char[] {'\u06f0', '\u06f9'},
        new char[] {'\u0966', '\u096f'},
        new char[] {'\u09e6', '\u09ef'},
        new char[] {'\u0a66', '\u0a6f'},
        new char[] {'\u0ae6', '\u0aef'},
        new char[] {'\u0b66', '\u0b6f'},
        new char[] {'\u0be7', '\u0bef'},
        new char[] {'\u0c66', '\u0c6f'},
        new char[] {'\u0ce6', '\u0cef'},
        new char[] {'\u0d66', '\u0d6f'},
        new char[] {'\u0e50', '\u0e59'},
        new char[] {'\u0ed0', '\u0ed9'},
        new char[] {'\u0f20', '\u0f29'},
        };
        private readonly static char[][] REG_COMBINING_CHAR =
        {
        new char[] {'\u0300', '\u0345'},
        new char[] {'\u0360', '\u0361'},
        new char[] {'\u0483', '\u0486'},
        new char[] {'\u0591', '\u05a1'},
        new char[] {'\u05a3', '\u05b9'},
        new char[] {'\u05bb', '\u05bd'},
        new char[] {'\u05bf', '\u05bf'},
        new char[] {'\u05c1', '\u05c2'},
        new char[] {'\u05c4', '\u05c4'},
        new char[] {'\u064b', '\u0652'},
        new char[] {'\u0670', '\u0670'},
        new char[] {'\u06d6', '\u06dc'},
        new char[] {'\u06dd', '\u06df'},
        new char[] {'\u06e0', '\u06e4'},
        new char[] {'\u06e7', '\u06e8'},
        new char[] {'\u06ea', '\u06ed'},
        new char[] {'\u0901', '\u0903'},
        new char[] {'\u093c', '\u093c'},
        new char[] {'\u093e', '\u094c'},
        new char[] {'\u094d', '\u094d'},
        new char[] {'\u0951', '\u0954'},
        new char[] {'\u0962', '\u0963'},
        new char[] {'\u0981', '\u0983'},
        new char[] {'\u09bc', '\u09bc'},
        new char[] {'\u09be', '\u09be'},
        new char[] {'\u09bf', '\u09bf'},
        new char[] {'\u09c0', '\u09c4'},
        new char[] {'\u09c7', '\u09c8'},
        new char[] {'\u09cb', '\u09cd'},
        new char[] {'\u09d7', '\u09d7'},
        new char[] {'\u09e2', '\u09e3'},
        new char[] {'\u0a02', '\u0a02'},
        new char[] {'\u0a3c', '\u0a3c'},
        new char[] {'\u0a3e', '\u0a3e'},
        new char[] {'\u0a3f', '\u0a3f'},
        new char[] {'\u0a40', '\u0a42'},
        new char[] {'\u0a47', '\u0a48'},
        new char[] {'\u0a4b', '\u0a4d'},
        new char[] {'\u0a70', '\u0a71'},
        new char[] {'\u0a81', '\u0a83'},
        new char[] {'\u0abc', '\u0abc'},
        new char[] {'\u0abe', '\u0ac5'},
        new char[] {'\u0ac7', '\u0ac9'},
        new char[] {'\u0acb', '\u0acd'},
        new char[] {'\u0b01', '\u0b03'},
        new char[] {'\u0b3c', '\u0b3c'},
        new char[] {'\u0b3e', '\u0b43'},
        new char[] {'\u0b47', '\u0b48'},
        new char[] {'\u0b4b', '\u0b4d'},
        new char[] {'\u0b56', '\u0b57'},
        new char[] {'\u0b82', '\u0b83'},
        new char[] {'\u0bbe', '\u0bc2'},
        new char[] {'\u0bc6', '\u0bc8'},
        new char[] {'\u0bca', '\u0bcd'},
        new char[] {'\u0bd7', '\u0bd7'},
        new char[] {'\u0c01', '\u0c03'},
        new char[] {'\u0c3e', '\u0c44'},
        new char[] {'\u0c46', '\u0c48'},
        new char[] {'\u0c4a', '\u0c4d'},
        new char[] {'\u0c55', '\u0c56'},
        new char[] {'\u0c82', '\u0c83'},
        new char[] {'\u0cbe', '\u0cc4'},
        new char[] {'\u0cc6', '\u0cc8'},
        new char[] {'\u0cca', '\u0ccd'},
        new char[] {'\u0cd5', '\u0cd6'},
        new char[] {'\u0d02', '\u0d03'},
        new char[] {'\u0d3e', '\u0d43'},
        new char[] {'\u0d46', '\u0d48'},
        new char[] {'\u0d4a', '\u0d4d'},
        new char[] {'\u0d57', '\u0d57'},
        new char[] {'\u0e31', '\u0e31'},
        new char[] {'\u0e34', '\u0e3a'},
        new char[] {'\u0e47', '\u0e4e'},
        new char[] {'\u0eb1', '\u0eb1'},
        new char[] {'\u0eb4', '\u0eb9'},
        new char[] {'\u0ebb', '\u0ebc'},
        new char[] {'\u0ec8', '\u0ecd'},
        new char[] {'\u0f18', '\u0f19'},
        new char[] {'\u0f35', '\u0f35'},
        new char[] {'\u0f37', '\u0f37'},
        new char[] {'\u0f39', '\u0f39'},
        new char[] {'\u0f3e', '\u0f3e'},
        new char[] {'\u0f3f', '\u0f3f'},
        new char[] {'\u0f71', '\u0f84'},
        new char[] {'\u0f86', '\u0f8b'},
        new char[] {'\u0f90', '\u0f95'},
        new char[] {'\u0f97', '\u0f97'},
        new char[] {'\u0f99', '\u0fad'},
        new char[] {'\u0fb1', '\u0fb7'},
        new char[] {'\u0fb9', '\u0fb9'},
        new char[] {'\u20d0', '\u20dc'},
        new char[] {'\u20e1', '\u20e1'},
        new char[] {'\u302a', '\u302f'},
        new char[] {'\u3099', '\u3099'},
        new char[] {'\u309a', '\u309a'},
        };
        /// <summary>
        /// Extender ranges, most of them single characters written as {c, c}. The trailing comma
        /// and blank line inside the initializer are allowed by C# and add no entry.
        /// </summary>
        private readonly static char[][] REG_EXTENDER =
        {
        new char[] {'\u00b7', '\u00b7'},
        new char[] {'\u02d0', '\u02d0'},
        new char[] {'\u02d1', '\u02d1'},
        new char[] {'\u0387', '\u0387'},
        new char[] {'\u0640', '\u0640'},
        new char[] {'\u0e46', '\u0e46'},
        new char[] {'\u0ec6', '\u0ec6'},
        new char[] {'\u3005', '\u3005'},
        new char[] {'\u3031', '\u3035'},
        new char[] {'\u309d', '\u309e'},
        new char[] {'\u30fc', '\u30fe'},

        };
        /// <summary>
        /// One entry per possible char value, 0 through 0xFFFF. An index of (int)c therefore can
        /// never fall outside the array, whatever character is passed in. Entries start at zero,
        /// meaning no class, and only the static constructor writes to them.
        /// </summary>
        private readonly static sbyte[] TABLE1 = new sbyte[0x10000];

        /// <summary>
        /// Implemented by each subclass to decide whether a whole string is acceptable. The
        /// protected internal character tests below exist for these implementations to use.
        /// </summary>
        public abstract bool isValid(String str);

        /// <summary>
        /// C# runs the static field initializers, in textual order, before this body. Every range
        /// array and TABLE1 therefore already exist when register reads them. The runtime runs this
        /// body once, before the first static member access or instance creation.
        /// </summary>
        static Validator()
        {

            for (int i = 0 ; i < TABLE1.Length ; i++)
            {
                TABLE1[i] = 0;
            }
            // The order of these calls does not affect the final table, because register only ORs
            // bits in. A character listed under several classes keeps every bit it was given.
            register(TABLE1, REG_LETTER, T1_LETTER);
            register(TABLE1, REG_NCNAME_CHAR, T1_NCNAME_CHAR);
            register(TABLE1, REG_BASE_CHAR, T1_BASE_CHAR);
            register(TABLE1, REG_IDEOGRAPHIC, T1_IDEOGRAPHIC);
            register(TABLE1, REG_DIGIT, T1_DIGIT);
            register(TABLE1, REG_COMBINING_CHAR, T1_COMBINING_CHAR);
            register(TABLE1, REG_EXTENDER, T1_EXTENDER);
        }

        /// <summary>
        /// Sets bit flg in table for every code unit covered by each inclusive pair in reg. It
        /// never clears bits, so earlier registrations survive. An empty reg array leaves the table
        /// unchanged.
        /// </summary>
        private static void register(sbyte[] table, char[][] reg, sbyte flg)
        {
             for (int i = 0 ; i < reg.Length; i++) {
                // Each pair must hold at least two elements, start at index 0 and end at index 1.
                // The char values widen to int, so the loop below can compare and index without
                // any casting issues.
                int start = (int)reg[i][0];
                int end = (int)reg[i][1];
                // The comparison is inclusive, so {c, c} marks exactly one slot. Because end is at
                // most 0xFFFF and j is an int, j + 1 cannot overflow, and the loop always
                // terminates.
                for (int j = start ; j <= end ; j++)
                {
                    // The OR is computed in int and cast back to sbyte. It stays within range
                    // because every flag is below 0x80. For example, if '0' (slot 48) is
                    // registered only as a digit, its entry becomes 0x00 | 0x20 = 0x20.
                    table[j] = (sbyte)(table[j] | flg);
                }
            }
        }

        /// <summary>
        /// Virtual so that subclasses can widen or narrow what counts as a letter. Because
        /// isValidNCNameChar calls this method, such an override also changes the name-character
        /// test.
        /// </summary>
        protected internal virtual bool isValidLetter(char c)
        {
            if (isValidBaseChar(c) || isValidIdeographic(c))
                return true;
            return false;
        }
        /// <summary>
        /// Accepts every character that may appear inside a name, as opposed to only its first
        /// position. It combines the explicit NCName bit with the letter, digit, combining and
        /// extender tests.
        /// </summary>
        protected internal virtual bool isValidNCNameChar(char c)
        {
            // The explicit bit check comes first and short-circuits for '.', '-' and '_'. For
            // example '-' (slot 45) carries only T1_NCNAME_CHAR and returns true here, '5' fails
            // the first checks and passes through isValidDigit, and ':' has no bits set at all, so
            // every test fails and the method returns false.
            if ((TABLE1[(int)c] & Validator.T1_NCNAME_CHAR) > 0 || isValidLetter(c) ||  isValidDigit(c) || isValidCombiningChar(c) || isValidExtender(c))
                return true;
            return false;
        }
        /// <summary>
        /// True when the base-char bit is set in the character's table entry.
        /// </summary>
        protected internal virtual bool isValidBaseChar(char c)
        {
            // Entries are never negative, so > 0 is true exactly when the masked bit is present.
            if ((TABLE1[(int)c] & Validator.T1_BASE_CHAR) > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Reads only the ideographic bit, so a character marked in REG_IDEOGRAPHIC alone passes
        /// here and also counts as a letter.
        /// </summary>
        protected internal virtual bool isValidIdeographic(char c)
        {
            if ((TABLE1[(int)c] & Validator.T1_IDEOGRAPHIC) > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Digit test from the table. For example '7' sits at slot 55, inside the registered 48 to
        /// 57 range, so its entry has 0x20 set and the AND yields 0x20 &gt; 0.
        /// </summary>
        protected internal virtual bool isValidDigit(char c)
        {
            if ((TABLE1[(int)c] & Validator.T1_DIGIT) > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Tests only the combining bit. Combining characters are accepted inside names through
        /// isValidNCNameChar, but they are not letters.
        /// </summary>
        protected internal virtual bool isValidCombiningChar(char c)
        {
            if ((TABLE1[(int)c] & Validator.T1_COMBINING_CHAR) > 0)
                return true;
            return false;
        }
        /// <summary>
        /// Tests the lowest bit, 0x01. Extenders are accepted only through isValidNCNameChar, not
        /// through isValidLetter.
        /// </summary>
        protected internal virtual bool isValidExtender(char c)
        {
            if ((TABLE1[(int)c] & Validator.T1_EXTENDER) > 0)
                return true;
            return false;
        }
    }
}
