/*
 * Decides whether a location passes a node-type test. A constructor turns a type code into the
 * location kind to accept (node, point or range) and, for nodes, the raw node type to match.
 * equals checks the location kind first and the node type second, and compares a
 * processing-instruction target only when one was given. A location of the point or range kind
 * passes with no further check.
 */
using System;
using System.Xml;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
	internal class LTestNodeType : AbstractLocationTest
	{
		//Attributes
		//##########
		internal const int XPATH_NODE_TYPE_NODE=19;
		/// <summary>
		/// Negative codes select point and range locations rather than node types.
		/// </summary>
		internal const short XPOINTER_NODE_TYPE_POINT=-1;
		internal const short XPOINTER_NODE_TYPE_RANGE=-2;
		/// <summary>
		/// The location kind a tested location must have, chosen in the constructors from the type
		/// code.
		/// </summary>
		private short locationType;
		private short nodeType;
		/// <summary>
		/// The target a processing instruction must have; null lets any processing instruction
		/// match.
		/// </summary>
		private string piTarget;
		internal override short LocationTestKind
		{
			get{return LocationTest.LTEST_KIND_NODETYPE;}
		}
		//Constructors
		//############
		public LTestNodeType()
		{
			nodeType=XPATH_NODE_TYPE_NODE;
			piTarget=null;
		}
		/// <summary>
		/// A target is kept only for the processing-instruction code; for text, comment, whitespace
		/// and the node code it is dropped.
		/// </summary>
		internal LTestNodeType(short nodeType, string piTarget)
		{
			switch(nodeType)
			{
				case (short)XmlNodeType.Text:
				case (short)XmlNodeType.Comment:
				case (short)XmlNodeType.Whitespace:
				case XPATH_NODE_TYPE_NODE:
					locationType=Location.Location.LOCATION_TYPE_NODE;
					this.nodeType=nodeType;
					this.piTarget=null;
					break;
				case (short)XmlNodeType.ProcessingInstruction:
					locationType=Location.Location.LOCATION_TYPE_NODE;
					this.nodeType=nodeType;
					this.piTarget=piTarget;
					break;
				case XPOINTER_NODE_TYPE_POINT:
					locationType=Location.Location.LOCATION_TYPE_POINT;
					this.nodeType=XPATH_NODE_TYPE_NODE;
					break;
				case XPOINTER_NODE_TYPE_RANGE:
					locationType=Location.Location.LOCATION_TYPE_RANGE;
					this.nodeType=XPATH_NODE_TYPE_NODE;
					break;
				default:
					// Codes not listed above, such as element or CDATA, are rejected.
					throw new XPointerException(ErrorCode.FATAL_ERR, 0);
			}
		}
		/// <summary>
		/// Same mapping as the two-argument constructor but with no target, so a
		/// processing-instruction test built here accepts every processing instruction.
		/// </summary>
		internal LTestNodeType(short nodeType)
		{
			switch(nodeType)
			{
				case (short)XmlNodeType.Text:
				case (short)XmlNodeType.ProcessingInstruction:
				case (short)XmlNodeType.Comment:
				case (short)XmlNodeType.Whitespace:
				case XPATH_NODE_TYPE_NODE:
					locationType=Location.Location.LOCATION_TYPE_NODE;
					this.nodeType=nodeType;
					piTarget=null;
					break;
				case XPOINTER_NODE_TYPE_POINT:
					locationType=Location.Location.LOCATION_TYPE_POINT;
					this.nodeType=XPATH_NODE_TYPE_NODE;
					break;
				case XPOINTER_NODE_TYPE_RANGE:
					locationType=Location.Location.LOCATION_TYPE_RANGE;
					this.nodeType=XPATH_NODE_TYPE_NODE;
					break;
				default:
					throw new XPointerException(ErrorCode.FATAL_ERR, 0);
			}
		}

		//Methods
		//#######
		public override bool equals(Location.Location testLocation)
		{
			//if the LOCATION_TYPE is different, return false.
			if(locationType!=testLocation.LocationType)
			{
				return false;
			}
			// Point and range locations skip this block and reach the final true once their kind
			// matches.
			if(Location.Location.LOCATION_TYPE_NODE==testLocation.LocationType)
			{
				XPNode targetNode=(XPNode)testLocation;
				// node() accepts every XPath node kind listed, including namespace nodes, but not
				// CDATA.
				if(XPATH_NODE_TYPE_NODE==nodeType)
				{
					switch(targetNode.RawNode.NodeType)
					{
						case XmlNodeType.Element:
						case XmlNodeType.Attribute:
						case XmlNodeType.Text:
						case XmlNodeType.ProcessingInstruction:
						case XmlNodeType.Comment:
						case XmlNodeType.Document:
						case XmlNodeType.Whitespace:
						case (XmlNodeType)NamespaceNode.NamespaceNode_Fields.NAMESPACE_NODE:
							return true;
						default:
							return false;
					}
				}
				// A differing raw node type fails the test unless the whitespace rule below lets
				// it through.
				if((short)targetNode.RawNode.NodeType!=nodeType)
				{
					// Whitespace nodes count as text for text-type tests, but never for comment or
					// processing-instruction tests.
					if(((short)XmlNodeType.Comment!=nodeType && (short)XmlNodeType.ProcessingInstruction!=nodeType)
						&& XmlNodeType.Whitespace==targetNode.RawNode.NodeType)
						return true;
					return false;
				}
				// Reached only when the raw type equals nodeType, so the cast below is to an
				// actual processing instruction.
				if(((int)XmlNodeType.ProcessingInstruction)==nodeType)
				{
					if(null!=piTarget)
					{
						XmlProcessingInstruction pi=(XmlProcessingInstruction)targetNode.RawNode;
						// string.Equals is ordinal and case-sensitive, so a target differing only
						// in case does not match.
						return piTarget.Equals(pi.Target);
					}
				}
			}
			//all else return true;
			return true;
		}

	}
}
