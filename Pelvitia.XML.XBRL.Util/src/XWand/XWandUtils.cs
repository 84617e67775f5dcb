using System;
using System.Collections;
using System.Collections.Generic;

using Instance = Pelvitia.XML.XBRL.XWand.Instance;
using Role = Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Taxonomy = Pelvitia.XML.XBRL.XWand.Taxonomy;
using Content = Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.Util.XWand {
	using Common = Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// Provides utility for XWand.
	/// </summary>
	public class XWandUtils {

		/// <summary>
		/// Gets the namespace URI corresponding to the specified prefix.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="prefix">the namespace prefix.</param>
		/// <returns>the namespace URI. If no sufficient namespace is found,returns null.</returns>
		public static string getNamespaceURI(
			Common.XBRLDocument xbrlDoc, string prefix) {
			
			IEnumerator iter = xbrlDoc.NamespaceURIs;
			while(iter.MoveNext()) {
				string nsURI = (string)iter.Current;
				string nsPrefix = xbrlDoc.getNamespacePrefix(nsURI);
				// A document without a prefix for a URI is treated as having prefix "". Passing ""
				// therefore finds the default namespace, while passing null never matches.
				if(nsPrefix == null) nsPrefix = "";
				// The first URI in enumeration order that has the prefix wins.
				if(nsPrefix.Equals(prefix)) return nsURI;
			}
			
			return null;
		}

		/// <summary>
		/// Gets the XLink declaration of the specified role URI.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="role">the role URI.</param>
		/// <returns>the XLink declaration corresponding to the specified role. 
		///  If no sufficient XLink declaration is found, returns null.</returns>
		public static Common.XLinkDecl getXLinkDeclByRole(Common.XBRLDocument xbrlDoc, string role) {

			Common.XLinkDeclList decls = xbrlDoc.XLinkDecls;
			for(int i = 0, imax = decls.size(); i < imax; i++) {
				Common.XLinkDecl decl = decls.get(i);
				
				// The null-aware comparison lets a null role find a declaration that has no role.
				// The first match in list order is returned.
				if(s_Equals(decl.Role, role)) {
					return decl;
				}
			}

			return null;
		}

		/// <summary>
		/// Creates a non-conflict ID of an XBRL instance using the specified
		/// base ID. The method creates non-conflict ID by adding postfix to
		/// the end of the base. The template of generating ID is 
		/// baseId + "_" + number.
		/// </summary>
		/// <param name="instance">the XBRL instance.</param>
		/// <param name="baseId">the base ID.</param>
		/// <returns>the non-conflict ID.</returns>
		public static string createNonConflictId(Instance.Instance instance, string baseId) {
			// The instance is passed as its XBRLDocument with no extra reserved IDs, so only IDs
			// already in the document are avoided.
			return createNonConflictId(instance, baseId, null);
		}
		
		/// <summary>
		/// Creates a non-conflict ID of an XBRL document using the specified
		/// base ID. The method creates non-conflict ID by adding postfix to
		/// the end of the base. The template of generating ID is 
		/// baseId + "_" + number.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="baseId">the base ID.</param>
		/// <param name="additionalIdSet">
		/// specify additional set of IDs that can't be used.
		/// the generation of the conflict ID is done by referring 
		/// id which xbrlDoc already has and the set of the given ids.
		/// If null is specified, the method do not refer.
		/// </param>
		/// <returns>the non-conflict ID.</returns>
		public static string createNonConflictId(
			Common.XBRLDocument xbrlDoc,
			string baseId,
			SetSupport additionalIdSet) {
			
			// Suffixes start at 2, so the bare base counts as the first choice. For base "ctx",
			// the IDs tried are "ctx", then "ctx_2", "ctx_3" and so on. The loop ends only when a
			// free ID is found.
			int postfixNum = 2;
			string validId = baseId;
			while(true) {
				
				if(!isUsedId(xbrlDoc, validId, additionalIdSet)){
					return validId;
				}

				// The suffix is always added to baseId, never to the previous candidate. This
				// gives "ctx_3" rather than "ctx_2_3".
				validId = baseId + "_" + postfixNum;
				postfixNum++;
			}
		}
		
		/// <summary>
		/// Checks whether the specified id is used by XBRL document.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="id">the id.</param>
		/// <returns>true if the specified id is used in the specified XBRL document.</returns>
		public static bool isUsedId(Common.XBRLDocument xbrlDoc, string id) {
			return isUsedId(xbrlDoc, id, null);
		}

		/// <summary>
		/// Checks whether the specified id is used by XBRL document.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="id">the id.</param>
		/// <param name="additionalUsedIdSet">
		/// specify additional set of IDs that can't be used.
		/// the check is done referring id which xbrlDoc already has
		/// and the set of the given ids. 
		/// If null is specified, the method do not refer.
		/// </param>
		/// <returns>true if the specified id is used in the specified XBRL document.</returns>
		public static bool isUsedId(Common.XBRLDocument xbrlDoc, 
									string id,
									SetSupport additionalUsedIdSet) {
			
			string myId = xbrlDoc.Id;

			// The document's own ID is cleared first so that the probe below is not rejected just
			// because the document already holds an ID. Every path out of this method puts myId
			// back.
			xbrlDoc.Id = null;

			if(
					(additionalUsedIdSet == null || !additionalUsedIdSet.Contains(id)) &&
					!id.Equals(myId)) {
				try {
				
					// The setter is used as the uniqueness check: it throws XBRLDataException when
					// the ID is already taken. If it does not throw, the ID is free, and the
					// original ID is restored at once so that the check leaves no change behind.
					xbrlDoc.Id = id;
					xbrlDoc.Id = myId;
					return false;
				
				} catch(Common.XBRLDataException) {
				}
			} 
			
			// This is reached when the ID is in the extra set, equals the document's own ID, or
			// made the setter throw. The original ID is restored before reporting that it is used.
			xbrlDoc.Id = myId;
			return true;
		}

		/// <summary>
		/// Gets the ElementDecl object which corresponds to the specified name.
		/// </summary>
		/// <param name="taxSet">the target TaxonomySet object.</param>
		/// <param name="uri">the namespace URI of the element name.</param>
		/// <param name="name">the local part of the element name.</param>
		/// <returns>the ElementDecl object which corresponds to the specified name. 
		/// If no sufficient element declaration is found, returns null.</returns>
		public static Taxonomy.ElementDecl getElementDecl(
			    Taxonomy.TaxonomySet taxSet, string uri, string name) {
			
			Taxonomy.XMLSchema schema = 
				taxSet.getXMLSchema(uri);
			// An unknown namespace gives null rather than an exception.
			if (schema == null) return null;
			return schema.getElementDeclByName(name);
		}

		/// <summary>
		/// Gets all schemas which belong the specified TaxonomySet object.
		/// The returned schema objects includes the higher level imported schemas
		/// and those imported schemas.
		/// </summary>
		/// <param name="taxonomySet">the target object.</param>
		/// <returns>the list of the all schemas.</returns>
		public static Common.XBRLDocumentList getAllSchemas(Taxonomy.TaxonomySet taxonomySet) {
			
			return taxonomySet.AllSchemas;
		}

		/// <summary>
		/// Gets itself or descendant schemas of the specified schema which includes
		/// the specified schema by import tag.
		/// </summary>
		/// <param name="schema">the schema document.</param>
		/// <returns>itself or descendant schemas of the specified schema which includes
		/// the specified schema by import tag.</returns>
		public static Common.XBRLDocumentList getDescendantAndSelfSchemas(Taxonomy.XMLSchema schema) {

			return schema.DescendantAndSelfSchemas;
		}

		/// <summary>
		/// Checks whether the specified descendant schema is descendant schema of the 
		/// ancient schema or itself.
		/// </summary>
		/// <param name="aSchema">the XMLSchema object which is an ancestor 
		/// or itself of the specified descendant schema.</param>
		/// <param name="dSchema">the descendant XMLSchema.</param>
		/// <returns>true if the specified descendant schema is included 
		/// in the specified ancient schema.</returns>
		public static bool isDescendantOrSelfSchema(Taxonomy.XMLSchema aSchema,
													Taxonomy.XMLSchema dSchema) {

			Common.XBRLDocumentList iSchemas = getDescendantAndSelfSchemas(aSchema);

			for(int i=0, imax=iSchemas.size(); i<imax; i++) {
				// Schemas are matched by reference identity, not by equality.
				if(iSchemas.get(i) == dSchema) return true;
			}

			return false;
		}

		/// <summary>
		/// Gets itself or descendant schemas of the specified schema which is included or imported in
		/// the schema associated with the specified schema by import tag.
		/// </summary>
		/// <param name="schema">the schema document.</param>
		/// <returns>itself or descendant schemas of the specified schema which include or imported 
		/// in the schema, which is associated with the specified schema by import tag.</returns>
		public static Common.XBRLDocumentList getIncludedAndSelfSchemas(Taxonomy.XMLSchema schema) {
			
			Common.Impl.XBRLDocumentListImpl schemaList = new Common.Impl.XBRLDocumentListImpl();

			embedIncludedSchemas(schema, schemaList, new Stack());
			
			return schemaList;
		}

		private static void embedIncludedSchemas(Taxonomy.XMLSchema schema, 
										  Common.Impl.XBRLDocumentListImpl schemaList,
										  Stack path) {
			// The schemas currently on the path are held in a stack. If an include leads back to
			// one of them, that branch stops here, which keeps include cycles from recursing
			// forever.
			if(path.Contains(schema)) {
				//recursive include
				return;
			}
				
			// The push and the pop in the finally block must stay paired. Without the pop, a
			// schema reached along two separate branches would wrongly be treated as a cycle.
			path.Push(schema);

			try {
				//add
				if(!schemaList.contains(schema)) {
					schemaList.add(schema);
				}
			
				//recursive search
				Common.XBRLDocumentList includedSchemas = schema.IncludedSchemas;
				for(int i=0, imax=includedSchemas.size(); i<imax; i++) {
					Taxonomy.XMLSchema includedSchema = (Taxonomy.XMLSchema)includedSchemas.get(i);
					
					embedIncludedSchemas(includedSchema, schemaList, path);
				}
			} finally {
				path.Pop();
			}

			return;
		}

		/// <summary>
		/// Gets the TaxonomySet object related to the target object.
		/// </summary>
		/// <param name="xbrlDoc">the target object.</param>
		/// <returns>the TaxonomySet object related to the target object.</returns>
		public static Taxonomy.Impl.TaxonomySetImpl getRelatedTaxonomySet(Common.XBRLDocument xbrlDoc) {
			// Document types other than linkbase, schema and instance leave this null, so the
			// method returns null.
			Taxonomy.TaxonomySet taxSet = null;
			if(xbrlDoc.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_LINKBASE) {
				Taxonomy.Linkbase lb = (Taxonomy.Linkbase)xbrlDoc;
				taxSet = lb.OwnerTaxonomySet;
			} else if(xbrlDoc.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)xbrlDoc;
				taxSet = schema.OwnerTaxonomySet;
			} else if(xbrlDoc.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_INSTANCE) {
				Instance.Instance inst = (Instance.Instance)xbrlDoc;
				taxSet = inst.TaxonomySet;
			}
			// The result is cast to the Impl type, so a TaxonomySet from another implementation
			// would throw InvalidCastException here.
			return (Taxonomy.Impl.TaxonomySetImpl)taxSet;
		}
		
		/// <summary>
		/// Gets the TaxonomySet object related to the target object.
		/// </summary>
		/// <param name="link">the target object.</param>
		/// <returns>the TaxonomySet object related to the target object.</returns>
		public static Taxonomy.Impl.TaxonomySetImpl getRelatedTaxonomySet(Common.Link link) {
			// Link types not listed below give null.
			Taxonomy.TaxonomySet taxSet = null;
			if(link.LinkType == Common.LinkType.LINK_TYPE_PRESENTATION) {
				Taxonomy.PresentationLink pLink = (Taxonomy.PresentationLink)link;
				taxSet = pLink.OwnerTaxonomySet;
			} else if(link.LinkType == Common.LinkType.LINK_TYPE_CALCULATION) {
				Taxonomy.CalculationLink cLink = (Taxonomy.CalculationLink)link;
				taxSet = cLink.OwnerTaxonomySet;
			} else if(link.LinkType == Common.LinkType.LINK_TYPE_DEFINITION) {
				Taxonomy.DefinitionLink dLink = (Taxonomy.DefinitionLink)link;
				taxSet = dLink.OwnerTaxonomySet;
			} else if(link.LinkType == Common.LinkType.LINK_TYPE_LABEL) {
				Taxonomy.LabelLink dLink = (Taxonomy.LabelLink)link;
				taxSet = dLink.OwnerTaxonomySet;
			} else if(link.LinkType == Common.LinkType.LINK_TYPE_REFERENCE) {
				Taxonomy.ReferenceLink dLink = (Taxonomy.ReferenceLink)link;
				taxSet = dLink.OwnerTaxonomySet;
			} else if(link.LinkType == Common.LinkType.LINK_TYPE_FOOTNOTE) {
				// Footnote links belong to an instance, not to a taxonomy. Their set is reached
				// through the owning instance.
				Instance.FootnoteLink fLink = (Instance.FootnoteLink)link;
				taxSet = fLink.OwnerInstance.TaxonomySet;
			}

			return (Taxonomy.Impl.TaxonomySetImpl)taxSet;
		
		}
		
		/// <summary>
		/// Gets the first parent XMLSchema object of the target object.
		/// </summary>
		/// <param name="xbrlDoc">the target object.</param>
		/// <returns>the parent XMLSchema object, or null if there is none.</returns>
		public static Taxonomy.XMLSchema getParentSchema(
			Common.XBRLDocument xbrlDoc) {

			Common.XBRLDocumentList schemas = getParentSchemas(xbrlDoc);
			// The first parent in list order is returned. That order is whatever the parent list
			// or the taxonomy scan produced.
			if(schemas.size() > 0) {
				return (Taxonomy.XMLSchema)schemas.get(0);
			} 
			
			return null;
		}
		
		/// <summary>
		/// Gets the parent XMLSchema objects of the target object.
		/// For a schema or linkbase document, returns its parent schemas.
		/// Otherwise, returns the schemas of the related taxonomy set which
		/// include, import or refer to the target object.
		/// </summary>
		/// <param name="xbrlDoc">the target object.</param>
		/// <returns>the parent object list.</returns>
		public static Common.XBRLDocumentList getParentSchemas(Common.XBRLDocument xbrlDoc) {

			// Schemas and linkbases keep their own parent list. The scan of the whole taxonomy set
			// below is used only for other document types, such as instances.
			if(xbrlDoc is Taxonomy.Impl.XMLSchemaImpl) {
				Taxonomy.Impl.XMLSchemaImpl mySchema = (Taxonomy.Impl.XMLSchemaImpl)xbrlDoc;
				return mySchema.ParentSchemas;
			} else if(xbrlDoc is Taxonomy.Impl.LinkbaseImpl) {
				Taxonomy.Impl.LinkbaseImpl myLink = (Taxonomy.Impl.LinkbaseImpl)xbrlDoc;
				return myLink.ParentSchemas;
			}

			// When the document type has no taxonomy set mapping, taxSet is null here.
			Taxonomy.TaxonomySet taxSet = getRelatedTaxonomySet(xbrlDoc);
			
			Common.XBRLDocumentList schemaList = getAllSchemas(taxSet);

			Common.Impl.XBRLDocumentListImpl resultList = new Common.Impl.XBRLDocumentListImpl();
			
			for(int i=0;i<schemaList.size();i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				// This check keeps a schema listed more than once by AllSchemas from being added
				// twice.
				if(!resultList.contains(schema)) {
					if (isChild(schema, xbrlDoc)) {
						resultList.add(schema);
					}
				}
			}
			
			return resultList;
		}
		
		private static bool isChild(Taxonomy.XMLSchema schema, Common.XBRLDocument child) {
			// A schema is a child of this one when it is included or is a base schema.
			if (child.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA) {
				Common.XBRLDocumentList schemas;

				//is it included in the schema?
				schemas = schema.IncludedSchemas;
				if (schemas.contains(child)) return true;
				
				//is it base schema?
				schemas = schema.BaseSchemas;
				if (schemas.contains(child)) return true;

			} else if(child.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_LINKBASE) {
				// This walks every link type from UNSPECIFIED through REFERENCE, which relies on
				// those enum values being contiguous and ordered.
				for(Common.LinkType type = Common.LinkType.LINK_TYPE_UNSPECIFIED; type <= Common.LinkType.LINK_TYPE_REFERENCE; type ++) {
					Common.XBRLDocumentList links = schema.getLinkbases(type);
					if (links.contains(child)) return true;
				}
			} else if(child.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_INSTANCE) {
				// An instance counts as a child of each primary schema of its taxonomy set.
				Instance.Instance inst = (Instance.Instance)child;
				Taxonomy.TaxonomySet taxSet = inst.TaxonomySet;
				Common.XBRLDocumentList primarySchemas = taxSet.PrimarySchemas;
				if (primarySchemas.contains(schema)) return true;
			}		
			return false;
		}
		
		/// <summary>
		/// Gets the ElementDecl object which equals to the specified name.
		/// </summary>
		/// <param name="schema">the target object.</param>
		/// <param name="nsURI">the namespace URI.</param>
		/// <param name="localName">the local name.</param>
		/// <returns>the ElementDecl object which equals to the specified name.
		/// If no sufficient element declaration is found, returns null.</returns>
		public static Taxonomy.ElementDecl getElementDecl(
			Taxonomy.XMLSchema schema, string nsURI, string localName) {
			// Any null argument gives null instead of an exception.
			if (schema == null || nsURI == null || localName == null) {
				return null;
			}

			// The given schema and the schemas it imports are searched in list order. The first
			// declaration found is returned.
			Common.XBRLDocumentList incAndSelfSchemas = getDescendantAndSelfSchemas(schema);
			for(int i=0;i<incAndSelfSchemas.size();i++) {
				Taxonomy.XMLSchema currentSchema = (Taxonomy.XMLSchema)incAndSelfSchemas.get(i);
				// The target namespace is taken from the including schema. This means that a
				// schema with no namespace of its own, included into one with a namespace, matches
				// that namespace.
				if (nsURI.Equals(currentSchema.getTargetNamespaceOfIncludingSchema())) {
					Taxonomy.ElementDecl elemDecl = currentSchema.getElementDeclByName(localName);
					if (elemDecl != null) {
						return elemDecl;
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// Gets the xlink:role which is set to extended link element, title element
		/// or resource element.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="linkType">LinkType of the extended link element.</param>
		/// <returns>the array of role URIs.</returns>
		public static IList getXLinkRolesAsList(Taxonomy.TaxonomySet taxonomySet, Common.LinkType linkType) {
			
			// Roles are collected from every schema, from the schema's generic (EXTENDED)
			// linkbases, and from its linkbases of the requested type. Duplicates are kept out and
			// first-seen order is preserved.
			IList results = new ArrayList();

			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i = 0, imax = schemaList.size();  i < imax; i ++) {
				
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);

				string[] roles = getXLinkRoles(schema, linkType);
				for(int j = 0; j < roles.Length; j ++) {
					if(!results.Contains(roles[j])) {
						results.Add(roles[j]);
					}
				}

				// Generic linkbases are searched as well, because they can hold extended links of
				// any type.
				Common.XBRLDocumentList basicLinkbases = 
					schema.getLinkbases(Common.LinkType.LINK_TYPE_UNSPECIFIED);
				for(int k = 0, kmax = basicLinkbases.size(); k < kmax; k ++) {
					roles = getXLinkRoles(basicLinkbases.get(k), linkType);
					for(int j = 0; j < roles.Length; j ++) {
						if(!results.Contains(roles[j])) {
							results.Add(roles[j]);
						}
					}
				}

				Common.XBRLDocumentList linkbases = 
					schema.getLinkbases(linkType);
				for(int k = 0, kmax = linkbases.size(); k < kmax; k ++) {
					roles = getXLinkRoles(linkbases.get(k), linkType);
					for(int j = 0; j < roles.Length; j ++) {
						if(!results.Contains(roles[j])) {
							results.Add(roles[j]);
						}
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Gets the xlink:role which is set to extended link element, title element
		/// or resource element.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="linkType">LinkType of the extended link element.</param>
		/// <returns>the array of role URIs.</returns>
		public static string[] getXLinkRoles(Taxonomy.TaxonomySet taxonomySet, Common.LinkType linkType) {

			IList roles = getXLinkRolesAsList(taxonomySet, linkType);
			string[] results = new string[roles.Count];
			roles.CopyTo(results, 0);
			return results;
		}

		/// <summary>
		/// Gets the xlink:role which is set to extended link element, title element
		/// or resource element.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="linkType">LinkType of the extended link element.</param>
		/// <returns>the array of role URIs.</returns>
		public static IList getXLinkRolesAsList(Common.XBRLDocument xbrlDoc, Common.LinkType linkType) {

			IList results = new ArrayList();

			Common.XLinkDeclList decls = xbrlDoc.XLinkDecls;
			for(int i = 0, imax = decls.size(); i < imax; i ++) {
				Common.XLinkDecl decl = decls.get(i);
				Common.LinkInformationList infos = decl.LinkInformationList;
				for(int j = 0, jmax = infos.size(); j < jmax; j ++) {
					Common.LinkInformation info = infos.get(j);

					// Each declaration is classified by its first link information alone. The
					// break below ends the inner loop after one entry, whether or not that entry
					// matched.
					if(info.Arc.ArcType == linkType) {
						// A missing role is recorded as "" so that it can appear in the result
						// list and be de-duplicated with other missing roles.
						string role = (decl.Role != null) ? decl.Role : "";
						if(!results.Contains(role)) {
							results.Add(role);
						}
					}
					break;
				}
			}

			return results;
		}

		/// <summary>
		/// Gets the xlink:role which is set to extended link element, title element
		/// or resource element.
		/// </summary>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <param name="linkType">LinkType of the extended link element.</param>
		/// <returns>the array of role URIs.</returns>
		public static string[] getXLinkRoles(Common.XBRLDocument xbrlDoc, Common.LinkType linkType) {

			IList roles = getXLinkRolesAsList(xbrlDoc, linkType);
			string[] results = new string[roles.Count];
			roles.CopyTo(results, 0);
			return results;
		}

		/// <summary>
		/// Compares specified strings for equality.
		/// </summary>
		/// <param name="value1">the first string.</param>
		/// <param name="value2">the second string.</param>
		/// <returns>true if two strings are equal.</returns>
		public static bool x_Equals(string value1, string value2) {
			// Two nulls are equal, while null and non-null are not. The comparison is ordinal and
			// case-sensitive.
			return ((value1 != null && (value1.Equals(value2)))
						|| (value1 == null && value2 == null));
		}

		/// <summary>
		/// Compares specified strings for equality.
		/// </summary>
		/// <param name="value1">the first string.</param>
		/// <param name="value2">the second string.</param>
		/// <returns>true if two strings are equal.</returns>
		public static bool s_Equals(string value1, string value2) {
			return ((value1 != null && (value1.Equals(value2)))
						|| (value1 == null && value2 == null));
		}

		/// <summary>
		/// Compares specified arrays for equality.
		/// </summary>
		/// <param name="value1">the first array.</param>
		/// <param name="value2">the second array.</param>
		/// <returns>true if two arrays are equivalent.</returns>
		public static bool s_Equals(object[] value1, object[] value2) {
			// Both arrays being the same reference, including both null, counts as equal.
			if(value1 == value2) return true;

			if(value1 == null || value2 == null) return false;

			if(value1.Length != value2.Length) return false;

			for(int i = 0; i < value1.Length; i ++) {
				// Elements are compared with Equals on value1's element. A null element in value1
				// throws NullReferenceException.
				if(!value1[i].Equals(value2[i])) return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the root links of the relationship network.
		/// </summary>
		/// <param name="taxonomySet">the target object to be referenced.</param>
		/// <param name="linkType">the type of links that is processed.</param>
		/// <param name="role">the role URI.</param>
		/// <param name="arcrole">the arc role URI.</param>
		/// <returns>the list of links that are the root objects.</returns>
		public static Common.LinkList getRootRelationLinks(Taxonomy.TaxonomySet taxonomySet
																	   , Common.LinkType linkType
																	   , string role
																	   , string arcrole) {

			return getRootRelationLinks(taxonomySet, linkType, null, role, arcrole);
		}

		/// <summary>
		/// Gets the root links of the relationship network.
		/// </summary>
		/// <param name="taxonomySet">the target object to be referenced.</param>
		/// <param name="linkType">the type of links that is processed.</param>
		/// <param name="filter">the relation link filter.</param>
		/// <param name="role">the role URI.</param>
		/// <param name="arcrole">the arc role URI.</param>
		/// <returns>the list of links that are the root objects.</returns>
		public static Common.LinkList getRootRelationLinks(Taxonomy.TaxonomySet taxonomySet
																	   , Common.LinkType linkType
																	   , Common.RelationLinkFilter filter
																	   , string role
																	   , string arcrole) {
			// Only presentation, calculation and definition links form relationship networks.
			// Every other type falls through to the exception below.
			switch(linkType) {
			case Common.LinkType.LINK_TYPE_PRESENTATION:
				
				return taxonomySet.getRootPresentationLinks(filter, role, arcrole);

			case Common.LinkType.LINK_TYPE_CALCULATION:

				return taxonomySet.getRootCalculationLinks(filter, role, arcrole);

			case Common.LinkType.LINK_TYPE_DEFINITION:

				return taxonomySet.getRootDefinitionLinks(filter, role, arcrole);

			}

			throw new ArgumentException("The specified linkType does not represent a relation link.");
		}

		/// <summary>
		/// Gets the root links of the relationship network.
		/// </summary>
		/// <param name="taxonomySet">the target object to be referenced.</param>
		/// <param name="linkType">the type of links that is processed.</param>
		/// <returns>the list of links that are the root objects.</returns>
		public static Common.LinkList getRootRelationLinks(Taxonomy.TaxonomySet taxonomySet
																	   , Common.LinkType linkType) {
			// Passing null for role and arcrole hands both on unfiltered to the taxonomy set.
			return getRootRelationLinks(taxonomySet, linkType, null, null);
		}

		/// <summary>
		/// Checks whether the specified schema is base schema or derived schema of
		/// the specified element declaration and the specified type. 
		/// </summary>
		/// <param name="abstractDecl">the element declaration which is based.</param>
		/// <param name="targetDecl">the derived element declaration.</param>
		/// <returns>true if the specified schema is base schema or derived schema of
		/// the specified element declaration and the specified type.</returns>
		public static bool isDerivedElementDecl(Taxonomy.ElementDecl abstractDecl,
										   Taxonomy.ElementDecl targetDecl) {
			string substGroupNSURI = targetDecl.SubstitutionGroupNamespaceURI;
			string substGroupLName = targetDecl.SubstitutionGroupLocalName;

			// An element without a substitution group is never derived.
			if(substGroupNSURI == null || substGroupLName == null) {
				return false;
			}
			
			// The substitution group is the xbrli namespace, so the chain ends here. A match needs
			// abstractDecl to be the xbrli element with the same local name.
			if(Taxonomy.ElementDecl_Fields.XBRL_INSTANCE_NS_URI.Equals(substGroupNSURI)) {
				
				if(Taxonomy.ElementDecl_Fields.XBRL_INSTANCE_NS_URI
					.Equals(abstractDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema())
					&& substGroupLName.Equals(abstractDecl.Name)) {

					return true;
				}
				return false;	
			}

			// The head of the substitution group is resolved in the target's own taxonomy set by
			// its namespace and local name.
			Taxonomy.XMLSchema targetSchema = 
				targetDecl.OwnerXMLSchema.OwnerTaxonomySet.getXMLSchema(substGroupNSURI);
			if(targetSchema == null) return false;

			Taxonomy.ElementDecl eDecl = targetSchema.getElementDeclByName(substGroupLName);
			if(eDecl == null) return false;
			
			// The head is compared with abstractDecl by reference.
			if(eDecl == abstractDecl) return true;

			// Otherwise the check recurses up the substitution chain. For example, if C
			// substitutes for B and B substitutes for A, then isDerivedElementDecl(A, C) is
			// decided when B's head is A.
			return isDerivedElementDecl(abstractDecl, eDecl);
		}

		/// <summary>
		/// Gets the RoleType object corresponding to the specified role URI.
		/// </summary>
		/// <param name="schema">the base XMLSchema object.</param>
		/// <param name="roleURI">the role URI.</param>
		/// <returns>the RoleType object corresponding to the specified role URI.
		/// If no sufficient RoleType object is found, returns null.</returns>
		public static Taxonomy.Role.RoleType getRoleTypeByRoleURI(Taxonomy.XMLSchema schema, string roleURI) {

			Common.XBRLDocumentList incSchemas = getDescendantAndSelfSchemas(schema);

			for(int i = 0, imax = incSchemas.size(); i < imax; i ++) {
				Taxonomy.XMLSchema incSchema = (Taxonomy.XMLSchema)incSchemas.get(i);

				// The first role type found, in the order of the schema and its imports, is
				// returned.
				Taxonomy.Role.RoleType roleType = incSchema.getRoleTypeByRoleURI(roleURI);
				if(roleType != null) return roleType;
			}

			return null;
		}

		/// <summary>
		/// Gets the ArcroleType object corresponding to the specified arcrole URI.
		/// </summary>
		/// <param name="schema">the base XMLSchema object.</param>
		/// <param name="arcroleURI">the arcrole URI.</param>
		/// <returns>the ArcroleType object corresponding to the specified arcrole URI.
		/// If no sufficient ArcroleType object is found, returns null.</returns>
		public static Taxonomy.Role.ArcroleType getArcroleTypeByArcroleURI(Taxonomy.XMLSchema schema, string arcroleURI) {

			Common.XBRLDocumentList incSchemas = getDescendantAndSelfSchemas(schema);

			for(int i = 0, imax = incSchemas.size(); i < imax; i ++) {
				Taxonomy.XMLSchema incSchema = (Taxonomy.XMLSchema)incSchemas.get(i);

				// The first arcrole type found, in the same order as role types, is returned.
				Taxonomy.Role.ArcroleType arcroleType = incSchema.getArcroleTypeByArcroleURI(arcroleURI);
				if(arcroleType != null) return arcroleType;
			}

			return null;
		}

		/// <summary>
		/// Gets all ElementDecl objects that belongss to the specified TaxonomySet.
		/// </summary>
		/// <param name="taxSet">the TaxonomySet.</param>
		/// <returns>the set of ElementDecl objects that belongs 
		/// to the specified TaxonomySet.</returns>
		public static SetSupport getAllElementDeclSet(Taxonomy.TaxonomySet taxSet) {
			
			// Using a set collapses a declaration that is reachable through more than one schema
			// entry.
			SetSupport elementDeclSet = new HashSetSupport();
			
			Common.XBRLDocumentList schemaList = getAllSchemas(taxSet);
			for(int i=0, imax=schemaList.size(); i<imax; i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				
				Taxonomy.ElementDeclList eDeclList = schema.ElementDecls;
				for(int j=0, jmax=eDeclList.size(); j<jmax; j++) {
					elementDeclSet.Add(eDeclList.get(j));
				}
			}
			
			return elementDeclSet;
		}

		/// <summary>
		/// Gets the index of the specified schema in the specified XBRL document list.
		/// If no sufficient schema is found, -1 is returned.
		/// </summary>
		/// <param name="xbrlDocList">the xbrl document list.</param>
		/// <param name="xbrlDoc">the xbrl document.</param>
		/// <returns>the index of the specified schema in the specified XBRL document list.
		/// If no sufficient schema is found, -1 is returned.</returns>
		public static int indexOf(Common.XBRLDocumentList xbrlDocList,
												  Common.XBRLDocument xbrlDoc) {
			for(int i = 0, imax = xbrlDocList.size(); i < imax; i ++) {
				// Documents are matched by reference, not by Equals.
				if(xbrlDocList.get(i) == xbrlDoc) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Creates new RoleType object using the specified parameters.
		/// </summary>
		/// <param name="schema">the XMLSchema object that will have the new
		/// RoleType object.</param>
		/// <param name="role">the role URI.</param>
		/// <param name="usedOn">the usedOn value.</param>
		/// <param name="id">the ID that will be set to the created RoleType object.
		/// If null is specified, unique id is generated.</param>
		/// <param name="definition">the definition value. If null is specified, nothing
		/// is set to the created RoleType object.</param>
		/// <returns>the RoleType object.</returns>
		public static Role.RoleType createRoleType(Taxonomy.XMLSchema schema
													, string role
													, string usedOn
													, string id
													, string definition) {

			Role.RoleType roleType = schema.createRoleType(role, usedOn);
			
			if(id == null) {
				// IDs are only generated when none is given. A caller-supplied ID is set without
				// being checked for uniqueness.
				id = getUniqueId(roleType, "RT", 1);
			}
			roleType.Id = id;
			
			// A null or empty definition creates no Definition element.
			if(definition != null && definition.Length > 0) {
				Role.Definition defElem = schema.createDefinition();
				defElem.Value = definition;
				roleType.Definition = defElem;
			}

			return roleType;
		}
		
		/// <summary>
		/// Gets the unique id for the specified RoleType object.
		/// </summary>
		/// <param name="roleType">the RoleType object.</param>
		/// <param name="baseId">the string that is used for generating
		/// unique id.</param>
		/// <param name="num">the start number of the generating unique id.</param>
		/// <returns>the unique id generated.</returns>
		public static string getUniqueId(Taxonomy.Role.RoleType roleType
										, string baseId, int num) {

			// Candidates have the form baseId + "_" + num, for example "RT_1", then "RT_2". Unlike
			// createNonConflictId, there is never an unsuffixed candidate here.
			string id = baseId + "_" + num;

			// checkRoleType throws XBRLDataException when the candidate cannot be used for this
			// role type in its owning schema. Any other exception is passed to the caller.
			try {
				((Taxonomy.Impl.XMLSchemaImpl)roleType.OwnerXMLSchema).checkRoleType(roleType, id);
			} catch(Common.XBRLDataException) {
				// This recurses with the next number, so each taken ID adds one level of call
				// depth.
				return getUniqueId(roleType, baseId, num + 1);
			}

			return id;
		}

		/// <summary>
		/// Checks whether any extended link element having preferred label role which 
		/// equals to the specified value exists.
		/// </summary>
		/// <param name="taxSet">the target TaxonomySet object.</param>
		/// <param name="prefLabel">the preferred label.</param>
		/// <returns>true if the extended link element having preferred label role 
		/// which equals to the specified value exists.</returns>
		public static bool hasPreferredLabel(Taxonomy.TaxonomySet taxSet, string prefLabel) {
			
			Common.XBRLDocumentList primarySchemas = taxSet.PrimarySchemas;
			for(int i=0, imax=primarySchemas.size(); i<imax; i++) {
				
				Common.XBRLDocument doc = primarySchemas.get(i);
				
				if(hasPreferredLabel(doc, prefLabel)) return true;
			}

			return false;
		}

		/// <summary>
		/// Checks whether any extended link element having preferred label role which 
		/// equals to the specified value exists.
		/// </summary>
		/// <param name="xbrlDoc">the target XBRLDocument object.</param>
		/// <param name="prefLabel">the preferred label.</param>
		/// <returns>true if the extended link element having preferred label role 
		/// which equals to the specified value exists in the specified
		/// XBRLDocument object.</returns>
		public static bool hasPreferredLabel(Common.XBRLDocument xbrlDoc, string prefLabel) {
			
			return hasPreferredLabel(xbrlDoc, prefLabel, new Stack());
		}
		
		private static bool hasPreferredLabel(Common.XBRLDocument xbrlDoc, string prefLabel, Stack path) {
			// This is the same cycle guard used for includes. A document already on the current
			// path counts as "not found" on this branch, without being searched again.
			if (path.Contains(xbrlDoc)) {
				//recursive search
				return false;
			}
			path.Push(xbrlDoc);
			try {
				if(xbrlDoc.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA) {
					Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)xbrlDoc;

					//for schema's extended link elements
					Common.XLinkDeclList decls = schema.XLinkDecls;
					for(int j=0, jmax=decls.size(); j<jmax; j++) {
						Common.XLinkDecl decl = decls.get(j);
						if (hasPreferredLabel(decl, prefLabel)) return true;
					}

					Common.XBRLDocumentList includedSchemas = schema.IncludedSchemas;
					for(int j=0, jmax=includedSchemas.size(); j<jmax; j++) {
						Common.XBRLDocument includedDoc = includedSchemas.get(j);
						if (hasPreferredLabel(includedDoc, prefLabel, path)) return true;
					}

					Common.XBRLDocumentList baseSchemas = schema.BaseSchemas;
					for(int j=0, jmax=baseSchemas.size(); j<jmax; j++) {
						Common.XBRLDocument baseDoc = baseSchemas.get(j);
						if (hasPreferredLabel(baseDoc, prefLabel, path)) return true;
					}
				} else if(xbrlDoc.DocumentType == Common.XBRLDocumentType.DOCUMENT_TYPE_LINKBASE) {
					Taxonomy.Linkbase link = (Taxonomy.Linkbase)xbrlDoc;

					//for linkbase's extended link elements
					Common.XLinkDeclList decls = link.XLinkDecls;
					for(int j=0, jmax=decls.size(); j<jmax; j++) {
						Common.XLinkDecl decl = decls.get(j);
						if (hasPreferredLabel(decl, prefLabel)) return true;
					}
				}

				// This runs for every document type. Presentation linkbases referenced from the
				// document are searched after its own declarations and its included and base
				// schemas.
				Common.XBRLDocumentList basicLinkbases = xbrlDoc.
					getLinkbases(Common.LinkType.LINK_TYPE_PRESENTATION);
				for(int j=0, jmax=basicLinkbases.size(); j<jmax; j++) {
					
					Common.XBRLDocument baseLink = basicLinkbases.get(j);
					
					if (hasPreferredLabel(baseLink, prefLabel, path)) return true;
				}
				
				return false;
			} finally {
				path.Pop();
			}
		}
		
		/// <summary>
		/// Checks whether any extended link element having preferred label role which 
		/// equals to the specified value exists.
		/// </summary>
		/// <param name="decl">the target XLinkDecl object.</param>
		/// <param name="prefLabel">the target preferred label.</param>
		/// <returns>true if any extended link element having preferred label role 
		/// which equals to the specified value exists.</returns>
		public static bool hasPreferredLabel(Common.XLinkDecl decl, string prefLabel) {
			
			//for extended link element
			Common.LinkInformationList infoList = decl.LinkInformationList;
			for(int i=0, imax=infoList.size(); i<imax; i++) {
				
				Common.LinkInformation info = infoList.get(i);
				Common.Arc arc = info.Arc;

				// Only presentation arcs carry a preferred label, so arcs of any other type are
				// skipped.
				if(arc.ArcType == Common.LinkType.LINK_TYPE_PRESENTATION) {
					
					string myPrefLabel = ((Taxonomy.PresentationArc)arc).PreferredLabel;
					
					// The == operator here compares string values. When prefLabel is null, it
					// matches arcs that have no preferred label.
					if(prefLabel == myPrefLabel) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified SimpleType
		/// object as simpleType.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="type">the SimpleType object.</param>
		/// <returns>the ContentType object which has the specified
		/// SimpleType.</returns>
		/// <version>2004/07/16</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.SimpleType type)
		{
			// Schemas are searched in AllSchemas order, and the first content type that holds the
			// simple type among its attributes is returned.
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.ContentType contType = getContentType(schema, type);
				if (contType != null) return contType; 
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified SimpleType
		/// object as simpleType.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="type">the SimpleType object.</param>
		/// <returns>the ContentType object which has the specified
		/// SimpleType.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.SimpleType type)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, type)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified Facet
		/// object as facet.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="facet">the Facet object.</param>
		/// <returns>the ContentType object which has the specified
		/// Facet.</returns>
		/// <version>2004/07/16</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.Facet facet)
		{
			// The first content type whose simple content or attributes carry the facet is
			// returned. A facet that sits directly on a named simple type is not found here.
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.ContentType contType = getContentType(schema, facet);
				if (contType != null) return contType; 
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified Facet
		/// object as facet.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="facet">the Facet object.</param>
		/// <returns>the ContentType object which has the specified
		/// Facet.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.Facet facet)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, facet)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified Particle
		/// object as particle.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="particle">the Particle object.</param>
		/// <returns>the ContentType object which has the specified
		/// Particle.</returns>
		/// <version>2004/07/16</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.Particle particle)
		{
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.ContentType contType = getContentType(schema, particle);
				if (contType != null) return contType; 
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified Particle
		/// object as particle.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="particle">the Particle object.</param>
		/// <returns>the ContentType object which has the specified
		/// Particle.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.Particle particle)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, particle)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified AttrDecl
		/// object as attrDecl.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="attrDecl">the AttrDecl object.</param>
		/// <returns>the ContentType object which has the specified
		/// AttrDecl.</returns>
		/// <version>2004/07/16</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.AttrDecl attrDecl)
		{
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.ContentType contType = getContentType(schema, attrDecl);
				if (contType != null) return contType; 
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified AttrDecl
		/// object as attrDecl.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="attrDecl">the AttrDecl object.</param>
		/// <returns>the ContentType object which has the specified
		/// AttrDecl.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.AttrDecl attrDecl)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, attrDecl)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified
		/// AttrGroupRef object as attrGroupRef.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="attrGroupRef">the AttrGroupRef object.</param>
		/// <returns>the ContentType object which has the specified
		/// AttrGroupRef.</returns>
		/// <version>2004/07/16</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.AttrGroupRef attrGroupRef)
		{
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);

				Content.ContentType contType = getContentType(schema, attrGroupRef);
				if (contType != null) return contType;
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified
		/// AttrGroupRef object as attrGroupRef.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="attrGroupRef">the AttrGroupRef object.</param>
		/// <returns>the ContentType object which has the specified
		/// AttrGroupRef.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.AttrGroupRef attrGroupRef)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, attrGroupRef)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified type
		/// as simpleType.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="typeNsURI">the target namespace.</param>
		/// <param name="typeLName">the local name of the target element.</param>
		/// <returns>the ContentType object which has the specified
		/// type as simpleType.</returns>
		/// <version>2004/07/14</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 string typeNsURI, string typeLName)
		{
			// The lookup is by type name. The namespace picks the schema, and the schema's
			// includes are then searched in order.
			if (typeNsURI == null || typeLName == null) return null;
			
			Taxonomy.XMLSchema schema = taxonomySet.getXMLSchema(typeNsURI);
			if (schema == null) return null;
			
			// Included schemas are searched here, not imports, because an included type belongs to
			// the including schema's namespace.
			Common.XBRLDocumentList incSchemas = getIncludedAndSelfSchemas(schema);
			for(int i=0; i<incSchemas.size(); i++) {
				Taxonomy.XMLSchema incSchema = (Taxonomy.XMLSchema)incSchemas.get(i);

				Content.ContentType conType = incSchema.getContentTypeByName(typeLName);
					
				if (conType != null) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the ContentType object which has the specified AnyAttr
		/// object as anyAttr.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="anyAttr">the AnyAttr object.</param>
		/// <returns>the ContentType object which has the specified
		/// AnyAttr.</returns>
		/// <version>2004/07/12</version>
		public static Content.ContentType getContentType(Taxonomy.TaxonomySet taxonomySet,
														 Content.AnyAttr anyAttr)
		{
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.ContentType contType = getContentType(schema, anyAttr);
				if (contType != null) return contType; 
			}
			return null;
		}
		/// <summary>
		/// Gets the ContentType object which has the specified AnyAttr
		/// object as anyAttr.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="anyAttr">the AnyAttr object.</param>
		/// <returns>the ContentType object which has the specified
		/// AnyAttr.</returns>
		/// <version>2004/07/16</version>
		private static Content.ContentType getContentType(Taxonomy.XMLSchema schema,
														  Content.AnyAttr anyAttr)
		{
			Content.ContentTypeList conTypes = schema.ContentTypes;
			for(int i=0; i<conTypes.size(); i++) {
				Content.ContentType conType = conTypes.get(i);
				if (contains(conType, anyAttr)) return conType;
			}
			return null;
		}

		/// <summary>
		/// Gets the SimpleType object which has the specified Facet
		/// object as facet.
		/// </summary>
		/// <param name="taxonomySet">the TaxonomySet object.</param>
		/// <param name="facet">the Facet object.</param>
		/// <returns>the SimpleType object which has the specified
		/// Facet.</returns>
		/// <version>2004/07/12</version>
		public static Content.SimpleType getSimpleType(Taxonomy.TaxonomySet taxonomySet,
													   Content.Facet facet)
		{
			// Only named simple types are searched. Facets inside content types are found through
			// getContentType instead.
			Common.XBRLDocumentList schemaList = getAllSchemas(taxonomySet);
			for(int i=0; i<schemaList.size(); i++) {
				Taxonomy.XMLSchema schema = (Taxonomy.XMLSchema)schemaList.get(i);
				Content.SimpleType type = getSimpleType(schema, facet);
				if (type != null) return type; 
			}
			return null;
				
		}
		/// <summary>
		/// Gets the SimpleType object which has the specified Facet
		/// object as facet.
		/// </summary>
		/// <param name="schema">the XMLSchema object.</param>
		/// <param name="facet">the Facet object.</param>
		/// <returns>the SimpleType object which has the specified
		/// Facet.</returns>
		/// <version>2004/07/12</version>
		private static Content.SimpleType getSimpleType(Taxonomy.XMLSchema schema,
														Content.Facet facet)
		{
			Content.SimpleTypeList types = schema.SimpleTypes;
			for(int i=0; i<types.size(); i++) {
				Content.SimpleType type = types.get(i);
				if (contains(type, facet)) return type;
			}
			return null;				
		}

		//check whether the elemDecl contains the type
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// ContentType object as simpleType or complexType.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="type">the ContentType object that will be searched.</param>
		/// <returns>true if the specified ContentType object is simpleType or complexType 
		/// of the target element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.ContentType type)
		{
			return (elemDecl.ContentType == type);
		}

		//check whether the elemDecl contains the type
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// SimpleType object as simpleType, or SimpleType object nested in the embedded 
		/// ContentType as simple content.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="type">the SimpleType object that will be searched.</param>
		/// <returns>true if the specified SimpleType object is a simpleType of the target element declaration,
		/// or defined in nested ContentType which has simpleContent.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.SimpleType type)
		{
			Content.ContentType conType = elemDecl.ContentType;

			// The element's own simple type is checked first. After that, the attributes of its
			// content type are checked, not its simple content.
			if (elemDecl.SimpleType == type) return true;
			if (conType != null)
				if (contains(conType, type)) return true;
			return false;
		}

		//check whether the elemDecl contains the facet
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// Facet object in simpleType or contentType as simpleContent.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="facet">the Facet object that will be searched.</param>
		/// <returns>true if the specified Facet object is contained in 
		/// the element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.Facet facet)
		{
			Content.ContentType conType = elemDecl.ContentType;
			Content.SimpleType type = elemDecl.SimpleType;

			if (type != null)
				if (contains(type, facet)) return true;
			if (conType != null)
				if (contains(conType, facet)) return true;
			return false;
		}

		//check whether the elemDecl contains the particle
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// Particle object in its ContentType object.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="particle">the Particle object that will be searched.</param>
		/// <returns>true if the specified Particle object is contained in the 
		/// the element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.Particle particle)
		{
			Content.ContentType conType = elemDecl.ContentType;
			
			if (conType != null)
				if (contains(conType, particle)) return true;
			return false;
		}

		//check whether the elemDecl contains the attrDecl
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// AttrDecl object as attribute declaration in ContentType object.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="attrDecl">the AttrDecl object that will be searched.</param>
		/// <returns>true if the specified AttrDecl object is contained in the 
		/// the element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.AttrDecl attrDecl)
		{
			Content.ContentType conType = elemDecl.ContentType;
			if (conType != null)
				if (contains(conType, attrDecl)) return true;
			return false;
		}

		//check whether the elemDecl contains the anyAttr
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// AnyAttr object as attribute in ContentType object.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="anyAttr">the AnyAttr object that will be searched.</param>
		/// <returns>true if the specified AnyAttr object is contained in the 
		/// the element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl, Content.AnyAttr anyAttr)
		{
			Content.ContentType conType = elemDecl.ContentType;
			if (conType != null)
				if (contains(conType, anyAttr)) return true;
			return false;
		}

		//check whether the elemDecl contains the attrGroupRef
		/// <summary>
		/// Check whether the specified ElementDecl object has the specified
		/// AttrGroupRef object in ContentType object.
		/// </summary>
		/// <param name="elemDecl">the ElementDecl object.</param>
		/// <param name="attrGroupRef">the AttrGroupRef object that will be searched.</param>
		/// <returns>true if the specified AttrGroupRef object is contained in the 
		/// the element declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Taxonomy.ElementDecl elemDecl,
									 Content.AttrGroupRef attrGroupRef)
		{
			Content.ContentType conType = elemDecl.ContentType;
			if (conType != null)
				if (contains(conType, attrGroupRef)) return true;
			return false;
		}

		//check whether the simpleType contains the facet
		/// <summary>
		/// Check whether the specified SimpleType object contains the specified
		/// Facet object.
		/// </summary>
		/// <param name="simpleType">the SimpleType object.</param>
		/// <param name="facet">the Facet object that will be searched.</param>
		/// <returns>true if the specified Facet object is contained in the 
		/// the simple type.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.SimpleType simpleType, Content.Facet facet)
		{
			Content.FacetList flist = simpleType.Facets;
			return flist.contains(facet);
		}

		//check whether the baseType contains the type(baseType == type) in attrDecl
		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// SimpleType object as simpleType in attributes.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="type">the SimpleType object that will be searched.</param>
		/// <returns>true if the specified SimpleType object is contained in the 
		/// attribute declarations in the specified ContentType object.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ContentType conType, Content.SimpleType type)
		{
			// Only the attribute declarations' simple types are compared here. Simple content is
			// not looked at.
			Content.AttrDeclList aDecls = conType.AttrDecls;
			for(int i=0; i<aDecls.size(); i++) {
				Content.AttrDecl aDecl = aDecls.get(i);
				if (contains(aDecl, type)) return true;
			}
			return false;
		}

		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// Facet object as simpleType in simpleContent, or contains
		/// the specified Facet object in attributes.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="facet">the Facet object that will be searched.</param>
		/// <returns>true if the specified Facet object is contained 
		/// the specified ContentType object as simpleType in simpleContent,
		/// or contained in the attributes in the specified ContentType object.</returns>
		/// <version>2004/07/16</version>
		private static bool contains(Content.ContentType conType, Content.Facet facet)
		{
			// Facets of a simple-content type's own restriction are checked first, then the simple
			// types of its attributes.
			if (conType.getContentType() == Content.ContentTypeType.SIMPLE)
				if (contains((Content.SimpleContent)conType, facet)) return true;
			
			Content.AttrDeclList aDecls = conType.AttrDecls;
			for(int i=0; i<aDecls.size(); i++) {
				Content.AttrDecl aDecl = aDecls.get(i);
				if (contains(aDecl, facet)) return true;
			}
			return false;
		}

		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// Particle object as complexContent.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="particle">the Particle object that will be searched.</param>
		/// <returns>true if the specified Particle object is contained in the 
		/// the content type as a complex content.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ContentType conType, Content.Particle particle)
		{
			// Only complex content has a model group, so any other content type can never contain
			// the particle.
			if (conType.getContentType() == Content.ContentTypeType.COMPLEX)
				if (contains((Content.ComplexContent)conType, particle)) return true;
			return false;
		}

		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// AttrDecl object.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="attrDecl">the AttrDecl object that will be searched.</param>
		/// <returns>true if the specified AttrDecl object is contained in the 
		/// the content type.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ContentType conType, Content.AttrDecl attrDecl)
		{
			Content.AttrDeclList aDecls = conType.AttrDecls;
			return aDecls.contains(attrDecl);
		}

		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// AnyAttr object.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="anyAttr">the AnyAttr object that will be searched.</param>
		/// <returns>true if the specified AnyAttr object is contained in the 
		/// the content type.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ContentType conType, Content.AnyAttr anyAttr)
		{
			// A content type has at most one any-attribute, so matching is by reference to that
			// single value.
			return (conType.AnyAttr == anyAttr);
		}

		/// <summary>
		/// Check whether the specified ContentType object contains the specified 
		/// AttrGroupRef object.
		/// </summary>
		/// <param name="conType">the ContentType object.</param>
		/// <param name="attrGroupRef">the AttrGroupRef object that will be searched.</param>
		/// <returns>true if the specified AttrGroupRef object is contained in the 
		/// the content type.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ContentType conType, Content.AttrGroupRef attrGroupRef)
		{
			Content.AttrGroupRefList aRefs = conType.AttrGroupRefs;
			return aRefs.contains(attrGroupRef);
		}

		//check whether the simpleContent contains the facet as simpleType
		/// <summary>
		/// Check whether the specified SimpleContent object contains the specified
		/// Facet object as a metadata of the simpleType.
		/// </summary>
		/// <param name="simpleContent">the SimpleContent object.</param>
		/// <param name="facet">the Facet object that will be searched.</param>
		/// <returns>true if the specified Facet object is contained in the 
		/// the simpleContent as a metadata of the simpleType.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.SimpleContent simpleContent, Content.Facet facet)
		{
			Content.FacetList flist = simpleContent.Facets;
			return flist.contains(facet);
		}

		//check whether the complexContent contains the particle
		/// <summary>
		/// Check whether the specified ComplexContent object contains the specified 
		/// Particle object.
		/// </summary>
		/// <param name="complexContent">the ComplexContent object.</param>
		/// <param name="particle">the Particle object.</param>
		/// <returns>true if the specified Particle object is contained in the 
		/// the complex content.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ComplexContent complexContent, Content.Particle particle)
		{
			Content.ModelGroup mg = complexContent.ModelGroup;
			if (mg != null)
				if (contains(mg, particle)) return true;
			return false;
		}

		//check whether the mg contains the particle
		/// <summary>
		/// Check whether the specified ModelGroup object contains the specified 
		/// Particle object.
		/// </summary>
		/// <param name="modelGroup">the ModelGroup object.</param>
		/// <param name="particle">the Particle object.</param>
		/// <returns>true if the specified Particle object is contained in the 
		/// the model group.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.ModelGroup modelGroup, Content.Particle particle)
		{
			// A model group counts as containing itself. Nested groups are searched depth first,
			// and leaf particles are compared by reference.
			if (modelGroup == particle) return true;
			
			Content.ParticleList pList = modelGroup.ParticlesEx;
			for(int i=0; i<pList.size(); i++) {
				Content.Particle p = pList.get(i);
				
				if (p is Content.ModelGroup) {
					if (contains((Content.ModelGroup)p, particle)) return true;
				} else {
					if (p == particle) return true;
				}
			}
			return false;
		}

		//check whether the attrDecl contains the type
		/// <summary>
		/// Check whether the specified AttrDecl object contains the specified 
		/// SimpleType object as simpleType.
		/// </summary>
		/// <param name="attrDecl">the AttrDecl object.</param>
		/// <param name="type">the SimpleType object.</param>
		/// <returns>true if the specified SimpleType object is simpleType of 
		/// the attribute declaration.</returns>
		/// <version>2004/07/12</version>
		private static bool contains(Content.AttrDecl attrDecl, Content.SimpleType type)
		{
			return (attrDecl.SimpleType == type);
		}

		//check whether the attrDecl contains the facet
		/// <summary>
		/// Check whether the specified AttrDecl object contains the specified 
		/// Facet object in simpleType.
		/// </summary>
		/// <param name="attrDecl">the AttrDecl object.</param>
		/// <param name="facet">the Facet object.</param>
		/// <version>2004/07/12</version>
		private static bool contains(Content.AttrDecl attrDecl, Content.Facet facet)
		{
			Content.SimpleType type = attrDecl.SimpleType;
			if (type != null)
				if (contains(type, facet)) return true;
			return false;
		}

		/// <summary>
		/// Gets the content type of the specified element.
		/// </summary>
		/// <param name="decl">the element declaration.</param>
		/// <returns>the content type.</returns>
		/// <version>2004/07/14</version>
		public static Content.ContentType getContentType(Taxonomy.ElementDecl decl) {
			Content.ContentType cont = decl.ContentType;
			// When the declaration only names its type, the type is looked up by name in the
			// taxonomy set. A type that cannot be found gives null.
			if (cont == null && decl.TypeNamespaceURI != null && decl.TypeLocalName != null) {
				cont = getContentType(decl.OwnerXMLSchema.OwnerTaxonomySet,
									  decl.TypeNamespaceURI, decl.TypeLocalName);
			}
			return cont;
		}

		/// <summary>
		/// Gets the simpleType of the specified element.
		/// </summary>
		/// <param name="decl">the element declaration.</param>
		/// <returns>the simpleType.</returns>
		/// <version>2004/07/14</version>
		public static Content.SimpleType getSimpleType(Taxonomy.ElementDecl decl) {
			Content.SimpleType type = decl.SimpleType;
			// This is a fallback lookup by type name. Unlike the name-based getSimpleType below,
			// it does not search included schemas.
			if (type == null && decl.TypeNamespaceURI != null && decl.TypeLocalName != null) {
				Taxonomy.XMLSchema schema = decl.OwnerXMLSchema.OwnerTaxonomySet.getXMLSchema(decl.TypeNamespaceURI);
				if (schema != null) {
					type = schema.getSimpleTypeByName(decl.TypeLocalName);
				}
			} 
			return type;
		}

		/// <summary>
		/// Gets the simpleType of the specified attribute.
		/// </summary>
		/// <param name="decl">the attribute declaration.</param>
		/// <returns>the simpleType.</returns>
		/// <version>2004/07/14</version>
		public static Content.SimpleType getSimpleType(Content.AttrDecl decl) {
			Content.SimpleType type = decl.SimpleType;
			// This is the same fallback as for element declarations: the simple type is searched
			// only in the schema registered for the namespace.
			if (type == null && decl.TypeNamespaceURI != null && decl.TypeLocalName != null) {
				Taxonomy.XMLSchema schema = decl.OwnerXMLSchema.OwnerTaxonomySet.getXMLSchema(decl.TypeNamespaceURI);
				if (schema != null) {
					type = schema.getSimpleTypeByName(decl.TypeLocalName);
				}
			}
			return type;
		}

		/// <summary>
		/// Gets the simpleType object corresponding to the specified name.
		/// </summary>
		/// <param name="taxonomySet">the target TaxonomySet.</param>
		/// <param name="typeNsURI">the namespace URI of the target element.</param>
		/// <param name="typeLName">the local name of the target element.</param>
		/// <returns>simpleType object corresponding to the specified name.</returns>
		/// <version>2004/07/14</version>
		public static Content.SimpleType getSimpleType(Taxonomy.TaxonomySet taxonomySet,
													   string typeNsURI, string typeLName)
		{
			if (typeNsURI == null || typeLName == null) return null;
			
			Taxonomy.XMLSchema schema = taxonomySet.getXMLSchema(typeNsURI);
			if (schema == null) return null;
			
			Common.XBRLDocumentList incSchemas = getIncludedAndSelfSchemas(schema);
			for(int i=0; i<incSchemas.size(); i++) {
				Taxonomy.XMLSchema incSchema = (Taxonomy.XMLSchema)incSchemas.get(i);

				Content.SimpleType tmpType = incSchema.getSimpleTypeByName(typeLName);
					
				if (tmpType != null) return tmpType;
			}
			return null;
		}

		/// <summary>
		/// Gets the unit object which associates the specified instance object
		/// and has the same ID as the specified value.
		/// </summary>
		/// <param name="instance">the target Instance.</param>
		/// <param name="id">the ID.</param>
		/// <returns>Unit object which has the same ID as the specified one, otherwise null.</returns>
		public static Instance.Unit getUnitById(Instance.Instance instance, string id) {
			return instance.getUnitById(id);
		}
	}
}
