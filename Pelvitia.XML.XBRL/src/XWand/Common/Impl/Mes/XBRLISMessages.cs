/*
 * Subclasses MessageResolver like its sibling resolver but names a different message file; the
 * parameterless constructor passes a null culture to the CultureInfo constructor.
 */
namespace Pelvitia.XML.XBRL.XWand.Common.Impl.Mes
{
    using MessageResolver = Pelvitia.XML.XBRL.Support.MessageResolver;

    sealed class XBRLISMessages : MessageResolver {
	internal XBRLISMessages() : this(null)
	{
	}
	internal XBRLISMessages(System.Globalization.CultureInfo locale) : base(locale)
	{

	}
	protected override string FileName {
	    get {
		return "XBRLISXMsg.xml";
	    }
	}
    }
}
