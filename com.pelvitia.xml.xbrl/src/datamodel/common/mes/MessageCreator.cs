namespace com.pelvitia.xml.xbrl.datamodel.common.mes{
    /// <summary>
    /// `XBRL document information' module messages.
    /// </summary>
    public sealed class MessageCreator{
        /// <summary>
        /// The prefix string of insertion characters for the message Strings.
        /// </summary>
        public const string REP_WORD_PREFIX = "$";

        /// <summary>
        /// The ResourceBundle object for outputting message texts.
        /// </summary>
        private static com.pelvitia.xml.xbrl.util.ResourceBundle res;

        /// <summary>
        /// The static initializer for ResourceBundle object.
        /// </summary>
        static MessageCreator(){
            // The bundle is resolved once, under whatever culture is current when this type is
            // first used; later culture changes do not switch the message language.
            res = com.pelvitia.xml.xbrl.util.ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.common.mes.XBRLDataResource");
        }

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private MessageCreator(){
        }

        /// <summary>
        /// Creates a message from a given error or warning code.
        /// </summary>
        /// <param name="code">The error or warning code.</param>
        /// <returns>The created message.</returns>
        private static string createMessage(int code){
            try {
                // Keys are the code in lowercase hexadecimal, not decimal: code 4098 looks up
                // "1002", and 0x100a looks up "100a".
                return res.getString(System.Convert.ToString(code, 16));
            }
            catch (System.Resources.MissingManifestResourceException){
                // Falls back to the "0" entry. getString returns null for an unknown key rather
                // than throwing, so a missing code usually yields null here instead of reaching
                // this handler.
                return res.getString(System.Convert.ToString(0, 16));
            }
        }

        /// <summary>
        /// Creates a message from a given error or warning code, and put
        /// the given insertion strings in order of sequence.
        /// The insertion strings (in other words, replacement strings) is specified
        /// with repNum following the specified prefix string.
        /// The default prefix string is $, i.a. the insertion strings
        /// are specified by "$1", "$2"(without ""), etc.
        /// </summary>
        /// <param name="code">The error or warning code.</param>
        /// <param name="repStrs">The insertion strings.</param>
        /// <returns>The created message.</returns>
        public static string createMessage(int code, string[] repStrs){
            // A null message from an unknown code makes formatMessage throw on IndexOf when
            // repStrs is non-empty.
            string message = createMessage(code);

            // repStrs must not be null; an empty array returns the message unchanged.
            return formatMessage(message, repStrs);
        }

        /// <summary>
        /// Puts each corresponding insertion strings to the from the given prefix
        /// in the specified message.
        /// </summary>
        /// <param name="message">The pre-formatted message.</param>
        /// <param name="repStrs">The insertion strings.</param>
        /// <returns>The formatted message with corresponding insertion strings.</returns>
        private static string formatMessage(string message, string[] repStrs){
            // Only the first occurrence of each "$n" is replaced. With ten or more strings, "$1"
            // also matches the start of "$10", so "$1" must appear before "$10" in the text.
            for (int i = 0; i < repStrs.Length; i++){
                string stubStr =  REP_WORD_PREFIX + (i + 1);
                // Null insertion strings print as "UNKNOWN" rather than failing the concatenation.
                string repStr =  (repStrs[i] == null ? "UNKNOWN" : repStrs[i]);
                int index = message.IndexOf(stubStr);
                // Placeholders missing from the text are skipped silently, so extra insertion
                // strings are ignored.
                if (index >= 0) {
                    message = message.Substring(0, index)
                              + repStr
                              + message.Substring(index + stubStr.Length,
                                                  message.Length - (index + stubStr.Length));
                }
            }

            return message;
        }
    }
}
