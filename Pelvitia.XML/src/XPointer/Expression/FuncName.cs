using System;
using System.Xml;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// name(location-set?): the qualified name of the first location.
	/// </summary>
	internal class FuncName : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_STRING;}
		}

		//Constructors
		//############
		internal FuncName(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			Location l=firstLocation(arg, ec);
			ExpressionContext ec1=new ExpressionContext(ec);
			ec1.Result_String=isNamed(l)? l.QName: "";
			return ec1;
		}

		/// <summary>
		/// Whether the location is a node that has a name: an element, an attribute, a processing
		/// instruction or a namespace node.
		/// </summary>
		internal static bool isNamed(Location l)
		{
			if(l==null || Location.LOCATION_TYPE_NODE!=l.LocationType)
				return false;
			switch(((XPNode)l).RawNode.NodeType)
			{
				case XmlNodeType.Element:
				case XmlNodeType.Attribute:
				case XmlNodeType.ProcessingInstruction:
				case (XmlNodeType)NamespaceNode.NamespaceNode_Fields.NAMESPACE_NODE:
					return true;
				default:
					return false;
			}
		}
	}
}
