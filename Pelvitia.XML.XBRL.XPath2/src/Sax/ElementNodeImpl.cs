/*
 * Builds the in-memory node tree that XPath 2 evaluation walks, from SAX-style parse events: a
 * document root, elements with their attributes, text nodes and processing-instruction nodes, plus
 * a name table and an input-source holder. ElementNodeImpl's constructor checks each attribute
 * against the SchemaCorpus. When a declaration is found it validates the value into a typed
 * ItemSequence, and it also records ID/IDREF and nilled status; attribute nodes are later built on
 * demand from these parallel arrays. Children are linked through nextSibling and walked by
 * NodeIteratorImpl, and appendChild counts element and text children so isNilled can report false
 * once content exists. RootNodeImpl owns the corpus and orders documents by system id and document
 * index.
 */
using System;
using System.IO;
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Sax;
using Pelvitia.XML.XBRL.XPath2.Util;
using Pelvitia.XML.XBRL.Xsc;
using NamespacePrefixMap = Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	/// <summary>
	/// load () メソッドの第2引数に指定するContextオブジェクトを作成するためのスーパークラス。
	/// </summary>
	public abstract class LoadContext
	{
		/// <summary>
		/// Shared by every load that uses this context; never null after construction.
		/// </summary>
		private readonly NameTable m_nameTable;

		/// <summary>
		/// サブクラスのコンストラクタより呼びされる。
		/// </summary>
		protected internal LoadContext() : this(null)
		{
		}

		/// <summary>
		/// サブクラスのコンストラクタより呼びされる。
		/// </summary>
		protected internal LoadContext(NameTable nameTable)
		{
			// A null argument gets a fresh NameTableImpl, so contexts built without a table do not
			// share interned names.
			m_nameTable = nameTable != null ? nameTable : new NameTableImpl();
		}

		/// <summary>
		/// Subclasses decide whether comment nodes and processing-instruction nodes are kept while
		/// loading.
		/// </summary>
		public abstract bool IncludeComments { get; }

		public abstract bool IncludeProcessingInstructions { get; }

		public virtual NameTable NameTable
		{
			get
			{
				return m_nameTable;
			}
		}
	}

	/// <summary>
	/// リスト構造のノードリストを提供する ItemIterator。
	/// </summary>
	/// <seealso cref="ItemIterator"/>
	internal class NodeIteratorImpl : SafeItemIterator
	{
		/// <summary>
		/// Starts at the given node and follows nextSibling links; passing null gives an empty
		/// iterator, as the leaf node types below do for Children.
		/// </summary>
		internal NodeIteratorImpl(NodeImpl nextNode)
		{
			this.nextNode = nextNode;
		}

		/// <summary>
		/// Returns the current node and advances; once the chain ends it keeps returning null.
		/// </summary>
		public virtual Item next()
		{
			NodeImpl nn = nextNode;
			if (nn != null)
			{
				nextNode = nn.nextSibling;
			}
			return nn;
		}

		private NodeImpl nextNode;
	}

	/// <summary>
	/// エレメント・ノードの固有属性とXSCへのリンク情報を保持するオブジェクト。
	/// </summary>
	internal sealed class ElementNodeImpl : ContainerNodeImpl
	{
		/// <summary>
		/// Codes compared with values the SchemaCorpus returns: the variety of a simple type, the
		/// serial of a builtin type, and the node kind of a schema component.
		/// </summary>
		private const int VarietyAtomic = 2;
		private const int VarietyList = 3;
		private const int SerialId = 29;
		private const int SerialIdRef = 28;
		private const int NodeTypeAttrUse = 6;
		private const int NodeTypeAttr = 514;

		public override Name Name
		{
			get
			{
				return name;
			}
		}

		public override byte Type
		{
			get
			{
				// Type code 0 marks an element; appendChild and RootNodeImpl.RootElem test for it.
				return 0;
			}
		}

		public override SafeItemIterator Attributes
		{
			get
			{
				// A new iterator on each call, each starting at the first attribute.
				return new AttributeIterator(this);
			}
		}

		private class AttributeIterator : SafeItemIterator
		{
			public AttributeIterator(ElementNodeImpl enclosingInstance)
			{
				InitBlock(enclosingInstance);
				cur = 0;
			}

			private void  InitBlock(ElementNodeImpl enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// Builds a fresh AttributeNodeImpl per call from the parallel attribute arrays. The
			/// node index is this element's index plus the 1-based attribute position, so element
			/// index 10 gives attributes 11, 12, 13. Returns null when the element has no
			/// attributes or all have been returned.
			/// </summary>
			public Item next()
			{
				if (Enclosing_Instance.m_attrNames != null)
				{
					if (cur == Enclosing_Instance.m_attrNames.Length)
					{
						return null;
					}
					else
					{
						int idx = cur;
						int attrUseOrAttr = Enclosing_Instance.m_attsSchemaNode[idx];
						return new AttributeNodeImpl(Enclosing_Instance.index + (++ cur), Enclosing_Instance, Enclosing_Instance.m_attrNames[idx], attrUseOrAttr, Enclosing_Instance.getTypeOfAttr(attrUseOrAttr), Enclosing_Instance.m_attrValues[idx], Enclosing_Instance.m_itemSequences[idx]);
					}
				}
				else
				{
					return null;
				}
			}

			public ElementNodeImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			private ElementNodeImpl enclosingInstance;

			private int cur;
		}

		public override int LineNumber
		{
			get
			{
				return lineNumber;
			}
		}

		public override Uri URI
		{
			get
			{
				// A systemId that is not a valid absolute URI falls through, like a null one, to
				// the parent's URI, so the nearest ancestor with a usable systemId decides.
				if (systemId != null)
				{
					try
					{
						return new Uri(systemId);
					}
					catch (UriFormatException)
					{
					}
				}
				Node parent = Parent;
				return parent == null ? null : parent.URI;
			}
		}

		public override bool IsId()
		{
			return isId;
		}

		public override bool IsIdRefs()
		{
			return isIdRefs;
		}

		/// <summary>
		/// Reads the position from the locator and classifies the element's simple type for
		/// ID/IDREF. It then resolves, validates and stores each attribute before expanding the
		/// element name. With no corpus or elem == -1, every attribute stays unlinked (-1) and
		/// holds an untyped string value.
		/// </summary>
		internal ElementNodeImpl(string name, XmlSaxAttributes attList, XmlSaxLocator loc, int index, ContainerNodeImpl parent, int elem, int tp, NamespacePrefixMap namespacePrefixMap) : base(index, elem, tp, parent, namespacePrefixMap)
		{
			lineNumber = loc.getLineNumber();
			systemId = loc.getSystemId();

			SchemaCorpus corpus = SchemaCorpus;
			bool isId = false;
			bool isIdRefs = false;
			// Only elements with a simple type are checked. An atomic type whose builtin serial is
			// SerialId sets isId and one that is SerialIdRef sets isIdRefs; a list type sets
			// isIdRefs when its item type's builtin serial is SerialIdRef.
			if (corpus != null && -1 != elem)
			{
				int stype = corpus.getSimpleTypeOfElem(elem);
				if (stype != -1)
				{
					int variety = corpus.getVarietyOfSimpleType(stype);
					if (variety == VarietyAtomic)
					{
						int builtinType = corpus.getBuiltinTypeOfAtomicSimpleType(stype);
						if (builtinType != -1)
						{
							int t = corpus.getSerialOfType(builtinType);
							if (t == SerialId)
							{
								isId = true;
							}
							else if (t == SerialIdRef)
							{
								isIdRefs = true;
							}
						}
					}
					else if (variety == VarietyList)
					{
						int itemType = corpus.getItemTypeOfListSimpleType(stype);
						if (itemType != -1)
						{
							int builtinType = corpus.getBuiltinTypeOfAtomicSimpleType(itemType);
							if (builtinType != -1 && corpus.getSerialOfType(builtinType) == SerialIdRef)
							{
								isIdRefs = true;
							}
						}
					}
				}
			}
			this.isId = isId;
			this.isIdRefs = isIdRefs;

			// These parallel arrays are indexed by attribute position; they stay null when the
			// element has no attributes, which AttributeIterator, getAttribute and matchesId test
			// for.
			Name[] attrNames = null;
			string[] attrValues = null;
			bool nilled = false;

			int n = attList.GetLength();
			if (n > 0)
			{
				int length = n;
				if (length > 0)
				{
					attrNames = new Name[length];
					attrValues = new string[length];

					int[] attsSchemaNode = new int[length];
					ItemSequence[] itemSequences = new ItemSequence[length];

					{
						int idx = 0;
						while (idx < length)
						{
							// The default link -1 means no schema declaration; it remains when
							// there is no corpus or no match.
							attsSchemaNode[idx] = - 1;
							itemSequences[idx] = new ItemSequence();
							++idx;
						}
					}

					int i = 0;
					int nattr = 0;
					while (i < n)
					{
						string rawName;
						rawName = attList.GetFullName(i);

						// j always equals i here, since every attribute is stored.
						int j = nattr ++;
						Name attrName;
						// Check if the attribute name is xmlns or begins xmlns:
						if (rawName.StartsWith("xmlns"))
						{
							// Names starting with xmlns skip prefix expansion and are created from
							// the raw name with the xmlns namespace URI.
							attrName = m_namespacePrefixMap.NameTable.createName(rawName, "http://www.w3.org/2000/xmlns/");
						}
						else
						{
							attrName = m_namespacePrefixMap.expandAttributeName(rawName);
						}
						attrNames[j] = attrName;

						string value_Renamed = attList.GetValue(i);
						attrValues[j] = value_Renamed;

						int attrUseOrAttr = - 1;
						if (corpus != null)
						{
							if (elem != -1)
							{
								// Looks up the declaration the element gives this attribute; an
								// attribute use is reduced to the attribute declaration it refers
								// to, and any other node kind counts as not found.
								attrUseOrAttr = corpus.getAttrUseOrAttrOfElem(elem, attrName.Namespace, attrName.LocalPart);
								if (attrUseOrAttr != -1)
								{
									int nodeType = corpus.getNodeType(attrUseOrAttr);
									switch (nodeType)
									{
									case NodeTypeAttrUse:
										attrUseOrAttr = corpus.getAttrOfAttrUse(attrUseOrAttr);
										break;
									case NodeTypeAttr:
										break;
									default:
										attrUseOrAttr = -1;
										break;
									}
								}
							}
							// For a namespaced attribute with no declaration on the element, each
							// schema is searched for a global attribute. The loop does not stop at
							// a match, so a later schema that also declares the attribute
							// overwrites an earlier result.
							if (attrUseOrAttr == -1 && attrName.Namespace != null)
							{
								int numSchema = corpus.getSchemaCount();
								for (int p = 0; p < numSchema; p++)
								{
									int schema = corpus.getSchema(p);
									if (schema != -1)
									{
										int nspace = corpus.getNamespaceOfSchema(schema, attrName.Namespace);
										if (nspace != -1)
										{
											int found = corpus.getAttrOfNamespace(nspace, attrName.LocalPart);
											if (found != -1)
											{
												attrUseOrAttr = found;
											}
										}
									}
								}
							}
										
							// Stored only when a corpus exists; otherwise the -1 default remains.
							attsSchemaNode[j] = attrUseOrAttr;
						}

						SimpleTypeValidationInfo validationInfo = null;
						var validated = false;
						if (attrUseOrAttr != -1)
						{
							// The validator's return value replaces the lexical value, so
							// getAttributeValue and attribute nodes see the string it returns. On
							// SchemaValidatorException the raw value is kept and validated stays
							// false.
							int type = corpus.getTypeOfAttr(attrUseOrAttr);
							if (type != -1)
							{
								validationInfo = new SimpleTypeValidationInfo();
								try
								{
									attrValues[j] = corpus.SimpleTypeValidator.validate(value_Renamed, type, validationInfo, new Pelvitia.XML.XBRL.XPath2.Util.NamespacePrefixMapWrapper(namespacePrefixMap));
									validated = true;
								}
								catch (SchemaValidatorException)
								{
								}
							}
						}

						// A validated value goes through append(TypedValue), which spreads list
						// types into one atomic item each; otherwise the raw string becomes a
						// single untyped atomic value.
						if (validated)
						{
							itemSequences[j].append(validationInfo.TypedValue);
						}
						else
						{
							itemSequences[j].append(AtomicStringValue.untypedValueOf(value_Renamed));
						}
						
						// xsi:nil only marks the element as nilled when its value is true and the
						// schema says the element is nillable; without a corpus or declaration it
						// is ignored.
						if (!nilled && attrName.Equals(NameTable.XsiNil))
						{
							string nilValue = value_Renamed.Trim();
							// Only the forms true and 1 count, after trimming: " true " counts,
							// while "false" or "TRUE" does not.
							if (corpus != null && elem != -1 && corpus.isNillableElement(elem) && (nilValue == "true" || nilValue == "1"))
							{
								nilled = true;
							}
						}

						++i;
					}
					// Assigned only when attributes exist, so with none these stay null like the
					// name and value arrays.
					m_attsSchemaNode = attsSchemaNode;
					m_itemSequences = itemSequences;
				}
			}
			m_attrNames = attrNames;
			m_attrValues = attrValues;

			// The element name is expanded only after the attribute loop, using the same prefix
			// map.
			this.name = m_namespacePrefixMap.expandElementTypeName(name);

			m_isNilled = nilled;
		}

		/// <summary>
		/// Counts element (type 0) and text (type 1) children so isNilled can tell whether the
		/// element has content; comments and processing instructions are not counted.
		/// </summary>
		protected internal override void appendChild(NodeImpl child)
		{
			base.appendChild(child);

			switch (child.Type)
			{
				case 0:
				case 1:
					++ n_elemsAndTexts;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Linear search by Name equality. Returns a newly built node for the first match, using
		/// the same index scheme as AttributeIterator, or null.
		/// </summary>
		public override Node getAttribute(Name name)
		{
			if (m_attrNames != null)
			{
				for (int i = 0; i < m_attrNames.Length; i++)
				{
					if (m_attrNames[i].Equals(name))
					{
						int attrUseOrAttr = m_attsSchemaNode[i];
						return new AttributeNodeImpl(index + i + 1, this, name, attrUseOrAttr, getTypeOfAttr(attrUseOrAttr), m_attrValues[i], m_itemSequences[i]);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the stored value, which after successful validation is the validator's output
		/// rather than the raw text.
		/// </summary>
		public override string getAttributeValue(Name name)
		{
			if (m_attrNames != null)
			{
				for (int i = 0; i < m_attrNames.Length; i++)
				{
					if (m_attrNames[i].Equals(name))
					{
						return m_attrValues[i];
					}
				}
			}
			return null;
		}

		public override string SystemId
		{
			get
			{
				return systemId;
			}
		}

		// ID属性のデフォルト値の設定には未対応。
		public override bool matchesId(String id)
		{
			// An ID-typed element matches on its own string value. Otherwise each attribute is
			// wrapped in a temporary node, and the first ID attribute whose string value equals id
			// gives true.
			if (IsId() && StringValue.Equals(id))
			{
				return true;
			}
			else if (m_attrNames != null)
			{
				for (int i = 0; i < m_attrNames.Length; i ++)
				{
					int attrUseOrAttr = m_attsSchemaNode[i];
					AttributeNodeImpl attr = new AttributeNodeImpl(index + i + 1, this, m_attrNames[i], attrUseOrAttr, getTypeOfAttr(attrUseOrAttr), m_attrValues[i], m_itemSequences[i]);
					if (attr.IsId() && attr.StringValue.Equals(id))
					{
						return true;
					}
				}
			}
			return false;
		}

		public override AtomicBooleanValue isNilled()
		{
			// True only when xsi:nil was accepted in the constructor and no element or text child
			// has been appended; a nilled element with only a comment child still reports TRUE.
			return m_isNilled && n_elemsAndTexts == 0 ? AtomicBooleanValue.TRUE : AtomicBooleanValue.FALSE;
		}

		private Name name;
		private readonly Name[] m_attrNames;
		private readonly string[] m_attrValues;

		/// <summary>
		/// 属性データ構築の段階ではXSCとのリンクが確定している必要ないため、
		/// IDで保持しておきXPath2モデル構築に変換する際にXSCにリンクする
		/// </summary>
		private int[] m_attsSchemaNode;
		/// <summary>
		/// One sequence per attribute, holding its typed or untyped atomic values and handed to
		/// each attribute node built for it.
		/// </summary>
		private ItemSequence[] m_itemSequences;

		private readonly bool isId;
		private readonly bool isIdRefs;
		private readonly bool m_isNilled;
		/// <summary>
		/// Maintained by appendChild; starts at 0.
		/// </summary>
		private int n_elemsAndTexts;

		private int lineNumber;
	}

	/// <summary>
	/// A growable list of items whose iterator reads the live list, so items appended after the
	/// iterator is made are still returned.
	/// </summary>
	internal class ItemSequence
	{
		private ArrayList m_list;

		public ItemSequence()
		{
			m_list = new ArrayList();
		}

		public virtual SafeItemIterator iterator()
		{
			return new AnonymousClassSafeItemIterator(this);
		}

		/// <summary>
		/// Append an item to the sequence.
		/// </summary>
		public virtual ItemSequence append(Item item)
		{
			m_list.Add(item);
			return this;
		}

		/// <summary>
		/// Append a typed value to the sequence.
		/// In case of list types, the value is converted into the sequence of atomic values. 
		/// </summary>
		public virtual ItemSequence append(TypedValue typedValue)
		{
			// A list typed value becomes one atomic item per member, so a list of three tokens
			// appends three items. Anything else must be an AtomicTypedValue, or the cast throws.
			if (typedValue.isList())
			{
				ListTypedValue lv = (ListTypedValue) typedValue;
				int len = lv.AtomicValueCount;
				for (int i = 0; i < len; i ++)
				{
					append(AtomicValue.valueOf(lv.getAtomicValue(i)));
				}
			}
			else
			{
				append(AtomicValue.valueOf((AtomicTypedValue) typedValue));
			}
			return this;
		}

		private class AnonymousClassSafeItemIterator : SafeItemIterator
		{
			public AnonymousClassSafeItemIterator(ItemSequence enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void  InitBlock(ItemSequence enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual Item next()
			{
				// Reads Count on every call and returns null once the index passes the end.
				return m_next < Enclosing_Instance.m_list.Count ? ((Item) Enclosing_Instance.m_list [m_next++]) : null;
			}

			public ItemSequence Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			private ItemSequence enclosingInstance;

			internal int m_next = 0;
		}
	}

	/// <summary>
	/// ドキュメントのルート・ノード。
	/// </summary>
	/// <seealso cref="ElementNodeImpl"/>
	/// <seealso cref="SchemaCorpus"/>
	internal sealed class RootNodeImpl : ContainerNodeImpl, RootNode
	{
		public override byte Type
		{
			get
			{
				// Type code 3 identifies the document root.
				return 3;
			}
		}

		public override Name Name
		{
			get
			{
				return null;
			}
		}

		public override Uri URI
		{
			get
			{
				return DocumentURI;
			}
		}

		public override Uri DocumentURI
		{
			get
			{
				// Unlike elements, a root with a missing or malformed systemId has no parent to
				// fall back on and returns null.
				if (systemId != null)
				{
					try
					{
						return new Uri(systemId);
					}
					catch (UriFormatException)
					{
					}
				}
				return null;
			}
		}

		public override int LineNumber
		{
			get
			{
				return 1;
			}
		}

		public override SchemaCorpus SchemaCorpus
		{
			get
			{
				return m_corpus;
			}
		}

		protected internal override NameTable NameTable
		{
			get
			{
				return m_namespacePrefixMap.NameTable;
			}
		}

		public int DocumentIndex
		{
			get
			{
				return documentIndex;
			}

			set
			{
				documentIndex = value;
			}
		}

		public Node RootElem
		{
			get
			{
				// Returns the first child with type code 0, skipping any text, comment or
				// processing-instruction children before it, or null if there is none.
				SafeItemIterator ii = Children;
				Node node;
				while ((node = (Node) ii.next()) != null)
				{
					if (node.Type == 0)
					{
						return node;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Synchronized wrapper; getUnparsedEntityURI returns null for a name that was never added.
		/// </summary>
		internal Hashtable unparsedEntityURITable = Hashtable.Synchronized(new Hashtable());

		internal RootNodeImpl(string systemId, int documentIndex, int index, NamespacePrefixMap nsMap, SchemaCorpus corpus) : base(index, nsMap)
		{
			this.systemId = systemId;
			this.documentIndex = documentIndex;
			// Sets the inherited root reference to this node itself.
			root = this;
			m_corpus = corpus;
		}

		public override string SystemId
		{
			get
			{
				return systemId;
			}
		}

		public void  setSystemId(string sysId)
		{
			systemId = sysId;
		}

		public override string getUnparsedEntityURI(string name)
		{
			return (string) unparsedEntityURITable [name];
		}

		/// <summary>
		/// Orders documents: a root without a systemId sorts before one with it. Two roots with
		/// none, or with ordinally equal systemIds, are ordered by documentIndex; the same systemId
		/// with indexes 2 and 5 gives 2 - 5 = -3.
		/// </summary>
		internal  int compareRootTo(RootNode r)
		{
			if (systemId == null)
			{
				if (r.SystemId == null)
				{
					return documentIndex - r.DocumentIndex;
				}
				else
				{
					return - 1;
				}
			}
			else if (r.SystemId == null)
			{
				return 1;
			}
			else
			{
				int c = string.CompareOrdinal(systemId, r.SystemId.ToString());
				if (c != 0)
				{
					return c;
				}
				else
				{
					return documentIndex - r.DocumentIndex;
				}
			}
		}

		
		private int documentIndex;

		private readonly SchemaCorpus m_corpus;
	}

	internal class TextNodeImpl : NodeImpl
	{
		public override byte Type
		{
			get
			{
				// Type code 1 is what ElementNodeImpl.appendChild counts as text.
				return 1;
			}
		}

		public override Name Name
		{
			get
			{
				return null;
			}
		}

		public override string StringValue
		{
			get
			{
				return data;
			}
		}

		public override SafeItemIterator TypedValue
		{
			get
			{
				// Text content is exposed as an untyped atomic string value.
				return AtomicStringValue.untypedValueOf(data).toItemIterator();
			}
		}

		public override SafeItemIterator Children
		{
			get
			{
				return new NodeIteratorImpl(null);
			}
		}

		/// <summary>
		/// Copies len characters from off into a new string, so the caller's buffer can be reused
		/// afterwards.
		/// </summary>
		public TextNodeImpl(char[] buf, int off, int len, int index, ContainerNodeImpl parent) : base(index, - 1, - 1, parent)
		{
			data = new string(buf, off, len);
		}

		public TextNodeImpl(string text, int index, ContainerNodeImpl parent) : base(index, - 1, - 1, parent)
		{
			data = text;
		}

		private string data;
	}

	internal class StripTextNodeImpl : TextNodeImpl
	{
		public StripTextNodeImpl(char[] buf, int off, int len, int index, ContainerNodeImpl parent) : base(buf, off, len, index, parent)
		{
			InitBlock();
		}

		private void  InitBlock()
		{
		}

		internal override bool canStrip()
		{
			return true;
		}
	}

	internal class NameTableImpl : Pelvitia.XML.XBRL.XPath2.Util.NameTableImpl, NameTable, NameFactory
	{
		public virtual NamespacePrefixMap EmptyNamespacePrefixMap
		{
			get
			{
				return emptyMap;
			}
		}

		/// <summary>
		/// Creates the shared empty prefix map and registers it in the inherited prefixMaps table,
		/// keyed by itself.
		/// </summary>
		public NameTableImpl()
		{
			emptyMap = new NamespacePrefixMapImpl2(this);
			prefixMaps[emptyMap] = emptyMap;
		}

		/// <summary>
		/// Both factory overrides produce NamespacePrefixMapImpl2, the subclass that also
		/// implements the DM NamespacePrefixMap interface.
		/// </summary>
		protected internal override NamespacePrefixMapImpl createNamespacePrefixMap()
		{
			return new NamespacePrefixMapImpl2(this);
		}

		protected internal override NamespacePrefixMapImpl createNamespacePrefixMap(string[] bindings, string elementDefaultNS, string functionDefaultNS)
		{
			return new NamespacePrefixMapImpl2(this, bindings, elementDefaultNS, functionDefaultNS);
		}

		
		private readonly NamespacePrefixMapImpl2 emptyMap;

		private sealed class NamespacePrefixMapImpl2 : NamespacePrefixMapImpl, NamespacePrefixMap
		{
			public NameTable NameTable
			{
				get
				{
					return (NameTable) m_nameTable;
				}
			}

			internal NamespacePrefixMapImpl2(NameTableImpl nameTable) : base(nameTable)
			{
			}

			internal NamespacePrefixMapImpl2(NameTableImpl nameTable, string[] bindings, string elementDefaultNS, string functionDefaultNS) : base(nameTable, bindings, elementDefaultNS, functionDefaultNS)
			{
			}

			/// <summary>
			/// Each method delegates to the base operation and casts the result; the cast throws
			/// InvalidCastException if the base returns a map that is not a NamespacePrefixMap.
			/// </summary>
			public NamespacePrefixMap unbind(string prefix)
			{
				return (NamespacePrefixMap) _unbind(prefix);
			}

			public NamespacePrefixMap bind(string prefix, string namespace_Renamed)
			{
				return (NamespacePrefixMap) _bind(prefix, namespace_Renamed);
			}

			public NamespacePrefixMap bindDefault(string namespace_Renamed)
			{
				return (NamespacePrefixMap) _bindElementDefault(namespace_Renamed);
			}

			public NamespacePrefixMap unbindDefault()
			{
				return (NamespacePrefixMap) _unbindElementDefault();
			}
		}
	}

	internal class ProcessingInstructionNodeImpl : NodeImpl
	{
		public override Name Name
		{
			get
			{
				return name;
			}
		}

		public override byte Type
		{
			get
			{
				// Type code 4 identifies processing-instruction nodes.
				return 4;
			}
		}

		public override string StringValue
		{
			get
			{
				return data;
			}
		}

		public override SafeItemIterator TypedValue
		{
			get
			{
				// Wraps data in an AtomicStringValue subclass whose Value returns the
				// instruction's data.
				return new AnonymousClassAtomicStringValue(this).toItemIterator();
			}
		}

		public override SafeItemIterator Children
		{
			get
			{
				return new NodeIteratorImpl(null);
			}
		}

		public override Uri URI
		{
			get
			{
				// No parent fallback: a missing or malformed systemId gives null.
				if (systemId != null)
				{
					try
					{
						return new Uri(systemId);
					}
					catch (UriFormatException)
					{
					}
				}
				return null;
			}
		}

		public ProcessingInstructionNodeImpl(string name, string data, XmlSaxLocator loc, int index, ContainerNodeImpl parent) : base(index, - 1, - 1, parent)
		{
			systemId = loc.getSystemId();
			// The target name is created through the parent's name table with the single-argument
			// createName, so no namespace is passed.
			this.name = parent.NamespacePrefixMap.NameTable.createName(name);
			this.data = data;
		}

		private class AnonymousClassAtomicStringValue : AtomicStringValue
		{
			public override object Value
			{
				get
				{
					return Enclosing_Instance.data;
				}
			}

			public ProcessingInstructionNodeImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			public AnonymousClassAtomicStringValue(ProcessingInstructionNodeImpl enclosingInstance) : base(2, enclosingInstance.data)
			{
				this.enclosingInstance = enclosingInstance;
			}

			private ProcessingInstructionNodeImpl enclosingInstance;
		}

		private readonly Name name;
		private readonly string data;
		private readonly string systemId;
	}

	/// <summary>
	/// Holds one way of reading a document: a byte stream, a character reader or a URI string. Each
	/// constructor sets at most one of them and leaves the others null; the setters can change any
	/// of them independently.
	/// </summary>
	public class XmlInputSource
	{
		private Stream bytes;
		private StreamReader characters;
		private string uri;

		public XmlInputSource()
		{
			bytes = null;
			characters = null;
			uri = null;
		}

		public XmlInputSource(Stream stream)
		{
			bytes = stream;
			characters = null;
			uri = null;
		}

		public XmlInputSource(StreamReader reader)
		{
			bytes = null;
			characters = reader;
			uri = null;
		}

		public XmlInputSource(string source)
		{
			bytes = null;
			characters = null;
			uri = source;
		}

		public Stream Bytes
		{
			get
			{
				return bytes;
			}
			
			set
			{
				bytes = value;
			}
		}

		public StreamReader Characters
		{
			get
			{
				return characters;
			}
			
			set
			{
				characters = value;
			}
		}

		public string Uri
		{
			get
			{
				return uri;
			}
			
			set
			{
				uri = value;
			}
		}
	}
}
