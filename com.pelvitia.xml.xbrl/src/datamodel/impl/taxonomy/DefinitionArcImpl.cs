/*
 * A relation arc whose ArcType reports the definition kind, built from the XLink declaration
 * passed to its base.
 */
using System;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy {
	[Serializable]
	public sealed class DefinitionArcImpl : RelationArcImpl, DefinitionArc {
		public override XBRLArcType ArcType {
			get {
				return XBRLArcType.ARC_TYPE_DEFINITION;
			}
		}
		public DefinitionArcImpl( XBRLXLinkDecl xlDeclInfo ) : base( xlDeclInfo ) {}
	}
}
