/*
 * Abstract document type that exposes an owner element; FuncStringRange casts its constant to
 * XmlNodeType for a case in its node-type switch.
 */
using System.Xml;

namespace Pelvitia.XML.XPointer.Expression
{
	public abstract class NamespaceNode : XmlDocument
	{
		//Attributes
		//##########
		public abstract XmlElement OwnerElement
		{get;}

		public struct NamespaceNode_Fields
		{
			public const int NAMESPACE_NODE=18;
		}
	}
}
