/*
 * Base for link data bound to one XBRL document. It remembers that document and builds
 * LinkInformationImpl records, first checking that the arc's declaration resolves, through
 * XBRLUtils.getOwnerDocument, to the same document.
 */
using System;

using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.common;

namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	/// <summary>
	/// <b>LinkData</b>インターフェースの実装である<b>LinkDataImpl</b>クラスの
	/// 実装を行う。
	/// 
	/// </summary>
	/// <seealso cref="com.pelvitia.xml.xbrl.datamodel.common.LinkData" />	
	[Serializable]
	public abstract class LinkDataImpl : LinkData
	{
		public abstract XBRLLinkDataType LinkDataType{get;}
			
		private XBRLDocument xbrlDoc;

		public virtual XBRLDocument OwnerDocument
		{
			get{return this.xbrlDoc;}
		}
		
		public LinkDataImpl(XBRLDocument xbrlDoc)
		{
			this.xbrlDoc = xbrlDoc;
		}	
	
	
		public virtual LinkInformation createLinkInformation(XBRLArc arcInfo,
													XBRLArc cArcInfo,
													XBRLLocator srcLocInfo,
													XBRLLocator destLocInfo)
		{
			//arcInfoで指定されたアークの所属するXLinkDeclを取得
			XBRLXLinkDecl xlDeclInfo = arcInfo.OwnerXLinkDecl;
			// Only arcInfo's document is compared here; whether the counter arc and both locators
			// share its declaration is checked by the LinkInformationImpl constructor.
			XBRLDocument ownerDoc = XBRLUtils.getOwnerDocument(xlDeclInfo.OwnerDocumentInformation);

			//本インスタンスのドキュメントでない場合はデータ不良エラー
			if(ownerDoc != this.OwnerDocument)
			{
				// A mismatch, or a document that cannot be resolved, differs from OwnerDocument,
				// so no record is built.
				throw new XBRLDataException(XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
			}							
			LinkInformationImpl impl = new LinkInformationImpl(
					arcInfo,
					cArcInfo,
					srcLocInfo,
					destLocInfo,
					this);
			return impl;			
		}				
	}
}
