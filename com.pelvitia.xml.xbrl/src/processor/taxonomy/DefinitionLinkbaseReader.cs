using System;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	
	/// <summary>
	/// This is the linkbase reader class to read definition linkbase.
	/// </summary>
	internal sealed class DefinitionLinkbaseReader:RelationLinkbaseReader
	{
		protected internal override int RootRelationLinkDataCount
		{
			get
			{
				return xbrlDoc.RootDefinitionLinkDataCount;
			}
			
		}
		/// <summary>
		/// Element names written for each extended link and arc this reader emits.
		/// </summary>
		protected internal override System.String XLinkDeclName
		{
			get
			{
				return "definitionLink";
			}
			
		}
		protected internal override System.String ArcName
		{
			get
			{
				return "definitionArc";
			}
			
		}
		
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xbrlDoc"> XBRLDocument which keep global data. </param>
		/// <param name="lbInfo"> LinkbaseInformation which keep local data. </param>
		public DefinitionLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo):base(xbrlDoc, lbInfo)
		{
		}
		
		
		/// <summary>
		/// Valid indexes run from 0 to RootRelationLinkDataCount minus one.
		/// </summary>
		protected internal override RelationLinkData getRootRelationLinkData(int index)
		{
			return xbrlDoc.getRootDefinitionLinkData(index);
		}
	}
}
