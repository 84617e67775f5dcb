/*
 * A linkbase record that is itself a DocumentInformationImpl, so it holds its own five nested
 * linkbase lists. It also keeps the document information that created it, which the insert methods
 * compare with themselves.
 */
using System;

using com.pelvitia.xml.xbrl.datamodel.common;


namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{	
	/// <summary>
	/// <b>LinkbaseInformation</b>の実装である<b>LinkbaseInformationImpl</b>クラスの
	/// 実装を行う。
	/// </summary>	
	/// <seealso cref="com.pelvitia.xml.xbrl.datamodel.common.DocumentInformation" />
	[Serializable]
	public sealed class LinkbaseInformationImpl : DocumentInformationImpl, LinkbaseInformation
	{			
		private DocumentInformation ldInfo;

		public DocumentInformation OwnerDocumentInformation
		{
			get 
			{
				return this.ldInfo;
			}
		}

		public override XBRLDocumentType DocumentType 
		{
			get 
			{
				return XBRLDocumentType.DOCUMENT_TYPE_LINKBASE;
			}
		}
		
		public LinkbaseInformationImpl(DocumentInformation ldInfo)
		{
			this.ldInfo = ldInfo;	
		}
	}		
}
