using System;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// <tt>link:presentationArc</tt> implementation
	/// </summary>
	[Serializable]
	public sealed class PresentationArcImpl : RelationArcImpl, PresentationArc
	{
		/// <summary>
		/// Order of this arc
		/// </summary>
		private double order;

		/// <summary>
		/// Order of this arc
		/// </summary>
		public double Order
		{
			get
			{
				return order;
			}
			set // throws XBRLDataException
			{
				// The order must be finite and not negative; zero is allowed. A rejected value
				// leaves the old order unchanged.
				if( value < 0 || Double.IsInfinity(value) || Double.IsNaN(value) )
				{
					object[] lparam = {this, value};
					throw new XBRLDataException(4100, 
						null, lparam);
				}

				order = value;
			}
		}

		/// <summary>
		/// Arc type.
		/// </summary>
		public override XBRLArcType ArcType
		{
			get
			{
				return XBRLArcType.ARC_TYPE_PRESENTATION;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xlDeclInfo">XLink declaration information</param>
		/// <exception cref="java.lang.NullPointerException">
		///	<tt>xlDeclInfo</tt> is null
		/// </exception>
		[System.CLSCompliant(false)]
        public PresentationArcImpl(XBRLXLinkDecl xlDeclInfo) : base(xlDeclInfo)
		{
			// New arcs start with order 1 until one is set.
			order = 1;
		}
	}
}
