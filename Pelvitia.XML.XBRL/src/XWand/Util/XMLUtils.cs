using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBase.Resolver;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Util
{


	/// <summary>
	///   <para lang="ja">XML操作支援クラスです。</para>
	///   <para lang="en">This is a support class for XML operation.</para>
	/// </summary>
	public abstract class XMLUtils
	{

	    //==========================================================
	    // static define variables
	    //==========================================================

	    private const String XML_NS_URI   = "http://www.w3.org/XML/1998/namespace";
		private const String XMLNS_NS_URI = "http://www.w3.org/2000/xmlns/";
		private const String XWAND_NS_URI = "http://www.xwand-vendor.example/2003/xwand";

		private const String W_EMPTY      = "";
		private const String W_XML        = "xml";
		private const String W_XMLNS      = "xmlns";
		private const String W_XMLNSC     = "xmlns:";
	    private const String W_FJ_XWAND	  = "fj:xwand";

	    //==========================================================
		// static member variables
		//==========================================================

		private static readonly HashSetSupport xmlSet = new HashSetSupport();
		private static readonly HashSetSupport xmlnsSet = new HashSetSupport();
		private static readonly HashSetSupport xmlNsURISet = new HashSetSupport();
		private static readonly HashSetSupport xmlnsNsURISet = new HashSetSupport();
		private static readonly HashSetSupport schemaQNameAttrSet = new HashSetSupport();
	    private static readonly String[] SCHEMA_QNAME_ATTRS = new [] {"ref","type",
	        "substitutionGroup","base","refer", "itemType"};
		private static DocumentBuilder m_parser;
		private static Transformer m_transformer;
		private static readonly XMLBaseResolver m_xbResolver = new XMLBaseResolver(XML_NS_URI);
	    private static readonly NodeTypeResolver m_defaultNodeTypeResolver = new DefaultNodeTypeResolver();

	    static XMLUtils() {
	        xmlSet.Add(W_XML);
	        xmlnsSet.Add(W_XMLNS);
	        xmlNsURISet.Add(XML_NS_URI);
	        xmlnsNsURISet.Add(XMLNS_NS_URI);

	        m_parser = new DocumentBuilder(false, true, false);
	        m_transformer = new Transformer();

	        for (int i = 0; i < SCHEMA_QNAME_ATTRS.Length; ++i) {
	            schemaQNameAttrSet.Add(SCHEMA_QNAME_ATTRS[i]);
	        }
	    }

	    //==========================================================
		// static methods
		//==========================================================
		/// <summary>
		/// <para lang="ja">すべての与えられたXMLノードのテキスト値とCDATAセクションを結合した文字列を返します。</para>
		/// <para lang="en">This method returns the string that all text values and CDATA sections of node were combined.</para>
		/// </summary>
		/// <param name="node">
		///   <para lang="ja">ノード。</para>
		///   <para lang="en">node.</para>
		/// </param>
		/// <returns>
		///   <para lang="ja">結合された文字列。</para>
		///   <para lang="en">The string that were combined.</para>
		/// </returns>
		public static String	getString(XmlNode node)  {
			if (node == null) {
				return null;
			}
			StringBuilder	strBuf = new StringBuilder();
			embedString(node, strBuf);
			return strBuf.ToString();
		}

		private static void	embedString(XmlNode node, StringBuilder strBuf) {
			if (isTextNode(node)) {
				strBuf.Append(node.Value);
				return;
			}
			for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling) {
				embedString(child, strBuf);
			}
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対してnamespaceURI属性及びlocalName属性で指定された名前を持つ直接の子を返します。</para>
		/// <para lang="en">This method returns elements node that the direct 'children' of node has a name specified by namespaceURI attribute and localName.</para>
		/// </summary>
		public static XmlNodeList getChildElementsByTagNameNS(XmlElement elem, String namespaceURI, String localName) {
			XmlNodeList childList = elem.ChildNodes;
			if (childList.Count > 100) {
				HashSetSupport set = new HashSetSupport();
				set.Add(localName);
				return getChildElementsByTagNameNS(elem, namespaceURI, set);
			} else {
				NodeListImpl	list = new NodeListImpl();
				for (XmlNode node = elem.FirstChild; node != null; node = node.NextSibling) {
					if (node.NodeType == XmlNodeType.Element) {
						if (localName.Equals(node.LocalName) && namespaceURI.Equals(node.NamespaceURI)) {
							list.add(node);
						}
					}
				}
				return list;
			}
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対してnamespaceURI属性及びlocalName属性で指定された名前を持つ直接の子を返します。</para>
		/// <para lang="en">This method returns elements node that the direct 'children' of node has a name specified by namespaceURI attribute and localName.</para>
		/// </summary>
		public static XmlNodeList getChildElementsByTagNameNS(XmlElement elem, String namespaceURI, SetSupport localNameSet) {
			NodeListImpl	list = new NodeListImpl();
			for (XmlNode node = elem.FirstChild; node != null; node = node.NextSibling) {
				if (node.NodeType == XmlNodeType.Element) {
					if (localNameSet.Contains(node.LocalName) && namespaceURI.Equals(node.NamespaceURI)) {
						list.add(node);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対して qName属性で指定された名前から、接頭辞を返します。</para>
		/// <para lang="en">This method returns prefix from the name specified by qname attribute to a node.</para>
		/// </summary>
		public static String getNamespacePrefix(String qName) {
		    var index = qName.IndexOf(':');
		    if (index < 0) {
				return W_EMPTY;
			} else {
				return qName.Substring(0, index);
			}
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対して qName属性で指定された名前から、ローカル名を返します。</para>
		/// <para lang="en">This method returns local name from the name specified by qname attribute to a node.</para>
		/// </summary>
		public static String getLocalName(string qName) {
		    var index = qName.IndexOf(':');
		    if (index < 0) {
				return qName;
			} else {
				return qName.Substring(index + 1, qName.Length - (index + 1));
			}
		}

		/// <summary>
		/// <para lang="ja">名前空間プレフィクスから名前空間URIを解決して、名前空間URIを返します。</para>
		/// <para lang="en">This method returns namespace URI from the namespace prefix.</para>
		/// </summary>
		public static String getNamespaceURI(XmlElement elem, String prefix) {
			int	prefixLength = prefix.Length;
			if (String.Equals(prefix, W_XML)) {
				return XML_NS_URI;
			} else if (String.Equals(prefix, W_XMLNS)) {
				return XMLNS_NS_URI;
			} else {
				XmlNode	node = elem;
				while ((node != null) && (node.NodeType == XmlNodeType.Element)) {
					XmlElement	currElem = (XmlElement)node;
					var attr = prefixLength > 0 ? currElem.GetAttributeNode(prefix, XMLNS_NS_URI) : currElem.GetAttributeNode(W_XMLNS);
					if (attr != null) {
						return attr.Value;
					}
					node = node.ParentNode;
				}
			}
			return null;
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対して名前空間和集合合成診断とそのテキスト表現への除去を行います。
		/// 再帰的に自分自身を呼び出して処理します。</para>
		/// <para lang="en">This method perform union namespace composite diagnosis and removal to the text representation, to a node.
		/// This method call itself recursively.</para>
		/// </summary>
		public static XmlElement optimizeNamespace(XmlNode node)  {
			return optimizeNamespace(node, null);
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対して名前空間和集合合成診断とそのテキスト表現への除去を行います。
		/// 再帰的に自分自身を呼び出して処理します。</para>
		/// <para lang="en">This method perform union namespace composite diagnosis and removal to the text representation, to a node.
		/// This method call itself recursively.</para>
		/// </summary>
		public static XmlElement optimizeNamespace(XmlNode node, NodeTypeResolver resolver) {
			// optimizeNamespace walks the tree depth first and returns the first element whose
			// prefix cannot be bound without clashing; null means every element and attribute
			// below node now has its namespace declared where it is needed.
			if (resolver == null) {
				resolver = m_defaultNodeTypeResolver;
			}

			if (node.NodeType == XmlNodeType.Element) {
				XmlElement	elem = (XmlElement)node;
				String	prefix = Utils.getNonNullString(elem.Prefix);
				String	uri = Utils.getNonNullString(elem.NamespaceURI);

				if (uri.Length > 0) {
					if (prefix.Length == 0) {
						// A default declaration on this element that binds a different URI than
						// the element's own means the element cannot be fixed in place, so the
						// walk stops and reports it.
						if (!removeDefaultNamespaceDecl(elem, uri)) {
							return elem;
						}
					} else {
						if (!removeNamespaceDecl(elem, uri, prefix)) {
							return elem;
						}
					}
					// The declaration is re-created only when the nearest in-scope binding for
					// this prefix differs; an identical binding inherited from an ancestor is left
					// to serve.
					if (!isSameNsDeclDefinedInAncestor(elem, uri, prefix)) {
						if (!embedNamespaceDecls(elem, elem, uri, prefix, resolver)) {
							return elem;
						}
					}
				}

				XmlNamedNodeMap	attrMap = elem.Attributes;
				// The loop runs backwards because matching xmlns attributes are removed from the
				// map while it is walked; a forward index would skip the attribute that slides
				// into a removed slot.
				for (int i = attrMap.Count - 1; i >= 0; i--) {
					XmlAttribute	attr = (XmlAttribute)attrMap.Item(i);
					String	attrPrefix = Utils.getNonNullString(attr.Prefix);
					String	attrNsURI = Utils.getNonNullString(attr.NamespaceURI);
					String	attrName = attr.LocalName ?? attr.Name;
					String	attrValue = attr.Value;
					//	name space URI exists. 
					if (attrNsURI.Length > 0) {
						if (isXmlnsNsURI(attrNsURI)) { // xmlns 
							// An empty default declaration (xmlns="") is kept as written, since it
							// undeclares the default namespace and has no URI to hoist.
							if (attrPrefix.Length == 0) { //  A prefix is unprovided xmlns="http://...". 
								if (attrValue.Length > 0) {
									elem.RemoveAttributeNode(attr);
									if (!isSameNsDeclDefinedInAncestor(elem, attrValue, attrPrefix)) {
										if (!embedNamespaceDecls(elem, elem, attrValue, attrPrefix, resolver)) {
											return elem;
										}
									}
								}
							} else { //  There is a prefix. xmlns:seisa="http://...". 
								// For a prefixed declaration the local name is the prefix itself,
								// so attrName rather than attrPrefix (always "xmlns" here) is
								// passed on.
								elem.RemoveAttributeNode(attr);
								if (!isSameNsDeclDefinedInAncestor(elem, attrValue, attrName)) {
									if (!embedNamespaceDecls(elem, elem, attrValue, attrName, resolver)) {
										return elem;
									}
								}
							}
						} else if (!isXmlNsURI(attrNsURI)) { // Not an attribute in the xml namespace.
							if (attrPrefix.Length == 0) { //  There is no prefix of an attribute. 
								if (!removeDefaultNamespaceDecl(elem, attrNsURI)) {
									return elem;
								}
							} else { //  There is a prefix of an attribute. 
								if (!removeNamespaceDecl(elem, attrNsURI, attrPrefix)) {
									return elem;
								}
							}
							if (!isSameNsDeclDefinedInAncestor(elem, attrNsURI, attrPrefix)) {
								if (!embedNamespaceDecls(elem, elem, attrNsURI, attrPrefix, resolver)) {
									return elem;
								}
							}
						}
					}
				}
			}
			// Children are checked only when this element raised no conflict; the first
			// conflicting descendant ends the whole walk.
			XmlNodeList	list = node.ChildNodes;
			for (int i = 0, size = list.Count; i < size; i++) {
				XmlNode	child = list.Item(i);
				XmlElement	result = optimizeNamespace(child, resolver);
				if (result != null) {
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// <para lang="ja">要素属性上の既定名前空間宣言を除去し、名前空間URIを焼きこみます。</para>
		/// <para lang="en">This method remove default namespace declaration in the element attribute and bakes in a namespace URI.</para>
		/// </summary>
		private static bool removeDefaultNamespaceDecl(XmlElement elem, String nsURI) {
			XmlAttribute	attr = elem.GetAttributeNode(W_XMLNS);
			if (attr != null) {
				if (!attr.Value.Equals(nsURI)) {
					return false;
				}

				elem.RemoveAttributeNode(attr);
			}
			return true;
		}

		/// <summary>
		/// <para lang="ja">要素属性上の名前空間宣言を除去し、名前空間URIを焼きこみます。</para>
		/// <para lang="en">This method remove namespace declaration in the element attribute and bakes in a namespace URI.</para>
		/// </summary>
		private static bool removeNamespaceDecl(XmlElement elem, String nsURI, String prefix) {
			XmlAttribute	attr = elem.GetAttributeNode(prefix, XMLNS_NS_URI);
			if (attr != null) {
				if (!attr.Value.Equals(nsURI)) {
					return false;
				}

				elem.RemoveAttributeNode(attr);
			}
			return true;
		}

		/// <summary>
		/// <para lang="ja">ノード以下に対して名前空間各属性の和集合合成を行います。</para>
		/// <para lang="en">This method perform union composite of namespace attribute to a node.</para>
		/// </summary>
		private static bool	embedNamespaceDecls(XmlNode orgNode, XmlNode node, String nsURI, String prefix, NodeTypeResolver resolver) {
			// embedNamespaceDecls climbs from node toward the root and tries to place the
			// declaration on the highest ancestor where it would not change any other use of the
			// prefix. It returns false at the document node, so the top call places it on the
			// lowest element that is still valid.
			if (node == null || node.NodeType == XmlNodeType.Document) {
				return false;
			}
			// A descendant of this ancestor, other than the element being fixed, that already uses
			// the prefix for another URI would be rebound by a higher declaration, so placement
			// stops below here.
			if (isSamePrefixUsedInDescendant(orgNode, node, nsURI, prefix, resolver)) {
				return false;
			}
			if (isSamePrefixDefined(node, nsURI, prefix)) {
				return false;
			}
			XmlNode	parent = node.ParentNode;
			// The parent is tried first, so a declaration that fits further up wins and this
			// element gets none.
			if (embedNamespaceDecls(orgNode, parent, nsURI, prefix, resolver)) {
				return true;
			}
			if (node.NodeType != XmlNodeType.Element) {
				return false;
			}
			XmlElement	elem = (XmlElement)node;
			// GetAttribute returns an empty string when the attribute is missing, so an empty
			// value here means the prefix is not declared on this element.
			String	currNsURI
				= prefix.Length == 0
					? elem.GetAttribute(W_XMLNS)
					: elem.GetAttribute(prefix, XMLNS_NS_URI);
			if (currNsURI.Length == 0) {
				if (prefix.Length == 0) {
					SetAttribute(elem, W_XMLNS, XMLNS_NS_URI, nsURI);
				} else {
					SetAttribute(elem, W_XMLNSC + prefix, XMLNS_NS_URI, nsURI);
				}
				return true;
			} else if (currNsURI.Equals(nsURI)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// The attribute is appended with an explicit namespace, so xmlns declarations land in the
		/// xmlns namespace and the lookups by (prefix, XMLNS_NS_URI) find them later.
		/// </summary>
		public static void SetAttribute(XmlElement elem, string name, string ns, string value) {
		    var newAttr = elem.OwnerDocument.CreateAttribute(name, ns);
            newAttr.Value = value;
            elem.Attributes.Append(newAttr);
		}

		/// <summary>
		/// <para lang="ja">要素属性上において現在定義されている名前空間宣言が属しているかを返します。</para>
		/// <para lang="en">This method returns whether the namespace declaration that is defined currently on the element attribute belongs.</para>
		/// </summary>
		private static bool	isSameNsDeclDefinedInAncestor(XmlElement elem, String nsURI, String prefix) {
			String	currNsURI = Utils.getNonNullString(getNamespaceURI(elem, prefix));
			return currNsURI.Equals(nsURI);
		}

		/// <summary>
		/// <para lang="ja">要素属性上において現在定義されている名前空間宣言が属しているかを返します。</para>
		/// <para lang="en">This method returns whether the namespace declaration that is defined currently on the element attribute belongs.</para>
		/// </summary>
		private static bool	isSamePrefixUsedInDescendant(XmlNode orgNode, XmlNode node, String nsURI, String prefix,
		                                                 NodeTypeResolver resolver) {
			// The element being fixed is skipped, together with its subtree, because its own
			// bindings are the ones being moved.
			if (orgNode == node) {
				return false;
			}
			if (node.NodeType == XmlNodeType.Element) {
				String	nodePrefix = Utils.getNonNullString(node.Prefix);
				String	uri = Utils.getNonNullString(node.NamespaceURI);
				if (prefix.Equals(nodePrefix) && !nsURI.Equals(uri)) {
					return true;
				}
				// A QName type needs special treatment. 
				if (resolver != null && resolver.isQNameType(node)) {
					String value = getString(node).Trim();
					String valuePrefix = getNamespacePrefix(value);
					if (prefix.Equals(valuePrefix)) {
						String valueUri = Utils.getNonNullString(getNamespaceURI((XmlElement)node, valuePrefix));
						if (!nsURI.Equals(valueUri)) {
							return true;
						}
					}
				}

				XmlNamedNodeMap	attrMap = node.Attributes;
				for (int i = 0, size = attrMap.Count; i < size; i++) {
					XmlAttribute	attr = (XmlAttribute)attrMap.Item(i);
					String	attrPrefix = Utils.getNonNullString(attr.Prefix);
					String	attrURI = Utils.getNonNullString(attr.NamespaceURI);
					if (attrURI.Length > 0 && prefix.Equals(attrPrefix)) {
						// A declaration for this prefix on the descendant shadows any binding from
						// above, so nothing below it is affected and the search reports no clash.
						if (isXmlnsNsURI(attrURI)) {
							return false;
						}

						if (!nsURI.Equals(attrURI)) {
							return true;
						}
					}
					// A QName type needs special treatment. 
					if (resolver != null && resolver.isQNameType(attr)) {
						String value = attr.Value.Trim();
						String valuePrefix = getNamespacePrefix(value);
						if (prefix.Equals(valuePrefix)) {
							String valueUri = Utils.getNonNullString(getNamespaceURI((XmlElement)node, valuePrefix));
							if (!nsURI.Equals(valueUri)) {
								return true;
							}
						}
					}

				}
				XmlNodeList	children = node.ChildNodes;
				for (int i = 0, size = children.Count; i < size; i++) {
					XmlNode	child = children.Item(i);
					if (isSamePrefixUsedInDescendant(orgNode, child, nsURI, prefix, resolver)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// <para lang="ja">要素属性上において名前空間宣言が同じプレフィクスに対して既に定義されているかを返します。</para>
		/// <para lang="en">This method returns whether the namespace declaration is already defined on the element attribute by the same prefix.</para>
		/// </summary>
		private static bool	isSamePrefixDefined(XmlNode node, String nsURI, String prefix) {
			// isSamePrefixDefined is true only when this element already binds the prefix to a
			// different URI, which blocks a declaration from going any higher.
			if (node.NodeType != XmlNodeType.Element) {
				return false;
			}
			XmlElement	elem = (XmlElement)node;
			if (nsURI.Length > 0) {
				if (prefix.Length == 0) {
					XmlAttribute	attr = elem.GetAttributeNode(W_XMLNS);
					return attr != null && !attr.Value.Equals(nsURI);
				} else {
					XmlAttribute	attr = elem.GetAttributeNode(prefix, XMLNS_NS_URI);
					return attr != null && !attr.Value.Equals(nsURI);
				}
			}
			return false;
		}

		/// <summary>
		/// <para lang="ja">名前空間宣言を体現させます。</para>
		/// <para lang="en">This method embody the namespace declaration.</para>
		/// </summary>
		public static void	embedNamespaceDeclsOfAncestor(XmlElement elem) {
			// Ancestors are read after the element and existing keys are never overwritten, so the
			// innermost binding of each prefix wins.
			IDictionary	map = getNamespaceBindMap(elem, true);
			// The entries are copied into a separate set before the loop because SetAttribute
			// below changes the element while the bindings are enumerated.
			IEnumerator	mapIterator = new HashSetSupport(map).GetEnumerator();
			while (mapIterator.MoveNext()) {
				DictionaryEntry	entry = (DictionaryEntry)mapIterator.Current;
				String	nsPrefix = (String)entry.Key;
				String	nsURI = (String)entry.Value;
				if (nsPrefix.Length == 0) {
					if (!elem.HasAttribute(W_XMLNS)) {
						elem.SetAttribute(W_XMLNS, XMLNS_NS_URI, nsURI);
					}
				} else {
					if (!elem.HasAttribute(nsPrefix, XMLNS_NS_URI)) {
						elem.SetAttribute(W_XMLNSC + nsPrefix, XMLNS_NS_URI, nsURI);
					}
				}
			}
		}

		/// <summary>
		/// <para lang="ja">与えられたノードから有効な名前空間プレフィックスへの対応表を作ります。</para>
		/// <para lang="en">This method makes the correspondence table to a valid namespace prefix from the given node.</para>
		/// </summary>
		public static IDictionary	getNamespaceBindMap(XmlNode node, bool containsAncestor)  {
			return getNamespaceBindMap(node, containsAncestor, false);
		}

		/// <summary>
		/// <para lang="ja">与えられたノードから有効な名前空間プレフィックスへの対応表を作ります。</para>
		/// <para lang="en">This method makes the correspondence table to a valid namespace prefix from the given node.</para>
		/// </summary>
		public static IDictionary	getNamespaceBindMap(XmlNode node, bool containsAncestor, bool intern) {
			IDictionary	map = new Hashtable();
			embedNamespaceBindMap(node, containsAncestor, intern, map);
			return map;
		}

		private static void	embedNamespaceBindMap(XmlNode node, bool containsAncestor, bool intern, IDictionary nsBindMap) {
			if (node.NodeType == XmlNodeType.Element) {
				XmlElement elem = (XmlElement) node;
				XmlNamedNodeMap attrs = elem.Attributes;
				for (int i = 0, size = attrs.Count; i < size; i++) {
					XmlNode attr = attrs.Item(i);
					String attrURI = attr.NamespaceURI;
					String attrName = attr.LocalName;
					String attrValue = attr.Value;
					// A node from a non-namespace-aware source can report null for both, so the
					// qualified name is used for the check below instead.
					if (attrURI == null && attrName == null) {
						attrName = attr.Name;
					}
					// The map key is the declared prefix, and the empty string stands for the
					// default namespace, as in "xmlns:ab" giving key "ab".
					if (isXmlnsNsURI(attrURI) || (attrURI == null && W_XMLNS.Equals(attrName))) {
						if (!W_XMLNS.Equals(attrName)) { // namespace <> default
							if (!nsBindMap.Contains(attrName)) {
								if (intern) {
									nsBindMap[string.Intern(attrName)] = string.Intern(attrValue);
								} else {
									nsBindMap[attrName] = attrValue;
								}
							}
						} else { // default namespace
							if (!nsBindMap.Contains(W_EMPTY)) {
								if (intern) {
									nsBindMap[W_EMPTY] = string.Intern(attrValue);
								} else {
									nsBindMap[W_EMPTY] = attrValue;
								}
							}
						}
					}
				}
			}
			if (containsAncestor) {
				// The walk ends at the first parent that is not an element, such as the document
				// node.
				XmlElement parent = node.ParentNode is XmlElement ? (XmlElement) node.ParentNode : null;
				if (parent != null) {
					embedNamespaceBindMap(parent, containsAncestor, intern, nsBindMap);
				}
			}
		}

		/// <summary>
		/// <para lang="ja">与えられたノードに辿り着くまでのすべてのxml:baseを処理して、絶対URIを返します。</para>
		/// <para lang="en">This method processes all xml:base's before finding a given node, and returns an absolute URI.</para>
		/// </summary>
		public static String	resolveBaseURI(String docBaseURI, XmlNode node) {
			try {
				// The base address is escaped and made absolute before use; a failure is rethrown
				// as IOException so callers see only I/O errors.
				docBaseURI = Utils.toEscapedAbsoluteURIString(docBaseURI);
			} catch (XBaseException e) {
				throw new IOException(e.Message);
			}
			// The shared resolver holds the document base as state, so setting it and resolving
			// must happen under one lock.
			lock (m_xbResolver) {
				m_xbResolver.DocumentBaseURI = docBaseURI;
				return m_xbResolver.resolveBaseURI(node);
			}
		}

		/// <summary>
		/// <para lang="ja">名前空間プレフィクスからスキーマロケーションのURIを正規化して返します。</para>
		/// <para lang="en">This method normalizes a URI of the schema location from the namespace prefix, and is returned.</para>
		/// </summary>
		public static String normalizeAndEscapeSchemaLocation(String schemaLocation) {
			if (schemaLocation == null) {
				return null;
			}
			// A schemaLocation value is a whitespace-separated list of namespace and location
			// pairs; each token is escaped alone and the list is joined again with single spaces.
			String[] uris = Utils.split(schemaLocation);
			for (int i = 0; i < uris.Length; i++) {
				uris[i] = Utils.toEscapedURIString(uris[i]);
			}
			return Utils.join(uris, " ");
		}

		/// <summary>
		/// <para lang="ja">ドキュメントノードの属性ノード及び子孫ノードを抜き出した、新たなドキュメントノードを作ります。</para>
		/// <para lang="en">This method makes new document node that extracted an attribute node and descendant node of the document node.</para>
		/// </summary>
		public static sbyte[] convertNodeToByteArray(XmlNode node, NodeTypeResolver nodeTypeResolver)  {
			// Only node types that can sit inside an element are wrapped; any other type, such as
			// a document or an attribute, gives null.
			if (node.NodeType == XmlNodeType.Element ||
			    node.NodeType == XmlNodeType.ProcessingInstruction ||
			    node.NodeType == XmlNodeType.Comment ||
			    node.NodeType == XmlNodeType.Text ||
			    node.NodeType == XmlNodeType.CDATA ||
			    node.NodeType == XmlNodeType.Whitespace ||
			    node.NodeType == XmlNodeType.SignificantWhitespace ||
			    node.NodeType == XmlNodeType.EntityReference) {
				XmlDocument doc = newDocument();
				// The node is wrapped in a fj:xwand element so a bare text or comment node still
				// forms a well-formed document; convertByteArrayToNode reads back only the
				// wrapper's first child.
				XmlElement elem = doc.CreateElement(W_FJ_XWAND, XWAND_NS_URI);
				doc.AppendChild(elem);
				elem.AppendChild(doc.ImportNode(node, true));

				// A non-null result names the element whose namespace clash could not be fixed,
				// and serialising it would lose its bindings, so the conversion fails instead.
				XmlElement optimized = optimizeNamespace(elem, nodeTypeResolver);
				if (optimized != null) {
					MessageResolver messageResolver = new UtilMessages();
					String errMsg = messageResolver.getMessage(1) + "'{" + optimized.NamespaceURI + "}" + optimized.LocalName + "'" + messageResolver.getMessage(2);
					throw new IOException(errMsg);
				}
				return convertDocumentToByteArray(doc);
			}
			return null;
		}

		/// <summary>
		/// <para lang="ja">ドキュメントフラグメントノードの子孫ノードを抜き出した、新たなドキュメントフラグメントを作ります。</para>
		/// <para lang="en">This method makes new document fragment that extracted descendant node of the document fragment.</para>
		/// </summary>
		public static XmlNode convertByteArrayToNode(sbyte[] buf) {
			XmlDocument doc = convertByteArrayToDocument(buf);
			XmlElement elem = doc.DocumentElement;
			// Only the first child is returned, so a fragment of several nodes has to go through
			// convertByteArrayToDocumentFragment.
			return elem.FirstChild;
		}

		/// <summary>
		/// <para lang="ja">ドキュメントフラグメントから名前付きノードマップを抜き出した、新たなドキュメントフラグメントを作ります。</para>
		/// <para lang="en">This method makes new document fragment that extracted named node map from the document fragment.</para>
		/// </summary>
		public static sbyte[] convertDocumentFragmentToByteArray(XmlDocumentFragment docFrag, NodeTypeResolver nodeTypeResolver)  {
			XmlDocument doc = newDocument();
			XmlElement elem = doc.CreateElement(W_FJ_XWAND, XWAND_NS_URI);
			doc.AppendChild(elem);
			XmlNode node = docFrag.FirstChild;
			for (; node != null; node = node.NextSibling) {
				elem.AppendChild(doc.ImportNode(node, true));
			}

			XmlElement optimized = optimizeNamespace(elem, nodeTypeResolver);
			if (optimized != null) {
				MessageResolver messageResolver = new UtilMessages();
				string errMsg = messageResolver.getMessage(1) + "'{" + optimized.NamespaceURI + "}" + optimized.LocalName + "'" + messageResolver.getMessage(2);
				throw new IOException(errMsg);
			}
			return convertDocumentToByteArray(doc);
		}

		/// <summary>
		/// <para lang="ja">名前付きノードマップからドキュメントフラグメントを抜き出した、新たなドキュメントフラグメントを作ります。</para>
		/// <para lang="en">This method makes new document fragment that extracted document fragment from named node map.</para>
		/// </summary>
		public static XmlDocumentFragment convertByteArrayToDocumentFragment(XmlDocument doc, sbyte[] buf)  {
			XmlDocument doc0 = convertByteArrayToDocument(buf);
			XmlElement elem = doc0.DocumentElement;
			// The lock covers fragment creation and import because the target XmlDocument is not
			// safe to change from several threads at once.
			lock (doc) {
				XmlDocumentFragment docFrag = doc.CreateDocumentFragment();
				XmlNode node = elem.FirstChild;
				while (node != null) {
					docFrag.AppendChild(doc.ImportNode(node, true));
					node = node.NextSibling;
				}
				return docFrag;
			}
		}

		/// <summary>
		/// <para lang="ja">ドキュメントをバイト配列に変換して返します。</para>
		/// <para lang="en">This method converts the document into a byte sequence, and returned.</para>
		/// </summary>
		public static sbyte[] convertDocumentToByteArray(XmlDocument doc)  {
			MemoryStream	os = new MemoryStream();
			Source	source = new DOMSource(doc);
			Result	result = new StreamResult(os);
			try {
				// The shared transformer is locked because callers on any thread reuse the one
				// static instance.
				lock (m_transformer) {
					m_transformer.transform(source, result);
				}
			} catch (XmlException e) {
                throw e;
			} finally {
				os.Close();
			}
			// MemoryStream.ToArray still works after Close, so the bytes are read after the
			// finally block has run.
			return Support.Support.ToSByteArray(os.ToArray());
		}

		/// <summary>
		/// <para lang="ja">バイト配列をドキュメントに変換して返します。</para>
		/// <para lang="en">This method converts a byte sequence into the document, and returned.</para>
		/// </summary>
		public static XmlDocument convertByteArrayToDocument(sbyte[] buf)  {
			MemoryStream	@is = new MemoryStream(Support.Support.ToByteArray(buf));
			XmlDocument	doc = null;
			try {
				// Both document creation and Load stay inside the lock around the shared builder.
				lock (m_parser) {
					XmlDocument document = m_parser.newDocument();
					document.Load(@is);
					doc = document;
				}
			} catch (XmlException e) {
                // Parse and I/O failures are wrapped as SystemException, so callers never see a
                // checked-style failure from this method.
                throw new SystemException(e.Message, e);
			} catch (IOException e) {
				throw new SystemException(e.Message, e);
			} finally {
				@is.Close();
			}
			return doc;
		}

		/// <summary>
		/// <para lang="ja">DOMソースを文字列リーダーに変換して返します。</para>
		/// <para lang="en">This method converts DOM source into string reader, and returned.</para>
		/// </summary>
		private static TextReader convertDOMSourceToReader(DOMSource source) {
			StringReader	reader = null;
			XmlNode	node = source.Node;
			if (node != null) {
				DOMSource	origSource = new DOMSource(new XmlDocument());
				// The node is deep-cloned under its own lock, and the copy is serialised so the
				// caller's tree is never handled by the transformer.
				lock (node) {
					node = node.CloneNode(true);
				}
				StringWriter	writer = new StringWriter();
				StreamResult	origResult = new StreamResult(source.SystemId);
				try {
					origSource.Node = node;
					origSource.SystemId = source.SystemId;
					origResult.Writer = writer;
					lock (m_transformer) {
						m_transformer.transform(origSource, origResult);
					}
				} catch (XmlException) {
					origResult = null;
				} catch (IOException) {
					origResult = null;
				} finally {
					writer.Close();
				}
				// A transform failure leaves origResult null, so the method returns a null reader
				// rather than partial text.
				if (origResult != null) {
					String	buf = writer.ToString();
					reader = new StringReader(buf);
				}
			}
			return reader;
		}

		/// <summary>
		/// <para lang="ja">新たに入力ドキュメントソースを返します。</para>
		/// <para lang="en">This method returns a new input document source.</para>
		/// </summary>
		public static  XmlDocument newDocument()  {
		    lock (m_parser) {
                return m_parser.newDocument();
			}
		}

		/// <summary>
		/// <para lang="ja">名前空間URIが 'http://www.w3.org/2000/xmlns/' かを返します。</para>
		/// <para lang="en">This method returns whether namespace URI is 'http://www.w3.org/2000/xmlns/'.</para>
		/// </summary>
		private static bool	isXmlnsNsURI(String uri) {
			return uri != null && (xmlnsNsURISet.Contains(uri));
		}

		/// <summary>
		/// <para lang="ja">名前空間URIが 'http://www.w3.org/XML/1998/namespace' かを返します。</para>
		/// <para lang="en">This method returns whether namespace URI is 'http://www.w3.org/XML/1998/namespace'.</para>
		/// </summary>
		private static bool isXmlNsURI(String uri) {
			return uri != null && (xmlNsURISet.Contains(uri));
		}

		/// <summary>
		/// <para lang="ja">入力ドキュメントソースを入力ドキュメントに変換して返します。</para>
		/// <para lang="en">This method converts the input document source to the input document, and returns it.</para>
		/// </summary>
		public static InputSource	sourceToInputSource(Source source) {
			InputSource	input = null;
			if (source != null) {
				String	sysId = source.SystemId;
				input = new InputSource(sysId);
				if (source is StreamSource) {
					StreamSource	streamSource = (StreamSource) source;
					input.setPublicId(streamSource.PublicId);
					TextReader	reader = streamSource.Reader;
					if (reader != null) {
						bool	readable = false;
						try {
						    // Peek is used as a probe; a failure is rethrown only when there is no
						    // system id to fall back on, otherwise the reader is dropped.
						    readable = reader.Peek() != -1;
						} catch (IOException ioe1) {
							if (sysId == null) {
								throw ioe1;
							}
							reader = null;
						}
					}
					input.setCharacterStream(reader);
					Stream is0 = streamSource.InputStream;
					if (is0 != null) {
						try {
                            // Reading Length and Position probes whether the stream can be used; a
                            // stream that throws is dropped in favour of the system id, in the
                            // same way as the reader above.
                            if (is0.CanSeek) {
                                long readableSize = is0.Length - is0.Position;
                                int readableSizeInt = (int) readableSize;
                            }
						} catch (IOException ioe2) {
							if (sysId == null) {
								throw ioe2;
							}
							is0 = null;
						}
					}
					input.setByteStream(is0);
					// The stream is opened from the system id only when neither probe left a
					// usable stream and the id is an http address.
					if (input.getSystemId() != null && input.getByteStream() == null && input.getCharacterStream() == null) {
						String	system_id = input.getSystemId();
						if (system_id.StartsWith("http://")) {
							try {
								Uri	url = new Uri(system_id, true);
								Stream	@is = new BufferedStream(Utils.openStreamGZIP(url));
								input.setByteStream(@is);
							} catch (UriFormatException e) {
								throw new IOException(e.ToString(), e);
							}
						}
					}
					return input;
				} else if (source is DOMSource) {
					input.setCharacterStream(convertDOMSourceToReader((DOMSource) source));
				} else if (source is SAXSource) {
					SAXSource	saxSource = (SAXSource) source;
					input = saxSource.InputSource;
				}
			}
			return input;
		}

		/// <summary>
		/// <para lang="ja">空のノードリストを返します。</para>
		/// <para lang="en">This method returns an empty node list.</para>
		/// </summary>
		public static XmlNodeList createEmptyNodeList()
		{
			return new EmptyNodeList();
		}

		/// <summary>
		/// <para lang="ja">ノードリストを結合して返します。</para>
		/// <para lang="en">This method joins and returns node list.</para>
		/// </summary>
		public static XmlNodeList createJointNodeList(XmlNodeList nodeListA, XmlNodeList nodeListB)
		{
			return new JointNodeList(nodeListA, nodeListB);
		}

		/// <summary>
		/// <para lang="ja">展開された名前を返します。</para>
		/// <para lang="en">This method returns a developed name.</para>
		/// </summary>
		public static String getExpandedName(XmlNode domNode)
		{
			String	str = null;
			if (domNode != null) {
				StringBuilder	expandedName = new StringBuilder();
				String	namespaceURI;
				// The result takes the form "{uri}local"; a null namespace gives the "{}" prefix,
				// so "{}a" and an element in no namespace compare equal.
				if ((namespaceURI = domNode.NamespaceURI) != null) expandedName.Append('{').Append(namespaceURI).Append('}'); else expandedName.Append("{}");
				String	localName;
				if ((localName = domNode.LocalName) != null) expandedName.Append(localName);
				str = expandedName.ToString();
			}
			// The result is interned so callers may compare expanded names by reference.
			return str != null ? String.Intern(str) : null;
		}

		/// <summary>
		/// <para lang="ja">単体テスト用メソッドです。例外メッセージ生成を確認できます。</para>
		/// <para lang="en">This method is a test method. An exception message production can be checked.</para>
		/// </summary>
		public static void test()
		{
			MessageResolver	messageResolver = new UtilMessages();
			String	errMsg = "'{http://www.hoge.com/}boo'";
			throw new IOException(messageResolver.getMessage(1) + errMsg + messageResolver.getMessage(2));
		}

		/// <summary>
		/// <para lang="ja">ミックスコンテントかをチェクを行います。</para>
		/// <para lang="en">This method performs the check whether it is a mix content.</para>
		/// </summary>
		public static bool hasMixedContent(XmlNode node)
		{
			bool _containsChildElementNode = containsChildElementNode(node);
			// Whitespace-only text does not count as content here, so indentation between child
			// elements still gives element content.
			String str = bindChildTextNodes(node).Trim();
			return _containsChildElementNode && str.Length > 0;
		}

		/// <summary>
		/// <para lang="ja">エレメントコンテントかをチェクを行います。</para>
		/// <para lang="en">This method performs the check whether it is an element content.</para>
		/// </summary>
		public static bool hasElementContent(XmlNode node)
		{
			bool _containsChildElementNode = containsChildElementNode(node);
			String str = bindChildTextNodes(node).Trim();
			return _containsChildElementNode && str.Length == 0;
		}

		/// <summary>
		/// <para lang="ja">テクストコンテントかをチェクを行います。</para>
		/// <para lang="en">This method performs the check whether it is a text content.</para>
		/// </summary>
        public static bool hasTextContent(XmlNode node) {
			bool _containsChildElementNode = containsChildElementNode(node);
			String str = bindChildTextNodes(node);
			// Unlike the two methods above, this one does not trim, so whitespace-only text counts
			// as text content.
			return !_containsChildElementNode && str.Length > 0;
		}

		/// <summary>
		/// <para lang="ja">空のコンテントかをチェクを行います。</para>
		/// <para lang="en">This method performs the check whether it is an empty content.</para>
		/// </summary>
		public static bool hasEmptyContent(XmlNode node)
		{
			bool _containsChildElementNode = containsChildElementNode(node);
			String str = bindChildTextNodes(node);
			return !_containsChildElementNode && str.Length == 0;
		}

		/// <summary>
		/// <para lang="ja">すべて子ノードのテキストノードが一つのテキストノードになるようにします。</para>
		/// <para lang="en">This method makes all child node text nodes become one text node.</para>
		/// </summary>
		public static String bindChildTextNodes(XmlNode node)
		{
			StringBuilder	buf = new StringBuilder();
			XmlNode	child = node.FirstChild;
			while (child != null) {
				if (isTextNode(child)) {
					buf.Append(child.Value);
				} else if (child.NodeType == XmlNodeType.EntityReference) {
					// Entity references are expanded in place, so their text is counted as the
					// element's own.
					buf.Append(bindChildTextNodes(child));
				}
				child = child.NextSibling;
			}
			return buf.ToString();
		}

		/// <summary>
		/// <para lang="ja">子ノードにエレメントノードがあるかどうかを返します。</para>
		/// <para lang="en">This method returns whether an element node exists in a child node.</para>
		/// </summary>
		public static bool containsChildElementNode(XmlNode node) {
			XmlNode child = node.FirstChild;
			while (child != null) {
				if (child.NodeType == XmlNodeType.Element) {
					return true;
				} else if (child.NodeType == XmlNodeType.EntityReference) {
					if (containsChildElementNode(child)) {
						return true;
					}
				}
				child = child.NextSibling;
			}
			return false;
		}

		/// <summary>
		/// <para lang="ja">スキーマQName許容属性かを返します。</para>
		/// <para lang="en">This method returns whether it is a schema QName accept-attribute.</para>
		/// </summary>
		public static bool isSchemaQNameAttr(String name)
		{
			return name != null && schemaQNameAttrSet.Contains(name);
		}

		/// <summary>
		/// <para lang="ja">テキストノードかをチェクを行います。</para>
		/// <para lang="en">This method performs the check whether it is a text node.</para>
		/// </summary>
		public static bool hasTextOnly(XmlNode node) {
			if ((node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.DocumentFragment) && node.ChildNodes.Count > 0) {
				for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling) {
					if (child.NodeType != XmlNodeType.Text && child.NodeType != XmlNodeType.CDATA &&
					    child.NodeType != XmlNodeType.Whitespace && child.NodeType != XmlNodeType.SignificantWhitespace) {
						return false;
					}
				}
				return true;
			} else if (isTextNode(node)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// <para lang="ja">指定した属性値を法規化して、返します。</para>
		/// <para lang="en">This method normalizes and returns the attribute value specified.</para>
		/// </summary>
		public static String getAttribute(XmlElement elem, String name) {
			return getAttribute(elem, name, true);
		}

		/// <summary>
		/// <para lang="ja">指定した属性値を返します。</para>
		/// <para lang="en">This method returns the attribute value specified.</para>
		/// </summary>
		public static String getAttribute(XmlElement elem, String name, bool normalize) {
			XmlAttribute attr = elem.GetAttributeNode(name);
			string value = attr != null ? attr.Value : null;
			if (normalize) {
				value = Utils.normalizeSpace(value);
			}
			return value;
		}

		/// <summary>
		/// <para lang="ja">指定した属性値を規則化して返します。</para>
		/// <para lang="en">This method normalizes and returns the attribute value specified.</para>
		/// </summary>
		public static String getAttributeNS(XmlElement elem, String namespaceURI, String localName) {
			return getAttributeNS(elem, namespaceURI, localName, true);
		}

		/// <summary>
		/// <para lang="ja">指定した属性値を返します。</para>
		/// <para lang="en">This method returns the attribute value specified.</para>
		/// </summary>
		public static String getAttributeNS(XmlElement elem, String namespaceURI, String localName, bool normalize) {
			XmlAttribute attr = elem.GetAttributeNode(localName, namespaceURI);
			String value = attr != null ? attr.Value : null;
			if (normalize) {
				value = Utils.normalizeSpace(value);
			}
			return value;
		}

		/// <summary>
		/// <para lang="ja">入力ソースの生成を行います。</para>
		/// <para lang="en">This method creates the input source.</para>
		/// </summary>
		public static  InputSource createInputSource(String sysId)
		{
			InputSource	input = new InputSource(sysId);
			// Only http addresses are opened eagerly; any other id is left for the parser to
			// resolve.
			if (sysId != null && sysId.StartsWith("http://")) {
				try {
					Uri	url = new Uri(sysId, true);
                    Stream @is = new BufferedStream(Utils.openStreamGZIP(url));
                    input.setByteStream(@is);
				} catch (UriFormatException e) {
					throw new IOException(e.ToString(), e);
				}
			}
			return input;
		}

		public static bool isAbsoluteURI(String uri) {
			if (uri == null) {
				return false;
			}
			int length = uri.Length;
			// The scan stops at the first ':' and fails on '/', '?' or '#' before it. An index
			// above 1 requires a scheme of at least two characters, so "c:/x" (index 1) is not
			// absolute, while "ab:x" (index 2) is.
			int index = scan(uri, 0, length, "/?#",":");
			// An index equal to length means no ':' was found.
			return (index > 1) && (index < length);
		}

		private static int scan(String str, int start, int end, String err, String stop) {
			int index = start;
			while (index < end) {
				char c = str[index];
				if (err.IndexOf(c) >= 0)
					return -1;
				if (stop.IndexOf(c) >= 0)
					break;
				index++;
			}
			return index;
		}

		/// <summary>
		/// <para lang="ja">規定値の無いXmlノードの場合はnullを返し、規定値のあるXmlノードの場合には、規定値を返します。</para>
		/// <para lang="en">In the case of XmlNode without specified value, the method returns null and in the case of XmlNode with a specified value, the method returns the specified value.</para>
		/// </summary>
		public static String getNamespaceURI(XmlNode node) {
			return Utils.getNonNullString(node.NamespaceURI);
		}

		/// <summary>
		/// <para lang="ja">規定値の無いXmlノードの場合はnullを返し、規定値のあるXmlノードの場合には、規定値を返します。</para>
		/// <para lang="en">In the case of XmlNode without specified value, the method returns null and in the case of XmlNode with a specified value, the method returns the specified value.</para>
		/// </summary>
		public static String getLocalName(XmlNode node) {
			return node.LocalName != null ? node.LocalName : node.Name;
		}

		/// <summary>
		/// <para lang="ja">elem要素の名前空間プレフィクスのおよび、ローカル名を参照して、elemと共にXMLファイルから出力する名前空間宣言属性の値を決定して返します。</para>
		/// <para lang="en">This method refers to the namespace prefix of elem element and the local name, determines the value of namespace declaration attribute that it outputs from XML file with elem, and returns it.</para>
		/// </summary>
		public static QName getTypeOrBaseType(XmlElement elemElem) {
			String type = Utils.trim(elemElem.GetAttribute(XBRLWords_Fields.W_TYPE));
			if (type.Length > 0) {
				String localName = getLocalName(type);
				String prefix = getNamespacePrefix(type);
				String uri = getNamespaceURI(elemElem, prefix);
				if (uri != null && localName != null) {
					return new QName(uri, localName);
				}
			} else {
				XmlNodeList restrictionNodeList;
				// If the element has no type attribute, the base of the first descendant
				// xsd:restriction is used, and failing that the first xsd:extension.
				// GetElementsByTagName searches all descendants, not only direct children.
				if ((restrictionNodeList = elemElem.GetElementsByTagName(XBRLWords_Fields.W_RESTRICTION, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI)).Count == 0) {
					restrictionNodeList = elemElem.GetElementsByTagName(XBRLWords_Fields.W_EXTENSION, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
				}
				if (restrictionNodeList.Count > 0) {
					XmlElement restrictionElem = (XmlElement) restrictionNodeList.Item(0);
					String baseType = Utils.trim(restrictionElem.GetAttribute(XBRLWords_Fields.W_BASE));
					if (baseType.Length > 0) {
						String localName = getLocalName(baseType);
						String prefix = getNamespacePrefix(baseType);
						String uri = getNamespaceURI(restrictionElem, prefix);
						if (uri != null && localName != null) {
							return new QName(uri, localName);
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// <para lang="ja">ノードリストの内容がエレメントノードのみからなるリストである事を保証したものを返します。</para>
		/// <para lang="en">This method returns guarantee of the content of node list being a list only consisting of element node.</para>
		/// </summary>
		public static XmlNodeList getElementNodeList(XmlNodeList list) {
			// The original list is returned unchanged when it already holds only elements, which
			// avoids a copy in the common case.
			if (!containsNonElementNode(list)) {
				return list;
			}
			int size = list.Count;
            NodeListImpl	newList = new NodeListImpl(size);
			for (int i = 0; i < size; i++) {
				XmlNode	node = list.Item(i);
				if (node.NodeType == XmlNodeType.Element) {
					newList.add(node);
				}
			}
			return newList;
		}

		/// <summary>
		/// <para lang="ja">ノードリストの内容がエレメントノードのみではないリストである事を保証したものを返します。</para>
		/// <para lang="en">This method returns guarantee of the content of node list being a list that is not only element node.</para>
		/// </summary>
		private static bool containsNonElementNode(XmlNodeList list) {
			for (int i = 0, size = list.Count; i < size; i++) {
				XmlNode	node = list.Item(i);
				if (node.NodeType != XmlNodeType.Element) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// <para lang="ja">ノードリストの内容がコメントノードでは無いリストである事を保証したものを返します。</para>
		/// <para lang="en">This method returns guarantee of the content of node list being a list being not a comment node.</para>
		/// </summary>
		public static XmlNodeList getNonCommentNodeList(XmlNodeList list) {
			// The list is returned as is when it holds no comments, so a caller may get the same
			// live list back.
			if (!containsCommentNode(list)) {
				return list;
			}
			int size = list.Count;
            NodeListImpl	newList = new NodeListImpl(size);
			for (int i = 0; i < size; i++) {
				XmlNode	node = list.Item(i);
				if (node.NodeType != XmlNodeType.Comment) {
					newList.add(node);
				}
			}
			return newList;
		}

		/// <summary>
		/// <para lang="ja">ノードリストの内容がコメントノードのみからなるリストである事を保証したものを返します。</para>
		/// <para lang="en">This method returns guarantee of the content of node list being a list only consisting of comment node.</para>
		/// </summary>
		private static bool containsCommentNode(XmlNodeList list) {
			for (int i = 0, size = list.Count; i < size; i++) {
			    var node = list.Item(i);
				if (node.NodeType == XmlNodeType.Comment) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// <para lang="ja">ノードがテキストノードかを返します。</para>
		/// <para lang="en">This method returns whether or not node is a text node.</para>
		/// </summary>
		public static bool isTextNode(XmlNode node) {
			return node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.CDATA || node.NodeType == XmlNodeType.Whitespace || node.NodeType == XmlNodeType.SignificantWhitespace;
		}

		/// <summary>
		/// <para lang="ja">戻り値にXMLスタイルシート宣言がある場合、消去してDocumentを返します。</para>
		/// <para lang="en">This method erases XML style sheet declaration in return value, if exist and returns document.</para>
		/// </summary>
        public static XmlDocument fixXmlDeclaration(XmlDocument doc, Transformer transformer) {
		    var properties = transformer.getOutputProperty();
			String encoding = properties.getProperty("ENCODING");
			String standalone = properties.getProperty("STANDALONE");
			if (encoding == null || encoding.Length == 0) {
				encoding = "UTF-8";
			}
			if (standalone == null || standalone.Length == 0) {
				// An empty standalone is turned into null, so CreateXmlDeclaration leaves the
				// attribute out.
				standalone = null;
			}
			XmlNodeList nodeList = doc.ChildNodes;
			// Existing declarations are removed from the end backwards, so indexes stay valid
			// while nodes are removed.
			for (int i = nodeList.Count - 1; i >= 0; i--) {
			    var node = nodeList.Item(i);
				if (node.NodeType == XmlNodeType.XmlDeclaration) {
					doc.RemoveChild(node);
				}
			}
			XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", encoding, standalone);
            XmlNode headChild = doc.FirstChild;
			if (headChild != null) {
				doc.InsertBefore(decl, headChild);
			} else {
				doc.AppendChild(decl);
			}
			return doc;
		}

        public static XmlDocumentFragment getDocumentFragment(string xmlString) {
            if (xmlString == null) {
                return null;
            }
            XmlDocument m_doc = new XmlDocument();
            // With the resolver cleared, LoadXml fetches no external DTDs or entities.
            m_doc.XmlResolver = null;
            m_doc.LoadXml(xmlString);
            XmlDocumentFragment docFrag = m_doc.CreateDocumentFragment();
            // Only the children of the root element go into the fragment; the root element itself
            // is dropped.
            docFrag.InnerXml = getListXml(m_doc.DocumentElement.ChildNodes);
            return docFrag;
        }

        private static string getListXml(XmlNodeList nodeList) {
            StringBuilder str = new StringBuilder();
            foreach (XmlNode node in nodeList) {
                str.Append(node.OuterXml);
            }
            return str.ToString();
        }

		public static bool isImportableNode(XmlNode node) {
			if (node == null
                || node.NodeType == XmlNodeType.Document
                || node.NodeType == XmlNodeType.DocumentType
                || node.NodeType == XmlNodeType.XmlDeclaration
                || node.NodeType == XmlNodeType.Entity
                || node.NodeType == XmlNodeType.Notation) {
				return false;
			}
			return true;
		}

        private class EmptyNodeList : XmlNodeList {
            public override int Count {
                get {
                    return 0;
                }
            }
            public override XmlNode Item(int index) {
                return null;
            }
            public override IEnumerator GetEnumerator() {
                return new EmptyIterator();
            }
        }

	    private class JointNodeList : XmlNodeList {
	        public JointNodeList(XmlNodeList nodeListA, XmlNodeList nodeListB) {
	            InitBlock(nodeListA, nodeListB);
	        }

	        private void InitBlock(XmlNodeList nodeListA, XmlNodeList nodeListB) {
	            this.nodeListA = nodeListA;
	            this.nodeListB = nodeListB;
	        }

	        public override int Count {
	            get {
	                int length = 0;
	                if (nodeListA != null)
	                    length += nodeListA.Count;
	                if (nodeListB != null)
	                    length += nodeListB.Count;
	                return length;
	            }
	        }

	        public override XmlNode Item(int index) {
	            XmlNode result = null;
	            int length = this.Count;
	            // Indexes below lengthA go to the first list and the rest are shifted into the
	            // second. With sizes 3 and 2, index 4 gives B.Item(1); out-of-range indexes give
	            // null.
	            if (-1 < index && index < length) {
	                int lengthA = nodeListA != null ? nodeListA.Count : 0;
	                if (index < lengthA)
	                    result = nodeListA.Item(index);
	                else
	                    result = nodeListB.Item(index - lengthA);
	            }
	            return result;
	        }

	        public override IEnumerator GetEnumerator() {
	            // The enumerator needs both lists to be non-null, unlike Count and Item, which
	            // accept null.
	            return new UnionEnumerator(nodeListA.GetEnumerator(), nodeListB.GetEnumerator());
	        }

	        private XmlNodeList nodeListA;
	        private XmlNodeList nodeListB;
	    }

        /// <summary>
        /// <para lang="ja">QName型のデフォルト判定クラスです。</para>
        /// <para lang="en">This is a class that decides QName type by default.</para>
        /// </summary>
        private class DefaultNodeTypeResolver : NodeTypeResolver {
            public virtual bool isQNameType(XmlNode node) {
                if (node.NodeType == XmlNodeType.Attribute) {
                    XmlAttribute attr = (XmlAttribute) node;
                    XmlElement elem = attr.OwnerElement;
                    // Only attributes on XML Schema elements (ref, type, base and so on) are taken
                    // as QName-valued; every other node is treated as plain text.
                    if (elem != null && XBRLStringManager.isXmlSchemaNsURI(elem.NamespaceURI)) {
                        return XMLUtils.isSchemaQNameAttr(attr.Name);
                    }
                }
                return false;
            }
        }

        public interface NodeTypeResolver {
            bool isQNameType(XmlNode node);
        }
	}
}
