namespace Pelvitia.XML.XBRL.XWand.Common.Impl.Mes
{
    using MessageResolver = Pelvitia.XML.XBRL.Support.MessageResolver;

    /// <summary>
    /// This resolves messages from CommonXMsg.xml for the given culture.
    /// </summary>
    sealed class CommonMessages : MessageResolver
    {
        /// <summary>
        /// A null culture is passed on to MessageResolver.
        /// </summary>
        internal CommonMessages()
            : this(null)
        {

        }
        internal CommonMessages(System.Globalization.CultureInfo locale)
            : base(locale)
        {

        }
        protected override string FileName
        {
            get
            {
                return "CommonXMsg.xml";
            }
        }
    }


    /// <summary>
    /// Definition of ID that corresponds to the error message displayed.
    /// </summary>
    public sealed class CommonResourceKeys
    {
        /// <summary>
        /// These ids key entries in the message file and must match its contents.
        /// </summary>
        public const int URI_MUST_NOT_BE_EMPTY_STRING = 4097;
        public const int ROLE_MUST_BE_ABSOLUTE_URI = 4098;
        public const int ARCROLE_MUST_BE_ABSOLUTE_URI = 4099;
    }

    /// <summary>
    /// Message ids under the names the schema model uses.
    /// </summary>
    public sealed class Message
    {
        public const int MESSAGE_EMPTY_STRING = CommonResourceKeys.URI_MUST_NOT_BE_EMPTY_STRING;
    }
}
