using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// A schema-validation error found in a DOM document: the SchemaValidatorException is the
	/// inner exception, the node where it was found the source object. DOM nodes carry no
	/// position, so line and column are -1 unless known.
	/// </summary>
	[Serializable]
	public class XSCValidationException : Exception
	{
		[NonSerialized]
		private object m_sourceObj;
		private int m_lineNumber = -1;
		private int m_columnNumber = -1;

		public XSCValidationException(Exception innerException, object sourceObj)
			: this(innerException, sourceObj, -1, -1)
		{
		}

		public XSCValidationException(Exception innerException, object sourceObj, int lineNumber, int columnNumber)
			: base(innerException != null ? innerException.Message : null, innerException)
		{
			m_sourceObj = sourceObj;
			m_lineNumber = lineNumber;
			m_columnNumber = columnNumber;
		}

		public object SourceObj
		{
			get { return m_sourceObj; }
		}

		public int LineNumber
		{
			get { return m_lineNumber; }
		}

		public int ColumnNumber
		{
			get { return m_columnNumber; }
		}
	}

	/// <summary>
	/// Validates DOM documents and elements against the user schema corpus with the schema
	/// validation machine, and keeps the corpus up to date with schema documents (through the
	/// SchemaCompiler and XMLSchemaPool when they are set).
	/// </summary>
	[Serializable]
	public class XSCValidator
	{
		private const string XSD_URI = "http://www.w3.org/2001/XMLSchema";
		private const string XSI_URI = "http://www.w3.org/2001/XMLSchema-instance";
		private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

		private readonly string m_specVersion;
		private SchemaCompiler m_compiler;
		private XMLSchemaPool m_pool;
		private SchemaCorpus m_corpus;

		public XSCValidator(string specVersion)
		{
			m_specVersion = specVersion;
		}

		public string SpecVersion
		{
			get { return m_specVersion; }
		}

		public SchemaCompiler SchemaCompiler
		{
			get { return m_compiler; }
			set { m_compiler = value; }
		}

		public XMLSchemaPool SchemaPool
		{
			get { return m_pool; }
			set { m_pool = value; }
		}

		public SchemaCorpus SchemaCorpus
		{
			get { return m_corpus; }
			set { m_corpus = value; }
		}

		// ---- validation ----

		/// <summary>
		/// Validates a document. A schema document is compiled into the corpus (when a compiler
		/// is set) and gives the compile errors; any other document is validated against the
		/// corpus. Gives a list of XSCValidationException (empty when there is no corpus).
		/// </summary>
		public IList validate(XmlDocument doc, string sysId)
		{
			ArrayList errors = new ArrayList();
			if (doc == null || doc.DocumentElement == null)
				return errors;
			XmlElement root = doc.DocumentElement;
			if (isSchemaElement(root))
			{
				updateSchemaCorpus(doc, sysId, false, errors);
				return errors;
			}
			if (m_corpus == null)
				return errors;
			Collector handler = new Collector(errors);
			SchemaVM vm = new SchemaVM(m_corpus);
			vm.ErrorHandler = handler;
			vm.startDocument();
			walk(vm, root, handler, null);
			vm.endDocument();
			return errors;
		}

		/// <summary>Validates an element and its content; nsBindMap gives prefixes in scope outside the element.</summary>
		public IList validate(XmlElement elem, string sysId, IDictionary nsBindMap)
		{
			ArrayList errors = new ArrayList();
			if (elem == null || m_corpus == null)
				return errors;
			Collector handler = new Collector(errors);
			SchemaVM vm = newVMFor(elem);
			vm.ErrorHandler = handler;
			walk(vm, elem, handler, nsBindMap);
			vm.endDocument();
			return errors;
		}

		/// <summary>Validates the elements of a fragment as the content of an element.</summary>
		public IList validate(XmlElement pElem, XmlDocumentFragment cElems, string sysId, IDictionary nsBindMap)
		{
			ArrayList errors = new ArrayList();
			if (pElem == null || m_corpus == null)
				return errors;
			Collector handler = new Collector(errors);
			SchemaVM vm = newVMFor(pElem);
			vm.ErrorHandler = handler;
			handler.Current = pElem;
			vm.startElement(nullify(pElem.NamespaceURI), pElem.LocalName, getXsiType(pElem),
				new DomNamespacePrefixMap(pElem, nsBindMap), getAttributes(pElem));
			if (cElems != null)
				walkChildren(vm, cElems, handler, nsBindMap, pElem);
			handler.Current = pElem;
			vm.endElement(nullify(pElem.NamespaceURI), pElem.LocalName);
			vm.endDocument();
			return errors;
		}

		// A machine that takes the element as root: its declaration is found through its
		// ancestors when it is not global.
		private SchemaVM newVMFor(XmlElement elem)
		{
			ExiElement exi = findExiElement(elem);
			if (exi != null && exi.elem != -1)
				return new SchemaVMCache(m_corpus).getSchemaVMBroadly(exi.elem);
			return new SchemaVM(m_corpus);
		}

		private ExiElement findExiElement(XmlElement elem)
		{
			ArrayList path = new ArrayList();
			XmlNode node = elem;
			while (node != null && node.NodeType == XmlNodeType.Element)
			{
				path.Insert(0, node);
				node = node.ParentNode;
			}
			ExiElementFactory factory = new ExiElementFactory(m_corpus);
			for (int start = 0; start < path.Count; start++)
			{
				XmlElement first = (XmlElement) path[start];
				ExiElement curr = factory.createDocument(first.NamespaceURI, first.LocalName, false)
					.start(first.NamespaceURI, first.LocalName, -1);
				if (curr.elem == -1)
					continue;
				for (int i = start + 1; i < path.Count && curr.elem != -1; i++)
				{
					XmlElement e = (XmlElement) path[i];
					curr = curr.start(e.NamespaceURI, e.LocalName, -1);
				}
				if (curr.elem != -1)
					return curr;
			}
			return null;
		}

		private void walk(SchemaVM vm, XmlElement elem, Collector handler, IDictionary nsBindMap)
		{
			handler.Current = elem;
			try
			{
				vm.startElement(nullify(elem.NamespaceURI), elem.LocalName, getXsiType(elem),
					new DomNamespacePrefixMap(elem, nsBindMap), getAttributes(elem));
				walkChildren(vm, elem, handler, nsBindMap, elem);
				handler.Current = elem;
				vm.endElement(nullify(elem.NamespaceURI), elem.LocalName);
			}
			catch (SchemaValidatorException)
			{
				// A fatal error was reported already; the rest of the element is not checked.
			}
		}

		private void walkChildren(SchemaVM vm, XmlNode parent, Collector handler, IDictionary nsBindMap, XmlElement owner)
		{
			StringBuilder text = new StringBuilder();
			foreach (XmlNode child in parent.ChildNodes)
			{
				switch (child.NodeType)
				{
					case XmlNodeType.Element:
						flush(vm, text, handler, owner);
						walk(vm, (XmlElement) child, handler, nsBindMap);
						break;
					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						text.Append(child.Value);
						break;
					case XmlNodeType.EntityReference:
						text.Append(child.InnerText);
						break;
				}
			}
			flush(vm, text, handler, owner);
		}

		private static void flush(SchemaVM vm, StringBuilder text, Collector handler, XmlElement owner)
		{
			if (text.Length == 0)
				return;
			handler.Current = owner;
			char[] ch = text.ToString().ToCharArray();
			text.Length = 0;
			vm.characters(ch, 0, ch.Length);
		}

		private static string getXsiType(XmlElement elem)
		{
			return elem.HasAttribute("type", XSI_URI) ? elem.GetAttribute("type", XSI_URI) : null;
		}

		private static string[] getAttributes(XmlElement elem)
		{
			ArrayList list = new ArrayList();
			foreach (XmlAttribute a in elem.Attributes)
			{
				if (XMLNS_URI.Equals(a.NamespaceURI) || a.Name == "xmlns" || a.Prefix == "xmlns")
					continue;
				list.Add(a.NamespaceURI);
				list.Add(a.LocalName);
				list.Add(a.Value);
			}
			return (string[]) list.ToArray(typeof(string));
		}

		private static string nullify(string s)
		{
			return (s == null || s.Length == 0) ? null : s;
		}

		private static bool isSchemaElement(XmlElement elem)
		{
			return XSD_URI.Equals(elem.NamespaceURI) && elem.LocalName == "schema";
		}

		// ---- corpus ----

		/// <summary>
		/// Compiles a schema document into the corpus, when a compiler and a pool are set; other
		/// documents leave the corpus as it is.
		/// </summary>
		public void updateSchemaCorpus(XmlDocument doc, string sysId, bool recursive)
		{
			updateSchemaCorpus(doc, sysId, recursive, null);
		}

		private void updateSchemaCorpus(XmlDocument doc, string sysId, bool recursive, IList errors)
		{
			if (m_compiler == null || m_pool == null || doc == null || doc.DocumentElement == null)
				return;
			if (!isSchemaElement(doc.DocumentElement))
				return;
			InputSource input = new InputSource(new StringReader(doc.OuterXml));
			if (sysId != null)
				input.setSystemId(sysId);
			try
			{
				SchemaCorpus compiled = m_compiler.compile(input, m_pool);
				if (compiled != null)
				{
					if (m_corpus == null)
					{
						m_corpus = compiled;
					}
					else
					{
						SchemaTranscriber transcriber = new SchemaTranscriber(m_corpus);
						transcriber.append(compiled);
						m_corpus = transcriber.toSchemaCorpus();
					}
				}
			}
			catch (SchemaCompilerException e)
			{
				if (errors != null)
					errors.Add(new XSCValidationException(new SchemaValidatorException(0, new string[] { e.Message }), doc.DocumentElement));
			}
		}

		// ---- helpers ----

		private sealed class Collector : SchemaValidatorErrorHandler
		{
			private readonly IList m_errors;
			internal XmlNode Current;

			internal Collector(IList errors)
			{
				m_errors = errors;
			}

			public void error(SchemaValidatorException exc)
			{
				m_errors.Add(new XSCValidationException(exc, Current));
			}

			public void fatalError(SchemaValidatorException exc)
			{
				m_errors.Add(new XSCValidationException(exc, Current));
			}
		}

		/// <summary>The prefixes in scope at a DOM element, then those of a map (prefix to URI).</summary>
		private sealed class DomNamespacePrefixMap : Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap
		{
			private readonly XmlElement m_elem;
			private readonly IDictionary m_map;

			internal DomNamespacePrefixMap(XmlElement elem, IDictionary map)
			{
				m_elem = elem;
				m_map = map;
			}

			public string DefaultNamespace
			{
				get { return getNamespace(""); }
			}

			public string getNamespace(string prefix)
			{
				if (prefix == null)
					prefix = "";
				if (prefix == "xml")
					return "http://www.w3.org/XML/1998/namespace";
				string uri = m_elem.GetNamespaceOfPrefix(prefix);
				if (uri != null && uri.Length > 0)
					return uri;
				if (m_map != null && m_map.Contains(prefix))
				{
					object o = m_map[prefix];
					return o != null ? o.ToString() : null;
				}
				return null;
			}
		}
	}
}
