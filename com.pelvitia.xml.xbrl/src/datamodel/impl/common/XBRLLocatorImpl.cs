/*
 * A locator belonging to one XLink declaration, holding a title, a role and a label. Role and
 * label go through XMLSchemaValidator.validateTypeDefinition with error ids 29 and 23 before being
 * stored, while title is stored as given.
 */
using System;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	[Serializable]
	public sealed class XBRLLocatorImpl : XBRLLocator
	{
		// 実装 start
		private string title;
		public string Title
		{
			get{return this.title;}
			set{this.title = value;}
		}
	
		private string role;
		public string Role
		{
			get{return this.role;}
			set
			{
				int errorId = 29;
				// Uses the same error id as XBRLXLinkDeclImpl.Role; if the call throws, the old
				// role is kept.
				XMLSchemaValidator.validateTypeDefinition(errorId, value, false);
				this.role = value;
			}
		}
		
		private string label;
		public string Label
		{
			get{return this.label;}
			set
			{
				int errorId = 23;
				XMLSchemaValidator.validateTypeDefinition(errorId, value, false);
				this.label = value;
			}
		}
		// 実装 end
	
		// 所属のXLinkDeclインスタンス
		private XBRLXLinkDecl xlDeclInfo;
	
		public XBRLLocatorImpl(XBRLXLinkDecl xlDeclInfo)
		{
			// The owning declaration is fixed here and is what LinkInformationImpl compares
			// against the arc's declaration.
			this.xlDeclInfo = xlDeclInfo;

			this.title = null;
			this.role = null;
			this.label = null;
		}

		public XBRLXLinkDecl OwnerXLinkDecl
		{
			get{return this.xlDeclInfo;}
			}
	}
}
