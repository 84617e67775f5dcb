/*
 * Holds the integer message codes of the schema validator and schema corpus as named constants, in
 * a class with no instances. A code is handed to a SchemaValidatorException together with its
 * message arguments. For example, RegexEngine.compile throws XSC036 with the failing pattern as
 * its only argument when the regex engine rejects an expression or its flags.
 */
namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Codes of the messages of the schema validator and the schema corpus. XSCnnn is code nnn.
    /// </summary>
    public sealed class MessageId
    {
        /// <summary>
        /// The private constructor keeps callers from creating instances, so the class only serves
        /// as a holder for its constants.
        /// </summary>
        private MessageId() {}

        public const int XSC001 = 1;
        public const int XSC002 = 2;
        public const int XSC003 = 3;
        public const int XSC006 = 6;
        public const int XSC007 = 7;
        public const int XSC008 = 8;
        public const int XSC009 = 9;
        public const int XSC010 = 10;
        public const int XSC011 = 11;
        public const int XSC012 = 12;
        public const int XSC013 = 13;
        public const int XSC014 = 14;
        public const int XSC015 = 15;
        public const int XSC017 = 17;
        public const int XSC018 = 18;
        public const int XSC019 = 19;
        public const int XSC020 = 20;
        public const int XSC021 = 21;
        public const int XSC022 = 22;
        public const int XSC023 = 23;
        public const int XSC024 = 24;
        public const int XSC025 = 25;
        public const int XSC026 = 26;
        public const int XSC027 = 27;
        public const int XSC028 = 28;
        public const int XSC029 = 29;
        public const int XSC030 = 30;
        public const int XSC031 = 31;
        public const int XSC032 = 32;
        public const int XSC033 = 33;
        public const int XSC034 = 34;
        public const int XSC035 = 35;
        public const int XSC036 = 36;
        public const int XSC037 = 37;
        public const int XSC038 = 38;
        public const int XSC039 = 39;
        public const int XSC040 = 40;
        public const int XSC041 = 41;
        public const int XSC042 = 42;
        public const int XSC043 = 43;
        public const int XSC116 = 116;
        public const int XSC121 = 121;
    }
}
