/*
 * Subclasses MessageResolver and gives the base its message file name through the FileName
 * override; the parameterless constructor passes a null culture to the other constructor.
 */
namespace Pelvitia.XML.XBRL.XWand.Common.Impl.Mes
{
    using MessageResolver = Pelvitia.XML.XBRL.Support.MessageResolver;

    sealed class XBRLIAMessages : MessageResolver {
	internal XBRLIAMessages() : this(null)
	{
	}
	internal XBRLIAMessages(System.Globalization.CultureInfo locale) : base(locale)
	{

	}
	protected override string FileName {
	    get {
		return "XBRLIAXMsg.xml";
	    }
	}
    }
}
