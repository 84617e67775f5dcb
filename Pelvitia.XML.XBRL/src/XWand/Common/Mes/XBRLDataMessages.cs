/*
 * Names the XML file "XBRLDataExceptionXMsg.xml" for the MessageResolver base through the FileName
 * override, and the parameterless constructor passes a null CultureInfo to the base constructor.
 */
namespace Pelvitia.XML.XBRL.XWand.Common.Mes
{
    using System;
    using System.Resources;
    using System.Globalization;

    using Pelvitia.XML.XBRL.Support;


    /// <version>  XWand 100
    /// </version>
    internal sealed class XBRLDataMessages : MessageResolver
    {
        protected override String FileName
        {
            get
            {
                return "XBRLDataExceptionXMsg.xml";
            }
        }

        internal XBRLDataMessages():this(null)
        {
        }

        internal XBRLDataMessages(CultureInfo locale):base(locale)
        {
        }

    }
}
