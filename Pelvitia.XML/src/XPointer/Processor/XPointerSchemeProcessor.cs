using System;
using System.Xml;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Expression;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Util;

namespace Pelvitia.XML.XPointer.Processor
{
	using Expression = Pelvitia.XML.XPointer.Expression.Expression;

	/// <summary>
	/// The xpointer() scheme: an XPath expression with the XPointer additions, evaluated with the
	/// document as context; it must give a location-set.
	/// </summary>
	internal sealed class XPointerSchemeProcessor : AbstractSchemeBasedProcessor
	{
		private IdIndexHash idMap;

		internal XPointerSchemeProcessor(NamespaceBindingMap map, XLinkProperties properties, IdIndexHash idMap)
			: base(map, properties)
		{
			this.idMap = idMap;
		}

		public override string SchemeName
		{
			get { return "xpointer"; }
		}

		public override LocationSet retrieve(String schemeData, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			XPointerParser parser = new XPointerParser(new VariableManager(NamespaceBindingMap), Properties, idMap);
			Expression expr = parser.parse(schemeData);
			ExpressionContext result = expr.evaluate(new ExpressionContext(doc, hereNode, originNode));
			return result.ResultAsLocationSet;
		}
	}
}
