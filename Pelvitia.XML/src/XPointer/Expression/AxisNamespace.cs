/*
 * Builds namespace nodes for an element context. It walks from the element up through its ancestor
 * elements and records, for each prefix, the first xmlns declaration it meets, so the nearest
 * declaration wins. A non-node context, or one whose raw node is not an element, yields nothing.
 */
using System.Collections;
using System.Xml;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The namespace axis: one namespace node for each prefix in scope on an element, the
	/// nearest declaration winning, the xml prefix included and undeclared defaults left out.
	/// </summary>
	internal class AxisNamespace : AxisStep
	{
		private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

		internal static XmlNodeType PrincipalNodeType
		{
			get { return (XmlNodeType)NamespaceNode.NamespaceNode_Fields.NAMESPACE_NODE; }
		}

		internal AxisNamespace(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			if (Location.LOCATION_TYPE_NODE != context.LocationType)
			{
				return;
			}
			XmlElement owner = ((XPNode)context).RawNode as XmlElement;
			if (owner == null)
			{
				return;
			}
			Hashtable seen = new Hashtable();
			seen["xml"] = "http://www.w3.org/XML/1998/namespace";
			for (XmlNode node = owner; node is XmlElement; node = node.ParentNode)
			{
				foreach (XmlAttribute attr in node.Attributes)
				{
					if (XMLNS_URI != attr.NamespaceURI)
					{
						continue;
					}
					// A default declaration (xmlns="...") has no prefix and is keyed by the empty
					// string; xmlns:a="..." is keyed by a.
					string prefix = (attr.Prefix.Length == 0) ? "" : attr.LocalName;
					if (!seen.ContainsKey(prefix))
					{
						seen[prefix] = attr.Value;
					}
				}
			}
			foreach (DictionaryEntry entry in seen)
			{
				string uri = (string)entry.Value;
				// An empty URI, as from xmlns="", makes no node, but its entry still hides outer
				// declarations of that prefix. Nodes come out in Hashtable order, not document
				// order.
				if (uri.Length > 0)
				{
					accept(new XPNodeImpl(new NamespaceNodeImpl(owner, uri, (string)entry.Key)), result);
				}
			}
		}
	}
}
