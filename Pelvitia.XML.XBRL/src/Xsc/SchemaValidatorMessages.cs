using System.Globalization;
using MessageResolver = Pelvitia.XML.XBRL.Xsc.Common.MessageResolver;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Resolves the texts of the schema validator's and the schema corpus's messages.
    /// </summary>
    internal sealed class SchemaValidatorMessages : MessageResolver
    {
        protected override string FileName
        {
            get { return "SchemaValidatorExceptionXMsg.xml"; }
        }

        internal SchemaValidatorMessages() : this(null) {}

        internal SchemaValidatorMessages(CultureInfo locale) : base(locale) {}
    }
}
