using System;
using System.Collections;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBase.Resolver.Helper;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Dataset.Helper;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Expression;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Util;

namespace Pelvitia.XML.XPointer.Processor
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// Resolves XPointers against a document: a shorthand pointer (an ID), or a sequence of
	/// scheme parts of which xmlns() binds prefixes for the parts after it, element() and
	/// xpointer() are evaluated, and other schemes are skipped. The first part that identifies
	/// locations gives the result. hereNode is the element holding the pointer and originNode
	/// the element a traversal started from; either may be null.
	/// </summary>
	public class XPointerProcessor
	{
		private XLinkProperties properties;
		// IdIndexHash of each document resolved so far
		private Hashtable idMaps = new Hashtable();

		public XPointerProcessor()
		{
		}

		/// <summary>
		/// The properties; the "id-mode" property decides which attributes are IDs.
		/// </summary>
		public virtual XLinkProperties Properties
		{
			get { return properties; }
			set
			{
				properties = value;
				idMaps.Clear();
			}
		}

		/// <summary>
		/// The element with the ID when the pointer is a shorthand pointer; null when it is not
		/// one or no element has the ID.
		/// </summary>
		public virtual NodeSet retrieveNodesWithShorthand(String xpointer, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			if (!Utils.isNCName(xpointer))
			{
				return null;
			}
			XmlElement elem = getIdMap(doc).getElement(xpointer);
			if (elem == null)
			{
				return null;
			}
			NodeSetImpl nodes = new NodeSetImpl();
			nodes.add(elem);
			return nodes;
		}

		/// <summary>
		/// The nodes the pointer identifies; a point or range stands for the container of its
		/// start point.
		/// </summary>
		public virtual NodeSet retrieveNodes(String xpointer, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			LocationSet locations = retrieveLocations(xpointer, doc, hereNode, originNode);
			NodeSetImpl nodes = new NodeSetImpl();
			for (int i = 0; i < locations.size(); i++)
			{
				Location l = locations.getLocation(i);
				nodes.add((Location.LOCATION_TYPE_NODE == l.LocationType) ? ((XPNode)l).RawNode : l.StartingPoint.Container);
			}
			return nodes;
		}

		/// <summary>
		/// The first node the pointer identifies, in document order.
		/// </summary>
		public virtual XmlNode retrieveFirstNode(String xpointer, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			NodeSet nodes = retrieveNodes(xpointer, doc, hereNode, originNode);
			return (nodes.Length > 0) ? nodes.item(0) : null;
		}

		/// <summary>
		/// The locations the pointer identifies. A pointer that is not well-formed throws a
		/// syntax error; one that identifies nothing throws the error of its last evaluated part,
		/// or 8231.
		/// </summary>
		public virtual LocationSet retrieveLocations(String xpointer, XmlDocument doc, XmlNode hereNode, XmlNode originNode)
		{
			if (xpointer == null || xpointer.Trim().Length == 0)
			{
				throw new XPointerException(ErrorCode.SYNTAX_ERR, 4101);
			}
			IdIndexHash idMap = getIdMap(doc);
			if (Utils.isNCName(xpointer))
			{
				XmlElement elem = idMap.getElement(xpointer);
				if (elem == null)
				{
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8231);
				}
				LocationSet set = AbstractSchemeBasedProcessor.CreateLocationSet();
				set.addLocation(new Pelvitia.XML.XPointer.Location.Helper.XPNodeImpl(elem));
				return set;
			}
			NamespaceBindingMap map = new NamespaceBindingMap();
			XPointerException error = null;
			foreach (String[] part in parseParts(xpointer))
			{
				AbstractSchemeBasedProcessor scheme;
				switch (part[0])
				{
					case "xmlns":
						int eq = part[1].IndexOf('=');
						if (eq > 0 && Utils.isNCName(part[1].Substring(0, eq).Trim()))
						{
							map.bind(part[1].Substring(0, eq).Trim(), part[1].Substring(eq + 1).Trim());
						}
						continue;
					case "element":
						scheme = new ElementSchemeProcessor(map, properties, idMap);
						break;
					case "xpointer":
						scheme = new XPointerSchemeProcessor(map, properties, idMap);
						break;
					default:
						continue;
				}
				try
				{
					LocationSet set = scheme.retrieve(part[1], doc, hereNode, originNode);
					if (set.size() > 0)
					{
						return set;
					}
				}
				catch (XPointerException e)
				{
					error = e;
				}
			}
			throw (error != null) ? error : new XPointerException(ErrorCode.SEMANTIC_ERR, 8231);
		}

		private IdIndexHash getIdMap(XmlDocument doc)
		{
			IdIndexHash idMap = (IdIndexHash)idMaps[doc];
			if (idMap == null)
			{
				idMap = new IdIndexHash(doc, IdIndexHash.isLooseMode(properties));
				idMaps[doc] = idMap;
			}
			return idMap;
		}

		/// <summary>
		/// Splits a scheme-based pointer into its parts, each the scheme name and the unescaped
		/// scheme data.
		/// </summary>
		private static ArrayList parseParts(String xpointer)
		{
			ArrayList parts = new ArrayList();
			int i = 0;
			int n = xpointer.Length;
			while (true)
			{
				while (i < n && " \t\r\n".IndexOf(xpointer[i]) >= 0)
				{
					i++;
				}
				if (i >= n)
				{
					return parts;
				}
				int open = xpointer.IndexOf('(', i);
				String name = (open < 0) ? "" : xpointer.Substring(i, open - i);
				int colon = name.IndexOf(':');
				if (!(Utils.isNCName(name) || (colon > 0 && Utils.isNCName(name.Substring(0, colon)) && Utils.isNCName(name.Substring(colon + 1)))))
				{
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
				}
				StringBuilder data = new StringBuilder();
				int depth = 1;
				for (i = open + 1; i < n; i++)
				{
					char c = xpointer[i];
					if (c == '^')
					{
						if (i + 1 >= n || "()^".IndexOf(xpointer[i + 1]) < 0)
						{
							throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
						}
						data.Append(xpointer[++i]);
						continue;
					}
					if (c == '(')
					{
						depth++;
					}
					else if (c == ')' && --depth == 0)
					{
						break;
					}
					data.Append(c);
				}
				if (depth != 0)
				{
					throw new XPointerException(ErrorCode.SYNTAX_ERR, 4102);
				}
				i++;
				parts.Add(new String[] { name, data.ToString() });
			}
		}
	}
}
