/*
 * Exposes two arc role URIs for links between facts and footnotes, one for each direction, as
 * read-only instance properties, so callers need an instance to read them.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.instance
{
	/// <summary>
	/// Summary description for CFootnoteArc_Fields.
	/// </summary>
	[Guid("4D5322B0-4CFF-343D-A099-B272811B79F6")]
	public sealed class CFootnoteArc_Fields
	{
		public CFootnoteArc_Fields(){}
			
		public String ARC_ROLE_FACT_FOOTNOTE 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/fact-footnote";
			}
		}
		
		public String ARC_ROLE_FOOTNOTE_FACT 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/footnote-fact";
			}
		}
		

	}
}
