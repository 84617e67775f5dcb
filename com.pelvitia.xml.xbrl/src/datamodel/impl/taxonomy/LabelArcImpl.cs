using System.Collections;
using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
using com.pelvitia.xml.xbrl.datamodel.impl.common;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The implemnt class for link:labelArc
	/// </summary>
	[System.Serializable]
	public sealed class LabelArcImpl : XBRLArcImpl, LabelArc
	{
		static private Hashtable arcroleSet;

		// Initialize allowable values of arcrole
		static LabelArcImpl()
		{
			// The table is used as a set: keys and values are the same arc role strings, and only
			// ContainsKey is consulted.
			arcroleSet = new Hashtable();

			arcroleSet[LabelArc_Fields.ARC_ROLE_ELEMENT_LABEL] = LabelArc_Fields.ARC_ROLE_ELEMENT_LABEL;
			arcroleSet[LabelArc_Fields.ARC_ROLE_LABEL_ELEMENT] = LabelArc_Fields.ARC_ROLE_LABEL_ELEMENT;
		}

		/// <summary>
		/// The arc role.\n
		/// </summary>
		public override string ArcRole
		{
			get
			{
				return base.ArcRole;
			}
			set
			{
				// A null role is let through and passed to the base setter; any non-null role
				// outside the two label arc roles is rejected before the base value changes.
				if(value != null && arcroleSet.ContainsKey(value) == false )
				{
					string[] sparam = {value};
					object[] lparam = {this, value};
					throw new XBRLDataException(XBRLDataException.IN_ARG_IS_INVALID_VALUE, 
						sparam, lparam);
				}

				base.ArcRole = value;
			}
		}

		/// <summary>
		/// The arc type which indicates 'label'\n
		/// @see #LABEL
		/// </summary>
		public override XBRLArcType ArcType
		{
			get
			{
				return XBRLArcType.ARC_TYPE_LABEL;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xlDeclInfo">XLink declaration information</param>
		/// <exception cref="java.lang.NullPointerException">
		/// <tt>xlDeclInfo</tt> is null
		/// </exception>
		[System.CLSCompliant(false)]
        public LabelArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo)
		{
		}
	}
}
