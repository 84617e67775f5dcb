namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using System;
	using System.Collections;
	using System.Xml;
	using Pelvitia.XML.XBRL.Sax;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
	using Pelvitia.XML.XBRL.XWand.Util;
	using Pelvitia.XML.XBRL.Xsc;

	/// <summary>
	/// Helpers over the XML Schema part of the data model. A schema "merged" with the schemas it
	/// includes (directly or not) forms one namespace: the getMerged methods look through all of
	/// them.
	/// </summary>
	public sealed class XMLSchemaUtils
	{
		private XMLSchemaUtils()
		{
		}

		// ---- modification state ----

		/// <summary>
		/// Whether the object (a component that keeps a modification state) is modified. procSet
		/// holds the objects already asked in this walk; asking one again answers false, which
		/// ends cycles in the schema graph.
		/// </summary>
		public static bool isModified(object obj, SetSupport procSet)
		{
			ModificationStatus status = obj as ModificationStatus;
			if (status == null)
				return false;
			if (procSet != null)
			{
				if (procSet.Contains(obj))
					return false;
				procSet.Add(obj);
			}
			return status.isModified(procSet);
		}

		public static void setModified(object obj, bool modified, SetSupport procSet)
		{
			ModificationStatus status = obj as ModificationStatus;
			if (status != null)
				status.setModified(modified, procSet);
		}

		/// <summary>
		/// Whether the type of the given name, looked up in the taxonomy set, is modified. A type
		/// that is not in the data model is not.
		/// </summary>
		public static bool isTypeModified(TaxonomySet taxonomySet, string namespaceURI, string localName)
		{
			DerivedType type = getType(taxonomySet, namespaceURI, localName);
			return type != null && isModified(type, null);
		}

		// ---- included schemas ----

		/// <summary>
		/// The schema and every schema it includes, directly or through others.
		/// </summary>
		public static XBRLDocumentList getIncludedAndSelfSchemas(XMLSchema schema)
		{
			XBRLDocumentListImpl list = new XBRLDocumentListImpl();
			addIncludedAndSelf(schema, list);
			return list;
		}

		private static void addIncludedAndSelf(XMLSchema schema, XBRLDocumentListImpl list)
		{
			if (schema == null || list.contains(schema))
				return;
			list.add(schema);
			XBRLDocumentList included = schema.IncludedSchemas;
			for (int i = 0, n = included.size(); i < n; i++)
				addIncludedAndSelf((XMLSchema) included.get(i), list);
		}

		/// <summary>
		/// The schemas of the taxonomy set that include the given one directly.
		/// </summary>
		public static XBRLDocumentList getIncludingSchemas(XMLSchema schema)
		{
			XBRLDocumentListImpl list = new XBRLDocumentListImpl();
			TaxonomySet taxonomySet = schema.OwnerTaxonomySet;
			if (taxonomySet == null)
				return list;
			XBRLDocumentList all = taxonomySet.AllSchemas;
			for (int i = 0, n = all.size(); i < n; i++)
			{
				XMLSchema s = (XMLSchema) all.get(i);
				if (s != schema && s.IncludedSchemas.contains(schema))
					list.add(s);
			}
			return list;
		}

		public static XBRLDocumentList getMergedBaseSchemas(XMLSchema schema)
		{
			XBRLDocumentListImpl list = new XBRLDocumentListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				XBRLDocumentList bases = ((XMLSchema) merged.get(i)).BaseSchemas;
				for (int j = 0, m = bases.size(); j < m; j++)
				{
					if (!list.contains(bases.get(j)))
						list.add(bases.get(j));
				}
			}
			return list;
		}

		public static ElementDeclList getMergedElementDecls(XMLSchema schema)
		{
			ElementDeclListImpl list = new ElementDeclListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				ElementDeclList l = ((XMLSchema) merged.get(i)).ElementDecls;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		public static AttrDeclList getMergedAttrDecls(XMLSchema schema)
		{
			AttrDeclListImpl list = new AttrDeclListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				AttrDeclList l = ((XMLSchema) merged.get(i)).AttrDecls;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		public static AttrGroupDeclList getMergedAttrGroupDecls(XMLSchema schema)
		{
			AttrGroupDeclListImpl list = new AttrGroupDeclListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				AttrGroupDeclList l = ((XMLSchema) merged.get(i)).AttrGroupDecls;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		public static ContentTypeList getMergedContentTypes(XMLSchema schema)
		{
			ContentTypeListImpl list = new ContentTypeListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				ContentTypeList l = ((XMLSchema) merged.get(i)).ContentTypes;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		public static SimpleTypeList getMergedSimpleTypes(XMLSchema schema)
		{
			SimpleTypeListImpl list = new SimpleTypeListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				SimpleTypeList l = ((XMLSchema) merged.get(i)).SimpleTypes;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		public static GroupDeclList getMergedGroupDecls(XMLSchema schema)
		{
			GroupDeclListImpl list = new GroupDeclListImpl();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				GroupDeclList l = ((XMLSchema) merged.get(i)).GroupDecls;
				for (int j = 0, m = l.size(); j < m; j++)
					list.add(l.get(j));
			}
			return list;
		}

		/// <summary>
		/// The role types of the schema and its included schemas. The list does not count as a
		/// holder of the role types, so it is built as a plain copy.
		/// </summary>
		public static RoleTypeList getMergedRoleTypes(XMLSchema schema)
		{
			ArrayList items = new ArrayList();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				RoleTypeList l = ((XMLSchema) merged.get(i)).RoleTypes;
				for (int j = 0, m = l.size(); j < m; j++)
					items.Add(l.get(j));
			}
			return new RoleTypeListImpl(items);
		}

		public static ArcroleTypeList getMergedArcroleTypes(XMLSchema schema)
		{
			ArrayList items = new ArrayList();
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				ArcroleTypeList l = ((XMLSchema) merged.get(i)).ArcroleTypes;
				for (int j = 0, m = l.size(); j < m; j++)
					items.Add(l.get(j));
			}
			return new ArcroleTypeListImpl(items);
		}

		/// <summary>
		/// The first non-null answer of find over the schema and the schemas it includes.
		/// </summary>
		private static T findInMerged<T>(XMLSchema schema, Func<XMLSchema, T> find) where T : class
		{
			XBRLDocumentList merged = getIncludedAndSelfSchemas(schema);
			for (int i = 0, n = merged.size(); i < n; i++)
			{
				T found = find((XMLSchema) merged.get(i));
				if (found != null)
					return found;
			}
			return null;
		}

		public static RoleType getMergedRoleTypeByRoleURI(XMLSchema schema, string roleURI)
		{
			return findInMerged(schema, s => s.getRoleTypeByRoleURI(roleURI));
		}

		public static ArcroleType getMergedArcroleTypeByArcroleURI(XMLSchema schema, string arcroleURI)
		{
			return findInMerged(schema, s => s.getArcroleTypeByArcroleURI(arcroleURI));
		}

		public static ContentType getMergedContentTypeByName(XMLSchema schema, string name)
		{
			return findInMerged(schema, s => s.getContentTypeByName(name));
		}

		public static SimpleType getMergedSimpleTypeByName(XMLSchema schema, string name)
		{
			return findInMerged(schema, s => s.getSimpleTypeByName(name));
		}

		private static ElementDecl getMergedElementDeclByName(XMLSchema schema, string name)
		{
			return findInMerged(schema, s => s.getElementDeclByName(name));
		}

		// ---- lookups ----

		/// <summary>
		/// The schema of the namespace as seen from the given schema: itself, one it imports
		/// (directly or not) or, failing those, any schema of its taxonomy set.
		/// </summary>
		private static XMLSchema getSchema(XMLSchema schema, string namespaceURI)
		{
			// No schema (a namespace outside the taxonomy set) gives none.
			if (schema == null)
				return null;
			XMLSchema found = schema.getDescendantOrSelfSchema(namespaceURI);
			if (found == null && schema.OwnerTaxonomySet != null)
				found = schema.OwnerTaxonomySet.getXMLSchema(namespaceURI);
			return found;
		}

		public static ElementDecl getElementDecl(XMLSchema schema, string namespaceURI, string localName)
		{
			XMLSchema s = getSchema(schema, namespaceURI);
			return s != null ? getMergedElementDeclByName(s, localName) : null;
		}

		public static ContentType getContentType(XMLSchema schema, string namespaceURI, string localName)
		{
			XMLSchema s = getSchema(schema, namespaceURI);
			return s != null ? getMergedContentTypeByName(s, localName) : null;
		}

		public static ContentType getContentType(TaxonomySet taxonomySet, string namespaceURI, string localName)
		{
			XMLSchema s = taxonomySet.getXMLSchema(namespaceURI);
			return s != null ? getMergedContentTypeByName(s, localName) : null;
		}

		public static SimpleType getSimpleType(TaxonomySet taxonomySet, string namespaceURI, string localName)
		{
			XMLSchema s = taxonomySet.getXMLSchema(namespaceURI);
			return s != null ? getMergedSimpleTypeByName(s, localName) : null;
		}

		/// <summary>
		/// The complex or simple type of the given name in the taxonomy set.
		/// </summary>
		public static DerivedType getType(TaxonomySet taxonomySet, string namespaceURI, string localName)
		{
			if (taxonomySet == null || localName == null)
				return null;
			ContentType ct = getContentType(taxonomySet, namespaceURI, localName);
			if (ct != null)
				return ct;
			return getSimpleType(taxonomySet, namespaceURI, localName);
		}

		/// <summary>
		/// The type of an element declaration: its anonymous type, else the named type it refers
		/// to.
		/// </summary>
		public static DerivedType getType(ElementDecl elemDecl)
		{
			if (elemDecl.ContentType != null)
				return elemDecl.ContentType;
			if (elemDecl.SimpleType != null)
				return elemDecl.SimpleType;
			return getType(elemDecl.OwnerXMLSchema.OwnerTaxonomySet, elemDecl.TypeNamespaceURI, elemDecl.TypeLocalName);
		}

		public static ContentType getContentType(ElementDecl elemDecl)
		{
			return getType(elemDecl) as ContentType;
		}

		/// <summary>
		/// Whether a type is defined at the top level of its schema (and so has a name).
		/// </summary>
		public static bool isGlobal(DerivedType type)
		{
			XMLSchema schema = type.OwnerXMLSchema;
			if (schema == null || type.Name == null)
				return false;
			if (type is ContentType)
				return schema.ContentTypes.contains((ContentType) type);
			if (type is SimpleType)
				return schema.SimpleTypes.contains((SimpleType) type);
			return false;
		}

		/// <summary>
		/// Whether a type definition element is a child of xs:schema or xs:redefine.
		/// </summary>
		public static bool isGlobal(XmlElement typeElem)
		{
			XmlNode parent = typeElem.ParentNode;
			return parent != null && parent.NodeType == XmlNodeType.Element
				&& XBRLStringManager.isXmlSchemaNsURI(parent.NamespaceURI)
				&& (XBRLWords_Fields.W_SCHEMA.Equals(parent.LocalName) || XBRLWords_Fields.W_REDEFINE.Equals(parent.LocalName));
		}

		/// <summary>
		/// Whether the schema cannot refer to components of the namespace: it is neither the
		/// schema's own namespace nor one it imports, directly or not.
		/// </summary>
		public static bool isOutOfScope(XMLSchema schema, string namespaceURI)
		{
			if (schema == null)
				return false;
			if (XBRLUtils.equals(schema.getTargetNamespaceOfIncludingSchema(), namespaceURI))
				return false;
			if (XBRLStringManager.isXmlSchemaNsURI(namespaceURI) || XBRLStringManager.isXmlNsURI(namespaceURI))
				return false;
			return namespaceURI == null || schema.getDescendantOrSelfSchema(namespaceURI) == null;
		}

		public static bool isSameNamespaceButDifferentSystemId(XMLSchema schema, string namespaceURI, string systemId)
		{
			return XBRLUtils.equals(schema.TargetNamespace, namespaceURI)
				&& systemId != null && schema.SystemId != null
				&& !Utils.isSameURI(schema.SystemId, systemId);
		}

		// ---- items and tuples ----

		/// <summary>
		/// Whether the declaration is xbrli:item itself.
		/// </summary>
		public static bool isItemElementDecl(ElementDecl elemDecl)
		{
			return XBRLStringManager.isXbrlInsNsURI(elemDecl.Namespace) && XBRLWords_Fields.W_ITEM.Equals(elemDecl.Name);
		}

		/// <summary>
		/// Whether the declaration is xbrli:tuple itself.
		/// </summary>
		public static bool isTupleElementDecl(ElementDecl elemDecl)
		{
			return XBRLStringManager.isXbrlInsNsURI(elemDecl.Namespace) && XBRLWords_Fields.W_TUPLE.Equals(elemDecl.Name);
		}

		/// <summary>
		/// Whether two items have the same type (XBRL 2.1 5.2.5.2.2: an essence and its alias).
		/// </summary>
		public static bool isItemTypeSame(ElementDecl elemDecl1, ElementDecl elemDecl2)
		{
			if (elemDecl1.TypeLocalName != null || elemDecl2.TypeLocalName != null)
				return XBRLUtils.equals(elemDecl1.TypeNamespaceURI, elemDecl2.TypeNamespaceURI)
					&& XBRLUtils.equals(elemDecl1.TypeLocalName, elemDecl2.TypeLocalName);
			return getType(elemDecl1) == getType(elemDecl2);
		}

		/// <summary>
		/// The attribute declarations a content type declares itself and through its attribute
		/// groups.
		/// </summary>
		private static void collectAttrDecls(AttrDeclList attrDecls, AttrGroupRefList groupRefs, ArrayList result, SetSupport path)
		{
			if (attrDecls != null)
				for (int i = 0, n = attrDecls.size(); i < n; i++)
					result.Add(attrDecls.get(i));
			if (groupRefs != null)
			{
				for (int i = 0, n = groupRefs.size(); i < n; i++)
				{
					AttrGroupDecl group = groupRefs.get(i).AttrGroupDecl;
					if (group != null && !path.Contains(group))
					{
						path.Add(group);
						collectAttrDecls(group.AttrDecls, group.AttrGroupRefs, result, path);
					}
				}
			}
		}

		private static string attrName(AttrDecl attrDecl)
		{
			return attrDecl.Name != null ? attrDecl.Name : attrDecl.RefLocalName;
		}

		/// <summary>
		/// Whether the element's type declares an id attribute.
		/// </summary>
		public static bool hasIdAttrDecl(ElementDecl elemDecl)
		{
			ContentType ct = getContentType(elemDecl);
			if (ct == null)
				return false;
			ArrayList attrs = new ArrayList();
			collectAttrDecls(ct.AttrDecls, ct.AttrGroupRefs, attrs, new HashSetSupport());
			foreach (AttrDecl ad in attrs)
				if (XBRLWords_Fields.W_ID.Equals(attrName(ad)))
					return true;
			return false;
		}

		/// <summary>
		/// The name of the first attribute the element's type declares other than id, or null.
		/// XBRL 2.1 4.9 allows tuples no attributes of their own except id.
		/// </summary>
		public static string getFirstLocalAttrDeclOtherThanIdAttrDecl(ElementDecl elemDecl)
		{
			ContentType ct = getContentType(elemDecl);
			if (ct == null)
				return null;
			ArrayList attrs = new ArrayList();
			collectAttrDecls(ct.AttrDecls, ct.AttrGroupRefs, attrs, new HashSetSupport());
			foreach (AttrDecl ad in attrs)
			{
				string name = attrName(ad);
				if (!XBRLWords_Fields.W_ID.Equals(name))
					return name;
			}
			return null;
		}

		/// <summary>
		/// Whether a tuple's content model refers to abstract elements, which can never appear
		/// in an instance.
		/// </summary>
		public static bool containsAbstractElementsInTuple(ElementDecl elemDecl)
		{
			if (!elemDecl.TupleDecl)
				return false;
			ComplexContent cc = getContentType(elemDecl) as ComplexContent;
			return cc != null && containsAbstractElements(cc.ModelGroup, new HashSetSupport());
		}

		private static bool containsAbstractElements(Particle particle, SetSupport path)
		{
			if (particle == null || path.Contains(particle))
				return false;
			path.Add(particle);
			if (particle is ElementDecl)
				return ((ElementDecl) particle).Abstract;
			if (particle is ElementRef)
			{
				ElementDecl decl = ((ElementRef) particle).ElementDecl;
				return decl != null && decl.Abstract;
			}
			if (particle is GroupRef)
			{
				GroupDecl group = ((GroupRef) particle).GroupDecl;
				return group != null && containsAbstractElements(group.ModelGroup, path);
			}
			if (particle is ModelGroup)
			{
				ParticleList particles = ((ModelGroup) particle).Particles;
				for (int i = 0, n = particles.size(); i < n; i++)
					if (containsAbstractElements(particles.get(i), path))
						return true;
			}
			return false;
		}

		/// <summary>
		/// How an attribute can be set on an instance of the element, judged from the data
		/// model: 0 when the type is not (wholly) in the data model, 1 when the attribute is not
		/// allowed, 2 when it is declared, 3 when a lax or skip wildcard allows it, 5 when a
		/// strict wildcard allows it (it must then be declared globally).
		/// </summary>
		public static short getAttrDefType(ElementDecl elemDecl, string namespaceURI, string localName)
		{
			if (elemDecl == null)
				return 0;
			ArrayList attrs = new ArrayList();
			AnyAttr anyAttr = null;
			SetSupport path = new HashSetSupport();
			DerivedType type = getType(elemDecl);
			while (type != null && !path.Contains(type))
			{
				path.Add(type);
				ContentType ct = type as ContentType;
				if (ct == null)
					return 0;
				collectAttrDecls(ct.AttrDecls, ct.AttrGroupRefs, attrs, new HashSetSupport());
				if (anyAttr == null)
					anyAttr = ct.AnyAttr;
				string baseNs = ct.BaseNamespaceURI;
				string baseName = ct.BaseLocalName;
				if (baseName == null || (XBRLStringManager.isXmlSchemaNsURI(baseNs) && XBRLWords_Fields.W_ANY_TYPE.Equals(baseName)))
				{
					type = null;
					break;
				}
				type = getType(elemDecl.OwnerXMLSchema.OwnerTaxonomySet, baseNs, baseName);
				if (type == null)
					return 0;
			}
			string ns = Utils.getNonNullString(namespaceURI);
			foreach (AttrDecl ad in attrs)
			{
				string adNs = ad.Name != null
					? (XBRLWords_Fields.W_EMPTY.Equals(ns) ? XBRLWords_Fields.W_EMPTY : Utils.getNonNullString(ad.Namespace))
					: Utils.getNonNullString(ad.RefNamespaceURI);
				if (attrName(ad) != null && attrName(ad).Equals(localName) && adNs.Equals(ns))
					return (short) (XBRLStringManager.isUseProhibited(ad.Use) ? 1 : 2);
			}
			if (anyAttr != null && wildcardAllows(anyAttr.Namespace, ns, elemDecl.Namespace))
				return (short) ("strict".Equals(anyAttr.ProcessContents) || anyAttr.ProcessContents == null ? 5 : 3);
			return 1;
		}

		/// <summary>
		/// Whether a namespace constraint of a wildcard (##any, ##other, ##local, ##targetNamespace
		/// or a list of URIs) admits the namespace.
		/// </summary>
		private static bool wildcardAllows(string constraint, string ns, string targetNs)
		{
			if (constraint == null || constraint.Trim().Length == 0 || constraint.Trim() == "##any")
				return true;
			if (constraint.Trim() == "##other")
				return ns.Length > 0 && !ns.Equals(Utils.getNonNullString(targetNs));
			foreach (string token in constraint.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (token == "##local" && ns.Length == 0)
					return true;
				if (token == "##targetNamespace" && ns.Equals(Utils.getNonNullString(targetNs)))
					return true;
				if (token.Equals(ns))
					return true;
			}
			return false;
		}

		// ---- maps over the taxonomy set ----

		/// <summary>
		/// The local name map of the namespace in a namespace URI -> (local name -> component)
		/// map, made on first use.
		/// </summary>
		private static IDictionary getLocalNameMap(IDictionary map, string ns)
		{
			IDictionary lnMap = (IDictionary) map[ns];
			if (lnMap == null)
			{
				lnMap = new Hashtable();
				map[ns] = lnMap;
			}
			return lnMap;
		}

		public static IDictionary createElementDeclMap(TaxonomySet taxonomySet, string specVersion)
		{
			return createElementDeclMap(taxonomySet, false, specVersion);
		}

		/// <summary>
		/// namespace URI -> (local name -> ElementDecl) over all schemas of the taxonomy set.
		/// With includeStdSchemas, the declarations of the standard XBRL schemas the processor
		/// carries are put in too, so that references to xbrli:item and the like resolve.
		/// </summary>
		public static IDictionary createElementDeclMap(TaxonomySet taxonomySet, bool includeStdSchemas, string specVersion)
		{
			IDictionary map = new Hashtable();
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, n = schemas.size(); i < n; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);
				string ns = Utils.getNonNullString(schema.getTargetNamespaceOfIncludingSchema());
				if (!includeStdSchemas && XBRLStringManager.isXbrlIgnorableNsURI(ns))
					continue;
				IDictionary lnMap = getLocalNameMap(map, ns);
				ElementDeclList decls = schema.ElementDecls;
				for (int j = 0, m = decls.size(); j < m; j++)
				{
					ElementDecl decl = decls.get(j);
					if (decl.Name != null && !lnMap.Contains(decl.Name))
						lnMap[decl.Name] = decl;
				}
			}
			return map;
		}

		public static IDictionary createGroupDeclMap(TaxonomySet taxonomySet)
		{
			IDictionary map = new Hashtable();
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, n = schemas.size(); i < n; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);
				string ns = Utils.getNonNullString(schema.getTargetNamespaceOfIncludingSchema());
				IDictionary lnMap = getLocalNameMap(map, ns);
				GroupDeclList decls = schema.GroupDecls;
				for (int j = 0, m = decls.size(); j < m; j++)
				{
					GroupDecl decl = decls.get(j);
					if (decl.Name != null && !lnMap.Contains(decl.Name))
						lnMap[decl.Name] = decl;
				}
			}
			return map;
		}

		public static IDictionary createAttrGroupDeclMap(TaxonomySet taxonomySet)
		{
			IDictionary map = new Hashtable();
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, n = schemas.size(); i < n; i++)
			{
				XMLSchema schema = (XMLSchema) schemas.get(i);
				string ns = Utils.getNonNullString(schema.getTargetNamespaceOfIncludingSchema());
				IDictionary lnMap = getLocalNameMap(map, ns);
				AttrGroupDeclList decls = schema.AttrGroupDecls;
				for (int j = 0, m = decls.size(); j < m; j++)
				{
					AttrGroupDecl decl = decls.get(j);
					if (decl.Name != null && !lnMap.Contains(decl.Name))
						lnMap[decl.Name] = decl;
				}
			}
			return map;
		}

		// ---- schema corpus ----

		/// <summary>
		/// Whether the compiled corpus holds a schema for every namespace of the taxonomy set.
		/// </summary>
		public static bool containsAllSchemas(SchemaCorpus corpus, TaxonomySet taxonomySet)
		{
			XBRLDocumentList schemas = taxonomySet.AllSchemas;
			for (int i = 0, n = schemas.size(); i < n; i++)
			{
				string ns = ((XMLSchema) schemas.get(i)).getTargetNamespaceOfIncludingSchema();
				bool found = false;
				for (int j = 0, m = corpus.getSchemaCount(); j < m && !found; j++)
					found = corpus.getNamespaceOfSchema(corpus.getSchema(j), Utils.nullifyWithoutIntern(ns)) != -1;
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Compiles the given schemas into the schema pool and returns the corpus that results,
		/// or null when they cannot be compiled (the previous corpus then stays in use).
		/// </summary>
		public static SchemaCorpus updateSchemaCorpus(string[] xsNsURIs, string[] xsSysIds, InputSource[] xsInputs, SchemaCompiler schemaCompiler, XMLSchemaPool schemaPool, SchemaCorpus schemaCorpus, string specVersion)
		{
			InputSource[] inputs = xsInputs;
			if (inputs == null)
			{
				if (xsSysIds == null || xsSysIds.Length == 0)
					return schemaCorpus;
				inputs = new InputSource[xsSysIds.Length];
				for (int i = 0; i < xsSysIds.Length; i++)
					inputs[i] = new InputSource(xsSysIds[i]);
			}
			try
			{
				return schemaCompiler.compile(inputs, schemaPool);
			}
			catch (SchemaCompilerException)
			{
				return null;
			}
		}
	}
}
