using System.Collections;
using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The implemnt class for link:referenceArc
	///	@since 1.3.8
	/// </summary>
	[System.Serializable]
	public sealed class ReferenceArcImpl : XBRLArcImpl, ReferenceArc
	{
		static private Hashtable arcroleSet;

		// Initialize allowable values of arcrole
		static ReferenceArcImpl()
		{
			arcroleSet = new Hashtable();

			// Four roles are allowed: the reference pair and the actual pair, in both directions.
			arcroleSet[ReferenceArc_Fields.ARC_ROLE_ELEMENT_REFERENCE]  = ReferenceArc_Fields.ARC_ROLE_ELEMENT_REFERENCE;
			arcroleSet[ReferenceArc_Fields.ARC_ROLE_REFERENCE_ELEMENT]  = ReferenceArc_Fields.ARC_ROLE_REFERENCE_ELEMENT;
			arcroleSet[ReferenceArc_Fields.ARC_ROLE_ELEMENT_ACTUAL]     = ReferenceArc_Fields.ARC_ROLE_ELEMENT_ACTUAL;
			arcroleSet[ReferenceArc_Fields.ARC_ROLE_ACTUAL_ELEMENT]     = ReferenceArc_Fields.ARC_ROLE_ACTUAL_ELEMENT;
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
				// A null role is accepted; any other role outside the table throws before the base
				// value is set.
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
		/// The arc type which indicates 'reference'.
		/// </summary>
		public override XBRLArcType ArcType
		{
			get
			{
				return XBRLArcType.ARC_TYPE_REFERENCE;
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
        public ReferenceArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo)
		{
		}
	}
}
