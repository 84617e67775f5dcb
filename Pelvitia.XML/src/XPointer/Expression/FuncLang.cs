/*
 * Finds the nearest xml:lang by walking from the context node up through its XPath parents, then
 * compares that value with the argument's string and puts the answer on a copy of ec.
 */
using System;
using System.Xml;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// lang(string): whether the xml:lang in scope on the context node is the language or one of its sub-languages, ignoring case.
	/// </summary>
	internal class FuncLang : ExprFunctionCall
	{
		//Attributes
		//##########
		private Expression arg;
		public override short ResultType
		{
			get{return Expression.TYPE_BOOLEAN;}
		}

		//Constructors
		//############
		internal FuncLang(Expression arg)
		{
			this.arg=arg;
		}

		//Methods
		//#######
		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			string lang=arg.evaluate(ec).ResultAsString;
			string nodeLang=null;
			// Only a node location is searched; an empty context or any non-node location leaves
			// nodeLang null, which gives false.
			if(ec.ContextSize>0 && Location.LOCATION_TYPE_NODE==ec.ContextLocation.LocationType)
			{
				// The loop stops at the first element that carries the attribute, so the innermost
				// one wins.
				for(XmlNode node=((XPNode)ec.ContextLocation).RawNode;node!=null && nodeLang==null;node=XPathNodeUtility.getXPathParentNode(node))
				{
					XmlElement elem=node as XmlElement;
					if(elem!=null && elem.HasAttribute("xml:lang"))
						nodeLang=elem.GetAttribute("xml:lang");
				}
			}
			ExpressionContext ec1=new ExpressionContext(ec);
			// E.g. an xml:lang of en-US matches "en", but "english" does not, because a hyphen
			// must follow the argument.
			ec1.Result_bool=nodeLang!=null && (String.Equals(nodeLang, lang, StringComparison.OrdinalIgnoreCase)
				|| nodeLang.StartsWith(lang+"-", StringComparison.OrdinalIgnoreCase));
			return ec1;
		}
	}
}
