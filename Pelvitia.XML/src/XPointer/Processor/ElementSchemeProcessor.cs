using System;
using System.Xml;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Expression;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;
using Pelvitia.XML.XPointer.Util;

namespace Pelvitia.XML.XPointer.Processor
{
	/// <summary>
	/// The element() scheme: an optional ID followed by a child sequence such as "/1/2", each
	/// number counting the element children from 1.
	/// </summary>
	internal sealed class ElementSchemeProcessor : AbstractSchemeBasedProcessor
	{
		private IdIndexHash idMap;

		internal ElementSchemeProcessor(NamespaceBindingMap map, XLinkProperties properties, IdIndexHash idMap)
			: base(map, properties)
		{
			this.idMap = idMap;
		}

		public override string SchemeName
		{
			get { return "element"; }
		}

		/// <summary>
		/// A set of the one element found, or an empty set. Data that is not an NCName and
		/// child sequence throws a syntax error (4102).
		/// </summary>
		public override LocationSet retrieve(String schemeData, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			LocationSetImpl result = CreateLocationSet();
			string[] steps = schemeData.Split('/');
			XmlNode current;
			if (steps[0].Length > 0)
			{
				if (!Pelvitia.XML.XBase.Resolver.Helper.Utils.isNCName(steps[0]))
				{
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
				}
				current = idMap.getElement(steps[0]);
			}
			else
			{
				if (steps.Length < 2)
				{
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
				}
				current = doc;
			}
			for (int i = 1; i < steps.Length && current != null; i++)
			{
				int position;
				if (!Int32.TryParse(steps[i], System.Globalization.NumberStyles.None, null, out position) || position < 1)
				{
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
				}
				XmlNode child = current.FirstChild;
				for (; child != null; child = child.NextSibling)
				{
					if (child.NodeType == XmlNodeType.Element && --position == 0)
					{
						break;
					}
				}
				current = child;
			}
			if (current != null)
			{
				result.addLocation(new XPNodeImpl(current));
			}
			return result;
		}
	}
}
