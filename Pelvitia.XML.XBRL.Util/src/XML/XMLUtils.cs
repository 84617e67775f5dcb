/*
 * Static helpers over the System.Xml DOM read text content from nodes, add missing namespace
 * declarations, compare nodes and node lists structurally, write nodes back to XML text, parse
 * strings into document fragments and turn transform sources into XmlInputSource objects. The only
 * shared state is two static DocumentBuilder instances built in the static constructor, and every
 * use of them happens under a lock on that instance. Parsing a string runs in two steps: the text
 * is wrapped in a root element that carries the prefix map's declarations and is checked for
 * prefixes the map does not define, and only then is it parsed into a fragment. The compare
 * methods call each other recursively, and skipIgnorableWhitespace decides which blank text
 * between elements is ignored.
 */
using System;

using System.Text;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XPath2.Sax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Dom;
using Pelvitia.XML.XBRL.Jaxp.Parsers;

namespace Pelvitia.XML.XBRL.Util.XML
{
	/// <summary>
	/// XMLに対する操作を行うメソッドの提供
	/// </summary>
	public sealed class XMLUtils
	{
		const string XML_SCHEMA_NS_URI ="http://www.w3.org/2001/XMLSchema";
		const string XMLNS_NS_URI = "http://www.w3.org/2000/xmlns/";
		const string XMLNS_DECL_PREFIX = "xmlns";
		
		const string W_SCHEMA = "schema";
		const string W_TARGET_NAMESPACE = "targetNamespace";
		const string W_ELEMENT = "element";
		const string W_NAME = "name";
		

		const string DEFAULT_DOCUMENT_BUILDER_FACTORY_1_4 = "org.apache.crimson.jaxp.DocumentBuilderFactoryImpl";
		const string DEFAULT_SAX_PARSER_FACTORY_1_4 = "org.apache.crimson.jaxp.SAXParserFactoryImpl";

		const string DEFAULT_DOCUMENT_BUILDER_FACTORY_1_5 = "com.sun.org.apache.xerces.internal.jaxp.DocumentBuilderFactoryImpl";
		const string DEFAULT_SAX_PARSER__FACTORY_1_5 = "com.sun.org.apache.xerces.internal.jaxp.SAXParserFactoryImpl";

		/// <summary>
		/// The two shared builders are created once and differ only in the second constructor
		/// argument; each parse or document creation through them takes a lock on the instance, so
		/// calls on the same builder never overlap.
		/// </summary>
		private static DocumentBuilder builder;
		private static DocumentBuilder namespaceNotAwareBuilder;

		static XMLUtils()
		{
			builder = new DocumentBuilder(false,true,false);
			// namespaceNotAwareBuilder is used only for the prefix checks in
			// checkUndefinedPrefixUsed and the string overload of getUndefinedPrefix, while
			// builder parses the final fragment and creates new documents.
			namespaceNotAwareBuilder = new DocumentBuilder(false,false,false);
		}

		/// <summary>
		/// 指定した要素のコンテンツ（子ノードのテキストノード類）の文字列を返す。
		/// </summary>
		/// <param name="elem">要素</param>
		/// <returns>指定した要素のコンテンツ</returns>
		public static string getElementContent(XmlElement elem)
		{
			// Only direct children are read, so text inside nested elements is left out, and
			// comments and processing instructions are skipped; for <a>x<b>y</b>z</a> the result
			// is "xz".
			StringBuilder b = new StringBuilder();
			for (XmlNode child = elem.FirstChild; child != null; child = child.NextSibling)
			{
				if (isTextNode(child.NodeType))
				{
					b.Append(child.Value);
				}
			}
			return b.ToString();
		}

		/// <summary>
		/// 指定したプレフィックスが宣言されているネームスペースを検索する。
		/// <pre>
		/// 探索は要素から開始し、親要素へと検索を進める。
		/// 親が要素でなくなるまで見つからない場合はnullを返す。
		/// </pre>
		/// </summary>
		/// <param name="elem">要素</param>
		/// <param name="prefix">プレフィックス</param>
		/// <returns>ネームスペース</returns>
		public static string getNamespaceURI(XmlElement elem, string prefix)
		{
			string ns;
			// A null or empty prefix looks for the default declaration attribute "xmlns", any
			// other prefix for "xmlns:" plus the prefix, e.g. "p" checks "xmlns:p".
			if (prefix == null || "".Equals(prefix))
			{
				ns = elem.GetAttribute(XMLNS_DECL_PREFIX);
			}
			else
			{
				ns = elem.GetAttribute("xmlns:" + prefix);
			}
			// GetAttribute returns an empty string when the attribute is missing, so an absent
			// declaration and an explicit xmlns="" are both treated as not found and the search
			// moves on to the parent.
			if ("".Equals(ns))
			{
				XmlNode parentElem = elem.ParentNode;
				// The walk ends at the first non-element parent, normally the document node, and
				// then returns null; only declaration attributes are read, never an element's own
				// NamespaceURI.
				if (parentElem.NodeType == XmlNodeType.Element)
				{
					return getNamespaceURI((XmlElement)parentElem,prefix);
				}
				else
				{
					return null;
				}
			}
			else
			{
				return ns;
			}
		}
	
		public static DocumentBuilder createDocumentBuilder()
		{
			// Each call builds a fresh builder with the same arguments as the shared builder
			// field, so the caller owns it and no lock of this class is involved.
			return new DocumentBuilder(false,true,false);
		}
		
	
		//--------------------------

		/// <summary>
		/// 指定したXMLノードリストの文字列を返す。
		/// </summary>
		/// <param name="nodeList">XMLノードリスト</param>
		/// <returns>指定したXMLノードリストの文字列</returns>
		public static string getNodeListContent(XmlNodeList nodeList)
		{
			// Unlike getElementContent, element children are descended into recursively, so all
			// text below the list is joined in document order; comments, processing instructions
			// and other kinds add nothing. For [x, <b>y<c>z</c></b>] the result is "xyz".
			StringBuilder b = new StringBuilder();
			int l = nodeList.Count;
			for (int i=0; i < l; i++)
			{
				XmlNode n = nodeList.Item(i);
				switch (n.NodeType)
				{
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						b.Append(n.Value);
						break;
					case XmlNodeType.Element:
						b.Append(getNodeListContent(n.ChildNodes));
						break;
					case XmlNodeType.Attribute:
						break;
				}
			}
			return b.ToString();
		}

		/// <summary>
		/// 指定されたノードの文字列表現を取得します。
		/// </summary>
		/// <param name="node">XMLノード</param>
		/// <returns>XMLノードの文字列表現</returns>
		public static string getString(XmlNode node)
		{
			// Text-like nodes give their Value; any other node gives its children's strings
			// joined, so an element yields all descendant text, an attribute yields its text
			// children, and a comment or processing instruction, having no children, yields an
			// empty string.
			if (node == null)
			{
				return null;
			}
			else if (isTextNode(node.NodeType))
			{
				return node.Value;
			}
			else
			{
				StringBuilder b = new StringBuilder();
				for (XmlNode child = node.FirstChild; child !=null; child = child.NextSibling)
				{
					b.Append(getString(child));
				}
				return b.ToString();
			}
		}

		/// <summary>
		/// 指定したXML要素に対してネームスペースを追加します。
		/// </summary>
		/// <param name="rootElem">ルート要素</param>
		/// <param name="elem">XML要素</param>
		public static void addMissingNamespace(XmlElement rootElem, XmlElement elem)
		{
			/* 属性の追加 */
			string ns = elem.NamespaceURI;
			// For an element with no prefix and no namespace, System.Xml reports empty strings
			// here, so such an element can receive an xmlns="" declaration when none is found.
			string prefix = elem.Prefix;
			
			// The element's own binding is declared on it only when neither the element nor an
			// ancestor below rootElem already binds this prefix to this URI; when rootElem is null
			// only the element itself is checked.
			if (!containsNamespaceDeclaration(rootElem,elem,ns,prefix))
			{
				setNamespaceDeclarationAttribute(elem,prefix,ns);
			}
			
			/* 属性が持つネームスペースの対応の修正 */
			XmlNamedNodeMap attrs = elem.Attributes;
			for (int i = 0, l = attrs.Count; i < l; i++)
			{
				XmlAttribute attr = (XmlAttribute)attrs.Item(i);
				
				string attrName = attr.Name;
				// Declaration attributes are skipped because they are the bindings being added,
				// not uses of a namespace.
				if (attrName.StartsWith("xmlns:") || 
					attrName.Equals(XMLNS_DECL_PREFIX))
				{
					continue;
				}
				
				ns = attr.NamespaceURI;
				prefix = attr.Prefix;
				
				// Only attributes that are in a namespace need a binding; unprefixed attributes
				// normally have an empty NamespaceURI and are passed over.
				if (ns != null && ns.Length > 0)
				{
					if (!containsNamespaceDeclaration(rootElem,elem,ns,prefix))
					{
						setNamespaceDeclarationAttribute(elem,prefix,ns);
					}
				}
			}
			
			/* 子ノードの修正*/
			XmlNodeList childNodes = elem.ChildNodes;
			// On a call from the list-only overload rootElem is null, so the element handled here
			// becomes the root for its whole subtree; the recursion then goes through the list
			// overload, which visits only element children.
			if (rootElem == null)
			{
				rootElem = elem;
			}
			addMissingNamespace(rootElem,childNodes);
		}

		/// <summary>
		/// 指定した要素にネームスペース宣言属性を設定する。
		/// この宣言属性はprefixがnullまたは空文字列の場合はデフォルトネームスペースを宣言する属性となり、
		/// nsにemptyな文字列が指定される場合はデフォルトネームスペースをクリアする属性となる。
		/// <pre>
		/// nsが空文字列でprefixが設定されている場合は例外となる。
		/// </pre>
		/// </summary>
		/// <param name="elem">ネームスペース宣言属性の追加される要素</param>
		/// <param name="prefix">prefix</param>
		/// <param name="ns">必須項目</param>
		public static void setNamespaceDeclarationAttribute(XmlElement elem, string prefix, string ns)
		{
			// elem and ns are checked for null before any attribute is built; for a prefixed
			// declaration the prefix must pass XmlConvert.VerifyName, which throws XmlException,
			// before an empty URI is rejected.
			if (elem == null)
			{
				throw new ArgumentNullException("elem");
			}
			if (ns == null)
			{
				throw new ArgumentNullException("ns");
			}
			
			XmlAttribute attr;
			if (prefix == null || prefix.Length == 0)
			{
				// The default declaration is created with an empty prefix, local name "xmlns" and
				// the xmlns namespace URI; an empty ns is allowed here and clears the default
				// namespace.
				attr = elem.OwnerDocument.CreateAttribute(String.Empty,XMLNS_DECL_PREFIX,XMLNS_NS_URI);
			}
			else
			{
				XmlConvert.VerifyName(prefix);
				if (ns.Length == 0)
				{
					throw new XmlException("The empty string can't be specified to the namespace URI in the namespace declarations except the default namespace. prefix=" + prefix);
				}
				// A prefixed declaration uses "xmlns" as prefix and the given prefix as local
				// name, so prefix "p" with ns "urn:x" becomes xmlns:p="urn:x".
				attr = elem.OwnerDocument.CreateAttribute(XMLNS_DECL_PREFIX,prefix,XMLNS_NS_URI);
			}
			attr.Value = ns;
			// The duplicate test uses local name and the xmlns namespace URI, so it finds an
			// existing declaration for the same prefix whatever its value; the element is left
			// unchanged when the exception is thrown.
			if (elem.HasAttribute(attr.LocalName,attr.NamespaceURI))
			{
				throw new XmlException("The namespace declaration attribute specified already exists in the specified element. prefix=" + prefix + ", ns=" + ns);
			}
			elem.SetAttributeNode(attr);
		}
		

		/// <summary>
		/// 指定したXMLノードの属性に要求されているネームスペースを補完する。
		/// ノードの属性内でprefixがネストされている場合は、rootElemを要素内の一番上の要素にする必要がある。
		/// </summary>
		/// <param name="rootElem">ルート要素</param>
		/// <param name="nodeList">XMLノードリスト</param>
		public static void addMissingNamespace(XmlElement rootElem, XmlNodeList nodeList)
		{
			// Only element nodes are passed on, since text, comments and other children need no
			// declarations; the same rootElem is handed to every item.
			for (int i = 0, l = nodeList.Count; i < l; i++)
			{
				XmlNode child = nodeList.Item(i);
				if (Convert.ToInt16(child.NodeType) == (Int16)XmlNodeType.Element)
				{
					addMissingNamespace(rootElem,(XmlElement)child);
				}
			}
		}
		

		/// <summary>
		/// 指定したXMLノードのネームスペースでプレフィックスが重複している場合は、ネームスペースを補完する。
		/// 指定したXMLノードにネストされたノードのネームスペースプレフィックスが重複している場合もネームスペースを補完する。
		/// </summary>
		/// <param name="nodeList">XMLノードリスト</param>
		public static void addMissingNamespace(XmlNodeList nodeList)
		{
			// Each top-level element is treated as its own root by passing null, so sibling
			// elements never rely on each other's declarations.
			for (int i = 0, l = nodeList.Count; i < l; i++)
			{
				XmlNode child = nodeList.Item(i);
				if (Convert.ToInt16(child.NodeType) == (Int16)XmlNodeType.Element)
				{
					addMissingNamespace(null,(XmlElement)child);
				}
			}
		}
		

		/// <summary>
		/// 要素にネームスペース宣言属性があるかどうかをチェックする。
		/// 指定した要素にネームスペース宣言属性がなく、祖先要素にある場合はtrueを返す。
		/// 指定した要素がrootElemに指定された要素と同じ場合はfalseを返す。
		/// </summary>
		/// <param name="rootElem">ルート要素</param>
		/// <param name="elem">要素</param>
		/// <param name="ns">ネームスペース</param>
		/// <param name="prefix">ネームスペースプレフィックス</param>
		/// <returns>検索した結果、妥当であればtrue; そうでなければfalse</returns>
		public static bool containsNamespaceDeclaration(XmlElement rootElem, XmlElement elem, string ns, string prefix)
		{
			// When the climb reaches rootElem it returns false without reading rootElem's
			// attributes, so declarations placed on the root do not satisfy its descendants and a
			// descendant with no closer declaration gets its own.
			if (rootElem == elem)
			{
				return false;
			}
			
			XmlNamedNodeMap attrs = elem.Attributes;
			for (int i = 0, l = attrs.Count; i < l; i++)
			{
				XmlAttribute attr = (XmlAttribute)attrs.Item(i);
				string nodeName = attr.Name;
				string nodeValue = attr.Value;
				// A match needs the attribute's qualified name to be "xmlns", or "xmlns:" plus the
				// prefix, and its value to equal ns; for prefix "p" and ns "urn:x",
				// xmlns:p="urn:x" matches but xmlns:p="urn:y" does not.
				if (prefix == null || prefix.Length == 0)
				{
					if (nodeName.Equals(XMLNS_DECL_PREFIX) 
						&& (((ns == null) && (nodeValue.Length == 0)) || (ns.Equals(nodeValue))))
					{
						return true;
					}
				}
				else
				{
					if (nodeName.Equals("xmlns:" + prefix)  
						&& (((ns == null) && (nodeValue.Length == 0)) || (ns.Equals(nodeValue))))
					{
						return true;
					}
				}
			}

			// With no rootElem only the element's own attributes are searched; otherwise the
			// search climbs through element parents and ends false at a non-element parent such as
			// the document or a fragment.
			if (rootElem == null 
				|| elem.ParentNode == null 
				|| Convert.ToInt16(elem.ParentNode.NodeType) != (Int16)XmlNodeType.Element)
			{
				return false;
			}
			return containsNamespaceDeclaration(rootElem,(XmlElement)elem.ParentNode,ns,prefix);
		}






		/// <summary>
		/// 指定した２つのノードが等しいものであるかどうかを判定する。
		/// 
		/// 引数のXmlNodeは、もし両方Elementノードであるなら
		/// 再帰的に子を比較し、判定する。
		/// それ以外は等しくない。 
		/// 等しいと判定されるものは以下の通り。
		/// <dl>
		/// <dt>Elementノードの場合<dd>
		/// 名前空間と名前(local)がともに等しい場合
		/// 子要素(ネストされたもの)もすべて等しい場合。
		/// 属性については、各名前空間、名前(local)だけでなく、
		/// その値も等しい事が必要である。
		/// </dl>
		/// <pre>
		/// http://www.w3.org/TR/DOM-Level-2-Core/infoset-mapping.html
		/// </pre>
		/// </summary>
		/// <param name="n1">比較対象のノード</param>
		/// <param name="n2">比較対象のノード</param>
		/// <returns>等しい場合はtrue、それ以外の場合はfalse</returns>
		public static bool equalsNode(XmlNode n1, XmlNode n2)
		{
			// This overload always compares children as well.
			return equalsNode(n1, n2, true);
		}

		/// <summary>
		/// 指定した２つのノードが等しいものであるかどうかを判定する。
		/// (Shallowをサポートするバージョン)
		///
		/// 引数のXmlNodeは、もし両方Elementノードであるなら
		/// 再帰的に子を比較し、判定する。
		/// recursiveがtrueの場合は子も調べ、falseの場合は調べない。
		/// それ以外は等しくない。 
		/// 等しいと判定されるものは以下の通り。
		/// <dl>
		/// <dt>Elementノードの場合<dd>
		/// 名前空間と名前(local)がともに等しい場合
		/// 子要素(ネストされたもの)もすべて等しい場合。
		/// 属性については、各名前空間、名前(local)だけでなく、
		/// その値も等しい事が必要である。
		/// </dl>
		/// <pre>
		/// http://www.w3.org/TR/DOM-Level-2-Core/infoset-mapping.html
		/// </pre>
		/// </summary>
		/// <param name="n1">比較対象のノード</param>
		/// <param name="n2">比較対象のノード</param>
		/// <param name="recursive">recursive</param>
		/// <returns>等しい場合はtrue、それ以外の場合はfalse</returns>
		public static bool equalsNode(XmlNode n1, XmlNode n2, bool recursive)
		{
			// Two nulls are equal; a null against a non-null is not.
			if (n1 == null || n2 == null)
			{
				return n1 == n2;
			}
	
			XmlNodeType type1 = n1.NodeType;
			if (type1 != n2.NodeType)
			{
				return false;
			}
	
			// Only element nodes can compare equal here; any other type, even two identical text
			// nodes, gives false, which is why equalsNodes compares text, comments and processing
			// instructions itself and passes only the remaining kinds to this method.
			switch (type1)
			{
				case XmlNodeType.Element:
					XmlElement elem1 = (XmlElement)n1;
					XmlElement elem2 = (XmlElement)n2;

					string ns1 = elem1.NamespaceURI;
					string ns2 = elem2.NamespaceURI;
					// A null namespace URI and an empty one are treated alike: null against ""
					// passes, null against "urn:x" fails.
					if (ns1 == null)
					{
						if (ns2 != null && ns2.Length > 0)
						{
							return false;
						}
					}
					else
					{
						if (ns2 == null ? ns1.Length > 0 : !ns1.Equals(ns2))
						{
							return false;
						}
					}
		
					string localName1 = elem1.LocalName;
					string localName2 = elem2.LocalName;
					if (!localName1.Equals(localName2))
					{
						return false;
					}
					
					// With recursive false only namespace, local name and attributes are compared
					// and children are ignored.
					if (recursive
						&& !equalsNodes(elem1.ChildNodes,elem2.ChildNodes))
					{
						return false;
					}

					/*
					 * 属性の比較
					 */
					XmlNamedNodeMap attrMap1 = elem1.Attributes;
					XmlNamedNodeMap attrMap2 = elem2.Attributes;
					int attrCnt1 = getAttributeCount(attrMap1);
					int attrCnt2 = getAttributeCount(attrMap2);
					// Attributes of the first element are keyed by namespace URI, a space and
					// local name, so prefixes do not matter: p:a and q:a bound to the same URI
					// match. Declaration attributes are left out on both sides.
					IDictionary ht = new Hashtable();
					for (int i = 0; i < attrMap1.Count; i++)
					{
						XmlAttribute attr = (XmlAttribute)attrMap1.Item(i);
						string attrName = attr.Name;
						if (attrName.StartsWith("xmlns:") 
							|| attrName.Equals(XMLNS_DECL_PREFIX))
						{
							continue;
						}

						ht[attr.NamespaceURI + " " + attr.LocalName] = attr.Value;
					}

					// size counts attributes of the second element that found an equal value in
					// the table; each must match, and the final count test catches attributes
					// present only on the first element. For a="1" b="2" against a="1", size is 1
					// and the table holds 2, so the result is false.
					int size = 0;
					for (int i = 0; i < attrMap2.Count; i++)
					{
						XmlAttribute attr = (XmlAttribute)attrMap2.Item(i);
						string attrName = attr.Name;
						if (attrName.StartsWith("xmlns:") 
							|| attrName.Equals(XMLNS_DECL_PREFIX))
						{
							continue;
						}
	
						string v1 = (string)ht[attr.NamespaceURI + " " + attr.LocalName];
						if (v1 == null)
						{
							return false;
						}
			
						string v2 = attr.Value;
			
						if (!v1.Equals(v2))
						{
							return false;
						}
						
						size++;
					}
					
					if (ht.Count != size)
					{
						return false;
					}
					
					break;

				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// 指定した２つのDOMノードリストが等しいかどうかを判定する。 
		/// 
		/// 判定には子ノードリストの比較を利用する。 
		/// </summary>
		/// <param name="nl1">比較対象のドキュメントフラグメント</param>
		/// <param name="nl2">比較対象のドキュメントフラグメント</param>
		/// <returns>等しい場合はtrue、それ以外の場合はfalse</returns>
		public static bool equalsNodes(XmlDocumentFragment nl1, XmlDocumentFragment nl2)
		{
			// A null fragment equals a null or childless fragment; otherwise the child lists are
			// compared.
			if (nl1 == null)
			{
				return (nl2 == null || nl2.ChildNodes.Count == 0);
			}
			if (nl2 == null)
			{
				return nl1.ChildNodes.Count == 0;
			}
			return equalsNodes(nl1.ChildNodes, nl2.ChildNodes);
		}
	
		/// <summary>
		/// 指定した２つのDOMノードリストが等しいかどうかを判定する。 
		///
		/// 引数のXmlNodeList型の要素を順次equalsNodeで
		/// 比較し、判定する。
		/// それ以外は等しくない。 
		/// 
		///</summary>
		/// <param name="nl1">比較対象のノードリスト</param>
		/// <param name="nl2">比較対象のノードリスト</param>
		/// <returns>等しい場合はtrue、それ以外の場合はfalse</returns>
		public static bool equalsNodes(XmlNodeList nl1, XmlNodeList nl2)
		{
			// A null list equals a null or empty list.
			if (nl1 == null)
			{
				return (nl2 == null || nl2.Count == 0);
			}
			if (nl2 == null)
			{
				return nl1.Count == 0;
			}

			int len = nl1.Count;
			int index1;
			int index2;

			// When both lists hold only text-like nodes (an empty list counts), the values are
			// joined and compared as they are, whitespace included: two empty lists are equal,
			// while an empty list against one holding "  " is not.
			if (hasTextNodeOnly(nl1))
			{
				if (hasTextNodeOnly(nl2))
				{
					String s1 = getContent(nl1);
					String s2 = getContent(nl2);
					return s1.Equals(s2);
				}
				else
				{
					return false;
				}
			}
			else
			{
				// In mixed content each list starts after a leading run of blank text and the loop
				// steps forward by the same rule, so indentation between elements does not change
				// the result.
				index1 = skipIgnorableWhitespace(nl1,0);
				index2 = skipIgnorableWhitespace(nl2,0);

				len = nl1.Count;
				int len2 = nl2.Count;
				for (; index1 < len && index2 < len2;
						index1 = skipIgnorableWhitespace(nl1,index1),
						index2 = skipIgnorableWhitespace(nl2,index2))
				{
					XmlNode n1 = nl1.Item(index1++);
					XmlNode n2 = nl2.Item(index2++);

					XmlNodeType t1 = n1.NodeType;
					XmlNodeType t2 = n2.NodeType;
					// Nodes of different types are allowed only when both are text-like, such as
					// Text against CDATA; their content is then merged and compared below.
					if (t1 != t2)
					{
						if (!isTextNode(t1) || !isTextNode(t2))
						{
							return false;
						}
					}

					switch (t1)
					{
						case XmlNodeType.Comment:
							if (!n1.Value.Equals(n2.Value))
							{
								return false;
							}
							break;

						case XmlNodeType.ProcessingInstruction:
							if (!n1.Value.Equals(n2.Value) || !n1.Name.Equals(n2.Name))
							{
								return false;
							}
							break;

						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
						case XmlNodeType.SignificantWhitespace:
							// Adjacent text-like nodes on each side are merged before comparing,
							// so "ab" in one Text node equals "a" in a Text node followed by "b"
							// in a CDATA node; the inner loops move index1 and index2 past the
							// merged nodes.
							StringBuilder sb1 = new StringBuilder(n1.Value);
							StringBuilder sb2 = new StringBuilder(n2.Value);
							while (index1 < len)
							{
								n1 = nl1.Item(index1);
								if (isTextNode(n1.NodeType))
								{
									sb1.Append(n1.Value);
									index1++;
								}
								else
								{
									break;
								}
							}
							while (index2 < len2)
							{
								n2 = nl2.Item(index2);
								if (isTextNode(n2.NodeType))
								{
									sb2.Append(n2.Value);
									index2++;
								}
								else
								{
									break;
								}
							}
							if (!sb1.ToString().Equals(sb2.ToString()))
							{
								return false;
							}
							break;

						default:
							// Elements, and any kind not handled above, are compared with
							// equalsNode, children included.
							bool res = equalsNode(n1,n2);
							if (!res)
							{
								return false;
							}
							break;
					}
				}
				// Both lists must be used up; the loop step has already skipped trailing blank
				// runs, so a list ending in indentation still matches one without it, while an
				// extra element on either side gives false.
				if (index1 == len && index2 == len2)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 指定したドキュメントフラグメントから無視できる空白ノードを除いたドキュメントフラグメントを返す。
		/// </summary>
		/// <param name="frag">ドキュメントフラグメント</param>
		/// <returns>削除した後の結果</returns>
		public static XmlDocumentFragment removeIgnorableWhitespace(XmlDocumentFragment frag)
		{
			// The new fragment belongs to the same owner document and receives deep copies made
			// with ImportNode, so frag itself is not changed.
			XmlDocument doc = frag.OwnerDocument;
			XmlDocumentFragment f = frag.OwnerDocument.CreateDocumentFragment();
			
			XmlNodeList chNodes = frag.ChildNodes;
			
			if (chNodes.Count == 0)
			{
				return f;
			}
			
			int len = chNodes.Count;

			// A run of text-like nodes is dropped only when every node in it is blank; a run with
			// any other text is copied whole, blank nodes included. For [ws, <a/>, ws] the result
			// holds only <a/>.
			int index = skipIgnorableWhitespace(chNodes,0);
			while (index < len)
			{
				XmlNode n = chNodes.Item(index++);
				f.AppendChild(doc.ImportNode(n,true));

				index = skipIgnorableWhitespace(chNodes,index);
			}
	
			return f;
		}
	
		private static int getAttributeCount(XmlNamedNodeMap attrs)
		{
			// Declaration attributes, "xmlns" and "xmlns:*", are not counted.
			int res = 0;
			for (int i = 0; i < attrs.Count; i++)
			{
				XmlAttribute attr = (XmlAttribute)attrs.Item(i);
				String attrName = attr.Name;
				if (!attrName.StartsWith("xmlns:") && !attrName.Equals(XMLNS_DECL_PREFIX))
				{
					res++;
				}
			}
			return res;
		}

		private static String getContent(XmlNodeList nodeList)
		{
			// Joins the Value of every node; equalsNodes calls it only on lists that
			// hasTextNodeOnly accepted, where every node carries text.
			StringBuilder b = new StringBuilder();
			for(int i = 0,l =  nodeList.Count; i < l; i++)
			{
				b.Append(nodeList.Item(i).Value);
			}
			return b.ToString();
		}

		private static bool hasTextNodeOnly(XmlNodeList nodeList)
		{
			// An empty list passes, so two empty lists are then judged by their empty content.
			for (int i = 0; i < nodeList.Count; i++)
			{
				if (!isTextNode(nodeList.Item(i).NodeType))
				{
					return false;
				}
			}
			return true;
		}
		

		/// <summary>
		/// 指定したXMLドキュメントにXMLフラグメントをインポートする。
		/// <pre>
		/// http://www-6.ibm.com/jp/developerworks/lib/x-adom/index.html?ca=drs-
		/// </pre>
		/// </summary>
		/// <param name="doc">XMLドキュメント</param>
		/// <param name="fragment">XMLフラグメント</param>
		/// <returns>インポートした結果</returns>
		public static XmlDocumentFragment importDocumentFragment(XmlDocument doc, XmlDocumentFragment fragment)
		{
			// Each child is deep-imported into doc and appended to a new fragment owned by doc;
			// the source fragment keeps its children.
			XmlDocumentFragment n = doc.CreateDocumentFragment();

			XmlNodeList childNodes = fragment.ChildNodes;
			for (int i = 0,l = childNodes.Count; i < l; i++)
			{
				XmlNode node = childNodes.Item(i);
				XmlNode imported = doc.ImportNode(node,true);
				n.AppendChild(imported);
			}
			return n;
		}

		private static int skipIgnorableWhitespace(XmlNodeList nodeList, int index)
		{
			// Returns the index of the next node to compare or copy; an index at or past the end,
			// or one pointing at a non-text node, comes back unchanged.
			int l = nodeList.Count;
			if (index >= l)
			{
				return index;
			}
			
			XmlNode n = nodeList.Item(index);
			if (!isTextNode(n.NodeType))
			{
				return index;
			}
	
			int i = index;
			// The loop scans the text-like run beginning at index; if any node in it has non-blank
			// text the original index is returned so the run is kept, otherwise the index just
			// past the run. For [" ", "\n", <a/>] from 0 the result is 2; for [" ", "x", <a/>] it
			// is 0.
			for (; i < l && isTextNode(n.NodeType); n = nodeList.Item(i))
			{
				String s = n.Value;
				if (s.Trim().Length > 0)
				{
					return index;
				}
				i++;
			}
			return i;
		}

		/// <summary>
		/// ドキュメントビルダーを使用して、新規にドキュメントを生成する
		/// </summary>
		/// <returns>ドキュメント</returns>
		public static XmlDocument newDocument()
		{
			// The lock serializes use of the shared builder, which stringToDocumentFragment also
			// parses with.
			lock (builder)
			{
				return builder.newDocument();
			}
		}

		/// <summary>
		/// 指定したドキュメントフラグメントのエレメント名を取得する。
		/// </summary>
		/// <param name="frag">ドキュメントフラグメント</param>
		/// <returns>エレメント名</returns>
		public static string getElementNameJoinedString(XmlDocumentFragment frag)
		{
			return getElementNameJoinedString(frag.ChildNodes);
		}

		/// <summary>
		/// 指定したXMLノードリストのエレメント名を取得する。
		/// </summary>
		/// <param name="nl">XMLノードリスト</param>
		/// <returns>エレメント名</returns>
		public static string getElementNameJoinedString(XmlNodeList nl)
		{
			// Local names of elements are listed depth-first in document order, separated by
			// single spaces; prefixes and non-element nodes are left out. For <a><b/></a><c/> the
			// result is "a b c".
			StringBuilder b = new StringBuilder();
			for (int i = 0,l = nl.Count; i < l; i++)
			{
				XmlNode n = nl.Item(i);
				if (n.NodeType == XmlNodeType.Element)
				{
					if (b.Length > 0)
					{
						b.Append(' ');
					}
					b.Append(n.LocalName);
					
					String sub = getElementNameJoinedString(n.ChildNodes);
					if (sub.Length > 0)
					{
						b.Append(' ');
						b.Append(sub);
					}
				}
			}
			return b.ToString();
		}

		/// <summary>
		/// 指定したドキュメントフラグメントのコンテンツ（子ノードのテキストノード類）の文字列を返す。 
		/// </summary>
		/// <param name="frag">ドキュメントフラグメント</param>
		/// <returns>テキストノード類文字列</returns>
		public static string getDocumentFragmentContents(XmlDocumentFragment frag)
		{
			return getNodeListContents(frag.ChildNodes);
		}

		/// <summary>
		/// 指定したノードリストのコンテンツ（子ノードのテキストノード類）の文字列を返す。 
		/// </summary>
		/// <param name="nodeList">ノードリスト</param>
		/// <returns>テキストノード類文字列</returns>
		public static string getNodeListContents(XmlNodeList nodeList)
		{
			StringBuilder b = new StringBuilder();
			// textFound records whether non-blank text was appended since the last element, so a
			// newline goes between that text and the next element's content; for "a<x>b</x>c" the
			// builder holds "a\nb\nc".
			bool textFound = false;
			for (int i = 0, l = nodeList.Count; i < l; i++)
			{
				XmlNode n = nodeList.Item(i);
				if (isTextNode(n.NodeType))
				{
					// Blank text nodes add nothing, and the final Trim removes the newline that
					// follows a last element.
					if (n.Value.Trim().Length > 0)
					{
						b.Append(n.Value);
						textFound = true;
					}
				}
				else if (n.NodeType == XmlNodeType.Element)
				{
					if (textFound)
					{
						b.Append('\n');
					}
					String res = getNodeListContents(((XmlElement)n).ChildNodes);
					b.Append(res);
					b.Append('\n');
					textFound = false;
				}
			}
			return b.ToString().Trim();
		}

		/// <summary>
		/// 指定したノードの文字列を取得する。
		/// </summary>
		/// <param name="node">ノード</param>
		/// <returns>ノードの文字列</returns>
		public static string nodeToString(XmlNode node)
		{
			// This overload keeps declaration attributes.
			return nodeToString(node,false);
		}

		/// <summary>
		/// 指定したノードの文字列を取得する。
		/// </summary>
		/// <param name="node">ノード</param>
		/// <param name="ignoreNamespaceDecl">ネームスペース宣言属性を無視するかどうか</param>
		/// <returns>ノードの文字列</returns>
		public static string nodeToString(XmlNode node,bool ignoreNamespaceDecl)
		{
			StringBuilder b = new StringBuilder();
			switch (node.NodeType)
			{
				case XmlNodeType.Element:
					XmlElement elem = (XmlElement)node;
					b.Append('<');
					// The qualified name is written, so prefixes appear as in the DOM and the
					// output depends on declarations carried by the nodes themselves.
					b.Append(elem.Name);
					XmlNamedNodeMap attrs = elem.Attributes;
					for (int i = 0, l = attrs.Count; i < l; i++)
					{
						XmlAttribute attr = (XmlAttribute)attrs.Item(i);
						if (ignoreNamespaceDecl && (
							attr.Name.Equals(XMLNS_DECL_PREFIX) || 
							attr.Name.StartsWith("xmlns:")))
						{
							continue;
						}
						b.Append(' ');
						b.Append(attr.Name);
						b.Append('=');
						b.Append('"');
						b.Append(escapeAttrValue(attr.Value));
						b.Append('"');
					}
					// Children are written through the one-argument nodeListToString, so
					// ignoreNamespaceDecl affects only this element's own attributes, not its
					// descendants. An element with no children is written self-closing, e.g. <a/>.
					XmlNodeList childList = elem.ChildNodes;
					if (childList.Count > 0)
					{
						b.Append('>');
						b.Append(nodeListToString(childList));
						b.Append("</");
						b.Append(elem.Name);
						b.Append('>');
					}
					else
					{
						b.Append("/>");
					}
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.Whitespace:
				case XmlNodeType.SignificantWhitespace:
					// CDATA sections are written as escaped text, not as CDATA markup, so a "<"
					// inside one appears as "&lt;".
					b.Append(escapeTextValue(node.Value));
					break;
				case XmlNodeType.Comment:
					// Comment and processing-instruction content is written without escaping; any
					// other node type, such as an entity reference, produces an empty string.
					b.Append("<!--");
					b.Append(node.Value);
					b.Append("-->");
					break;
				case XmlNodeType.ProcessingInstruction:
					b.Append("<?");
					b.Append(node.Name);
					b.Append(' ');
					b.Append(node.Value);
					b.Append("?>");
					break;
			}
			return b.ToString();
		}
		
		private static string escapeAttrValue(string str)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0,l = str.Length; i < l; i++)
			{
				// Both quote kinds, newline, '<', '>' and '&' become references so the value stays
				// inside the double quotes and a newline survives attribute-value normalization;
				// a"b&c becomes a&quot;b&amp;c.
				char c = str[i];
				if (c == '"')
				{
					b.Append("&quot;");
				}
				else if (c == '\'')
				{
					b.Append("&apos;");
				}
				else if (c == '\n')
				{
					b.Append("&#10;");
				}
				else if (c == '<')
				{
					b.Append("&lt;");
				}
				else if (c == '>')
				{
					b.Append("&gt;");
				}
				else if (c == '&')
				{
					b.Append("&amp;");
				}
				else
				{
					b.Append(c);
				}
			}
			return b.ToString();
		}

		private static string escapeTextValue(string str)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0,l = str.Length; i < l; i++)
			{
				// Only '<' and '&' are escaped in text content; '>' and quotes are left as they
				// are.
				char c = str[i];
				if (c == '<')
				{
					b.Append("&lt;");
				}
				else if (c == '&')
				{
					b.Append("&amp;");
				}
				else
				{
					b.Append(c);
				}
			}
			return b.ToString();
		}
		

		/// <summary>
		/// 指定したノードリストの文字列を取得する。
		/// </summary>
		/// <param name="nodeList">ノードリスト</param>
		/// <returns>ノードリストの文字列表現</returns>
		public static string nodeListToString(XmlNodeList nodeList)
		{
			return nodeListToString(nodeList,false);
		}

		/// <summary>
		/// 指定したノードリストの文字列を取得する。
		/// </summary>
		/// <param name="nodeList">ノードリスト</param>
		/// <param name="ignoreNamespaceDecl">ネームスペース宣言属性を無視するかどうか</param>
		/// <returns>ノードリストの文字列</returns>
		public static string nodeListToString(XmlNodeList nodeList, bool ignoreNamespaceDecl)
		{
			StringBuilder b = new StringBuilder();
			// Each node is written with nodeToString and the results are joined with no separator.
			for (int i = 0, l = nodeList.Count; i < l; i++)
			{
				XmlNode node = nodeList.Item(i);
				b.Append(nodeToString(node,ignoreNamespaceDecl));
			}
			return b.ToString();
		}

		/// <summary>
		/// 指定したドキュメントフラグメントの文字列を取得する。
		/// </summary>
		/// <param name="fragment">ドキュメントフラグメント</param>
		/// <returns>ドキュメントフラグメント文字列表現</returns>
		public static string documentFragmentToString(XmlDocumentFragment fragment)
		{
			return documentFragmentToString(fragment,false);
		}
		
		/// <summary>
		/// 指定したドキュメントフラグメントの文字列を取得する。
		/// </summary>
		/// <param name="fragment">ドキュメントフラグメント</param>
		/// <param name="ignoreNamespaceDecl">ネームスペース宣言属性を無視するかどうか</param>
		/// <returns>ドキュメントフラグメント文字列表現</returns>
		public static string documentFragmentToString(
			XmlDocumentFragment fragment, bool ignoreNamespaceDecl)
		{
			// A null fragment gives an empty string rather than null.
			if (fragment == null)
			{
				return "";
			}
			return nodeListToString(fragment.ChildNodes, ignoreNamespaceDecl);
		}


		/// <summary>
		/// 指定したノードタイプがテキストかどうか
		/// </summary>
		/// <param name="type">ノードタイプ</param>
		/// <returns>ノードタイプが、XmlNodeType.CDATA/Text/Whitespace/SignificantWhitespace
		///  ならtrue、それ以外はfalse</returns>
		public static bool isTextNode(XmlNodeType type)
		{
			// Whitespace and SignificantWhitespace count as text, so all four types are handled
			// alike by the content, compare and skip helpers.
			return (type == XmlNodeType.CDATA || 
					type == XmlNodeType.Text || 
					type == XmlNodeType.Whitespace || 
					type == XmlNodeType.SignificantWhitespace);
		}

		/// <summary>
		/// コピー用のトランスフォーマを作る。
		/// 生成に失敗した場合はnullを返す。
		/// </summary>
		/// <returns>トランスフォーマ</returns>
		public static Transformer createCopyTransformer()
		{
			// Any exception from the constructor is swallowed and reported as null, so callers
			// need a null check.
			try
			{
				return new Transformer();
			}
			catch (System.Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// 文字列からドキュメントフラグメントへ変換する。
		/// </summary>
		/// <param name="str">文字列</param>
		/// <returns>ドキュメントフラグメント</returns>
		public static XmlDocumentFragment stringToDocumentFragment(string str)
		{
			// With no prefix map the text parses with only the declarations it carries itself.
			return stringToDocumentFragment(str,null);
		}
		
		/// <summary>
		/// 文字列からドキュメントフラグメントへ変換する。
		/// </summary>
		/// <param name="str">文字列</param>
		/// <param name="prefixMap">プレフィックスマップ</param>
		/// <returns>ドキュメントフラグメント</returns>
		public static XmlDocumentFragment stringToDocumentFragment(String str, IDictionary prefixMap)
		{
			StringBuilder b = new StringBuilder();
			// The text is wrapped in a root element so a fragment with several top-level nodes
			// parses as one document. Map keys are namespace URIs and values are prefixes; a null
			// or empty prefix becomes a default declaration. For {"urn:x" -> "p"} the wrapper is
			// <root xmlns:p="urn:x" >text</root>.
			if (prefixMap == null || prefixMap.Count == 0)
			{
				b.Append("<root>");
			}
			else
			{
				b.Append("<root ");
				IEnumerator keySet = prefixMap.Keys.GetEnumerator();
				while (keySet.MoveNext()) 
				{
					string ns = (string)keySet.Current;
					String prefix = (String)prefixMap[ns];
					if (prefix == null)
					{
						prefix = "";
					}
	
					if (prefix.Length > 0)
					{
						b.Append("xmlns:");
						b.Append(prefix);
					}
					else
					{
						b.Append(XMLNS_DECL_PREFIX);
					}
					b.Append("=\"");
					b.Append(ns);
					b.Append("\" ");
				}
				b.Append(">");
			}
			b.Append(str);
			b.Append("</root>");

			/*----- try1　-----*/

			InputSource inputSrc = new InputSource(new StringReader(b.ToString()));
			// The first parse only looks for prefixes the map does not define and throws
			// XmlException naming the first one; a second InputSource is built afterwards because
			// this parse consumes the reader.
			checkUndefinedPrefixUsed(inputSrc, prefixMap);

			/*----- try2　-----*/
			
			inputSrc = new InputSource(new StringReader(b.ToString()));

			XmlDocument doc;
			XmlElement rootElem;
			XmlDocumentFragment frag;
			// The shared builder is used under its lock; each child of the wrapper is
			// deep-imported into a fragment of the parsed document, so the wrapper root itself is
			// not part of the result.
			lock (builder)
			{
				try
				{	
					doc = builder.parse(inputSrc);
					rootElem = doc.DocumentElement;
					frag = doc.CreateDocumentFragment();
					for (XmlNode child = rootElem.FirstChild; child != null; child = child.NextSibling)
					{
						frag.AppendChild(doc.ImportNode(child,true));
					}
	
					return frag;
				}
				catch (XmlException se)
				{
					// XmlException passes through as it is; any other exception is wrapped in an
					// XmlException with an empty message and the original as inner exception.
					throw se;
				}
				catch (System.Exception e)
				{
					throw new XmlException("", e);
				}
			}
		}
		


		
		/// <summary>
		/// 未定義のプレフィックスが使われているかをチェックし、
		/// 使われている場合は例外を投げる。
		/// </summary>
		/// <param name="src">ソース</param>
		/// <param name="prefixMap">プレフィックスマップ</param>
		private static void checkUndefinedPrefixUsed(InputSource src, IDictionary prefixMap)
		{
			XmlDocument doc;
			XmlElement rootElem;


			// Parses with namespaceNotAwareBuilder under its lock; the prefix test itself reads
			// the qualified names in the resulting tree.
			lock (namespaceNotAwareBuilder)
			{
				try
				{	

					doc = namespaceNotAwareBuilder.parse(src);
					rootElem = doc.DocumentElement;
					
					// The whole parsed tree is checked, wrapper root included; the wrapper's own
					// declarations carry the "xmlns" prefix or none and so never count as
					// undefined.
					String undefined = getUndefinedPrefix(rootElem, prefixMap);
					if (undefined != null)
					{
						throw new XmlException("Undefined prefix : " + undefined);
					}
				}
				catch (XmlException se)
				{
					throw se;
				}
				catch (System.Exception e)
				{
					throw new XmlException("", e);
				}
			}
		}

		/// <summary>
		/// 指定した文字列の中で未定義のプレフィックスが使われているかどうかをチェックする。
		/// </summary>
		/// <param name="docFragStr">ドキュメントフラグメントの文字列</param>
		/// <param name="prefixMap">プレフィックスマップ</param>
		/// <returns>未定義のプレフィックスがない場合はnull; それ以外は未定義のプレフィックス</returns>
		public static string getUndefinedPrefix(String docFragStr, IDictionary prefixMap)
		{
			// Builds the same wrapper element as stringToDocumentFragment, so a string is checked
			// under the same declarations it would be parsed with.
			StringBuilder b = new StringBuilder();
			if (prefixMap == null || prefixMap.Count == 0)
			{
				b.Append("<root>");
			}
			else
			{
				b.Append("<root ");
				IEnumerator keySet = prefixMap.Keys.GetEnumerator();
				while (keySet.MoveNext()) 
				{
					string ns = (string)keySet.Current;
					String prefix = (String)prefixMap[ns];
					if (prefix == null)
					{
						prefix = "";
					}
	
					if (prefix.Length > 0)
					{
						b.Append("xmlns:");
						b.Append(prefix);
					}
					else
					{
						b.Append(XMLNS_DECL_PREFIX);
					}
					b.Append("=\"");
					b.Append(ns);
					b.Append("\" ");
				}
				b.Append(">");
			}
			b.Append(docFragStr);
			b.Append("</root>");

			InputSource inputSrc = new InputSource(new StringReader(b.ToString()));
			
			XmlDocument doc;
			XmlElement rootElem;

			lock(namespaceNotAwareBuilder)
			{
				try
				{	
					doc = namespaceNotAwareBuilder.parse(inputSrc);
					rootElem = doc.DocumentElement;
	
					return getUndefinedPrefix(rootElem,prefixMap);
				}
				catch (XmlException se)
				{
					throw se;
				}
				catch (System.Exception e)
				{
					throw new XmlException("", e);
				}
			}
		}
		
		
		/// <summary>
		/// 指定した要素とその子孫の中で未定義のプレフィックスが使われているかどうかをチェックする。
		/// </summary>
		/// <param name="root">要素</param>
		/// <param name="prefixMap">プレフィックスマップ</param>
		/// <returns>未定義のプレフィックスがない場合はnull; それ以外は未定義のプレフィックス</returns>
		public static string getUndefinedPrefix(XmlElement root, IDictionary prefixMap)
		{
			// The prefix is the text before the first ':' of the qualified name; "xml" and "xmlns"
			// are always allowed, and any other prefix is tested with
			// Support.Support.ContainsValue against the map. Declarations inside the checked
			// content are not read here, only the map.
			string nodeName = root.Name;
			int index = nodeName.IndexOf(':');
			string prefix;
			if (index != -1)
			{
				prefix = nodeName.Substring(0,index);
				if (!"xml".Equals(prefix) 
					&& !XMLNS_DECL_PREFIX.Equals(prefix) 
					&& !Support.Support.ContainsValue(prefixMap, prefix))
				{
					return prefix;
				}
			}
				
			XmlNamedNodeMap attrs = root.Attributes;
			for (int i = 0, l = attrs.Count; i < l; i++)
			{
				XmlAttribute attr = (XmlAttribute)attrs.Item(i);
				nodeName = attr.Name;
				index = nodeName.IndexOf(':');
				if (index != -1)
				{
					prefix = nodeName.Substring(0,index);
					if (!"xml".Equals(prefix) 
						&& !XMLNS_DECL_PREFIX.Equals(prefix) 
						&& !Support.Support.ContainsValue(prefixMap, prefix))
					{
						return prefix;
					}
				}
			}
			// The search is depth-first in document order: the element's name, then its
			// attributes, then each child element, and the first undefined prefix found is
			// returned.
			for (XmlNode child = root.FirstChild; child != null; child = child.NextSibling)
			{
				if (Convert.ToInt16(child.NodeType) == (Int16)XmlNodeType.Element)
				{
					string res = getUndefinedPrefix((XmlElement)child,prefixMap);
					if (res != null)
					{
						return res;
					}
				}
			}
			return null;
		}
		


		/// <summary>
		/// 指定したドキュメントフラグメントの中で未定義のプレフィックスが使われているかどうかをチェックする。
		/// </summary>
		/// <param name="frag">ドキュメントフラグメント</param>
		/// <param name="prefixMap">プレフィックスマップ</param>
		/// <returns>未定義のプレフィックスがない場合はnull; それ以外は未定義のプレフィックス</returns>
		public static string getUndefinedPrefix(XmlDocumentFragment frag, IDictionary prefixMap)
		{
			// A null fragment reports no undefined prefix; text and other non-element children are
			// not examined.
			if (frag == null)
			{
				return null;
			}
			
			for (XmlNode child = frag.FirstChild; child != null; child = child.NextSibling)
			{
				if (Convert.ToInt16(child.NodeType) == (Int16)XmlNodeType.Element)
				{
					string res = getUndefinedPrefix((XmlElement)child,prefixMap);
					if (res != null)
					{
						return res;
					}
				}
			}
			return null;
		}
		


		/// <summary>
		/// ソースを入力ソースに変換する。
		/// source が StreamSource のインスタンスの場合は、入力ソースは source から作られます。
		/// source が DOMSource のインスタンスの場合は、入力ソースはソースを変換した文字列から作られます。
		/// source が SAXSource のインスタンスの場合は、入力ソースは saxSource の InputSource です。
		/// </summary>
		/// <param name="source">ソース</param>
		/// <param name="transformer">トランスフォーマ</param>
		/// <returns>指定した入力ソース</returns>
		public static XmlInputSource sourceToInputSource(Source source,Transformer transformer)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (transformer == null)
			{
				throw new ArgumentNullException("transformer");
			}
		
			InputSource saxInputSource = null;
			// The input source starts from the source's system id; a StreamSource or DOMSource
			// fills it in further, while a SAXSource replaces it with its own InputSource.
			string uri = source.SystemId;
			saxInputSource = new InputSource(uri);
			if (source is StreamSource)
			{
				StreamSource s = (StreamSource)source;
				saxInputSource.setPublicId(s.PublicId);
				TextReader reader = s.Reader;
				if (reader != null)
				{
					try
					{
						// Peek probes whether the reader can still be read; on IOException the
						// reader is dropped when a system id exists, so parsing falls back to the
						// id, and the exception is rethrown otherwise.
						reader.Peek();
					}
					catch (IOException ioe)
					{
						if (uri == null)
							throw ioe;
						reader = null;
					}
				}
				saxInputSource.setCharacterStream(reader);
				Stream instream = s.InputStream;
				if (instream != null)
				{
					try
					{
						// Reading Length and Position probes the byte stream the same way: an
						// IOException drops the stream when a system id exists and is rethrown
						// otherwise.
						long length = instream.Length - instream.Position;
					}
					catch (IOException ioe)
					{
						if (uri == null)
							throw ioe;
						instream = null;
					}
				}
				saxInputSource.setByteStream(instream);
				
				string systemId = saxInputSource.getSystemId();
				if (systemId != null && systemId.StartsWith("http://"))
				{
					Uri url = new Uri(systemId);

					Stream data = new BufferedStream(URIUtils.openStreamGZIP(url));
					

					saxInputSource.setByteStream(data);
				}
			}
			else if (source is DOMSource)
			{
				// A DOM source is turned into text by the transformer; when that transform throws
				// XsltException, convertToReader returns null and null is passed on as the
				// character stream.
				saxInputSource.setCharacterStream(
					convertToReader((DOMSource)source,transformer));
			}
			else if (source is SAXSource)
			{
				SAXSource saxSource = (SAXSource)source;
				saxInputSource = saxSource.InputSource;
			}

			// System id and byte stream are copied across as they are.
			XmlInputSource xmlInputSource = new XmlInputSource();
			xmlInputSource.Uri = saxInputSource.getSystemId();
			xmlInputSource.Bytes = saxInputSource.getByteStream() ;
			if (saxInputSource.getCharacterStream() != null)
			{
				// A StreamReader is used as it is. Any other TextReader is read to the end and
				// wrapped in a UTF-8 StreamReader.
				TextReader chars = saxInputSource.getCharacterStream();
				if (chars is StreamReader)
				{
					xmlInputSource.Characters = (StreamReader)chars;
				}
				else
				{
					// The whole text is held in memory as UTF-8 bytes, and the new reader decodes
					// them with the same encoding, so the characters come back unchanged.
					MemoryStream charStream = new MemoryStream(Encoding.UTF8.GetBytes(chars.ReadToEnd()));
					xmlInputSource.Characters = new StreamReader(charStream,System.Text.Encoding.UTF8);
				}
			}

			return xmlInputSource;
		}

		/// <summary>
		/// 指定したソースからストリームリーダーへ変換する。
		/// 変換に失敗した場合はnullを返す。
		/// </summary>
		/// <param name="source">ソース</param>
		/// <param name="transformer">トランスフォーマ</param>
		/// <returns>ストリームリーダー</returns>
		private static StreamReader convertToReader(DOMSource source, Transformer transformer)
		{
			StreamReader reader = null;
			XmlNode node;
			// The node is deep-cloned before the transform so the caller's DOM is never touched; a
			// source without a node gives null.
			if ((node = source.Node) != null)
			{
				DOMSource dest = new DOMSource(new XmlDocument());
				node = node.CloneNode(true);
				StringWriter stringWriter = new StringWriter();
				StreamResult result = new StreamResult(source.SystemId);
				try
				{
					dest.Node = node;
					dest.SystemId = source.SystemId;
					result.Writer = stringWriter;
					// The StreamResult writes into stringWriter; an XsltException sets result to
					// null so null is returned, while other exceptions propagate after the writer
					// is closed in finally.
					transformer.transform(dest,result);
				}
				catch (XsltException )
				{
					result = null;
				}
				finally
				{
					stringWriter.Close();
				}
				if (result != null)
				{
					// The StringWriter's text is still available after Close and is re-encoded as
					// UTF-8 bytes for a reader decoding the same encoding.
					MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(stringWriter.ToString()));
					reader = new StreamReader(stream,System.Text.Encoding.UTF8);
				}
			}
			
			return reader;
		}

		/// <summary>
		/// 指定したqNameからネームスペースプレフィックスを取得する。
		/// </summary>
		/// <param name="qName">取得する文字列</param>
		/// <returns>プレフィックス。プレフィックスがない場合は空文字列</returns>
		public static string getNamespacePrefix(string qName)
		{
			if (qName == null)
			{
				throw new ArgumentNullException("qName");
			}
			
			// Splits at the first ':' only: "a:b" gives "a", "b" gives "", and "a:b:c" gives "a".
			int pos = qName.IndexOf(':');
			
			return pos < 0 ? "" : qName.Substring(0,pos);
		}

		/// <summary>
		/// 指定したqNameからローカル名を取得する。
		/// </summary>
		/// <param name="qName">取得する文字列</param>
		/// <returns>':'の後の文字列。':'がない場合はqNameそのもの</returns>
		public static string getLocalName(string qName)
		{
			if (qName == null)
			{
				throw new ArgumentNullException("qName");
			}
		
			int pos = qName.IndexOf(':');
		
			// The local name is everything after the first ':': "a:b" gives "b", "b" is returned
			// unchanged, and "a:b:c" gives "b:c".
			return pos < 0
			 ? qName 
			 : qName.Substring(pos + 1,qName.Length - (pos + 1));
		}
		
		
	}
}
