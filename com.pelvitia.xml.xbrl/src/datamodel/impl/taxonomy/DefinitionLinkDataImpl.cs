using System;

using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The base interface for definition link implementation
	/// </summary>
	[Serializable]
	public sealed class DefinitionLinkDataImpl : RelationLinkDataImpl, DefinitionLinkData
	{
		/// <summary>
		/// Resource bundle to manage error message.
		/// </summary>
        internal static ResourceBundle res =
            ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");

		/// <summary>
		/// The link data type which indicates 'definition'\n
		/// @see #DEFINITION
		/// </summary>
		public override XBRLLinkDataType LinkDataType
		{
			get
			{
				return XBRLLinkDataType.LINK_DATA_TYPE_DEFINITION;
			}
		}

		/// <summary>
		/// Constructor\n
		/// </summary>
		/// <param name="xbrlDoc">The owner XBRL document</param>
		[System.CLSCompliant(false)]
        public DefinitionLinkDataImpl(XBRLDocument xbrlDoc) : base(xbrlDoc)
		{
		}

		/// <summary>
		/// Inserts the specified link data into child. If the link data which should\n
		/// be inserted exists before insertion, nothing are done\n
		/// </summary>
		/// <param name="child">The link data which should be inserted to child</param>
		/// <param name="childRef">
		/// The new link data is added directly after this link data. If set\n
		/// null, the item is inserted at tail of child
		/// </param>
		/// <exception cref="XBRLDataException">
		/// <tt>child</tt> doesn't have <tt>DefinitionLink</tt>.
		/// Or <tt>childRef</tt> is needed when specified but wasn't exists.\n
		/// @since 1.3.8 Contain both cases previously expressed\n
		///	by {@link NullPointerException} and {@link IllegalArgumentException}.
		/// </exception>
		public override void insertChild(RelationLinkData child, RelationLinkData childRef)
		{
            // Only definition link data may be nested here; the check runs before the base call so
            // a mismatched child never reaches the shared insertion logic.
            if (child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_DEFINITION)
			{
                // The message argument names the expected link kind, looked up from the resource
                // bundle so the text follows the bundle's locale.
                string[] sparam = { res.getString("definition") };
                throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_1,
					sparam, null);
			}

			base.insertChild(child, childRef);
		}

		/// <summary>
		/// Adds link information. If <tt>linkInfo</tt> already exists,\n
		/// this method is ignored.\n
		/// @since 1.3.8 Change signature: Object -> RelationLinkData\n
		/// </summary>
		/// <param name="child">The child link data</param>
		/// <param name="linkInfo">The link information</param>
		/// <returns>Returns true if <tt>linkInfo</tt> has been added</returns>
		/// <exception cref="java.lang.NullPointerException">Has null arguments</exception>
		/// <exception cref="XBRLDataException">
		///	<tt>child</tt> doesn't have <tt>DefinitionLink</tt> or\n
		///	<tt>linkInfo</tt> is not defined with <tt>DefinitionArc</tt>
		/// </exception>
		public override bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo)
		{ 
			// Both the child's link type and the arc's type are checked before delegating, so the
			// base class only ever records definition arcs under definition link data.
			if ( child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_DEFINITION )
			{
				string[] sparam = {res.getString("definition")};
				throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_1, 
					sparam, null);
			}

			// This reads linkInfo.Arc before any null check of its own, so a null linkInfo fails
			// here rather than in the base method.
			if( linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_DEFINITION )
			{
				string[] sparam = {res.getString("definition")};
				throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_2,
					sparam, null);
			}

			// Returns whatever the base reports; per the contract, false when the same link
			// information was already present.
			return base.addLinkInformation(child, linkInfo);
		}
	}
}
