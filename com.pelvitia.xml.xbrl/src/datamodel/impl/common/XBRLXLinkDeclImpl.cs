/*
 * An XLink declaration owned by one document information object, with a title and a validated
 * role, that serves as the factory for the arcs and locators under it. createArc maps each arc
 * type to its concrete arc class and passes this declaration as owner; createLocator does the same
 * for locators. LinkInformationImpl later requires every arc and locator in one link to share a
 * single declaration.
 */
using System;

using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.common
{
	/// <summary>
	/// <b>XBRLXLinkDecl</b>インターフェースの実装である<b>XBRLXLinkDeclImpl</b>クラスの
	/// 実装を行う。
	/// 
	/// <p>
	/// XBRL要素である<b>labelArc</b>に相当する
	/// <b>XBRLLabelArc</b>オブジェクトの生成を行う
	/// メソッドを提供する。
    /// </p>
    /// 
    /// <p>
    /// また、<b>XBRLLocator</b>オブジェクトの生成を行う
    /// メソッドを提供する。
    /// </p>
	/// </summary>
	/// <seealso cref="com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl" />
	[Serializable]
	public sealed class XBRLXLinkDeclImpl : XBRLXLinkDecl
	{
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
				// Same validation and error id as XBRLLocatorImpl.Role; the role is stored only if
				// the call returns.
				XMLSchemaValidator.validateTypeDefinition(errorId, value, false);
				this.role = value;
			}
		}
	
		// 所属のDocumentInformationインスタンス
		private DocumentInformation ldInfo;
	
		public XBRLXLinkDeclImpl(DocumentInformation ldInfo)
		{
			this.ldInfo = ldInfo;

			this.title = null;
			this.role = null;
		}

		public DocumentInformation OwnerDocumentInformation
		{
			get{return this.ldInfo;}
		}

		public XBRLArc createArc(XBRLArcType type)
		{
			XBRLArcImpl impl;

			switch(type)
			{
				case XBRLArcType.ARC_TYPE_PRESENTATION:
					// The presentation, calculation, definition, label and reference arcs come
					// from the taxonomy namespace; only the footnote arc comes from the instance
					// namespace.
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.PresentationArcImpl(this);
					break;
				case XBRLArcType.ARC_TYPE_CALCULATION:
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.CalculationArcImpl(this);
					break;
				case XBRLArcType.ARC_TYPE_DEFINITION:
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.DefinitionArcImpl(this);
					break;
				case XBRLArcType.ARC_TYPE_LABEL:
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.LabelArcImpl(this);
					break;
				case XBRLArcType.ARC_TYPE_REFERENCE:
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.ReferenceArcImpl(this);
					break;
				case XBRLArcType.ARC_TYPE_FOOTNOTE:
					impl = new com.pelvitia.xml.xbrl.datamodel.impl.instance.FootnoteArcImpl(this);
					break;
				// Any other value, such as an undefined enum number, falls to null and is reported
				// as 16647 with the type's ToString text; for an undefined value that text is the
				// number itself.
				default:
					impl = null;
					break;
			}
			if (impl == null)
			{
				string[] messageArgs = new string[] {type.ToString()};

				throw new XBRLDataException(16647, messageArgs, null);
			}
			return impl;
		}

		public XBRLLocator createLocator()
		{
			// Each call returns a new locator owned by this declaration; the declaration keeps no
			// list of the locators it creates.
			return new XBRLLocatorImpl(this);
		} 
	}
}
