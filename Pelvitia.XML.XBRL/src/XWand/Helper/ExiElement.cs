using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>
	/// An element of a document seen through a schema corpus, without validating: it knows the
	/// element declaration (elem, -1 when the schema does not declare it), finds the declarations
	/// of its attributes and of its child elements.
	/// </summary>
	[Serializable]
	public class ExiElement
	{
		/// <summary>The element declaration node, or -1.</summary>
		public int elem;
		/// <summary>The xsi:type of the element (a type node), or -1.</summary>
		public int xsiType;

		private readonly SchemaCorpus m_corpus;
		private readonly bool m_isDocument;

		internal ExiElement(SchemaCorpus corpus, int elem, int xsiType, bool isDocument)
		{
			m_corpus = corpus;
			this.elem = elem;
			this.xsiType = xsiType;
			m_isDocument = isDocument;
		}

		public SchemaCorpus SchemaCorpus
		{
			get { return m_corpus; }
		}

		private static string nullify(string s)
		{
			return (s == null || s.Length == 0) ? null : string.Intern(s);
		}

		/// <summary>The attribute use (or global attribute declaration) of the attribute, or -1.</summary>
		public int attr(string uri, string localName)
		{
			if (elem == -1 || m_corpus == null || localName == null)
				return -1;
			return ElementTagState.getAttr(m_corpus, elem, xsiType, nullify(uri), nullify(localName));
		}

		/// <summary>The child element of the name (xsiType: its xsi:type node or -1).</summary>
		public ExiElement start(string uri, string localName, int xsiType)
		{
			uri = nullify(uri);
			localName = nullify(localName);
			int child = -1;
			if (m_corpus != null && localName != null)
			{
				if (m_isDocument)
				{
					child = getGlobalElement(uri, localName);
				}
				else if (elem != -1)
				{
					child = findChild(uri, localName);
				}
			}
			return new ExiElement(m_corpus, child, xsiType, false);
		}

		private int findChild(string uri, string localName)
		{
			if (this.xsiType == -1 && m_corpus.isUrTypedElement(elem))
				return getGlobalElement(uri, localName);
			int cc = ElementTagState.getContentClass(m_corpus, elem, this.xsiType);
			if (cc != SchemaCorpus.CONTENT_MIXED && cc != SchemaCorpus.CONTENT_ELEMENT_ONLY)
				return -1;
			int min, max;
			int term = ElementTagState.getContentTerm(m_corpus, elem, this.xsiType, out min, out max);
			if (term == -1)
				return -1;
			return findInTerm(term, uri, localName, 0);
		}

		private int findInTerm(int term, string uri, string localName, int depth)
		{
			if (term == -1 || depth > 64)
				return -1;
			int type = m_corpus.getNodeType(term);
			if (type == SchemaCorpus.ELEMENT_NODE)
			{
				if (localName.Equals(m_corpus.getNameOfElem(term)) && object.Equals(nullify(m_corpus.getTargetNamespaceNameOfElem(term)), uri))
					return term;
				// A member of the substitution group of the declaration.
				int global = getGlobalElement(uri, localName);
				if (global != -1 && global != term && m_corpus.isSubstitutableElemByAnother(term, global))
					return global;
				return -1;
			}
			if (type == SchemaCorpus.WILDCARD_NODE)
			{
				if (m_corpus.getProcessContentsOfWildcard(term) != SchemaCorpus.WC_PROCESS_SKIP && m_corpus.matchWildcard(term, uri))
					return getGlobalElement(uri, localName);
				return -1;
			}
			if (type == SchemaCorpus.GROUP_NODE)
			{
				for (int i = 0, n = m_corpus.getParticleCountOfGroup(term); i < n; i++)
				{
					int particle = m_corpus.getParticleOfGroup(term, i);
					if (particle == -1)
						continue;
					int found = findInTerm(m_corpus.getTermOfParticle(particle), uri, localName, depth + 1);
					if (found != -1)
						return found;
				}
				return -1;
			}
			if (type == SchemaCorpus.PARTICLE_NODE)
				return findInTerm(m_corpus.getTermOfParticle(term), uri, localName, depth + 1);
			return -1;
		}

		private int getGlobalElement(string uri, string localName)
		{
			for (int i = 0, n = m_corpus.getSchemaCount(); i < n; i++)
			{
				int schema = m_corpus.getSchema(i);
				if (schema == -1)
					continue;
				int ns = m_corpus.getNamespaceOfSchema(schema, uri);
				if (ns == -1)
					continue;
				int e = m_corpus.getElemOfNamespace(ns, localName);
				if (e != -1)
					return e;
			}
			return -1;
		}
	}

	/// <summary>Makes the document nodes from which ExiElements are found.</summary>
	[Serializable]
	public class ExiElementFactory
	{
		private readonly SchemaCorpus m_corpus;

		public ExiElementFactory(SchemaCorpus corpus)
		{
			m_corpus = corpus;
		}

		public SchemaCorpus SchemaCorpus
		{
			get { return m_corpus; }
		}

		/// <summary>
		/// The document node for a root element of the name; its start gives the root element.
		/// Null when there is no corpus.
		/// </summary>
		public ExiElement createDocument(string uri, string localName, bool broad)
		{
			if (m_corpus == null)
				return null;
			return new ExiElement(m_corpus, -1, -1, true);
		}
	}

	/// <summary>ExiElements by element name.</summary>
	[Serializable]
	public class ExiElementMap
	{
		private readonly Hashtable m_map = new Hashtable();

		private static string key(string uri, string localName)
		{
			return "{" + (uri ?? "") + "}" + (localName ?? "");
		}

		public bool containsExiElement(string uri, string localName)
		{
			return m_map.ContainsKey(key(uri, localName));
		}

		public ExiElement getExiElement(string uri, string localName)
		{
			return (ExiElement) m_map[key(uri, localName)];
		}

		public void putExiElement(string uri, string localName, ExiElement exiElement)
		{
			m_map[key(uri, localName)] = exiElement;
		}

		public void clear()
		{
			m_map.Clear();
		}
	}
}
