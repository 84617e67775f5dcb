/*
 * Collects the appinfo and documentation contents of a schema annotation element as XML text. The
 * factory's create call pushes the factory onto the reader's handler stack, stores a checked id
 * attribute, gathers attributes from foreign namespaces and reports the rest. create must run
 * before startElement, which uses the context and annotation it sets. Each appinfo or
 * documentation child gets its own ContentWriter on the stack. The writer turns the events it
 * receives into escaped markup and, once popped, appends that text to the annotation. Any other
 * child is reported, and its events go to the context's null content handler.
 */
using System;
using System.Collections;
using System.Text;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// An annotation: the contents of its appinfo (application information) and documentation
	/// (user information) children as XML text, and the attributes of the element that carries
	/// it.
	/// </summary>
	public class XSCAnnotation : XSCAbstractSchemaComponent
	{
		internal XSCSchema m_root;
		internal XMLSchemaComponent m_parent;

		/// <summary>
		/// One string per appinfo child, in the order the writers were popped; join concatenates
		/// them.
		/// </summary>
		private ArrayList m_appInfos = new ArrayList(1);
		private ArrayList m_documentations = new ArrayList(1);
		private Attributes m_attributes;

		internal XSCAnnotation(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			m_root = root;
			m_parent = parent;
		}

		internal XMLSchemaComponent Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		/// <summary>The contents of the appinfo children, one after another; null when there are none.</summary>
		public string getApplicationInformation()
		{
			return join(m_appInfos);
		}

		/// <summary>The contents of the documentation children; null when there are none.</summary>
		public string getUserInformation()
		{
			return join(m_documentations);
		}

		public string[] getApplicationInformations()
		{
			// ToArray builds a new array on each call, so callers cannot change the list; with no
			// children this gives an empty array, while getApplicationInformation gives null.
			return (string[]) m_appInfos.ToArray(typeof(string));
		}

		public string[] getUserInformations()
		{
			return (string[]) m_documentations.ToArray(typeof(string));
		}

		/// <summary>The attributes of the element that carries the annotation.</summary>
		public Attributes getAttributes()
		{
			return m_attributes;
		}

		internal void setAttributes(Attributes attributes)
		{
			m_attributes = attributes;
		}

		internal void addApplicationInformation(string content)
		{
			m_appInfos.Add(content);
		}

		internal void addUserInformation(string content)
		{
			m_documentations.Add(content);
		}

		/// <summary>
		/// The lists are copied, so adding content to the copy leaves the source unchanged; the
		/// root, parent and attribute objects are shared.
		/// </summary>
		internal void Clone(XSCAnnotation sc)
		{
			m_root = sc.m_root;
			m_parent = sc.m_parent;
			m_appInfos = new ArrayList(sc.m_appInfos);
			m_documentations = new ArrayList(sc.m_documentations);
			m_attributes = sc.m_attributes;
			setId(sc.getId());
			setNonSchemaNsAttributes(sc.getNonSchemaNsAttributes());
		}

		private static string join(ArrayList parts)
		{
			// Null rather than an empty string, so callers can tell that there was no such child.
			if (parts.Count == 0)
			{
				return null;
			}
			StringBuilder sb = new StringBuilder();
			// Parts are joined with no separator: "ab" and "cd" give "abcd".
			foreach (string part in parts)
			{
				sb.Append(part);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Builds an annotation from an annotation element; its appinfo and documentation contents
	/// are written back as XML text.
	/// </summary>
	public class XSCAnnotationFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		private const string XMLSCHEMA_NS = XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI;

		private XMLSchemaParsingContext m_context;
		private XSCAnnotation m_annotation;

		public XSCAnnotationFactory()
		{
		}

		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			// With no owner attributes, getAttributes on the result returns null.
			return create(context, atts, parent, null);
		}

		/// <summary>
		/// Starts an annotation; its contents arrive until the annotation element ends.
		/// ownerAttributes are the attributes of the element that carries the annotation.
		/// </summary>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent, Attributes ownerAttributes)
		{
			m_context = context;
			// The factory is pushed first so that the annotation's child elements reach its
			// startElement.
			push(context.m_reader, this);
			m_annotation = new XSCAnnotation(context.m_root, parent, context.namespaceNameList);
			m_annotation.setAttributes(ownerAttributes);
			Attributes nonSchemaNsAttributes = null;
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				// Attributes whose URI is null are skipped entirely: they are neither stored nor
				// reported.
				if (uri == null)
				{
					continue;
				}
				if (uri.Length == 0)
				{
					if (atts.getLocalName(i).Equals("id"))
					{
						// The stored id is the value checkIdAttribute returns, not the raw
						// attribute text.
						m_annotation.setId(context.checkIdAttribute(atts.getValue(i), "annotation", context.namespaceNameList.idTypeInstance));
					}
					else
					{
						// Any unqualified attribute other than id is reported and dropped, and
						// parsing goes on.
						context.m_parser.OnError(5929, new string[] { atts.getLocalName(i), "annotation" }, context.m_locator);
					}
				}
				else if (uri.Equals(XMLSCHEMA_NS))
				{
					context.m_parser.OnError(5929, new string[] { atts.getQName(i), "annotation" }, context.m_locator);
				}
				else
				{
					// Created only when the first foreign attribute appears, so it stays null when
					// there are none.
					if (nonSchemaNsAttributes == null)
					{
						nonSchemaNsAttributes = new Attributes();
					}
					nonSchemaNsAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
				}
			}
			m_annotation.setNonSchemaNsAttributes(nonSchemaNsAttributes);
			return m_annotation;
		}

		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			if (XMLSCHEMA_NS.Equals(namespaceURI) && (localName.Equals("appinfo") || localName.Equals("documentation")))
			{
				// The flag chosen here decides which list receives this child's text when the
				// writer is popped.
				push(m_context.m_reader, new ContentWriter(m_annotation, localName.Equals("appinfo"), m_context.m_reader));
			}
			else
			{
				m_context.m_parser.OnError(6120, new string[] { localName, "annotation" }, m_context.m_locator);
				// The null handler takes this child's events, so its content is discarded.
				push(m_context.m_reader, m_context.m_nullContentHandler);
			}
		}

		public virtual void reset()
		{
			m_annotation = null;
		}

		/// <summary>A copy of an annotation; null for none.</summary>
		internal static XSCAnnotation makeClone(XSCAnnotation annotation)
		{
			if (annotation == null)
			{
				return null;
			}
			XSCAnnotation copy = new XSCAnnotation(annotation.m_root, annotation.m_parent, annotation.namespaceNameList);
			copy.Clone(annotation);
			return copy;
		}

		/// <summary>
		/// Writes the content of one appinfo or documentation element back as XML text, each
		/// element carrying the namespace declarations its names need.
		/// </summary>
		private sealed class ContentWriter : StackableContentHandlerImpl
		{
			private readonly XSCAnnotation m_annotation;
			private readonly bool m_isAppInfo;
			private readonly HandlerStackableXMLReader m_reader;
			private readonly StringBuilder m_text = new StringBuilder();

			internal ContentWriter(XSCAnnotation annotation, bool isAppInfo, HandlerStackableXMLReader reader)
			{
				m_annotation = annotation;
				m_isAppInfo = isAppInfo;
				m_reader = reader;
			}

			public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
			{
				m_text.Append('<').Append(qName);
				// A fresh table for each element, so every written element declares its own
				// prefixes and a prefix is declared only once per element.
				Hashtable declared = new Hashtable();
				declare(qName, namespaceURI, declared);
				for (int i = 0; i < atts.getLength(); i++)
				{
					// unprefixed attributes are in no namespace and need no declaration
					if (atts.getQName(i).IndexOf(':') > 0)
					{
						declare(atts.getQName(i), atts.getURI(i), declared);
					}
				}
				for (int i = 0; i < atts.getLength(); i++)
				{
					m_text.Append(' ').Append(atts.getQName(i)).Append("=\"").Append(escape(atts.getValue(i), true)).Append('"');
				}
				m_text.Append('>');
			}

			private void declare(string qName, string uri, Hashtable declared)
			{
				int colon = qName.IndexOf(':');
				string prefix = colon < 0 ? "" : qName.Substring(0, colon);
				// The xml prefix is bound by XML itself, so no declaration is written for it.
				if (prefix.Equals("xml") || declared.ContainsKey(prefix))
				{
					return;
				}
				declared.Add(prefix, uri);
				// For example, qName "ex:note" with URI "u" writes xmlns:ex="u"; an unprefixed
				// element writes xmlns="u", or xmlns="" when the URI is null.
				m_text.Append(prefix.Length == 0 ? " xmlns" : " xmlns:" + prefix).Append("=\"").Append(escape(uri ?? "", true)).Append('"');
			}

			public override void endElement(string namespaceURI, string localName, string qName)
			{
				m_text.Append("</").Append(qName).Append('>');
			}

			public override void characters(char[] ch, int start, int length)
			{
				// Text is escaped with attribute false: "a<b" becomes "a&lt;b" and double quotes
				// stay as they are.
				m_text.Append(escape(new string(ch, start, length), false));
			}

			public override void poped()
			{
				if (m_isAppInfo)
				{
					m_annotation.addApplicationInformation(m_text.ToString());
				}
				else
				{
					m_annotation.addUserInformation(m_text.ToString());
				}
			}

			private static string escape(string text, bool attribute)
			{
				StringBuilder sb = new StringBuilder(text.Length);
				foreach (char c in text)
				{
					switch (c)
					{
						case '<': sb.Append("&lt;"); break;
						case '>': sb.Append("&gt;"); break;
						case '&': sb.Append("&amp;"); break;
						// Double quotes are escaped only in attribute values, because those values
						// are written inside double quotes.
						case '"': sb.Append(attribute ? "&quot;" : "\""); break;
						default: sb.Append(c); break;
					}
				}
				return sb.ToString();
			}
		}
	}
}
