/*
 * Location test that matches when the location's local part equals the stored local name and the
 * namespaces agree. A null stored namespace requires the location's namespace to be null, and a
 * non-null one requires an equal string.
 */
using System;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class LTestExpandedName : AbstractLocationTest
	{
		//Attributes
		//##########
		private ExpandedName expandedName;
		internal override short LocationTestKind
		{
			get{return LocationTest.LTEST_KIND_EXPNAME;}
		}
		
		//Constructors
		//############
		protected internal LTestExpandedName()
		{
			expandedName=null;
		}
		internal LTestExpandedName(ExpandedName expandedName)
		{
			this.expandedName=expandedName;
		}

		//Methods
		//#######
		public override bool equals(Location.Location testLocation)
		{
			if(!expandedName.LocalName.Equals(testLocation.LocalPart))
			{
				return false;
			}
			String nsURI=expandedName.NamespaceURI;
			String testNSURI=testLocation.NamespaceURI;
			if((null==nsURI && null!=testNSURI) || (null!=nsURI && !nsURI.Equals(testNSURI)))
			{
				return false;
			}
			return true;
		}
	}
}
