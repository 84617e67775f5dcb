/*
 * Location test that matches a node location only when its raw node has the stored node type,
 * which is Element by default. Points, ranges and other location types never match.
 */
using System.Xml;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class LTestAsterisk : AbstractLocationTest
	{
		//Attributes
		//##########
		private XmlNodeType principalNodeType;
		internal override short LocationTestKind
		{
			get{return LocationTest.LTEST_KIND_ASTERISK;}
		}

		//Constructors
		//############
		public LTestAsterisk()
		{
			principalNodeType=XmlNodeType.Element;
		}
		internal LTestAsterisk(XmlNodeType principalNodeType)
		{
			this.principalNodeType=principalNodeType;
		}

		//Methods
		//#######
		public override bool equals(Location.Location testLocation) 
		{
			if(Location.Location.LOCATION_TYPE_NODE==testLocation.LocationType)
			{
				XPNode targetNode=(XPNode)testLocation;
				return principalNodeType==targetNode.RawNode.NodeType;
			}
			//not a LOCATION_TYPE_NODE
			return false;
		}
	}
}
