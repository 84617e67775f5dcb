/*
 * Answers schema questions about XBRL instance content using a SchemaCorpus. It checks lexical
 * values against simple types, elements and attributes, checks whether an element's children fit
 * its content model through a SchemaVM, classifies types by walking base-type chains, and resolves
 * names to corpus node ids. Setting SchemaCorpus fills parallel per-schema arrays of well-known
 * node ids, each -1 when absent, and rebuilds the SchemaVM cache and the ExiElement factory. Most
 * public queries return an empty result when there is no corpus, then scan schemas in index order
 * and usually stop at the first schema that defines the name. Name lookups go through per-schema
 * two-level Hashtable caches, which are replaced whenever a different corpus is set.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;
	/// <summary>
	/// Serialized through ISerializable using the Support read and write helpers. The two
	/// NonSerialized fields are rebuilt from m_corpus in the deserialization constructor.
	/// </summary>
	[Serializable()]
	sealed class Validator: System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Local names of XML Schema built-in types. When the corpus is set, each is looked up in
		/// the XML Schema namespace of every schema. The string path of getPrimitiveType also
		/// compares names against the sets built from five of them.
		/// </summary>
		public const System.String TYPE_NCNAME = "NCName";
		public const System.String TYPE_ID = "ID";
		public const System.String TYPE_DECIMAL = "decimal";
		public const System.String TYPE_FLOAT = "float";
		public const System.String TYPE_DOUBLE = "double";
		public const System.String TYPE_BOOLEAN = "boolean";
		public const System.String TYPE_QNAME = "QName";
    
		/// <summary>
		/// Codes returned by the getPrimitiveType family. UNKNOWN (-1) means the input is missing
		/// or the type, element or attribute was not found. OTHER (0) means it was found, but its
		/// base chain reaches none of the tracked built-in type nodes.
		/// </summary>
		public const System.Int16 PRIMITIVE_TYPE_UNKNOWN = -1;
		public const System.Int16 PRIMITIVE_TYPE_OTHER = 0;
		public const System.Int16 PRIMITIVE_TYPE_DECIMAL = 1;
		public const System.Int16 PRIMITIVE_TYPE_DOUBLE = 2;
		public const System.Int16 PRIMITIVE_TYPE_FLOAT = 3;
		public const System.Int16 PRIMITIVE_TYPE_BOOLEAN = 4;
		public const System.Int16 PRIMITIVE_TYPE_QNAME = 5;
		public const System.Int16 PRIMITIVE_TYPE_ID = 6;
    
		/// <summary>
		/// Single-name sets, used for direct string comparison when the namespace argument is
		/// already the XBRL instance, linkbase or XML Schema namespace. That path needs no corpus
		/// lookup.
		/// </summary>
		private static readonly SetSupport ITEM_SET = new HashSetSupport();
		private static readonly SetSupport TUPLE_SET = new HashSetSupport();
		private static readonly SetSupport PART_SET = new HashSetSupport();
		private static readonly SetSupport MONETARY_ITEM_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport SHARES_ITEM_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport PURE_ITEM_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport FRACTION_ITEM_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport QNAME_ITEM_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport DECIMAL_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport FLOAT_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport DOUBLE_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport BOOLEAN_TYPE_SET = new HashSetSupport();
		private static readonly SetSupport QNAME_TYPE_SET = new HashSetSupport();

		/// <summary>
		/// Puts exactly one name into each set. Nothing in this class adds to the sets afterward.
		/// </summary>
		static Validator()
		{
			ITEM_SET.Add(XBRLWords_Fields.W_ITEM);
			TUPLE_SET.Add(XBRLWords_Fields.W_TUPLE);
			PART_SET.Add(XBRLWords_Fields.W_PART);
			MONETARY_ITEM_TYPE_SET.Add(ElementDecl_Fields.TYPE_MONETARY_ITEM);
			SHARES_ITEM_TYPE_SET.Add(ElementDecl_Fields.TYPE_SHARES_ITEM);
			PURE_ITEM_TYPE_SET.Add(ElementDecl_Fields.TYPE_PURE_ITEM);
			FRACTION_ITEM_TYPE_SET.Add(ElementDecl_Fields.TYPE_FRACTION_ITEM);
			QNAME_ITEM_TYPE_SET.Add(PrimitiveItemTypes_Fields.TYPE_QName_ITEM);
			DECIMAL_TYPE_SET.Add(TYPE_DECIMAL);
			FLOAT_TYPE_SET.Add(TYPE_FLOAT);
			DOUBLE_TYPE_SET.Add(TYPE_DOUBLE);
			BOOLEAN_TYPE_SET.Add(TYPE_BOOLEAN);
			QNAME_TYPE_SET.Add(TYPE_QNAME);
		}
    
		/// <summary>
		/// The corpus that every query reads. While it is null, public queries return their empty
		/// value (null, false, -1 or UNKNOWN); isSimpleContentElement and isElementContentElement
		/// are the exceptions.
		/// </summary>
		private SchemaCorpus m_corpus;

		/// <summary>
		/// One handler instance shared by every SchemaVM run of this validator. canAddAsChild and
		/// validateChildren reset it before reading containsErrors, so only the errors of the
		/// current run count.
		/// </summary>
		private XSCValidatorErrorHandler m_errHandler;

		/// <summary>
		/// Built over m_corpus by the SchemaCorpus setter and by the deserialization constructor.
		/// Null whenever there is no corpus.
		/// </summary>
		[NonSerialized()]
        private SchemaVMCache m_schemaVMCache;

        /// <summary>
        /// Built and cleared together with m_schemaVMCache. getExiElement returns null while it is
        /// null.
        /// </summary>
        [NonSerialized()]
        private ExiElementFactory m_exiElemFactory;

		/// <summary>
		/// Parallel arrays indexed by schema position i, from 0 to getSchemaCount()-1. Entry i
		/// holds the node of a well-known namespace, element or type as found in schema i, or -1
		/// when schema i lacks it. Their lengths match the schema count of the last corpus set.
		/// </summary>
		private int[] m_xbrlInsNs;
		private int[] m_xbrlLinkbaseNs;
		private int[] m_xmlSchemaNs;
		/// <summary>
		/// The instance item, tuple and linkbase part elements, used as substitution heads by the
		/// isDefinedAs...Substitutable checks.
		/// </summary>
		private int[] m_itemNode;
		private int[] m_tupleNode;
		private int[] m_partNode;
		/// <summary>
		/// Instance item type nodes, used as targets of the isHogeType base-chain walk.
		/// </summary>
		private int[] m_monetaryItemTypeNode;
		private int[] m_sharesItemTypeNode;
		private int[] m_pureItemTypeNode;
		private int[] m_fractionItemTypeNode;
		private int[] m_qNameItemTypeNode;
		/// <summary>
		/// XML Schema built-in type nodes. NCName and ID back validateNCName and validateID; the
		/// rest, together with ID, are the targets of getPrimitiveType(int, int).
		/// </summary>
		private int[] m_ncnameTypeNode;
		private int[] m_idTypeNode;
		private int[] m_decimalTypeNode;
		private int[] m_floatTypeNode;
		private int[] m_doubleTypeNode;
		private int[] m_booleanTypeNode;
		private int[] m_qNameTypeNode;

		/// <summary>
		/// IDictionary[] nsStrToNodeMaps;
		/// </summary>
		private IDictionary[] m_nsStrToNodeMaps;
		/// <summary>
		/// IDictionary[] typeNsStrToNodeMaps;
		/// </summary>
		private IDictionary[] m_typeNsStrToNodeMaps;
		/// <summary>
		/// IDictionary[] elemNsStrToNodeMaps;
		/// </summary>
		private IDictionary[] m_elemNsStrToNodeMaps;
		/// <summary>
		/// IDictionary[] attrNsStrToNodeMaps;
		/// </summary>
		private IDictionary[] m_attrNsStrToNodeMaps;

		/// <summary>
		/// Creates the handler that drops code 113 and passes all other errors on. Only the public
		/// constructor calls this; the deserialization constructor does not.
		/// </summary>
		private void InitBlock()
		{
			m_errHandler = new AnonymousClassXSCValidatorErrorHandler(this);
		}

		/// <summary>
		/// Starts with no corpus and with zero-length arrays and maps, so queries give their empty
		/// results until SchemaCorpus is set.
		/// </summary>
		public Validator()
		{
			InitBlock();
			initNode(0);
		}
    
		public SchemaCorpus SchemaCorpus
		{
			get
			{
				return m_corpus;
			}
			set
			{
				SchemaCorpus newCorpus = value;
				// Setting the same instance again is a no-op and keeps the lookup caches already
				// filled for it.
				if (newCorpus == m_corpus)
				{
					return;
				}
            
				m_corpus = newCorpus;
				if (newCorpus != null)
				{
					// initNode sizes every array to the schema count and fills it with -1, so any
					// slot the loop below does not set stays "not found".
					int n_schemas = newCorpus.getSchemaCount();
					initNode(n_schemas);
                
					for (int i = 0; i < n_schemas; ++i)
					{
						int schemaNode = newCorpus.getSchema(i);
						// Resolves the three namespaces within schema i. Each stays -1 when
						// getNamespaceOfSchema finds no such namespace there.
						m_xbrlInsNs[i] = newCorpus.getNamespaceOfSchema(schemaNode, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
						m_xbrlLinkbaseNs[i] = newCorpus.getNamespaceOfSchema(schemaNode, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
						m_xmlSchemaNs[i] = newCorpus.getNamespaceOfSchema(schemaNode, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
                    
						// Instance elements and item types are looked up only when schema i has
						// the instance namespace; otherwise their slots keep -1.
						if (m_xbrlInsNs[i] != -1)
						{
							m_itemNode[i] = newCorpus.getElemOfNamespace(m_xbrlInsNs[i], XBRLWords_Fields.W_ITEM);
							m_tupleNode[i] = newCorpus.getElemOfNamespace(m_xbrlInsNs[i], XBRLWords_Fields.W_TUPLE);
							m_monetaryItemTypeNode[i] = newCorpus.getTypeOfNamespace(m_xbrlInsNs[i], ElementDecl_Fields.TYPE_MONETARY_ITEM);
							m_sharesItemTypeNode[i] = newCorpus.getTypeOfNamespace(m_xbrlInsNs[i], ElementDecl_Fields.TYPE_SHARES_ITEM);
							m_pureItemTypeNode[i] = newCorpus.getTypeOfNamespace(m_xbrlInsNs[i], ElementDecl_Fields.TYPE_PURE_ITEM);
							m_fractionItemTypeNode[i] = newCorpus.getTypeOfNamespace(m_xbrlInsNs[i], ElementDecl_Fields.TYPE_FRACTION_ITEM);
							m_qNameItemTypeNode[i] = newCorpus.getTypeOfNamespace(m_xbrlInsNs[i], PrimitiveItemTypes_Fields.TYPE_QName_ITEM);
						}
                    
						// The part element lives in the linkbase namespace, so it is resolved
						// separately under the same guard.
						if (m_xbrlLinkbaseNs[i] != - 1)
						{
							m_partNode[i] = newCorpus.getElemOfNamespace(m_xbrlLinkbaseNs[i], XBRLWords_Fields.W_PART);
						}
                    
						// The built-in type nodes here are the comparison targets used by
						// validateNCName, validateID and getPrimitiveType(int, int).
						if (m_xmlSchemaNs[i] != - 1)
						{
							m_ncnameTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_NCNAME);
							m_idTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_ID);
							m_decimalTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_DECIMAL);
							m_floatTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_FLOAT);
							m_doubleTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_DOUBLE);
							m_booleanTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_BOOLEAN);
							m_qNameTypeNode[i] = newCorpus.getTypeOfNamespace(m_xmlSchemaNs[i], TYPE_QNAME);
						}
					}
                
					// Both helpers are built over the new corpus, so they are replaced on every
					// corpus change.
					m_schemaVMCache = new SchemaVMCache(newCorpus);
                    m_exiElemFactory = new ExiElementFactory(newCorpus);
				}
				else
				{
					// A null corpus leaves zero-length arrays, empty maps and no VM cache or
					// ExiElement factory.
					initNode(0);
					m_schemaVMCache = null;
                    m_exiElemFactory = null;
				}
			}
		}

		/// <summary>
		/// Replaces every array and map with new ones rather than clearing them, so entries cached
		/// for an earlier corpus can never be returned.
		/// </summary>
		private void  initNode(int n_schemas)
		{
			m_xbrlInsNs = createNilNodes(n_schemas);
			m_xbrlLinkbaseNs = createNilNodes(n_schemas);
			m_xmlSchemaNs = createNilNodes(n_schemas);
			m_itemNode = createNilNodes(n_schemas);
			m_tupleNode = createNilNodes(n_schemas);
			m_monetaryItemTypeNode = createNilNodes(n_schemas);
			m_sharesItemTypeNode = createNilNodes(n_schemas);
			m_pureItemTypeNode = createNilNodes(n_schemas);
			m_fractionItemTypeNode = createNilNodes(n_schemas);
			m_qNameItemTypeNode = createNilNodes(n_schemas);
			m_partNode = createNilNodes(n_schemas);
			m_ncnameTypeNode = createNilNodes(n_schemas);
			m_idTypeNode = createNilNodes(n_schemas);
			m_decimalTypeNode = createNilNodes(n_schemas);
			m_floatTypeNode = createNilNodes(n_schemas);
			m_doubleTypeNode = createNilNodes(n_schemas);
			m_booleanTypeNode = createNilNodes(n_schemas);
			m_qNameTypeNode = createNilNodes(n_schemas);
			m_nsStrToNodeMaps = createEmptyMaps(n_schemas);
			m_typeNsStrToNodeMaps = createEmptyMaps(n_schemas);
			m_elemNsStrToNodeMaps = createEmptyMaps(n_schemas);
			m_attrNsStrToNodeMaps = createEmptyMaps(n_schemas);
		}

		/// <summary>
		/// -1 is the "no node" value used throughout this class. A count of 0 gives an empty array.
		/// </summary>
		private int[] createNilNodes(int n_schemas)
		{
			int[] nodes = new int[n_schemas];
			for (int i = 0;i < n_schemas;i++)
				nodes[i] = -1;
			return nodes;
		}

		/// <summary>
		/// One fresh Hashtable per schema. These are the outer level of the two-level name caches.
		/// </summary>
		private IDictionary[] createEmptyMaps(int n_schemas)
		{
			IDictionary[] maps = new IDictionary[n_schemas];
			for (int i = 0, n = n_schemas; i < n; ++i)
				maps[i] = new System.Collections.Hashtable();
			return maps;
		}

		/// <summary>
		/// Uses only the first schema, in index order, that defines the type and returns that
		/// single validation result. Returns null when an argument is null, the namespace is empty,
		/// there is no corpus, or no schema defines the type. Any exception from the simple type
		/// validator is rethrown as XBRLDataException 4134, with the original message as its only
		/// positional argument.
		/// </summary>
		public System.String validate(System.String str, System.String typeNsURI, System.String typeLocalName, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			if (str == null || typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return null;
        
			System.String val_Renamed = null;
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int simpleType = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (simpleType == - 1)
					continue;
				try
				{
					// The value returned by SimpleTypeValidator.validate is passed back unchanged.
					val_Renamed = m_corpus.SimpleTypeValidator.validate(str, simpleType, vinfo, nsPrefixMap);
				}
				catch (System.Exception e)
				{
					System.String[] posArgs = new System.String[]{e.Message};
					object[] namedArgs = null;
					throw new XBRLDataException(4134, posArgs, namedArgs);
				}
                
				// Stops after the first schema that has the type, even though later schemas might
				// define it too.
				break;
			}
			return val_Renamed;
		}

		/// <summary>
		/// Same flow as validate, but uses the NCName node cached for each schema when the corpus
		/// was set. Schemas without the XML Schema namespace are skipped.
		/// </summary>
		public System.String validateNCName(System.String str, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			if (str == null || m_corpus == null)
				return null;
        
			System.String val_Renamed = null;
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int simpleType = m_ncnameTypeNode[i];
				if (simpleType == - 1)
					continue;
				try
				{
					val_Renamed = m_corpus.SimpleTypeValidator.validate(str, simpleType, vinfo, nsPrefixMap);
				}
				catch (System.Exception e)
				{
					System.String[] posArgs = new System.String[]{e.Message};
					object[] namedArgs = null;
					throw new XBRLDataException(4134, posArgs, namedArgs);
				}
                
				break;
			}
			return val_Renamed;
		}
    
		/// <summary>
		/// Same as validateNCName, but against the ID type node of each schema.
		/// </summary>
		public System.String validateID(System.String str, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			if (str == null || m_corpus == null)
				return null;
        
			System.String val_Renamed = null;
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int simpleType = m_idTypeNode[i];
				if (simpleType == - 1)
					continue;
				try
				{
					val_Renamed = m_corpus.SimpleTypeValidator.validate(str, simpleType, vinfo, nsPrefixMap);
				}
				catch (System.Exception e)
				{
					System.String[] posArgs = new System.String[]{e.Message};
					object[] namedArgs = null;
					throw new XBRLDataException(4134, posArgs, namedArgs);
				}
                
				break;
			}
			return val_Renamed;
		}

		/// <summary>
		/// Validates against the element node directly, with no schema scan. Returns null for a
		/// null string, a -1 element or no corpus. Failures become XBRLDataException 4134.
		/// </summary>
		public System.String validateElement(System.String str, int elem, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			if (str == null || elem == - 1 || m_corpus == null)
				return null;
            
			// An element whose content class is 2 gets its input string back without being
			// validated.
			if (m_corpus.getContentClassOfElem(elem) == 2)
				return str;
        
			System.String val_Renamed = null;
			try
			{
				val_Renamed = m_corpus.SimpleTypeValidator.validateElemValue(str, elem, vinfo, nsPrefixMap);
			}
			catch (System.Exception e)
			{
				System.String[] posArgs = new System.String[]{e.Message};
				object[] namedArgs = null;
				throw new XBRLDataException(4134, posArgs, namedArgs);
			}
			return val_Renamed;
		}

		/// <summary>
		/// Attribute counterpart of validateElement. Returns null for a null string, a -1 attribute
		/// or no corpus; failures become XBRLDataException 4134.
		/// </summary>
		public System.String validateAttribute(System.String str, int attr, SimpleTypeValidationInfo vinfo, NamespacePrefixMap nsPrefixMap)
		{
			if (str == null || attr == - 1 || m_corpus == null)
				return null;
        
			System.String val_Renamed = null;
			try
			{
				val_Renamed = m_corpus.SimpleTypeValidator.validateAttrValue(str, attr, vinfo, nsPrefixMap);
			}
			catch (System.Exception e)
			{
				System.String[] posArgs = new System.String[]{e.Message};
				object[] namedArgs = null;
				throw new XBRLDataException(4134, posArgs, namedArgs);
			}
			return val_Renamed;
		}
    
		/// <summary>
		/// Replays the parent's existing children through the parent's SchemaVM and then offers the
		/// candidate. It returns false as soon as startElement rejects anything; otherwise it
		/// returns true only if the error handler recorded nothing. With a null candidate the
		/// parent is ended instead, so the answer also covers whether the present children complete
		/// the content model. A null parent, corpus or cache, or any node id of -1, gives true.
		/// </summary>
		public bool canAddAsChild(UserElement parent, Taxonomy.ElementDecl candChildElemDecl)
		{
			if (parent == null || m_corpus == null || m_schemaVMCache == null)
				return true;
        
			ElementDeclInt p_elemDecl = (ElementDeclInt) parent.ElementDecl;
			int p_elem = p_elemDecl.ElementNode;
			if (p_elem == - 1)
				return true;
            
			SchemaVM vm = m_schemaVMCache.getSchemaVM(p_elem);
			// Reset first so the run starts from the parent's initial state. Subtree validation is
			// switched off, so only the sequence of direct children is checked.
			vm.reset();
			vm.setValidatingSubtree(false);
            
			try
			{
				int accepted = vm.startElement(p_elem);
				// If the parent itself is rejected, nothing can be added.
				if (accepted == - 1)
				{
					return false;
				}

				// validatorのerrorハンドラを初期化
				vm.ErrorHandler = m_errHandler;
				// Reset after attaching, so containsErrors at the end covers only the children and
				// the candidate.
				m_errHandler.reset();

				InstanceElementList children = parent.Children;
				for (int i = 0, n = children.size(); i < n; ++i)
				{
					// Each existing child is started and ended at once; its own content is never
					// fed to the VM.
					UserElement ie = (UserElement) children.get(i);
					ElementDeclInt elemDecl = (ElementDeclInt) ie.ElementDecl;
					int elem = elemDecl.ElementNode;
					// A child without a node id ends the check with true, and the candidate is
					// never tried.
					if (elem == - 1)
						return true;
					accepted = vm.startElement(elem);
                
					if (accepted == - 1)
					{
						return false;
					}
					vm.endElement(elem);
				}
            
				if (candChildElemDecl != null)
				{
					int c_elem = ((ElementDeclInt) candChildElemDecl).ElementNode;
					// A candidate declaration without a node id is accepted without being fed to
					// the VM.
					if (c_elem == - 1)
						return true;
					accepted = vm.startElement(c_elem);
					if (accepted == - 1)
					{
						return false;
					}
					vm.endElement(c_elem);
				}
				else
				{
					vm.endElement(p_elem);
				}
			}
			catch (SchemaValidatorException e)
			{
				// Wraps the VM failure as XBRLDataException 36864. Its arguments are the parent
				// declaration's target namespace, its local name and the VM message.
				System.String targetns = Utils.getNonNullString(p_elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema());
				System.String localname = p_elemDecl.Name;
				System.String[] posArgs = new System.String[]{targetns, localname, e.Message};
				object[] namedArgs = null;
				throw new XBRLDataException(36864, posArgs, namedArgs);
			}
			return ! m_errHandler.containsErrors();
		}

		/// <summary>
		/// Returns a list of the elements the parent's content model rejects, so it is empty when
		/// nothing is wrong or nothing can be checked. The parent is added if its own start is
		/// rejected, and its children are still replayed. SchemaValidatorException becomes
		/// XBRLDataException 4134.
		/// </summary>
		public InstanceElementList validateChildren(UserElement parent)
		{
			InstanceElementListImpl errElems = new InstanceElementListImpl();
        
			if (parent == null || m_corpus == null || m_schemaVMCache == null)
				return errElems;
        
			ElementDeclInt parentDecl = (ElementDeclInt) parent.ElementDecl;
			int node = parentDecl.ElementNode;
			if (node == - 1)
			{
				return errElems;
			}
        
			SchemaVM vm = m_schemaVMCache.getSchemaVM(node);
			// A null VM from the cache gives an empty list.
			if (vm == null)
			{
				return errElems;
			}
			vm.reset();
			vm.setValidatingSubtree(false);
			try
			{
				int accepted = vm.startElement(node);
				if (accepted == - 1)
				{
					errElems.add(parent);
				}
            
				// ErrHandlerのセットをする。
				vm.ErrorHandler = m_errHandler;
            
				InstanceElementList children = parent.Children;
				for (int i = 0, n = children.size(); i < n; ++i)
				{
					// Reset per child, so each child is judged only by the errors raised while
					// feeding it.
					m_errHandler.reset();
					UserElement child = (UserElement) children.get(i);
					ElementDeclInt childDecl = (ElementDeclInt) child.ElementDecl;
					int childNode = childDecl.ElementNode;
					if (childNode == - 1)
					{
						// A child without a node id ends the scan. Whatever was collected up to
						// that point is returned.
						return errElems;
					}
					accepted = vm.startElement(childNode);
					// The child is ended before the check, so errors raised on ending it count
					// against it.
					vm.endElement(childNode);
					if (accepted == - 1 || m_errHandler.containsErrors())
					{
						errElems.add(child);
					}
				}
			}
			catch (SchemaValidatorException e)
			{
				System.String[] posArgs = new System.String[]{e.Message};
				object[] namedArgs = null;
				throw new XBRLDataException(4134, posArgs, namedArgs);
			}
        
			return errElems;
		}

		/// <summary>
		/// Two paths. A name in the XBRL instance namespace is compared to the fixed monetary type
		/// name. Any other name goes through isHogeType, which walks its base chain looking for
		/// schema i's monetary item type node. Example: a custom type whose base is the instance
		/// monetary item type reaches m_monetaryItemTypeNode[i] after one step, so the result is
		/// true.
		/// </summary>
		public bool isMonetaryItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return MONETARY_ITEM_TYPE_SET.Contains(typeLocalName);
        
			return isHogeType(typeNsURI, typeLocalName, m_monetaryItemTypeNode);
		}

		/// <summary>
		/// Same two paths as isMonetaryItemType, against the shares item type.
		/// </summary>
		public bool isSharesItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return SHARES_ITEM_TYPE_SET.Contains(typeLocalName);
        
			return isHogeType(typeNsURI, typeLocalName, m_sharesItemTypeNode);
		}

		/// <summary>
		/// Same two paths, against the pure item type.
		/// </summary>
		public bool isPureItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return PURE_ITEM_TYPE_SET.Contains(typeLocalName);
        
			return isHogeType(typeNsURI, typeLocalName, m_pureItemTypeNode);
		}
		
		/// <summary>
		/// Same two paths, against the fraction item type.
		/// </summary>
		public bool isFractionItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return FRACTION_ITEM_TYPE_SET.Contains(typeLocalName);
        
			return isHogeType(typeNsURI, typeLocalName, m_fractionItemTypeNode);
		}

		/// <summary>
		/// Same two paths, against the QName item type.
		/// </summary>
		public bool isQNameItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return QNAME_ITEM_TYPE_SET.Contains(typeLocalName);
        
			return isHogeType(typeNsURI, typeLocalName, m_qNameItemTypeNode);
		}

		/// <summary>
		/// Examines only the first schema that both has a target node and defines the type, because
		/// of the break after the walk. The walk starts at the type itself, so a type equal to the
		/// target counts. It climbs getBaseTypeOfType until -1 or the ur-type. hogeTypeNode must
		/// have at least one slot per schema.
		/// </summary>
		private bool isHogeType(System.String typeNsURI, System.String typeLocalName, int[] hogeTypeNode)
		{
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				if (hogeTypeNode[i] == - 1)
					continue;
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				for (; type != - 1 && (!m_corpus.isUrType(type)); type = m_corpus.getBaseTypeOfType(type))
				{
					if (type == hogeTypeNode[i])
						return true;
				}
				break;
			}
			return false;
		}
		
		/// <summary>
		/// The named type is classified by its nearest ancestor in the XBRL instance namespace. The
		/// walk starts at the base type, follows nodes of type 258 that are not the ur-type, and
		/// returns isNumericType of that ancestor's local name. Only the first schema defining the
		/// type is used. The two parameters are reused as loop variables.
		/// </summary>
		public bool isNumericItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return XBRLStringManager.isNumericType(typeLocalName);
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				// The type itself is skipped here: had its namespace been the instance one, the
				// early return above would already have handled it.
				type = m_corpus.getBaseTypeOfType(type);
				for (; type != - 1 && (m_corpus.getNodeType(type) == 258) && (!m_corpus.isUrType(type)); type = m_corpus.getBaseTypeOfType(type))
				{
					typeNsURI = m_corpus.getTargetNamespaceNameOfType(type);
					typeLocalName = m_corpus.getNameOfType(type);
					if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
						return XBRLStringManager.isNumericType(typeLocalName);
				}
				break;
			}
        
			return false;
		}

		/// <summary>
		/// Same approach as isNumericItemType. The walk continues while the node type is 258 and
		/// the complex type's content class is 1, instead of stopping at the ur-type.
		/// </summary>
		public bool isNonNumericItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return XBRLStringManager.isNonNumericType(typeLocalName);
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				type = m_corpus.getBaseTypeOfType(type);
				for (; type != - 1 && (m_corpus.getNodeType(type) == 258) && (m_corpus.getContentClassOfComplexType(type) == 1); type = m_corpus.getBaseTypeOfType(type))
				{
					typeNsURI = m_corpus.getTargetNamespaceNameOfType(type);
					typeLocalName = m_corpus.getNameOfType(type);
					if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
						return XBRLStringManager.isNonNumericType(typeLocalName);
				}
				break;
			}
        
			return false;
		}
		
		/// <summary>
		/// True when the nearest instance-namespace ancestor is either numeric or non-numeric. Walk
		/// rules match isNumericItemType.
		/// </summary>
		public bool isItemType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
				return (XBRLStringManager.isNumericType(typeLocalName) || XBRLStringManager.isNonNumericType(typeLocalName));
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				type = m_corpus.getBaseTypeOfType(type);
				for (; type != - 1 && (m_corpus.getNodeType(type) == 258) && (!m_corpus.isUrType(type)); type = m_corpus.getBaseTypeOfType(type))
				{
					typeNsURI = m_corpus.getTargetNamespaceNameOfType(type);
					typeLocalName = m_corpus.getNameOfType(type);
					if (XBRLStringManager.isXbrlInsNsURI(typeNsURI))
						return (XBRLStringManager.isNumericType(typeLocalName) || XBRLStringManager.isNonNumericType(typeLocalName));
				}
				break;
			}
        
			return false;
		}

		/// <summary>
		/// Returns the namespace node from the first schema that has it, or -1. Hits are cached in
		/// m_nsStrToNodeMaps.
		/// </summary>
		public int getNamespace(System.String nsURI)
		{
			if (nsURI == null || (nsURI.Length == 0) || m_corpus == null)
				return - 1;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int nsNode = getNamespaceOfSchema(i, nsURI);
				if (nsNode != - 1)
					return nsNode;
			}
			return - 1;
		}
        
		/// <summary>
		/// First schema, in index order, that defines the type wins.
		/// </summary>
		public int getType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return - 1;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type != - 1)
					return type;
			}
			return - 1;
		}

		/// <summary>
		/// First schema that defines the global attribute wins.
		/// </summary>
		public int getAttr(System.String attrNsURI, System.String attrLocalName)
		{
			if (attrNsURI == null || (attrNsURI.Length == 0) || attrLocalName == null || m_corpus == null)
				return - 1;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int attr = getAttrOfSchema(i, attrNsURI, attrLocalName);
				if (attr != - 1)
					return attr;
			}
			return - 1;
		}

		/// <summary>
		/// Looks among the element's own attribute uses rather than scanning schemas. The namespace
		/// may be null or empty, since it is normalized by nullifyWithoutIntern. Returns -1 when
		/// the element belongs to no schema.
		/// </summary>
		public int getAttrOfElem(int elem, System.String attrNsURI, System.String attrLocalName)
		{
			if (elem == - 1 || attrLocalName == null || m_corpus == null)
				return - 1;
        
			int schemaNode = m_corpus.getSchemaOfNode(elem);
			if (schemaNode != - 1)
			{
				return m_corpus.getAttrUseOfElem(elem, Utils.nullifyWithoutIntern(attrNsURI), attrLocalName);
			}
        
			return - 1;
		}

		/// <summary>
		/// First schema that defines the global element wins.
		/// </summary>
		public int getElem(System.String elemNsURI, System.String elemLocalName)
		{
			if (elemNsURI == null || (elemNsURI.Length == 0) || elemLocalName == null || m_corpus == null)
				return - 1;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, elemNsURI, elemLocalName);
				if (elem != - 1)
					return elem;
			}
			return - 1;
		}

		/// <summary>
		/// Finds a local element declaration inside the model group of an element with content
		/// class 3 or 2. Other content classes give -1.
		/// </summary>
		public int getElemOfElem(int elem, System.String elemNsURI, System.String elemLocalName)
		{
			if (elem == - 1 || elemLocalName == null || m_corpus == null)
				return - 1;
        
			int schemaNode = m_corpus.getSchemaOfNode(elem);
			if (schemaNode != - 1)
			{
				int contentclass = m_corpus.getContentClassOfElem(elem);
				if (contentclass == 3 || contentclass == 2)
				{
					int group = m_corpus.getGroupOfElem(elem);
					return getElemOfGroup(group, elemNsURI, elemLocalName);
				}
			}
        
			return - 1;
		}

		/// <summary>
		/// Depth-first search of the group's particles in order. A term type of 2 is an element and
		/// is compared by local name, and also by namespace when elemNsURI is non-empty. A term
		/// type of 0 is searched recursively. Other term types are skipped. The first match is
		/// returned.
		/// </summary>
		private int getElemOfGroup(int group, System.String elemNsURI, System.String elemLocalName)
		{
			if (group == - 1 || elemLocalName == null || m_corpus == null)
				return - 1;
        
			int schemaNode = m_corpus.getSchemaOfNode(group);
			if (schemaNode != - 1)
			{
				int n_particles = m_corpus.getParticleCountOfGroup(group);
				for (int i = 0; i < n_particles; i++)
				{
					int particle = m_corpus.getParticleOfGroup(group, i);
					int termType = m_corpus.getTermTypeOfParticle(particle);
					int elem;
					if (termType == 2)
					{
						elem = m_corpus.getTermOfParticle(particle);
						System.String elemnsURI;
						System.String elemname;
						if (elemNsURI == null || (elemNsURI.Length == 0))
						{
							elemname = m_corpus.getNameOfElem(elem);
							if (XBRLUtils.equals(elemname, elemLocalName))
								return elem;
						}
						else
						{
							elemnsURI = m_corpus.getTargetNamespaceNameOfElem(elem);
							elemname = m_corpus.getNameOfElem(elem);
							if (XBRLUtils.equals(elemname, elemLocalName) && XBRLUtils.equals(elemnsURI, elemNsURI))
								return elem;
						}
					}
					else if (termType == 0)
					{
						int term = m_corpus.getTermOfParticle(particle);
						elem = getElemOfGroup(term, elemNsURI, elemLocalName);
						if (elem != - 1)
							return elem;
					}
				}
			}
			return - 1;
		}

		/// <summary>
		/// For the XML Schema namespace the local name is compared directly, so only the exact
		/// tracked names are recognized and any other name gives OTHER without a base-chain walk.
		/// For other namespaces, the first schema defining the type is used and its base chain is
		/// walked.
		/// </summary>
		public short getPrimitiveType(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			if (XBRLStringManager.isXmlSchemaNsURI(typeNsURI))
			{
				if (DECIMAL_TYPE_SET.Contains(typeLocalName))
					return PRIMITIVE_TYPE_DECIMAL;
				else if (FLOAT_TYPE_SET.Contains(typeLocalName))
					return PRIMITIVE_TYPE_FLOAT;
				else if (DOUBLE_TYPE_SET.Contains(typeLocalName))
					return PRIMITIVE_TYPE_DOUBLE;
				else if (BOOLEAN_TYPE_SET.Contains(typeLocalName))
					return PRIMITIVE_TYPE_BOOLEAN;
				else if (QNAME_TYPE_SET.Contains(typeLocalName))
					return PRIMITIVE_TYPE_QNAME;
				else if (XBRLWords_Fields.W_ID.Equals(typeLocalName))
					return PRIMITIVE_TYPE_ID;
				else
					return PRIMITIVE_TYPE_OTHER;
			}
			else
			{
				int n_schemas = m_corpus.getSchemaCount();
				for (int i = 0; i < n_schemas; ++i)
				{
					int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
					if (type != - 1)
						return getPrimitiveType(i, type);
				}
			}
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// Finds the position of the schema that owns the node, so the chain is compared with that
		/// schema's built-in nodes. A node outside every listed schema gives UNKNOWN.
		/// </summary>
		public short getPrimitiveType(int sType)
		{
			if (sType == - 1 || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
			int i = indexOfSchema(sType);
			if (i >= 0)
			{
				return getPrimitiveType(i, sType);
			}
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// Walks from sType upward, and the nearest matching ancestor decides. Example: a type
		/// restricting decimal fails all six checks at itself, then equals m_decimalTypeNode[i] one
		/// step up, giving DECIMAL. A -1 sType skips the loop and gives OTHER. Because the loop
		/// requires sType != -1, a -1 slot never matches.
		/// </summary>
		private short getPrimitiveType(int i, int sType)
		{
			for (; sType != - 1 && (!m_corpus.isUrType(sType)); sType = m_corpus.getBaseTypeOfType(sType))
			{
				if (sType == m_decimalTypeNode[i])
				{
					return PRIMITIVE_TYPE_DECIMAL;
				}
				else if (sType == m_floatTypeNode[i])
				{
					return PRIMITIVE_TYPE_FLOAT;
				}
				else if (sType == m_doubleTypeNode[i])
				{
					return PRIMITIVE_TYPE_DOUBLE;
				}
				else if (sType == m_booleanTypeNode[i])
				{
					return PRIMITIVE_TYPE_BOOLEAN;
				}
				else if (sType == m_qNameTypeNode[i])
				{
					return PRIMITIVE_TYPE_QNAME;
				}
				else if (sType == m_idTypeNode[i])
				{
					return PRIMITIVE_TYPE_ID;
				}
			}
			return PRIMITIVE_TYPE_OTHER;
		}

		/// <summary>
		/// First tries the element as a global declaration by name. If that fails, it resolves the
		/// element through its DOM ancestors with getExiElement, so locally declared elements can
		/// still be typed. LocalName falls back to Name.
		/// </summary>
		public short getPrimitiveTypeOfElem(System.Xml.XmlElement elem)
		{
			if (elem == null || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			System.String elemNsURI = elem.NamespaceURI;
			System.String elemLocalName = elem.LocalName != null ? elem.LocalName : elem.Name;
        
			short type = getPrimitiveTypeOfElem(elemNsURI, elemLocalName);
			if (type != PRIMITIVE_TYPE_UNKNOWN)
				return type;
        
			ExiElement exiElem = getExiElement(elem);
			if (exiElem != null && exiElem.elem != - 1)
				return getPrimitiveTypeOfElem(exiElem.elem);
        
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// The first schema that declares the element decides, even when that element has no simple
		/// type: -1 then yields OTHER, not UNKNOWN.
		/// </summary>
		public short getPrimitiveTypeOfElem(System.String elemNsURI, System.String elemLocalName)
		{
			if (elemNsURI == null || (elemNsURI.Length == 0) || elemLocalName == null || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, elemNsURI, elemLocalName);
				if (elem == - 1)
					continue;
				int sType = m_corpus.getSimpleTypeOfElem(elem);
				return getPrimitiveType(i, sType);
			}
        
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// Uses the element's simple type node and its owning schema, with no scan by name.
		/// </summary>
		public short getPrimitiveTypeOfElem(int elem)
		{
			if (elem == - 1 || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			int sType = m_corpus.getSimpleTypeOfElem(elem);
			return getPrimitiveType(sType);
		}

		/// <summary>
		/// Tries a global attribute by name first. Otherwise it resolves the owner element via
		/// getExiElement and asks it for the attribute, with namespace and name passed through
		/// nullify.
		/// </summary>
		public short getPrimitiveTypeOfAttr(System.Xml.XmlAttribute attr)
		{
			if (attr == null || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			System.String attrNsURI = attr.NamespaceURI;
			System.String attrLocalName = attr.LocalName != null ? attr.LocalName : attr.Name;
        
			short type = getPrimitiveTypeOfAttr(attrNsURI, attrLocalName);
			if (type != PRIMITIVE_TYPE_UNKNOWN)
				return type;
        
			System.Xml.XmlElement elem = attr.OwnerElement;
			if (elem != null)
			{
				ExiElement exiElem = getExiElement(elem);
				if ((exiElem != null) && exiElem.elem != - 1)
				{
					int node = exiElem.attr(Utils.nullify(attrNsURI), Utils.nullify(attrLocalName));
					if (node != - 1)
					{
						return getPrimitiveTypeOfAttr(node);
					}
				}
			}
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// The first schema defining the global attribute decides; its attribute type is then
		/// classified.
		/// </summary>
		public short getPrimitiveTypeOfAttr(System.String attrNsURI, System.String attrLocalName)
		{
			if (attrNsURI == null || (attrNsURI.Length == 0) || (attrNsURI.Length == 0) || attrLocalName == null || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int attr = getAttrOfSchema(i, attrNsURI, attrLocalName);
				if (attr == - 1)
					continue;
        
				int sType = m_corpus.getTypeOfAttr(attr);
				return getPrimitiveType(i, sType);
			}
        
			return PRIMITIVE_TYPE_UNKNOWN;
		}

		/// <summary>
		/// Classifies the attribute's type through the owning schema, as getPrimitiveType(int)
		/// does.
		/// </summary>
		public short getPrimitiveTypeOfAttr(int attr)
		{
			if (attr == - 1 || m_corpus == null)
				return PRIMITIVE_TYPE_UNKNOWN;
        
			int sType = m_corpus.getTypeOfAttr(attr);
			return getPrimitiveType(sType);
		}

		/// <summary>
		/// Linear scan mapping a node to the position of its schema in the corpus list. Returns -1
		/// when the node has no schema or that schema is not listed.
		/// </summary>
		private int indexOfSchema(int node)
		{
			int schemaNode = m_corpus.getSchemaOfNode(node);
			if (schemaNode != - 1)
			{
				for (int i = 0, n = m_corpus.getSchemaCount(); i < n; i++)
				{
					if (m_corpus.getSchema(i) == schemaNode)
						return i;
				}
			}
        
			return - 1;
		}


		/// <summary>
		/// m_corpus is read without a null check, so a corpus must be set before calling.
		/// </summary>
		public bool isSimpleContentElement(int elem)
		{
			int contentClass = m_corpus.getContentClassOfElem(elem);
			return contentClass == 1;
		}

		/// <summary>
		/// Same precondition as isSimpleContentElement; true only for content class 3.
		/// </summary>
		public bool isElementContentElement(int elem)
		{
			int contentClass = m_corpus.getContentClassOfElem(elem);
			return contentClass == 3;
		}

		/// <summary>
		/// A found type of node type 258 decides at once: content class 1 gives true, anything else
		/// stops the search with false. Node type 257 gives true. A found type of any other node
		/// type lets the scan go on to later schemas.
		/// </summary>
		public bool isSimpleContent(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			// typeNsURI, typeLocalName の Taxonomyへの探索
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				if (m_corpus.getNodeType(type) == 258)
				{
					if (m_corpus.getContentClassOfComplexType(type) == 1)
						return true;
					else
						break;
				}
				else if (m_corpus.getNodeType(type) == 257)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Node type 258 with a content class other than 1 gives true. Content class 1 stops with
		/// false, and other node types keep scanning.
		/// </summary>
		public bool isComplexContent(System.String typeNsURI, System.String typeLocalName)
		{
			if (typeNsURI == null || (typeNsURI.Length == 0) || typeLocalName == null || m_corpus == null)
				return false;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, typeNsURI, typeLocalName);
				if (type == - 1)
					continue;
				if (m_corpus.getNodeType(type) == 258)
				{
					if (m_corpus.getContentClassOfComplexType(type) != 1)
						return true;
					else
						break;
				}
			}
			return false;
		}

		/// <summary>
		/// An empty namespace is not rejected here and is passed on to the schema lookup. Any
		/// schema defining the element gives true.
		/// </summary>
		public bool isDefinedAsGlobalElem(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem != - 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike the element version, an empty namespace gives false.
		/// </summary>
		public bool isDefinedAsGlobalAttr(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || (namespace_Renamed.Length == 0) || name == null || m_corpus == null)
				return false;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int attr = getAttrOfSchema(i, namespace_Renamed, name);
				if (attr != - 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if any schema defines the type.
		/// </summary>
		public bool isDefinedAsType(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int type = getTypeOfSchema(i, namespace_Renamed, name);
				if (type != - 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// In the instance namespace, only the item element name itself matches. Elsewhere, it is
		/// true if in some schema the element equals that schema's item node or can substitute for
		/// it. Unlike isHogeType, every schema is checked before giving false.
		/// </summary>
		public bool isDefinedAsItemSubstitutable(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(namespace_Renamed))
				return ITEM_SET.Contains(name);
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				if (m_itemNode[i] == - 1)
					continue;
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem == - 1)
					continue;
				if (elem == m_itemNode[i] || m_corpus.isSubstitutableElemByAnother(m_itemNode[i], elem))
					return true;
			}
			return false;
		}

		/// <summary>
		/// By node, the corpus flags decide: an XBRL element that is an item.
		/// </summary>
		public bool isDefinedAsItemSubstitutable(int elem)
		{
			if (elem == - 1 || m_corpus == null)
				return false;
			return (m_corpus.isXBRLElement(elem) && m_corpus.isXBRLItem(elem));
		}

		/// <summary>
		/// Tuple counterpart of the item check: in the instance namespace only the tuple name
		/// matches, and elsewhere equality or substitutability with each schema's tuple node is
		/// checked.
		/// </summary>
		public bool isDefinedAsTupleSubstitutable(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(namespace_Renamed))
				return TUPLE_SET.Contains(name);
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				if (m_tupleNode[i] == - 1)
					continue;
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem == - 1)
					continue;
				if (elem == m_tupleNode[i] || m_corpus.isSubstitutableElemByAnother(m_tupleNode[i], elem))
					return true;
			}
			return false;
		}

		/// <summary>
		/// By node, every XBRL element that is not an item counts as a tuple.
		/// </summary>
		public bool isDefinedAsTupleSubstitutable(int elem)
		{
			if (elem == - 1 || m_corpus == null)
				return false;
			return (m_corpus.isXBRLElement(elem) && (!m_corpus.isXBRLItem(elem)));
		}

		/// <summary>
		/// Part elements belong to the linkbase namespace, so the direct name test uses that
		/// namespace.
		/// </summary>
		public bool isDefinedAsPartSubstitutable(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlLinkbaseNsURI(namespace_Renamed))
				return PART_SET.Contains(name);
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				if (m_partNode[i] == - 1)
					continue;
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem == - 1)
					continue;
				if (elem == m_partNode[i] || m_corpus.isSubstitutableElemByAnother(m_partNode[i], elem))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Scans every part slot, whose count equals the schema count, so the node is tested
		/// against each schema's part element.
		/// </summary>
		public bool isDefinedAsPartSubstitutable(int elem)
		{
			if (elem == - 1 || m_corpus == null)
				return false;
			{
				for (int i = 0; i < m_partNode.Length; ++i)
				{
					if (m_partNode[i] == - 1)
						continue;
					if (elem == m_partNode[i] || m_corpus.isSubstitutableElemByAnother(m_partNode[i], elem))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Both names are resolved within the same schema i. A schema that lacks either one is
		/// skipped.
		/// </summary>
		public bool isDefinedAsSubstitutable(System.String namespace_Renamed, System.String name, System.String ancNamespace, System.String ancName)
		{
			if (namespace_Renamed == null || name == null || ancNamespace == null || ancName == null || m_corpus == null)
				return false;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				int ancelem = getElemOfSchema(i, ancNamespace, ancName);
				if (elem == - 1 || ancelem == - 1)
					continue;
				if (elem == ancelem || m_corpus.isSubstitutableElemByAnother(ancelem, elem))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Only the schema owning elem is used to resolve the ancestor name.
		/// </summary>
		public bool isDefinedAsSubstitutable(int elem, System.String ancNamespace, System.String ancName)
		{
			if (elem == - 1 || ancNamespace == null || ancName == null || m_corpus == null)
				return false;
        
			int schemaNode = m_corpus.getSchemaOfNode(elem);
			if (schemaNode == - 1)
				return false;
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				if (m_corpus.getSchema(i) != schemaNode)
					continue;
				else
				{
					int ancelem = getElemOfSchema(i, ancNamespace, ancName);
					if (ancelem == - 1)
						continue;
					if (elem == ancelem || m_corpus.isSubstitutableElemByAnother(ancelem, elem))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if, in any schema, the element declares or uses the attribute. Both attribute names
		/// pass through nullify, so a null namespace is accepted. Attribute wildcards are not
		/// consulted here.
		/// </summary>
		public bool isDefinedAsSettable(System.String namespace_Renamed, System.String name, System.String attrNamespace, System.String attrName)
		{
			if (namespace_Renamed == null || name == null || attrName == null || m_corpus == null)
				return false;

			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem == - 1)
					continue;
				int attr = m_corpus.getAttrUseOrAttrOfElem(elem, Utils.nullify(attrNamespace), Utils.nullify(attrName));
				if (attr == - 1)
					continue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Beyond declared attributes or attribute uses, it also accepts an attribute whose
		/// namespace is admitted by the element's attribute wildcard.
		/// </summary>
		public bool isDefinedAsSettable(int elem, System.String attrNamespace, System.String attrName)
		{
			if (elem == - 1 || attrName == null || m_corpus == null)
				return false;
        
			attrNamespace = Utils.nullify(attrNamespace);
			attrName = Utils.nullify(attrName);
			{
				int attr = m_corpus.getAttrUseOrAttrOfElem(elem, attrNamespace, attrName);
				if (attr != - 1)
					return true;
			}
			{
				int wcAttr = m_corpus.getAttrWildcardOfElem(elem);
				if (wcAttr != - 1 && matchWildcard(m_corpus, wcAttr, attrNamespace))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Constraint type 0 accepts any namespace. Type 1 reads the wildcard's first namespace
		/// name: if that is non-null, any non-null uri that is not the same string instance is
		/// accepted; if it is null, any non-null uri is accepted. Type 2 accepts a uri equal in
		/// value to one of the listed names. Other values give false.
		/// </summary>
		private static bool matchWildcard(SchemaCorpus corpus, int wc, System.String uri)
		{
			switch (corpus.getConstraintTypeOfWildcard(wc))
			{
				
				case 0: 
					return true;
				
				case 1: 
				{
					System.String ns = corpus.getNamespaceNameOfWildcard(wc, 0);
					{
						return (ns != null)?!(ReferenceEquals(uri, ns)) && (uri != null):!(ReferenceEquals(uri, null));
					}
				}
				
				case 2: 
				{
					int nNamespaces = corpus.getNamespaceCountOfWildcard(wc);
					for (int i = 0; i < nNamespaces; i++)
					{
						if (uri == corpus.getNamespaceNameOfWildcard(wc, i))
							return true;
					}
					return false;
				}
				default: 
					return false;
				
			}
		}

		/// <summary>
		/// Resolves the ancestor type in each schema, -1 where absent, and reuses isHogeType's
		/// walk. Example: if schema 0 defines both names and the named type's base is the ancestor,
		/// the walk reaches ancTypeNode[0] and returns true. Only the first schema defining both is
		/// considered.
		/// </summary>
		public bool isDefinedAsDescendantOrSelfType(System.String namespace_Renamed, System.String name, System.String ancNamespace, System.String ancName)
		{
			if (namespace_Renamed == null || name == null || ancNamespace == null || ancName == null || m_corpus == null)
				return false;
        
			int[] ancTypeNode = new int[m_corpus.getSchemaCount()];
			for (int i = 0, n = m_corpus.getSchemaCount(); i < n; ++i)
			{
				int ancType = getTypeOfSchema(i, ancNamespace, ancName);
				ancTypeNode[i] = ancType;
			}
			return isHogeType(namespace_Renamed, name, ancTypeNode);
		}

		/// <summary>
		/// Follows the substitution-group head chain until a head lies in the XBRL instance
		/// namespace. Any name already in that namespace gives true. If the first schema that
		/// declares the element gives it no head, the scan stops with false. A head in another
		/// namespace restarts the whole check on the head's name.
		/// </summary>
		public bool isDefinedAsInsElemSubstitutable(System.String namespace_Renamed, System.String name)
		{
			if (namespace_Renamed == null || name == null || m_corpus == null)
				return false;
        
			if (XBRLStringManager.isXbrlInsNsURI(namespace_Renamed))
				return true;
        
			int n_schemas = m_corpus.getSchemaCount();
			for (int i = 0; i < n_schemas; ++i)
			{
				int elem = getElemOfSchema(i, namespace_Renamed, name);
				if (elem == - 1)
					continue;
				int subst = m_corpus.getSubstOfElem(elem);
				if (subst == - 1)
					break;
				System.String substNamespace = m_corpus.getTargetNamespaceNameOfElem(subst);
				if (substNamespace != null)
				{
					int ns = getNamespaceOfSchema(i, substNamespace);
					if (ns == m_xbrlInsNs[i])
						return true;
					else
					{
						System.String substName = m_corpus.getNameOfElem(subst);
						return isDefinedAsInsElemSubstitutable(substNamespace, substName);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Creates a document node for the name, then starts the element inside it, so only names
		/// resolvable at the top level succeed. Empty strings are nullified first. Returns null
		/// without a factory.
		/// </summary>
		public ExiElement getExiElement(System.String uri, System.String name, int xsiType)
		{
			if (m_exiElemFactory != null)
			{
                uri = Utils.nullify(uri);
                name = Utils.nullify(name);
                ExiElement documentNode = m_exiElemFactory.createDocument(uri, name, false);
                if (documentNode != null)
                {
                    return documentNode.start(uri, name, xsiType);
                }
            }
            return null;
		}

		/// <summary>
		/// Climbs DOM ancestors until one resolves as a top-level element, collecting those that do
		/// not. It then starts them again from the outermost down, so local elements resolve
		/// through their parents. Example: for a &gt; b &gt; c with only a resolvable, c and b are
		/// collected, then start(b) and start(c) run. A failed step gives null. If no ancestor
		/// resolves, the last attempt is returned and its elem may be -1, so callers check elem.
		/// </summary>
		public ExiElement getExiElement(System.Xml.XmlElement elem)
		{
			System.Collections.IList domChildren = new System.Collections.ArrayList();
            System.Xml.XmlNode domNode = elem;
			ExiElement curr = null;
			System.String uri;
			System.String name;
            while (domNode != null && domNode.NodeType == System.Xml.XmlNodeType.Element)
			{
				elem = (System.Xml.XmlElement) domNode;
				uri = elem.NamespaceURI;
				name = elem.LocalName != null ? elem.LocalName : elem.Name;
				curr = this.getExiElement(uri, name, getXsiType(elem));
				if (curr != null && curr.elem != - 1)
					break;
				domChildren.Add(elem);
				domNode = domNode.ParentNode;
			}
			if (curr != null && curr.elem != - 1)
			{
				for (int i = domChildren.Count - 1; i >= 0; i--)
				{
					elem = (System.Xml.XmlElement) domChildren[i];
					uri = elem.NamespaceURI;
					name = elem.LocalName != null ? elem.LocalName : elem.Name;
					curr = curr.start(Utils.nullify(uri), Utils.nullify(name), getXsiType(elem));
					if (curr == null || curr.elem == - 1)
						return null;
				}
			}
            
			return curr;
		}


		/// <summary>
		/// namespaceを探す
		/// </summary>
		private int getNamespaceOfSchema(int index, System.String namespaceURI)
		{
			// Only hits are cached, so a missing namespace is asked of the corpus again on every
			// call. The key is the raw string, while the corpus receives it through
			// nullifyWithoutIntern.
			int schema = m_corpus.getSchema(index);
			{
				int ns;
				if (m_nsStrToNodeMaps[index].Contains(namespaceURI))
				{
					ns = (int) m_nsStrToNodeMaps[index][namespaceURI];
					return ns;
				}
				ns = m_corpus.getNamespaceOfSchema(schema, Utils.nullifyWithoutIntern(namespaceURI));
				if (ns == - 1)
					return ns;
				else
				{
					int node = ns;
					m_nsStrToNodeMaps[index][namespaceURI] = node;
					return ns;
				}
			}
		}

		/// <summary>
		/// Two-level cache: namespace string, then local name, then node. The inner map is created
		/// on first use even if the namespace turns out to be absent, and only found nodes are
		/// stored.
		/// </summary>
		private int getTypeOfSchema(int index, System.String namespaceURI, System.String localName)
		{
			int node = - 1;
			IDictionary nsToNodeMap = m_typeNsStrToNodeMaps[index].Contains(namespaceURI) ? (IDictionary) m_typeNsStrToNodeMaps[index][namespaceURI] : null;
			if (nsToNodeMap == null)
			{
				nsToNodeMap = new System.Collections.Hashtable();
				m_typeNsStrToNodeMaps[index][namespaceURI] = nsToNodeMap;
			}
			if (nsToNodeMap.Contains(localName))
			{
				int local;
				local = (int) nsToNodeMap[localName];
				node = local;
				return node;
			}
        
			int ns = getNamespaceOfSchema(index, namespaceURI);
			if (ns == - 1)
				return ns;
        
			node = m_corpus.getTypeOfNamespace(ns, localName);
			if (node != - 1)
			{
				int local;
				local = node;
				nsToNodeMap[localName] = local;
			}
        
			return node;
		}
    
		/// <summary>
		/// Same caching scheme as getTypeOfSchema, for global elements.
		/// </summary>
		private int getElemOfSchema(int index, System.String namespaceURI, System.String localName)
		{
			int node = - 1;
			IDictionary nsToNodeMap = m_elemNsStrToNodeMaps[index].Contains(namespaceURI) ? (IDictionary) m_elemNsStrToNodeMaps[index][namespaceURI] : null;
			if (nsToNodeMap == null)
			{
				nsToNodeMap = new System.Collections.Hashtable();
				m_elemNsStrToNodeMaps[index][namespaceURI] = nsToNodeMap;
			}
			if (nsToNodeMap.Contains(localName))
			{
				int local;
				local = (int) nsToNodeMap[localName];
				node = local;
				return node;
			}
        
			int ns = getNamespaceOfSchema(index, namespaceURI);
			if (ns == - 1)
				return ns;
        
			node = m_corpus.getElemOfNamespace(ns, localName);
			if (node != - 1)
			{
				int local;
				local = node;
				nsToNodeMap[localName] = local;
			}
        
			return node;
		}
    
		/// <summary>
		/// Same caching scheme, for global attributes.
		/// </summary>
		private int getAttrOfSchema(int index, System.String namespaceURI, System.String localName)
		{
			int node = - 1;
			IDictionary nsToNodeMap = m_attrNsStrToNodeMaps[index].Contains(namespaceURI) ? (IDictionary) m_attrNsStrToNodeMaps[index][namespaceURI] : null;
			if (nsToNodeMap == null)
			{
				nsToNodeMap = new System.Collections.Hashtable();
				m_attrNsStrToNodeMaps[index][namespaceURI] = nsToNodeMap;
			}
			if (nsToNodeMap.Contains(localName))
			{
				int local;
				local = (int) nsToNodeMap[localName];
				node = local;
				return node;
			}
        
			int ns = getNamespaceOfSchema(index, namespaceURI);
			if (ns == - 1)
				return ns;
        
			node = m_corpus.getAttrOfNamespace(ns, localName);
			if (node != - 1)
			{
				int local;
				local = node;
				nsToNodeMap[localName] = local;
			}
        
			return node;
		}

		/// <summary>
		/// Restores the serialized fields, then rebuilds the non-serialized VM cache and element
		/// factory from the restored corpus.
		/// </summary>
		private Validator(System.Runtime.Serialization.SerializationInfo stream, System.Runtime.Serialization.StreamingContext context)
		{
			Support.Support.DefaultReadObject(stream, context, this);
			if (m_corpus != null)
			{
				m_schemaVMCache = new SchemaVMCache(m_corpus);
                m_exiElemFactory = new ExiElementFactory(m_corpus);
            }
		}
    
		/// <summary>
		/// Reads xsi:type, which GetAttribute returns as an empty string when absent, and trims it
		/// so whitespace-only values give -1. The prefix is resolved in the element's scope, and
		/// the type node comes from getType, the first schema that defines it.
		/// </summary>
		private int getXsiType(System.Xml.XmlElement elem)
		{
			int type = - 1;
			System.String typestr = elem.GetAttribute(XBRLWords_Fields.W_TYPE, XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
			if (typestr.Length > 0)
			{
				typestr = typestr.Trim();
				if (typestr.Length > 0)
				{
					System.String prefix = XMLUtils.getNamespacePrefix(typestr);
					System.String namespaceURI = XMLUtils.getNamespaceURI(elem, prefix);
					System.String localName = XMLUtils.getLocalName(typestr);
					type = getType(namespaceURI, localName);
				}
			}
			return type;
		}

		/// <summary>
		/// Writes the fields through the default helper. The NonSerialized cache and factory are
		/// left out.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			Support.Support.DefaultWriteObject(info, context, this);
		}

		/// <summary>
		/// Error handler attached to SchemaVM runs. It drops exceptions with code 113 and hands all
		/// others to the base handler, whose record containsErrors later reports.
		/// </summary>
		[Serializable()]
		internal class AnonymousClassXSCValidatorErrorHandler : XSCValidatorErrorHandler
		{
			public AnonymousClassXSCValidatorErrorHandler(Validator enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}

			private void InitBlock(Validator enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			private Validator enclosingInstance;

			public Validator Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			override public void  error(SchemaValidatorException arg0)
			{
				// Code 113 is ignored, so it never makes canAddAsChild or validateChildren fail.
				if (arg0.Code == 113)
					return ;

				base.error(arg0);
			}

			/// <summary>
			/// Same filter as error. Remaining exceptions go to base.error rather than
			/// base.fatalError.
			/// </summary>
			override public void  fatalError(SchemaValidatorException arg0)
			{
				if (arg0.Code == 113)
					return ;

				base.error(arg0);
			}
		}
	}
}
