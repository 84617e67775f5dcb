/*
 * Rewrites names across a loaded taxonomy set and inside the XML fragments it holds. It can swap
 * one namespace URI for another, rename elements, attributes or types within a namespace, and
 * replace role or arcrole values. Each public TaxonomySet entry point checks its arguments, locks
 * the set and raises its Changing flag. It then walks the set's schemas and, for every pass except
 * type renaming, its linkbases of each link type, and clears the flag in a finally block. The walk
 * descends through declarations, content models, links, locators, arcs, anchors and resources.
 * Wherever raw DOM content is held, it hands that content to the public node-level rewriters,
 * which rebuild renamed elements in place.
 */
using System;
using System.Collections;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.Impl;

namespace Pelvitia.XML.XBRL.XWand.Helper
{

	/// <summary>
	/// Declared abstract and holding only static members, so it is used as a bag of helper routines
	/// and is never instantiated itself.
	/// </summary>
	public abstract class NSChanger
	{

		// ----------------------------------------------------------

		// public static

		public static void changeNamespaceURIsOfTaxonomySet(TaxonomySet taxonomySet, string oldURI, string newURI)
		{
			// Returns without touching anything when the set is null, either URI is null or empty,
			// or both URIs are equal. These checks also mean oldURI is non-null for the Equals
			// calls made further down the walk, including the xmlns value comparison.
			if (taxonomySet == null || isEmpty(oldURI) || isEmpty(newURI) || oldURI.Equals(newURI))
			{
				return;
			}

			// Locking on the set object serializes this pass with the other rewrite passes of this
			// class on the same set. The set must be a TaxonomySetImpl, because the Changing flag
			// is reached through a cast. The flag stays raised for the whole walk, and the finally
			// block lowers it even if one document throws part way.
			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{

					// Schemas are rewritten first, then linkbases. Every entry of AllSchemas is
					// cast to XMLSchema, so the list must hold only schema documents.
					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{
						schema = (XMLSchema)schemas[i];
						changeNamespaceURIsOfXMLSchema(schema, oldURI, newURI);
						i++;
					}

					// Link types are walked as consecutive enum values from LINK_TYPE_UNSPECIFIED
					// up to LINK_TYPE_MAX inclusive, and the set is asked for the linkbases of
					// each type in turn.
					LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;

					while (linkType <= LinkType.LINK_TYPE_MAX)
					{

						XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(linkType);

						int j = 0;
						// num is reused from the schema loop and reloaded from each link type's
						// list before its inner loop starts.
						num = linkbases.size();

						Linkbase lb;

						while (j < num)
						{
							lb = (Linkbase)linkbases[j];
							changeNamespaceURIsOfLinkbase(lb, oldURI, newURI);
							j++;
						}
						linkType++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		// private static

		// 
		// XMLSchema
		// 

		private static void changeNamespaceURIsOfXMLSchema(XMLSchema schema, string oldURI, string newURI)
		{

			// When the URI being replaced is not one that isXbrlIgnorableNsURI accepts, schemas
			// whose own target namespace it does accept are left entirely alone. When oldURI
			// itself is accepted by it, every schema is walked.
			if (!XBRLStringManager.isXbrlIgnorableNsURI(oldURI))
			{
				if (XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
				{
					return;
				}
			}

			// Document-level data goes first: prefix bindings, schemaLocation and XLink
			// declarations. The loops below then visit each kind of top-level schema component,
			// and each visitor recurses into nested types, groups and annotations itself.
			changeNamespaceURIsOfXBRLDocument(schema, oldURI, newURI);

			ElementDeclList elements = schema.ElementDecls;

			for (int i = 0, num = elements.size(); i < num; i++)
			{
				ElementDecl element = elements[i];
				changeNamespaceURIsOfElementDecl(element, oldURI, newURI);
			}

			GroupDeclList groups = schema.GroupDecls;

			for (int i = 0, num = groups.size(); i < num; i++)
			{
				GroupDecl group = groups[i];
				changeNamespaceURIsOfGroupDecl(group, oldURI, newURI);
			}

			AttrDeclList attributes = schema.AttrDecls;

			for (int i = 0, num = attributes.size(); i < num; i++)
			{
				AttrDecl attribute = attributes[i];
				changeNamespaceURIsOfAttrDecl(attribute, oldURI, newURI);
			}

			AttrGroupDeclList attGroups = schema.AttrGroupDecls;

			for (int i = 0, num = attGroups.size(); i < num; i++)
			{
				AttrGroupDecl attGroup = attGroups[i];
				changeNamespaceURIsOfAttrGroupDecl(attGroup, oldURI, newURI);
			}

			SimpleTypeList simTypes = schema.SimpleTypes;

			for (int i = 0, num = simTypes.size(); i < num; i++)
			{
				SimpleType simType = simTypes[i];
				changeNamespaceURIsOfSimpleType(simType, oldURI, newURI);
			}

			ContentTypeList conTypes = schema.ContentTypes;

			for (int i = 0, num = conTypes.size(); i < num; i++)
			{
				ContentType conType = conTypes[i];

				// Top-level content types are dispatched on their kind. Complex content also
				// carries a model group to walk. Anything not reporting CONTENT_TYPE_COMPLEX is
				// cast to SimpleContent.
				if (conType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
				{
					changeNamespaceURIsOfComplexContent((ComplexContent)conType, oldURI, newURI);
				}
				else
				{
					changeNamespaceURIsOfSimpleContent((SimpleContent)conType, oldURI, newURI);
				}

			}

			// Role and arcrole types only hold usedOn references that name elements, so they are
			// rewritten through their usedOn lists.
			RoleTypeList roleTypes = schema.RoleTypes;

			for (int i = 0, num = roleTypes.size(); i < num; i++)
			{
				RoleType roleType = roleTypes[i];
				changeNamespaceURIsOfRoleType(roleType, oldURI, newURI);
			}

			ArcroleTypeList arcroleTypes = schema.ArcroleTypes;

			for (int i = 0, num = arcroleTypes.size(); i < num; i++)
			{
				ArcroleType arcroleType = arcroleTypes[i];
				changeNamespaceURIsOfArcroleType(arcroleType, oldURI, newURI);
			}

			// Last, the schema's own UserAttrs list is rewritten, so attributes recorded there in
			// oldURI move to newURI with their local names and values intact.
			UserAttrList userAttrs = schema.UserAttrs;
			changeNamespaceURIsOfUserAttrList(userAttrs, oldURI, newURI);
		}

		// 
		// XBRLDocument
		// 

		private static void changeNamespaceURIsOfXBRLDocument(XBRLDocument xbrlDoc, string oldURI, string newURI)
		{
			// A prefix bound to oldURI is rebound to newURI under the same prefix text. The new
			// binding is added only when removeNamespacePrefix reports success, so a failed
			// removal leaves the old binding as it was.
			if (xbrlDoc.getNamespacePrefix(oldURI) != null)
			{
				string prefix = xbrlDoc.getNamespacePrefix(oldURI);

				if (xbrlDoc.removeNamespacePrefix(oldURI))
				{
					xbrlDoc.putNamespacePrefix(newURI, prefix);
				}

			}

			// schemaLocation is read as alternating namespace and location tokens. Only the
			// namespace slots at even indexes are compared, so a location token that happens to
			// equal oldURI is left unchanged.
			string loc = xbrlDoc.SchemaLocation;

			if (loc != null)
			{
				string[] ns_locs = Utils.split(loc);

				// Length / 2 rounds down, so with an odd token count the trailing token is never
				// compared. Example: tokens [urn:a, a.xsd, urn:b, b.xsd] with oldURI urn:a give
				// num 2. Step i = 0 rewrites slot 0, and the join yields "newURI a.xsd urn:b
				// b.xsd".
				for (int i = 0, num = ns_locs.Length / 2; i < num; i++)
				{
					string ns = ns_locs[i * 2];

					if (XBRLUtils.equals(ns, oldURI))
					{
						ns_locs[i * 2] = newURI;
					}
				}

				// The value is written back, joined with single spaces, whenever the split
				// produced any token, even when nothing matched. An empty token list leaves the
				// original attribute value in place.
				if (ns_locs.Length > 0)
				{
					xbrlDoc.SchemaLocation = Utils.join(ns_locs, " ");
				}
			}

			// Every XLink declaration of the document is then walked for titles, documentation,
			// locators, arcs, anchors and resources.
			XLinkDeclList xlinks = xbrlDoc.XLinkDecls;

			for (int i = 0, num = xlinks.size(); i < num; i++)
			{
				XLinkDecl xlink = xlinks[i];
				changeNamespaceURIsOfXLinkDecl(xlink, oldURI, newURI);
			}
		}

		// 
		// Linkbase
		// 

		private static void changeNamespaceURIsOfLinkbase(Linkbase linkbase, string oldURI, string newURI)
		{

			// A linkbase needs only the document-level rewrite plus the user attributes of its own
			// documentation entries; it has no schema components to visit.
			changeNamespaceURIsOfXBRLDocument(linkbase, oldURI, newURI);

			changeNamespaceURIsOfDocumentationHolder(linkbase, oldURI, newURI);
		}

		// 
		// XLinkDecl
		// 

		private static void changeNamespaceURIsOfXLinkDecl(XLinkDecl xlDecl, string oldURI, string newURI)
		{

			// Titles and documentation of the extended link itself come first. A user-defined
			// XLink declaration also has its own element name moved when that name lies in oldURI.
			changeNamespaceURIsOfTitleHolder(xlDecl, oldURI, newURI);

			changeNamespaceURIsOfDocumentationHolder(xlDecl, oldURI, newURI);

			// UserXLinkDeclImpl specific methods

			if (xlDecl is UserXLinkDecl)
			{
				changeNamespaceURIsOfUserXLinkDecl((UserXLinkDecl)xlDecl, oldURI, newURI);
			}

			// Each link information entry bundles a source locator, a destination locator and an
			// arc. The titles of all three are rewritten, then user-defined variants get their
			// names, attributes and prefix maps updated.
			LinkInformationList linkInfos = xlDecl.LinkInformationList;

			for (int i = 0, num = linkInfos.size(); i < num; i++)
			{
				LinkInformation linkInfo = linkInfos[i];

				Locator loc1 = linkInfo.SrcLocator;
				changeNamespaceURIsOfTitleHolder(loc1, oldURI, newURI);

				Locator loc2 = linkInfo.DestLocator;
				changeNamespaceURIsOfTitleHolder(loc2, oldURI, newURI);

				Arc arc = linkInfo.Arc;
				changeNamespaceURIsOfTitleHolder(arc, oldURI, newURI);

				// ArcImpl specific methods

				if (((ArcInt)arc).hasUserAttrs())
				{
					// The arc is cast to ArcInt only to ask whether it holds user attributes. Only
					// when it does is its UserAttrs list read and rewritten.
					UserAttrList attrs = arc.UserAttrs;
					changeNamespaceURIsOfUserAttrList(attrs, oldURI, newURI);
				}


				// Source and destination locators are checked separately, because only
				// user-defined locators carry their own element name, attributes and prefix map.
				if (loc1 is UserLocator)
				{
					changeNamespaceURIsOfUserLocator((UserLocator)loc1, oldURI, newURI);
				}


				if (loc2 is UserLocator)
				{
					changeNamespaceURIsOfUserLocator((UserLocator)loc2, oldURI, newURI);
				}


				if (arc is UserArc)
				{
					changeNamespaceURIsOfUserArc((UserArc)arc, oldURI, newURI);
				}


				// The owning link model decides which endpoints hold content. A relation model has
				// a parent anchor and a child anchor. A resource model has one anchor plus the
				// resource it points to. Any other model adds nothing here.
				LinkModel owner = linkInfo.OwnerLinkModel;

				// RelationLinkModel specific methods

				if (owner is RelationLinkModel)
				{
					RelationLinkModel rlm = (RelationLinkModel)owner;

					Anchor parent = rlm.ParentRelationLink.Anchor;
					Anchor child = rlm.ChildRelationLink.Anchor;

					changeNamespaceURIsOfAnchor(parent, oldURI, newURI);
					changeNamespaceURIsOfAnchor(child, oldURI, newURI);

					// ResourceLinkModel specific methods
				}
				else if (owner is ResourceLinkModel)
				{
					ResourceLinkModel rlm = (ResourceLinkModel)owner;

					Anchor anch = rlm.Anchor;
					Resource res = rlm.Resource;

					changeNamespaceURIsOfAnchor(anch, oldURI, newURI);
					changeNamespaceURIsOfResource(res, oldURI, newURI);
				}

			}

			// Isolated entries carry a locator and an anchor but no arc, so they get the same
			// locator and anchor treatment without an arc step.
			IsolatedLinkInformationList isolatedLinkInfos = xlDecl.IsolatedLinkInformationList;

			for (int i = 0, num = isolatedLinkInfos.size(); i < num; i++)
			{
				IsolatedLinkInformation isolatedLinkInfo = isolatedLinkInfos[i];

				Locator loc = isolatedLinkInfo.Locator;
				changeNamespaceURIsOfTitleHolder(loc, oldURI, newURI);

				if (loc is UserLocator)
				{
					changeNamespaceURIsOfUserLocator((UserLocator)loc, oldURI, newURI);
				}

				Anchor anchor = isolatedLinkInfo.Anchor;
				changeNamespaceURIsOfAnchor(anchor, oldURI, newURI);
			}
		}

		// 
		// Element
		// 

		private static void changeNamespaceURIsOfElementDecl(ElementDecl elemDecl, string oldURI, string newURI)
		{

			// The type reference and the substitution-group reference keep their local names and
			// only switch namespace. Example: a type of oldURI with local name MonetaryType
			// becomes newURI with MonetaryType, through setType(newURI, "MonetaryType").
			if (XBRLUtils.equals(elemDecl.TypeNamespaceURI, oldURI))
			{
				elemDecl.setType(newURI, elemDecl.TypeLocalName);
			}

			if (XBRLUtils.equals(elemDecl.SubstitutionGroupNamespaceURI, oldURI))
			{
				elemDecl.setSubstitutionGroup(newURI, elemDecl.SubstitutionGroupLocalName);
			}

			// Content types and simple types hanging off the declaration are visited here,
			// dispatched on content kind the same way as in the schema-level loop.
			ContentType conType = elemDecl.ContentType;

			if (conType != null)
			{
				if (conType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
				{
					changeNamespaceURIsOfComplexContent((ComplexContent)conType, oldURI, newURI);
				}
				else
				{
					changeNamespaceURIsOfSimpleContent((SimpleContent)conType, oldURI, newURI);
				}

			}

			SimpleType simType = elemDecl.SimpleType;

			if (simType != null)
			{
				changeNamespaceURIsOfSimpleType(simType, oldURI, newURI);
			}

			changeNamespaceURIsOfAnnotationHolder(elemDecl, oldURI, newURI);

			// ElementDeclImpl specific methods

			ElementDeclInt elemDn = (ElementDeclInt)elemDecl;

			// Only declarations that report user attributes through the ElementDeclInt cast have
			// their UserAttrs list read and rewritten.
			if (elemDn.hasUserAttrs())
			{
				UserAttrList attrs = elemDecl.UserAttrs;
				changeNamespaceURIsOfUserAttrList(attrs, oldURI, newURI);
			}

		}

		/// <summary>
		/// Walks each annotation of the holder and rewrites the DOM fragment that the annotation
		/// carries.
		/// </summary>
		private static void changeNamespaceURIsOfAnnotationHolder(AnnotationHolder annHolder, string oldURI, string newURI)
		{

			AnnotationList annotations = annHolder.Annotations;

			for (int i = 0, num = annotations.size(); i < num; i++)
			{
				Annotation ann = annotations[i];
				changeNamespaceURIsOfAnnotation(ann, oldURI, newURI);
			}
		}

		/// <summary>
		/// Shared by complex and simple content. The derivation base, annotations and user
		/// attributes come first. Then come a simple content's child simple type, a wildcard
		/// attribute's namespace list, and every local attribute declaration.
		/// </summary>
		private static void changeNamespaceURIsOfContentType(ContentType type, string oldURI, string newURI)
		{
			changeNamespaceURIsOfDerivedType(type, oldURI, newURI);

			if (type.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
			{
				SimpleType childSimType = ((SimpleContent)type).ChildSimpleType;
				if (childSimType != null)
				{
					changeNamespaceURIsOfSimpleType(childSimType, oldURI, newURI);
				}

			}

			AnyAttr anyAttr = type.AnyAttr;

			if (anyAttr != null)
			{
				changeNamespaceURIsOfAnyAttr(anyAttr, oldURI, newURI);
			}

			AttrDeclList attrs = type.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeNamespaceURIsOfAttrDecl(attr, oldURI, newURI);
			}

		}

		/// <summary>
		/// Complex content adds its model group on top of the shared content-type work; a complex
		/// type with no model group skips that step.
		/// </summary>
		private static void changeNamespaceURIsOfComplexContent(ComplexContent type, string oldURI, string newURI)
		{
			changeNamespaceURIsOfContentType(type, oldURI, newURI);

			// ComplexContentImpl specific methods

			ModelGroup itsGroup = type.ModelGroup;

			if (itsGroup != null)
			{
				changeNamespaceURIsOfModelGroup(itsGroup, oldURI, newURI);
			}
		}

		/// <summary>
		/// Simple content needs nothing beyond the shared content-type work, which already reaches
		/// its child simple type.
		/// </summary>
		private static void changeNamespaceURIsOfSimpleContent(SimpleContent type, string oldURI, string newURI)
		{
			changeNamespaceURIsOfContentType(type, oldURI, newURI);
		}

		/// <summary>
		/// Recurses down the ChildSimpleType chain until it meets a null child. At each level it
		/// rewrites the base reference, annotations and user attributes.
		/// </summary>
		private static void changeNamespaceURIsOfSimpleType(SimpleType type, string oldURI, string newURI)
		{
			changeNamespaceURIsOfDerivedType(type, oldURI, newURI);

			SimpleType childSimType = type.ChildSimpleType;

			if (childSimType != null)
			{
				changeNamespaceURIsOfSimpleType(childSimType, oldURI, newURI);
			}
		}

		/// <summary>
		/// Choice, sequence and all particles are themselves model groups and are recursed into.
		/// Wildcard particles get their namespace list rewritten. Every other particle type is
		/// skipped by this pass.
		/// </summary>
		private static void changeNamespaceURIsOfModelGroup(ModelGroup modelGroup, string oldURI, string newURI)
		{
			ParticleList particles = modelGroup.ParticlesEx;

			for (int i = 0, num = particles.size(); i < num; i++)
			{
				Particle particle = particles[i];

				if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_CHOICE || particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_SEQUENCE || particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ALL)
				{
					changeNamespaceURIsOfModelGroup((ModelGroup)particle, oldURI, newURI);
				}
				else if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ANY)
				{
					changeNamespaceURIsOfAny((Any)particle, oldURI, newURI);
				}

			}
		}

		/// <summary>
		/// The wildcard's namespace value is a token list; each token equal to oldURI is replaced
		/// and the list is rejoined with single spaces. Example: tokens [urn:a, ##local] with
		/// oldURI urn:a give "newURI ##local". A null value leaves the wildcard unchanged.
		/// </summary>
		private static void changeNamespaceURIsOfAny(Any any, string oldURI, string newURI)
		{
			string ns = any.Namespace;

			if (ns != null)
			{
				string[] uris = Utils.split(ns);

				for (int i = 0, num = uris.Length; i < num; i++)
				{
					string uri = uris[i];

					if (XBRLUtils.equals(uri, oldURI))
					{
						uris[i] = newURI;
					}

				}

				if (uris.Length > 0)
				{
					any.Namespace = Utils.join(uris, " ");
				}
			}
		}

		/// <summary>
		/// A named group holds an optional model group plus annotations, and both are rewritten.
		/// </summary>
		private static void changeNamespaceURIsOfGroupDecl(GroupDecl group, string oldURI, string newURI)
		{
			ModelGroup itsGroup = group.ModelGroup;

			if (itsGroup != null)
			{
				changeNamespaceURIsOfModelGroup(itsGroup, oldURI, newURI);
			}

			changeNamespaceURIsOfAnnotationHolder(group, oldURI, newURI);
		}

		/// <summary>
		/// Common to every derived type. The base reference keeps its local name and switches
		/// namespace, then annotations and the type's user attributes are handled.
		/// </summary>
		private static void changeNamespaceURIsOfDerivedType(DerivedType type, string oldURI, string newURI)
		{

			if (XBRLUtils.equals(type.BaseNamespaceURI, oldURI))
			{
				type.setBase(newURI, type.BaseLocalName);
			}

			changeNamespaceURIsOfAnnotationHolder(type, oldURI, newURI);

			UserAttrList attrs = type.UserAttrs;
			changeNamespaceURIsOfUserAttrList(attrs, oldURI, newURI);
		}

		/// <summary>
		/// Applies the same token-list rewrite as for element wildcards to an attribute wildcard's
		/// namespace value. A null value or an empty split leaves it unchanged.
		/// </summary>
		private static void changeNamespaceURIsOfAnyAttr(AnyAttr anyAttr, string oldURI, string newURI)
		{
			string ns = anyAttr.Namespace;

			if (ns != null)
			{
				string[] uris = Utils.split(ns);

				for (int i = 0, num = uris.Length; i < num; i++)
				{
					string uri = uris[i];

					if (XBRLUtils.equals(uri, oldURI))
					{
						uris[i] = newURI;
					}

				}

				if (uris.Length > 0)
				{
					anyAttr.Namespace = Utils.join(uris, " ");
				}
			}
		}

		/// <summary>
		/// Both the ref and the type reference of an attribute declaration may point into oldURI.
		/// Each is moved independently, keeping its local name, before any inline simple type and
		/// the annotations are handled.
		/// </summary>
		private static void changeNamespaceURIsOfAttrDecl(AttrDecl attrDecl, string oldURI, string newURI)
		{

			if (XBRLUtils.equals(attrDecl.RefNamespaceURI, oldURI))
			{
				attrDecl.setRef(newURI, attrDecl.RefLocalName);
			}

			if (XBRLUtils.equals(attrDecl.TypeNamespaceURI, oldURI))
			{
				attrDecl.setType(newURI, attrDecl.TypeLocalName);
			}

			SimpleType simType = attrDecl.SimpleType;

			if (simType != null)
			{
				changeNamespaceURIsOfSimpleType(simType, oldURI, newURI);
			}

			changeNamespaceURIsOfAnnotationHolder(attrDecl, oldURI, newURI);
		}

		/// <summary>
		/// An attribute group's wildcard, its member attribute declarations and its annotations are
		/// all rewritten.
		/// </summary>
		private static void changeNamespaceURIsOfAttrGroupDecl(AttrGroupDecl attrGroup, string oldURI, string newURI)
		{
			AnyAttr anyAttr = attrGroup.AnyAttr;

			if (anyAttr != null)
			{
				changeNamespaceURIsOfAnyAttr(anyAttr, oldURI, newURI);
			}

			AttrDeclList attrs = attrGroup.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeNamespaceURIsOfAttrDecl(attr, oldURI, newURI);
			}

			changeNamespaceURIsOfAnnotationHolder(attrGroup, oldURI, newURI);
		}

		// 
		// Label
		// 

		private static void changeNamespaceURIsOfLabel(Label label, string oldURI, string newURI)
		{

			// Only LabelImpl labels can report whether they hold child elements. Labels without
			// elements, and labels of other implementations, are left as they are.
			if (label is LabelImpl)
			{
				if (((LabelImpl)label).hasElements())
				{

					XmlDocumentFragment elems = label.LabelElements;
					changeNamespaceURIsOfNode(elems, oldURI, newURI);
				}
			}
		}

		// 
		// Reference
		// 

		private static void changeNamespaceURIsOfReference(Reference reference, string oldURI, string newURI)
		{

			// Each part of a reference is named by namespace and local name, and only its
			// namespace changes here.
			PartList parts = reference.Parts;

			for (int i = 0, num = parts.size(); i < num; i++)
			{
				Part part = parts[i];
				changeNamespaceURIsOfPart(part, oldURI, newURI);
			}
		}

		/// <summary>
		/// A part whose namespace is oldURI is renamed to the same local name under newURI.
		/// </summary>
		private static void changeNamespaceURIsOfPart(Part part, string oldURI, string newURI)
		{

			if (XBRLUtils.equals(part.NamespaceURI, oldURI))
			{
				part.setName(newURI, part.LocalName);
			}
		}

		/// <summary>
		/// Holders that report no titles are skipped without reading their title list.
		/// </summary>
		private static void changeNamespaceURIsOfTitleHolder(TitleHolder titleHolder, string oldURI, string newURI)
		{
			if (titleHolder.hasTitles())
			{

				TitleList titles = titleHolder.Titles;

				for (int i = 0, num = titles.size(); i < num; i++)
				{
					Title title = titles[i];
					changeNamespaceURIsOfTitle(title, oldURI, newURI);
				}

			}
		}

		/// <summary>
		/// A title's own element name is moved to newURI when it lies in oldURI. Then the markup
		/// inside the title is rewritten through the generic node walk.
		/// </summary>
		private static void changeNamespaceURIsOfTitle(Title title, string oldURI, string newURI)
		{
			if (XBRLUtils.equals(title.NamespaceURI, oldURI))
			{
				title.setName(newURI, title.LocalName);
			}

			XmlDocumentFragment elems = title.TitleElements;
			changeNamespaceURIsOfNode(elems, oldURI, newURI);
		}

		/// <summary>
		/// Only the user attributes of each documentation entry are rewritten; its text content is
		/// not examined.
		/// </summary>
		private static void changeNamespaceURIsOfDocumentationHolder(DocumentationHolder docHolder, string oldURI, string newURI)
		{

			DocumentationList docs = docHolder.Documentations;

			for (int i = 0, num = docs.size(); i < num; i++)
			{
				Documentation doc = docs[i];

				UserAttrList userAttrs = doc.UserAttrs;
				changeNamespaceURIsOfUserAttrList(userAttrs, oldURI, newURI);
			}
		}

		/// <summary>
		/// Each usedOn entry of a role type names an element by namespace and local name.
		/// </summary>
		private static void changeNamespaceURIsOfRoleType(RoleType roleType, string oldURI, string newURI)
		{

			UsedOnList usedOns = roleType.UsedOns;

			for (int i = 0, num = usedOns.size(); i < num; i++)
			{
				UsedOn usedOn = usedOns[i];
				changeNamespaceURIsOfUsedOn(usedOn, oldURI, newURI);
			}
		}

		/// <summary>
		/// Arcrole types carry usedOn entries the same way role types do, and are handled
		/// identically.
		/// </summary>
		private static void changeNamespaceURIsOfArcroleType(ArcroleType arcroleType, string oldURI, string newURI)
		{

			UsedOnList usedOns = arcroleType.UsedOns;

			for (int i = 0, num = usedOns.size(); i < num; i++)
			{
				UsedOn usedOn = usedOns[i];
				changeNamespaceURIsOfUsedOn(usedOn, oldURI, newURI);
			}
		}

		/// <summary>
		/// The usedOn value keeps its local name and switches namespace when its namespace is
		/// oldURI.
		/// </summary>
		private static void changeNamespaceURIsOfUsedOn(UsedOn usedOn, string oldURI, string newURI)
		{
			if (XBRLUtils.equals(usedOn.NamespaceURI, oldURI))
			{
				usedOn.setValue(newURI, usedOn.LocalName);
			}
		}

		/// <summary>
		/// Each matching attribute is removed and re-added under newURI with its old local name and
		/// value. The walk runs from the last index down, so the indexes still to be visited all
		/// lie below the one just removed and re-added. An empty list does nothing.
		/// </summary>
		private static void changeNamespaceURIsOfUserAttrList(UserAttrList userAttrList, string oldURI, string newURI)
		{

			for (int i = userAttrList.Length - 1; i >= 0; i -= 1)
			{
				if (XBRLUtils.equals(userAttrList.getNamespaceURI(i), oldURI))
				{
					string local = userAttrList.getLocalName(i);
					string value = userAttrList.getValue(i);

					userAttrList.removeAttribute(i);
					userAttrList.setAttribute(newURI, local, value);
				}
			}
		}

		/// <summary>
		/// An annotation's DOM fragment goes to the generic node walk. That walk rewrites element
		/// and attribute namespaces and the values of namespace declarations inside it.
		/// </summary>
		private static void changeNamespaceURIsOfAnnotation(Annotation ann, string oldURI, string newURI)
		{
			XmlDocumentFragment elems = ann.AnnotationElements;
			changeNamespaceURIsOfNode(elems, oldURI, newURI);
		}

		// 
		// User XLinkDecl
		// 

		private static void changeNamespaceURIsOfUserXLinkDecl(UserXLinkDecl xlDecl, string oldURI, string newURI)
		{
			// A user-defined extended link whose own name is in oldURI keeps its local name and
			// moves to newURI.
			if (XBRLUtils.equals(xlDecl.NamespaceURI, oldURI))
			{
				xlDecl.setName(newURI, xlDecl.LocalName);
			}
		}

		// 
		// User Arc
		// 

		private static void changeNamespaceURIsOfUserArc(UserArc arc, string oldURI, string newURI)
		{

			// A user-defined arc first has its own element name moved. A UserArcImpl then also
			// gets its prefix map rebuilt.
			if (XBRLUtils.equals(arc.NamespaceURI, oldURI))
			{
				arc.setName(newURI, arc.LocalName);
			}

			// UserArcImpl specific methods

			if (arc is UserArcImpl)
			{
				UserArcImpl uArc = (UserArcImpl)arc;

				// The prefix map is replaced only when the rebuild reports a change. A null result
				// means no prefix was bound to oldURI, and the existing map stays in place.
				NamespacePrefixMap prefMap = arc.NamespacePrefixMap;
				if (prefMap != null)
				{
					NamespacePrefixMap newPrefMap = getNewNamespacePrefixMap(prefMap, oldURI, newURI);

					if (newPrefMap != null)
					{
						uArc.NamespacePrefixMap = newPrefMap;
					}

				}
			}
		}

		// 
		// User Locator
		// 

		private static void changeNamespaceURIsOfUserLocator(UserLocator loc, string oldURI, string newURI)
		{

			// Works like the arc case, except that a UserLocatorImpl also has its user attributes
			// rewritten before its prefix map.
			if (XBRLUtils.equals(loc.NamespaceURI, oldURI))
			{
				loc.setName(newURI, loc.LocalName);
			}

			// UserLocatorImpl specific methods

			if (loc is UserLocatorImpl)
			{
				UserLocatorImpl uLoc = (UserLocatorImpl)loc;

				if (uLoc.hasUserAttrs())
				{
					UserAttrList attrs = loc.UserAttrs;
					changeNamespaceURIsOfUserAttrList(attrs, oldURI, newURI);
				}

				NamespacePrefixMap prefMap = loc.NamespacePrefixMap;
				if (prefMap != null)
				{
					NamespacePrefixMap newPrefMap = getNewNamespacePrefixMap(prefMap, oldURI, newURI);

					if (newPrefMap != null)
					{
						uLoc.NamespacePrefixMap = newPrefMap;
					}

				}
			}
		}

		/// <summary>
		/// Builds a fresh NamespacePrefixMapImpl holding every prefix of the old map, with each
		/// binding to oldURI redirected to newURI. It returns null when nothing matched, so callers
		/// keep the original map. Example: {a: urn:old, b: urn:x} with oldURI urn:old yields {a:
		/// newURI, b: urn:x}.
		/// </summary>
		private static NamespacePrefixMap getNewNamespacePrefixMap(NamespacePrefixMap prefixMap, string oldURI, string newURI)
		{
			bool changed = false;
			Common.Impl.NamespacePrefixMapImpl newPrefixMap = new Common.Impl.NamespacePrefixMapImpl();

			IEnumerator prefixes = prefixMap.Prefixes;

			while (prefixes.MoveNext())
			{
				string prefix = (string)prefixes.Current;
				string uri = prefixMap.getNamespace(prefix);

				if (XBRLUtils.equals(uri, oldURI))
				{
					uri = newURI;
					changed = true;
				}

				newPrefixMap.putNamespace(prefix, uri);
			}

			return changed ? newPrefixMap : null;
		}

		/// <summary>
		/// Only anchors of unspecified type are examined. A resource anchor passes its resource on,
		/// and a user node passes its DOM node on. Any other anchor is left alone.
		/// </summary>
		private static void changeNamespaceURIsOfAnchor(Anchor anchor, string oldURI, string newURI)
		{
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_UNSPECIFIED)
			{
				if (anchor is ResourceAnchor)
				{
					ResourceAnchor resAnchor = (ResourceAnchor)anchor;
					Resource res = resAnchor.Resource;

					changeNamespaceURIsOfResource(res, oldURI, newURI);
				}
				else if (anchor is UserNode)
				{
					UserNode userNode = (UserNode)anchor;
					changeNamespaceURIsOfUserNode(userNode, oldURI, newURI);
				}

			}
		}

		/// <summary>
		/// The user node's DOM node goes through the generic node walk.
		/// </summary>
		private static void changeNamespaceURIsOfUserNode(UserNode userNode, string oldURI, string newURI)
		{
			XmlNode node = userNode.Node;
			changeNamespaceURIsOfNode(node, oldURI, newURI);
		}

		/// <summary>
		/// Resources are dispatched on their declared type and cast to match: labels, references,
		/// and unspecified user resources. Other resource types are skipped.
		/// </summary>
		private static void changeNamespaceURIsOfResource(Resource resource, string oldURI, string newURI)
		{
			if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
			{
				Label label = (Label)resource;
				changeNamespaceURIsOfLabel(label, oldURI, newURI);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
			{
				Reference reference = (Reference)resource;
				changeNamespaceURIsOfReference(reference, oldURI, newURI);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED)
			{
				UserResource userResource = (UserResource)resource;
				changeNamespaceURIsOfUserResource(userResource, oldURI, newURI);
			}
		}

		/// <summary>
		/// A user resource in oldURI keeps its local name under newURI, then its child nodes are
		/// rewritten through the node walk.
		/// </summary>
		private static void changeNamespaceURIsOfUserResource(UserResource userResource, string oldURI, string newURI)
		{
			if (XBRLUtils.equals(userResource.NamespaceURI, oldURI))
			{
				userResource.setName(newURI, userResource.LocalName);
			}

			XmlDocumentFragment child = userResource.ChildNodes;
			changeNamespaceURIsOfNode(child, oldURI, newURI);

		}

		// 
		// Generic methods
		// 

		private static XmlElement changeNamespaceURIsOfElement(XmlElement elem, string fromNsURI, string toNsURI)
		{

			// Attributes are copied to a separate list first. Replacing a namespaced attribute
			// removes it from the element and sets a new one, which would shift the live
			// collection during iteration.
			IList attrs = toList(elem.Attributes);

			for (int i = 0, num = attrs.Count; i < num; i++)
			{
				XmlAttribute att = (XmlAttribute)attrs[i];
				changeNamespaceURIsOfAttr(att, fromNsURI, toNsURI);
			}

			// Children are handled before the element itself, so any replacement element already
			// receives updated descendants. When a child is replaced, the loop variable moves to
			// the replacement, because the detached original no longer has a sibling to continue
			// from.
			for (XmlNode node = elem.FirstChild; node != null; node = node.NextSibling)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					XmlElement newChild = changeNamespaceURIsOfElement((XmlElement)node, fromNsURI, toNsURI);

					if (newChild != null)
					{
						node = newChild;
					}

				}
			}

			string fromUri = elem.NamespaceURI;
			string name = elem.LocalName;

			// The element itself is replaced last. The method returns the new element, or null
			// when the element was not in fromNsURI or had no parent, so callers know whether to
			// follow a new node.
			if (XBRLUtils.equals(fromUri, fromNsURI))
			{
				return replaceElement(elem, toNsURI, name);
			}

			return null;
		}

		/// <summary>
		/// Attributes whose namespace isXmlnsNsURI accepts are namespace declarations. Their value
		/// is compared exactly with fromNsURI and rewritten in place, so prefix bindings follow the
		/// change. Ordinary attributes in fromNsURI are replaced under toNsURI with the same prefix
		/// and local name.
		/// </summary>
		private static void changeNamespaceURIsOfAttr(XmlAttribute att, string fromNsURI, string toNsURI)
		{
			string nsURI = att.NamespaceURI;
			string name = att.LocalName;
			string value = att.Value;

			if (XBRLStringManager.isXmlnsNsURI(nsURI))
			{
				if (fromNsURI.Equals(value))
				{
					att.Value = toNsURI;
				}

			}
			else if (XBRLUtils.equals(nsURI, fromNsURI))
			{
				replaceAttribute(att, toNsURI, name);
			}
		}

		/// <summary>
		/// Public entry for one DOM node; the guards drop null nodes and null, empty or equal URIs.
		/// An element is rewritten with its whole subtree, and a lone attribute is rewritten on its
		/// own. Any other node, such as a document fragment, has each element child rewritten.
		/// </summary>
		public static void changeNamespaceURIsOfNode(XmlNode node, string fromNsURI, string toNsURI)
		{
			if (node == null || isEmpty(fromNsURI) || isEmpty(toNsURI) || fromNsURI.Equals(toNsURI))
			{
				return;
			}


			if (node.NodeType == XmlNodeType.Element)
			{
				changeNamespaceURIsOfElement((XmlElement)node, fromNsURI, toNsURI);
			}
			else if (node.NodeType == XmlNodeType.Attribute)
			{
				changeNamespaceURIsOfAttr((XmlAttribute)node, fromNsURI, toNsURI);
			}
			else
			{

				for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
				{

					// Only element children are rewritten; text, comment and other child nodes
					// pass through untouched.
					if (child.NodeType == XmlNodeType.Element)
					{
						XmlElement newChild = changeNamespaceURIsOfElement((XmlElement)child, fromNsURI, toNsURI);

						if (newChild != null)
						{
							child = newChild;
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames references to an element named oldName in namespace uri, keeping the namespace.
		/// It covers schemas and linkbases under the same null and equality guards, lock and
		/// Changing flag as the namespace pass. The guard does not check uri itself.
		/// </summary>
		public static void changeElementNamesOfTaxonomySet(TaxonomySet taxonomySet, string uri, string oldName, string newName)
		{

			if (taxonomySet == null || isEmpty(oldName) || isEmpty(newName) || oldName.Equals(newName))
			{
				return;
			}

			// As in the other passes, the Changing flag is raised inside the lock and lowered in
			// finally, so an exception in one document cannot leave it set.
			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{
					//
					// Do change
					//

					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{
						schema = (XMLSchema)schemas[i];
						changeElementNamesOfXMLSchema(schema, uri, oldName, newName);
						i++;
					}


					// Linkbases of every link type from LINK_TYPE_UNSPECIFIED to LINK_TYPE_MAX are
					// visited, the same sweep the namespace pass uses.
					LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;

					while (linkType <= LinkType.LINK_TYPE_MAX)
					{

						XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(linkType);

						int j = 0;
						num = linkbases.size();

						Linkbase lb;

						while (j < num)
						{
							lb = (Linkbase)linkbases[j];
							changeElementNamesOfLinkbase(lb, uri, oldName, newName);
							j++;
						}

						linkType++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		/// <summary>
		/// Applies the same schema filter as the namespace pass, keyed here on uri. When uri is not
		/// accepted by isXbrlIgnorableNsURI, schemas whose target namespace it accepts are skipped.
		/// </summary>
		private static void changeElementNamesOfXMLSchema(XMLSchema schema, string uri, string oldName, string newName)
		{

			if (!XBRLStringManager.isXbrlIgnorableNsURI(uri))
			{
				if (XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
				{
					return;
				}
			}

			// XLink content is rewritten first, then each component kind. Only substitution
			// groups, user-defined link, arc, locator and resource names, parts, titles and usedOn
			// values are renamed, along with DOM content under annotations, titles, labels and
			// user resources or nodes.
			changeElementNamesOfXBRLDocument(schema, uri, oldName, newName);

			ElementDeclList elements = schema.ElementDecls;

			for (int i = 0, num = elements.size(); i < num; i++)
			{
				ElementDecl element = elements[i];
				changeElementNamesOfElementDecl(element, uri, oldName, newName);
			}

			GroupDeclList groups = schema.GroupDecls;

			for (int i = 0, num = groups.size(); i < num; i++)
			{
				GroupDecl group = groups[i];
				changeElementNamesOfGroupDecl(group, uri, oldName, newName);
			}

			ContentTypeList conTypes = schema.ContentTypes;

			for (int i = 0, num = conTypes.size(); i < num; i++)
			{
				ContentType conType = conTypes[i];
				changeElementNamesOfContentType(conType, uri, oldName, newName);
			}

			SimpleTypeList simTypes = schema.SimpleTypes;

			for (int i = 0, num = simTypes.size(); i < num; i++)
			{
				SimpleType simType = simTypes[i];
				changeElementNamesOfSimpleType(simType, uri, oldName, newName);
			}

			AttrDeclList attrs = schema.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeElementNamesOfAttrDecl(attr, uri, oldName, newName);
			}

			AttrGroupDeclList attrGroups = schema.AttrGroupDecls;

			for (int i = 0, num = attrGroups.size(); i < num; i++)
			{
				AttrGroupDecl attrGroup = attrGroups[i];
				changeElementNamesOfAttrGroupDecl(attrGroup, uri, oldName, newName);
			}

			RoleTypeList roleTypes = schema.RoleTypes;

			for (int i = 0, num = roleTypes.size(); i < num; i++)
			{
				RoleType roleType = roleTypes[i];
				changeElementNamesOfRoleType(roleType, uri, oldName, newName);
			}

			ArcroleTypeList arcroleTypes = schema.ArcroleTypes;

			for (int i = 0, num = arcroleTypes.size(); i < num; i++)
			{
				ArcroleType arcroleType = arcroleTypes[i];
				changeElementNamesOfArcroleType(arcroleType, uri, oldName, newName);
			}
		}

		// 
		// XBRLDocument
		// 

		private static void changeElementNamesOfXBRLDocument(XBRLDocument xbrlDoc, string uri, string oldName, string newName)
		{

			// Only XLink declarations are walked at document level. Prefix bindings and
			// schemaLocation hold namespaces rather than element names and are not touched.
			XLinkDeclList xlinks = xbrlDoc.XLinkDecls;

			for (int i = 0, num = xlinks.size(); i < num; i++)
			{
				XLinkDecl xlink = xlinks[i];
				changeElementNamesOfXLinkDecl(xlink, uri, oldName, newName);
			}
		}

		// 
		// Linkbase
		// 

		private static void changeElementNamesOfLinkbase(Linkbase linkbase, string uri, string oldName, string newName)
		{
			// Linkbases get only the XLink walk in this pass; their documentation entries are not
			// visited.
			changeElementNamesOfXBRLDocument(linkbase, uri, oldName, newName);
		}

		// 
		// XLinkDecl
		// 

		private static void changeElementNamesOfXLinkDecl(XLinkDecl xlDecl, string uri, string oldName, string newName)
		{

			// Mirrors the namespace walk over titles, locators, arcs and anchors, but has no
			// documentation or user-attribute steps.
			changeElementNamesOfTitleHolder(xlDecl, uri, oldName, newName);

			// UserXLinkDeclImpl specific methods

			if (xlDecl is UserXLinkDecl)
			{
				changeElementNamesOfUserXLinkDecl((UserXLinkDecl)xlDecl, uri, oldName, newName);
			}

			LinkInformationList linkInfos = xlDecl.LinkInformationList;

			for (int i = 0, num = linkInfos.size(); i < num; i++)
			{
				LinkInformation linkInfo = linkInfos[i];

				Locator loc1 = linkInfo.SrcLocator;
				Locator loc2 = linkInfo.DestLocator;
				Arc arc = linkInfo.Arc;

				changeElementNamesOfTitleHolder(loc1, uri, oldName, newName);
				changeElementNamesOfTitleHolder(loc2, uri, oldName, newName);
				changeElementNamesOfTitleHolder(arc, uri, oldName, newName);


				if (loc1 is UserLocator)
				{
					changeElementNamesOfUserLocator((UserLocator)loc1, uri, oldName, newName);
				}


				if (loc2 is UserLocator)
				{
					changeElementNamesOfUserLocator((UserLocator)loc2, uri, oldName, newName);
				}


				if (arc is UserArc)
				{
					changeElementNamesOfUserArc((UserArc)arc, uri, oldName, newName);
				}


				LinkModel owner = linkInfo.OwnerLinkModel;

				// RelationLinkModel specific methods

				if (owner is RelationLinkModel)
				{
					RelationLinkModel rlm = (RelationLinkModel)owner;

					Anchor parent = rlm.ParentRelationLink.Anchor;
					Anchor child = rlm.ChildRelationLink.Anchor;

					changeElementNamesOfAnchor(parent, uri, oldName, newName);
					changeElementNamesOfAnchor(child, uri, oldName, newName);

					// ResourceLinkModel specific methods
				}
				else if (owner is ResourceLinkModel)
				{
					ResourceLinkModel rlm = (ResourceLinkModel)owner;

					Anchor anch = rlm.Anchor;
					Resource res = rlm.Resource;

					changeElementNamesOfAnchor(anch, uri, oldName, newName);
					changeElementNamesOfResource(res, uri, oldName, newName);
				}

			}

			IsolatedLinkInformationList isolatedLinkInfos = xlDecl.IsolatedLinkInformationList;

			for (int i = 0, num = isolatedLinkInfos.size(); i < num; i++)
			{
				IsolatedLinkInformation isolatedLinkInfo = isolatedLinkInfos[i];

				Locator loc = isolatedLinkInfo.Locator;
				changeElementNamesOfTitleHolder(loc, uri, oldName, newName);

				if (loc is UserLocator)
				{
					changeElementNamesOfUserLocator((UserLocator)loc, uri, oldName, newName);
				}

				Anchor anchor = isolatedLinkInfo.Anchor;
				changeElementNamesOfAnchor(anchor, uri, oldName, newName);
			}
		}

		// 
		// Element
		// 

		private static void changeElementNamesOfElementDecl(ElementDecl elemDecl, string uri, string oldName, string newName)
		{

			// The substitution group is renamed only when both its local name and its namespace
			// match, and the namespace is kept as uri.
			if (XBRLUtils.equals(elemDecl.SubstitutionGroupLocalName, oldName) && XBRLUtils.equals(elemDecl.SubstitutionGroupNamespaceURI, uri))
			{
				elemDecl.setSubstitutionGroup(uri, newName);
			}

			SimpleType simType = elemDecl.SimpleType;

			if (simType != null)
			{
				changeElementNamesOfSimpleType(simType, uri, oldName, newName);
			}

			ContentType conType = elemDecl.ContentType;

			if (conType != null)
			{
				changeElementNamesOfContentType(conType, uri, oldName, newName);
			}

			changeElementNamesOfAnnotationHolder(elemDecl, uri, oldName, newName);
		}

		/// <summary>
		/// Only the annotations of a named group are walked; its model group is not visited in this
		/// pass.
		/// </summary>
		private static void changeElementNamesOfGroupDecl(GroupDecl group, string uri, string oldName, string newName)
		{
			changeElementNamesOfAnnotationHolder(group, uri, oldName, newName);
		}

		private static void changeElementNamesOfAnnotationHolder(AnnotationHolder annHolder, string uri, string oldName, string newName)
		{

			AnnotationList annotations = annHolder.Annotations;

			for (int i = 0, num = annotations.size(); i < num; i++)
			{
				Annotation ann = annotations[i];
				changeElementNamesOfAnnotation(ann, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Descends the child simple type chain; at each level only annotations are examined for
		/// element names.
		/// </summary>
		private static void changeElementNamesOfSimpleType(SimpleType type, string uri, string oldName, string newName)
		{
			changeElementNamesOfDerivedType(type, uri, oldName, newName);
			SimpleType childSimType = type.ChildSimpleType;
			if (childSimType != null)
			{
				changeElementNamesOfSimpleType(childSimType, uri, oldName, newName);
			}
		}

		/// <summary>
		/// The child simple type of simple content and the local attribute declarations come first,
		/// then annotations through the derived-type step.
		/// </summary>
		private static void changeElementNamesOfContentType(ContentType type, string uri, string oldName, string newName)
		{

			if (type.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
			{
				SimpleType childSimType = ((SimpleContent)type).ChildSimpleType;
				if (childSimType != null)
				{
					changeElementNamesOfSimpleType(childSimType, uri, oldName, newName);
				}
			}

			AttrDeclList attrDecls = type.AttrDecls;

			for (int i = 0, num = attrDecls.size(); i < num; i++)
			{
				AttrDecl attrDecl = attrDecls[i];
				changeElementNamesOfAttrDecl(attrDecl, uri, oldName, newName);
			}

			changeElementNamesOfDerivedType(type, uri, oldName, newName);
		}

		/// <summary>
		/// In this pass the base reference is left alone, because it names a type rather than an
		/// element; only the annotations are rewritten.
		/// </summary>
		private static void changeElementNamesOfDerivedType(DerivedType type, string uri, string oldName, string newName)
		{
			changeElementNamesOfAnnotationHolder(type, uri, oldName, newName);
		}

		/// <summary>
		/// An inline simple type and the annotations of an attribute declaration may hold element
		/// markup, and both are walked.
		/// </summary>
		private static void changeElementNamesOfAttrDecl(AttrDecl attrDecl, string uri, string oldName, string newName)
		{

			SimpleType simType = attrDecl.SimpleType;

			if (simType != null)
			{
				changeElementNamesOfSimpleType(simType, uri, oldName, newName);
			}

			changeElementNamesOfAnnotationHolder(attrDecl, uri, oldName, newName);
		}

		/// <summary>
		/// Member attribute declarations are walked before the group's own annotations.
		/// </summary>
		private static void changeElementNamesOfAttrGroupDecl(AttrGroupDecl attrGroup, string uri, string oldName, string newName)
		{
			AttrDeclList attrDecls = attrGroup.AttrDecls;

			for (int i = 0, num = attrDecls.size(); i < num; i++)
			{
				AttrDecl attrDecl = attrDecls[i];

				changeElementNamesOfAttrDecl(attrDecl, uri, oldName, newName);
			}

			changeElementNamesOfAnnotationHolder(attrGroup, uri, oldName, newName);
		}


		// 
		// Label
		// 

		private static void changeElementNamesOfLabel(Label label, string uri, string oldName, string newName)
		{

			// As in the namespace pass, only a LabelImpl that reports elements has its label
			// markup walked.
			if (label is LabelImpl)
			{
				if (((LabelImpl)label).hasElements())
				{

					XmlDocumentFragment elems = label.LabelElements;
					changeElementNamesOfNode(elems, uri, oldName, newName);
				}
			}
		}

		// 
		// Reference
		// 

		private static void changeElementNamesOfReference(Reference ref_Renamed, string uri, string oldName, string newName)
		{

			// Each part of the reference is checked on its own against the full name.
			PartList parts = ref_Renamed.Parts;

			for (int i = 0, num = parts.size(); i < num; i++)
			{
				Part part = parts[i];
				changeElementNamesOfPart(part, uri, oldName, newName);
			}
		}

		/// <summary>
		/// A part is renamed to newName only when its local name and its namespace both match, and
		/// uri is kept.
		/// </summary>
		private static void changeElementNamesOfPart(Part part, string uri, string oldName, string newName)
		{

			if (XBRLUtils.equals(part.LocalName, oldName) && XBRLUtils.equals(part.NamespaceURI, uri))
			{
				part.setName(uri, newName);
			}
		}

		/// <summary>
		/// Holders reporting no titles are skipped without reading the title list.
		/// </summary>
		private static void changeElementNamesOfTitleHolder(TitleHolder titleHolder, string uri, string oldName, string newName)
		{
			if (titleHolder.hasTitles())
			{

				TitleList titles = titleHolder.Titles;

				for (int i = 0, num = titles.size(); i < num; i++)
				{
					Title title = titles[i];
					changeElementNamesOfTitle(title, uri, oldName, newName);
				}

			}
		}

		/// <summary>
		/// The title element's own name is renamed on a full match, then its inner markup is walked
		/// for matching elements.
		/// </summary>
		private static void changeElementNamesOfTitle(Title title, string uri, string oldName, string newName)
		{

			if (XBRLUtils.equals(title.LocalName, oldName) && XBRLUtils.equals(title.NamespaceURI, uri))
			{
				title.setName(uri, newName);
			}

			XmlDocumentFragment elems = title.TitleElements;
			changeElementNamesOfNode(elems, uri, oldName, newName);
		}

		private static void changeElementNamesOfRoleType(RoleType roleType, string uri, string oldName, string newName)
		{

			UsedOnList usedOns = roleType.UsedOns;

			for (int i = 0, num = usedOns.size(); i < num; i++)
			{
				UsedOn usedOn = usedOns[i];
				changeElementNamesOfUsedOn(usedOn, uri, oldName, newName);
			}
		}

		private static void changeElementNamesOfArcroleType(ArcroleType arcroleType, string uri, string oldName, string newName)
		{

			UsedOnList usedOns = arcroleType.UsedOns;

			for (int i = 0, num = usedOns.size(); i < num; i++)
			{
				UsedOn usedOn = usedOns[i];
				changeElementNamesOfUsedOn(usedOn, uri, oldName, newName);
			}
		}

		/// <summary>
		/// usedOn values naming the old element are switched to newName within the same namespace.
		/// </summary>
		private static void changeElementNamesOfUsedOn(UsedOn usedOn, string uri, string oldName, string newName)
		{
			if (XBRLUtils.equals(usedOn.LocalName, oldName) && XBRLUtils.equals(usedOn.NamespaceURI, uri))
			{
				usedOn.setValue(uri, newName);
			}
		}

		// 
		// Annotation
		// 

		private static void changeElementNamesOfAnnotation(Annotation ann, string uri, string oldName, string newName)
		{
			// The annotation's DOM fragment goes to the public element-name node walk.
			XmlDocumentFragment elems = ann.AnnotationElements;
			changeElementNamesOfNode(elems, uri, oldName, newName);
		}

		// 
		// User XLinkDecl
		// 

		private static void changeElementNamesOfUserXLinkDecl(UserXLinkDecl xlDecl, string uri, string oldName, string newName)
		{
			// A user-defined extended link whose own name fully matches is renamed within uri.
			if (XBRLUtils.equals(xlDecl.LocalName, oldName) && XBRLUtils.equals(xlDecl.NamespaceURI, uri))
			{
				xlDecl.setName(uri, newName);
			}
		}

		// 
		// User Arc
		// 

		private static void changeElementNamesOfUserArc(UserArc arc, string uri, string oldName, string newName)
		{

			// A user-defined arc whose own name fully matches is renamed within uri; its prefix
			// map is not touched in this pass.
			if (XBRLUtils.equals(arc.LocalName, oldName) && XBRLUtils.equals(arc.NamespaceURI, uri))
			{
				arc.setName(uri, newName);
			}
		}

		// 
		// User Locator
		// 

		private static void changeElementNamesOfUserLocator(UserLocator loc, string uri, string oldName, string newName)
		{

			// A user-defined locator whose own name fully matches is renamed within uri.
			if (XBRLUtils.equals(loc.LocalName, oldName) && XBRLUtils.equals(loc.NamespaceURI, uri))
			{
				loc.setName(uri, newName);
			}
		}

		/// <summary>
		/// Only unspecified anchors are examined, as in the namespace pass. They are dispatched to
		/// their resource or to their DOM node.
		/// </summary>
		private static void changeElementNamesOfAnchor(Anchor anchor, string uri, string oldName, string newName)
		{
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_UNSPECIFIED)
			{
				if (anchor is ResourceAnchor)
				{
					ResourceAnchor resAnchor = (ResourceAnchor)anchor;
					Resource res = resAnchor.Resource;

					changeElementNamesOfResource(res, uri, oldName, newName);
				}
				else if (anchor is UserNode)
				{
					UserNode userNode = (UserNode)anchor;
					changeElementNamesOfUserNode(userNode, uri, oldName, newName);
				}

			}
		}

		private static void changeElementNamesOfUserNode(UserNode userNode, string uri, string oldName, string newName)
		{
			XmlNode node = userNode.Node;
			changeElementNamesOfNode(node, uri, oldName, newName);
		}

		/// <summary>
		/// Dispatches labels, references and unspecified user resources by their declared type; any
		/// other resource type is skipped.
		/// </summary>
		private static void changeElementNamesOfResource(Resource resource, string uri, string oldName, string newName)
		{
			if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
			{
				Label label = (Label)resource;
				changeElementNamesOfLabel(label, uri, oldName, newName);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_REFERENCE)
			{
				Reference reference = (Reference)resource;
				changeElementNamesOfReference(reference, uri, oldName, newName);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED)
			{
				UserResource userResource = (UserResource)resource;
				changeElementNamesOfUserResource(userResource, uri, oldName, newName);
			}
		}

		/// <summary>
		/// The user resource's own name is renamed on a full match, then its child nodes are
		/// walked.
		/// </summary>
		private static void changeElementNamesOfUserResource(UserResource userResource, string uri, string oldName, string newName)
		{
			if (XBRLUtils.equals(userResource.LocalName, oldName) && XBRLUtils.equals(userResource.NamespaceURI, uri))
			{
				userResource.setName(uri, newName);
			}

			XmlDocumentFragment child = userResource.ChildNodes;
			changeElementNamesOfNode(child, uri, oldName, newName);
		}

		// 
		// Generic methods
		// 

		private static XmlElement changeElementNamesOfElement(XmlElement elem, string uri, string fromName, string toName)
		{

			// Post-order walk: children come first, and the loop follows any replacement so
			// iteration continues from the node now in the tree. The element itself is rebuilt
			// when its local name equals fromName and its namespace equals uri. Its attributes
			// move across unchanged inside replaceElement.
			for (XmlNode node = elem.FirstChild; node != null; node = node.NextSibling)
			{

				if (node.NodeType == XmlNodeType.Element)
				{
					XmlElement newChild = changeElementNamesOfElement((XmlElement)node, uri, fromName, toName);

					if (newChild != null)
					{
						node = newChild;
					}
				}
			}

			string fromUri = elem.NamespaceURI;
			string name = elem.LocalName;

			if (XBRLUtils.equals(name, fromName) && XBRLUtils.equals(fromUri, uri))
			{
				return replaceElement(elem, uri, toName);
			}

			return null;
		}

		/// <summary>
		/// Public entry for one DOM node. A null node, an empty name or an equal pair of names is
		/// ignored. An element node is walked with its subtree, and any other node has its element
		/// children walked. An attribute node has no element children, so nothing changes for it.
		/// </summary>
		public static void changeElementNamesOfNode(XmlNode node, string uri, string fromName, string toName)
		{
			if (node == null || isEmpty(fromName) || isEmpty(toName) || fromName.Equals(toName))
			{
				return;
			}


			if (node.NodeType == XmlNodeType.Element)
			{
				changeElementNamesOfElement((XmlElement)node, uri, fromName, toName);
			}
			else
			{

				for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
				{

					if (child.NodeType == XmlNodeType.Element)
					{
						XmlElement newChild = changeElementNamesOfElement((XmlElement)child, uri, fromName, toName);

						if (newChild != null)
						{
							child = newChild;
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames attributes named oldName in namespace uri, keeping the namespace. It covers
		/// schemas and linkbases with the same guards, lock and Changing flag as the other passes.
		/// </summary>
		public static void changeAttributeNamesOfTaxonomySet(TaxonomySet taxonomySet, string uri, string oldName, string newName)
		{

			if (taxonomySet == null || isEmpty(oldName) || isEmpty(newName) || oldName.Equals(newName))
			{
				return;
			}

			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{
					//
					// Do change
					//

					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{
						schema = (XMLSchema)schemas[i];
						changeAttributeNamesOfXMLSchema(schema, uri, oldName, newName);
						i++;
					}


					// The linkbase walk starts at LINK_TYPE_UNSPECIFIED, so linkbases listed only
					// under the unspecified type are visited by this pass too.
					LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;

					while (linkType <= LinkType.LINK_TYPE_MAX)
					{

						XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(linkType);

						int j = 0;
						num = linkbases.size();

						Linkbase lb;

						while (j < num)
						{
							lb = (Linkbase)linkbases[j];
							changeAttributeNamesOfLinkbase(lb, uri, oldName, newName);
							j++;
						}

						linkType++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		private static void changeAttributeNamesOfXMLSchema(XMLSchema schema, string uri, string oldName, string newName)
		{

			// Applies the same schema filter keyed on uri: when uri is not accepted by
			// isXbrlIgnorableNsURI, schemas whose target namespace it accepts are skipped.
			if (!XBRLStringManager.isXbrlIgnorableNsURI(uri))
			{
				if (XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
				{
					return;
				}
			}

			// Document XLink content and the schema's own user attributes come first. Then come
			// attribute declarations and groups, element declarations, named groups, content types
			// and simple types.
			changeAttributeNamesOfXBRLDocument(schema, uri, oldName, newName);

			UserAttrList userAttrs = schema.UserAttrs;
			changeAttributeNamesOfUserAttrList(userAttrs, uri, oldName, newName);

			AttrDeclList attrs = schema.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeAttributeNamesOfAttrDecl(attr, uri, oldName, newName);
			}

			AttrGroupDeclList attrGroups = schema.AttrGroupDecls;

			for (int i = 0, num = attrGroups.size(); i < num; i++)
			{
				AttrGroupDecl attrGroup = attrGroups[i];
				changeAttributeNamesOfAttrGroupDecl(attrGroup, uri, oldName, newName);
			}

			ElementDeclList elements = schema.ElementDecls;

			for (int i = 0, num = elements.size(); i < num; i++)
			{
				ElementDecl element = elements[i];
				changeAttributeNamesOfElementDecl(element, uri, oldName, newName);
			}

			GroupDeclList groups = schema.GroupDecls;

			for (int i = 0, num = groups.size(); i < num; i++)
			{
				GroupDecl group = groups[i];
				changeAttributeNamesOfGroupDecl(group, uri, oldName, newName);
			}

			ContentTypeList conTypes = schema.ContentTypes;

			for (int i = 0, num = conTypes.size(); i < num; i++)
			{
				ContentType conType = conTypes[i];
				changeAttributeNamesOfContentType(conType, uri, oldName, newName);
			}

			SimpleTypeList simTypes = schema.SimpleTypes;

			for (int i = 0, num = simTypes.size(); i < num; i++)
			{
				SimpleType simType = simTypes[i];
				changeAttributeNamesOfSimpleType(simType, uri, oldName, newName);
			}
		}

		// 
		// XBRLDocument
		// 

		private static void changeAttributeNamesOfXBRLDocument(XBRLDocument xbrlDoc, string uri, string oldName, string newName)
		{

			XLinkDeclList xlinks = xbrlDoc.XLinkDecls;

			for (int i = 0, num = xlinks.size(); i < num; i++)
			{
				XLinkDecl xlink = xlinks[i];
				changeAttributeNamesOfXLinkDecl(xlink, uri, oldName, newName);
			}
		}

		// 
		// Linkbase
		// 

		private static void changeAttributeNamesOfLinkbase(Linkbase linkbase, string uri, string oldName, string newName)
		{

			// Unlike the element pass, linkbase documentation entries are visited here, because
			// their user attributes can carry the name being changed.
			changeAttributeNamesOfXBRLDocument(linkbase, uri, oldName, newName);

			changeAttributeNamesOfDocumentationHolder(linkbase, uri, oldName, newName);
		}

		// 
		// XLinkDecl
		// 

		private static void changeAttributeNamesOfXLinkDecl(XLinkDecl xlDecl, string uri, string oldName, string newName)
		{

			// Titles and documentation of the link come first. Then, for each link entry, the pass
			// handles the titles of both locators and the arc, the arc's user attributes, locator
			// user attributes and anchor content.
			changeAttributeNamesOfTitleHolder(xlDecl, uri, oldName, newName);

			changeAttributeNamesOfDocumentationHolder(xlDecl, uri, oldName, newName);

			LinkInformationList linkInfos = xlDecl.LinkInformationList;

			for (int i = 0, num = linkInfos.size(); i < num; i++)
			{
				LinkInformation linkInfo = linkInfos[i];

				Locator loc1 = linkInfo.SrcLocator;
				Locator loc2 = linkInfo.DestLocator;
				Arc arc = linkInfo.Arc;

				changeAttributeNamesOfTitleHolder(loc1, uri, oldName, newName);
				changeAttributeNamesOfTitleHolder(loc2, uri, oldName, newName);
				changeAttributeNamesOfTitleHolder(arc, uri, oldName, newName);

				// ArcImpl specific methods

				if (((ArcInt)arc).hasUserAttrs())
				{
					UserAttrList attrs = arc.UserAttrs;
					changeAttributeNamesOfUserAttrList(attrs, uri, oldName, newName);
				}


				if (loc1 is UserLocator)
				{
					changeAttributeNamesOfUserLocator((UserLocator)loc1, uri, oldName, newName);
				}


				if (loc2 is UserLocator)
				{
					changeAttributeNamesOfUserLocator((UserLocator)loc2, uri, oldName, newName);
				}


				LinkModel owner = linkInfo.OwnerLinkModel;

				// RelationLinkModel specific methods

				if (owner is RelationLinkModel)
				{
					RelationLinkModel rlm = (RelationLinkModel)owner;

					Anchor parent = rlm.ParentRelationLink.Anchor;
					Anchor child = rlm.ChildRelationLink.Anchor;

					changeAttributeNamesOfAnchor(parent, uri, oldName, newName);
					changeAttributeNamesOfAnchor(child, uri, oldName, newName);

					// ResourceLinkModel specific methods
				}
				else if (owner is ResourceLinkModel)
				{
					ResourceLinkModel rlm = (ResourceLinkModel)owner;

					Anchor anch = rlm.Anchor;
					Resource res = rlm.Resource;

					changeAttributeNamesOfAnchor(anch, uri, oldName, newName);
					changeAttributeNamesOfResource(res, uri, oldName, newName);
				}

			}

			IsolatedLinkInformationList isolatedLinkInfos = xlDecl.IsolatedLinkInformationList;

			for (int i = 0, num = isolatedLinkInfos.size(); i < num; i++)
			{
				IsolatedLinkInformation isolatedLinkInfo = isolatedLinkInfos[i];

				Locator loc = isolatedLinkInfo.Locator;
				changeAttributeNamesOfTitleHolder(loc, uri, oldName, newName);

				if (loc is UserLocator)
				{
					changeAttributeNamesOfUserLocator((UserLocator)loc, uri, oldName, newName);
				}

				Anchor anchor = isolatedLinkInfo.Anchor;
				changeAttributeNamesOfAnchor(anchor, uri, oldName, newName);
			}
		}

		// 
		// Element
		// 

		private static void changeAttributeNamesOfAttrDecl(AttrDecl attrDecl, string uri, string oldName, string newName)
		{

			// An attribute declaration that refers to the renamed attribute through ref is
			// switched to newName within uri. Its own type reference is left for the type-name
			// pass.
			if (XBRLUtils.equals(attrDecl.RefLocalName, oldName) && XBRLUtils.equals(attrDecl.RefNamespaceURI, uri))
			{
				attrDecl.setRef(uri, newName);
			}

			SimpleType simType = attrDecl.SimpleType;

			if (simType != null)
			{
				changeAttributeNamesOfSimpleType(simType, uri, oldName, newName);
			}

			changeAttributeNamesOfAnnotationHolder(attrDecl, uri, oldName, newName);
		}

		private static void changeAttributeNamesOfAttrGroupDecl(AttrGroupDecl attrGroup, string uri, string oldName, string newName)
		{
			AttrDeclList attrs = attrGroup.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeAttributeNamesOfAttrDecl(attr, uri, oldName, newName);
			}

			changeAttributeNamesOfAnnotationHolder(attrGroup, uri, oldName, newName);
		}

		/// <summary>
		/// Nested content and simple types, annotations and any user attributes of an element
		/// declaration are each checked for the attribute name.
		/// </summary>
		private static void changeAttributeNamesOfElementDecl(ElementDecl elemDecl, string uri, string oldName, string newName)
		{

			ContentType conType = elemDecl.ContentType;

			if (conType != null)
			{
				changeAttributeNamesOfContentType(conType, uri, oldName, newName);
			}

			SimpleType simType = elemDecl.SimpleType;

			if (simType != null)
			{
				changeAttributeNamesOfSimpleType(simType, uri, oldName, newName);
			}

			changeAttributeNamesOfAnnotationHolder(elemDecl, uri, oldName, newName);

			// ElementDeclImpl specific methods

			ElementDeclInt elemInt = (ElementDeclInt)elemDecl;

			// Only declarations reporting user attributes through the ElementDeclInt cast have
			// their list rewritten.
			if (elemInt.hasUserAttrs())
			{
				UserAttrList attrs = elemDecl.UserAttrs;
				changeAttributeNamesOfUserAttrList(attrs, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Only the annotations of a named group are walked in this pass.
		/// </summary>
		private static void changeAttributeNamesOfGroupDecl(GroupDecl group, string uri, string oldName, string newName)
		{
			changeAttributeNamesOfAnnotationHolder(group, uri, oldName, newName);
		}

		private static void changeAttributeNamesOfAnnotationHolder(AnnotationHolder annHolder, string uri, string oldName, string newName)
		{

			AnnotationList annotations = annHolder.Annotations;

			for (int i = 0, num = annotations.size(); i < num; i++)
			{
				Annotation ann = annotations[i];
				changeAttributeNamesOfAnnotation(ann, uri, oldName, newName);
			}
		}

		/// <summary>
		/// The derived-type step handles annotations and user attributes. Then come the child
		/// simple type of simple content and each local attribute declaration.
		/// </summary>
		private static void changeAttributeNamesOfContentType(ContentType conType, string uri, string oldName, string newName)
		{
			changeAttributeNamesOfDerivedType(conType, uri, oldName, newName);

			if (conType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
			{
				SimpleType childSimType = ((SimpleContent)conType).ChildSimpleType;
				if (childSimType != null)
				{
					changeAttributeNamesOfSimpleType(childSimType, uri, oldName, newName);
				}
			}

			AttrDeclList attrs = conType.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeAttributeNamesOfAttrDecl(attr, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Recurses down the child simple type chain, applying the derived-type step at every level
		/// until a null child.
		/// </summary>
		private static void changeAttributeNamesOfSimpleType(SimpleType simType, string uri, string oldName, string newName)
		{
			changeAttributeNamesOfDerivedType(simType, uri, oldName, newName);

			SimpleType childSimType = simType.ChildSimpleType;

			if (childSimType != null)
			{
				changeAttributeNamesOfSimpleType(childSimType, uri, oldName, newName);
			}
		}

		/// <summary>
		/// A derived type's annotations and its own user attributes are the two places an attribute
		/// name can appear here.
		/// </summary>
		private static void changeAttributeNamesOfDerivedType(DerivedType type, string uri, string oldName, string newName)
		{

			changeAttributeNamesOfAnnotationHolder(type, uri, oldName, newName);

			UserAttrList attrs = type.UserAttrs;
			changeAttributeNamesOfUserAttrList(attrs, uri, oldName, newName);
		}

		/// <summary>
		/// Only a LabelImpl that reports elements has its markup walked for matching attributes.
		/// </summary>
		private static void changeAttributeNamesOfLabel(Label label, string uri, string oldName, string newName)
		{

			if (label is LabelImpl)
			{
				if (((LabelImpl)label).hasElements())
				{

					XmlDocumentFragment elems = label.LabelElements;
					changeAttributeNamesOfNode(elems, uri, oldName, newName);
				}
			}
		}

		private static void changeAttributeNamesOfTitleHolder(TitleHolder titleHolder, string uri, string oldName, string newName)
		{
			if (titleHolder.hasTitles())
			{

				TitleList titles = titleHolder.Titles;

				for (int i = 0, num = titles.size(); i < num; i++)
				{
					Title title = titles[i];
					changeAttributeNamesOfTitle(title, uri, oldName, newName);
				}

			}
		}

		/// <summary>
		/// Renames the title element itself on a full name match, the same way the element pass
		/// does, before walking its markup for matching attributes.
		/// </summary>
		private static void changeAttributeNamesOfTitle(Title title, string uri, string oldName, string newName)
		{

			if (XBRLUtils.equals(title.LocalName, oldName) && XBRLUtils.equals(title.NamespaceURI, uri))
			{
				title.setName(uri, newName);
			}

			XmlDocumentFragment elems = title.TitleElements;
			changeAttributeNamesOfNode(elems, uri, oldName, newName);
		}

		/// <summary>
		/// Each documentation entry's user attributes are checked for the name being changed.
		/// </summary>
		private static void changeAttributeNamesOfDocumentationHolder(DocumentationHolder docHolder, string uri, string oldName, string newName)
		{

			DocumentationList docs = docHolder.Documentations;

			for (int i = 0, num = docs.size(); i < num; i++)
			{
				Documentation doc = docs[i];

				UserAttrList userAttrs = doc.UserAttrs;
				changeAttributeNamesOfUserAttrList(userAttrs, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Matching entries are removed and re-added under the same uri with newName and the old
		/// value. Walking from the end keeps the indexes still to be visited below the one just
		/// changed. Example: an entry uri:oldName="5" becomes uri:newName="5".
		/// </summary>
		private static void changeAttributeNamesOfUserAttrList(UserAttrList atts, string uri, string oldName, string newName)
		{

			for (int i = atts.Length - 1; i >= 0; i -= 1)
			{
				if (XBRLUtils.equals(atts.getLocalName(i), oldName) && XBRLUtils.equals(atts.getNamespaceURI(i), uri))
				{
					string value = atts.getValue(i);

					atts.removeAttribute(i);
					atts.setAttribute(uri, newName, value);
				}
			}
		}

		/// <summary>
		/// The annotation's DOM fragment goes to the public attribute-name node walk.
		/// </summary>
		private static void changeAttributeNamesOfAnnotation(Annotation ann, string uri, string oldName, string newName)
		{
			XmlDocumentFragment elems = ann.AnnotationElements;
			changeAttributeNamesOfNode(elems, uri, oldName, newName);
		}

		// 
		// User Locator
		// 

		private static void changeAttributeNamesOfUserLocator(UserLocator loc, string uri, string oldName, string newName)
		{

			// UserLocatorImpl specific methods

			if (loc is UserLocatorImpl)
			{
				// Only UserLocatorImpl locators reporting user attributes are handled. The
				// locator's own name and its prefix map are not part of this pass.
				UserLocatorImpl uLoc = (UserLocatorImpl)loc;

				if (uLoc.hasUserAttrs())
				{
					UserAttrList attrs = loc.UserAttrs;
					changeAttributeNamesOfUserAttrList(attrs, uri, oldName, newName);
				}
			}
		}

		/// <summary>
		/// Unspecified anchors are dispatched to their resource or DOM node, as in the other
		/// passes; other anchors are left alone.
		/// </summary>
		private static void changeAttributeNamesOfAnchor(Anchor anchor, string uri, string oldName, string newName)
		{
			if (anchor.AnchorType == AnchorType.ANCHOR_TYPE_UNSPECIFIED)
			{
				if (anchor is ResourceAnchor)
				{
					ResourceAnchor resAnchor = (ResourceAnchor)anchor;
					Resource res = resAnchor.Resource;

					changeAttributeNamesOfResource(res, uri, oldName, newName);
				}
				else if (anchor is UserNode)
				{
					UserNode userNode = (UserNode)anchor;
					changeAttributeNamesOfUserNode(userNode, uri, oldName, newName);
				}

			}
		}

		private static void changeAttributeNamesOfUserNode(UserNode userNode, string uri, string oldName, string newName)
		{
			XmlNode node = userNode.Node;
			changeAttributeNamesOfNode(node, uri, oldName, newName);
		}

		/// <summary>
		/// Only label and unspecified user resources are walked in this pass; reference resources
		/// and other types are not visited.
		/// </summary>
		private static void changeAttributeNamesOfResource(Resource resource, string uri, string oldName, string newName)
		{
			if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_LABEL)
			{
				Label label = (Label)resource;
				changeAttributeNamesOfLabel(label, uri, oldName, newName);
			}
			else if (resource.ResourceType == ResourceEnumType.RESOURCE_TYPE_UNSPECIFIED)
			{
				UserResource userResource = (UserResource)resource;
				changeAttributeNamesOfUserResource(userResource, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Only the child nodes of a user resource are walked; the resource's own element name is
		/// not an attribute and is left alone.
		/// </summary>
		private static void changeAttributeNamesOfUserResource(UserResource userResource, string uri, string oldName, string newName)
		{

			XmlDocumentFragment child = userResource.ChildNodes;
			changeAttributeNamesOfNode(child, uri, oldName, newName);
		}

		// 
		// Generic methods
		// 

		private static void changeAttributeNamesOfElement(XmlElement elem, string uri, string fromName, string toName)
		{

			// The attribute collection is copied first, because replaceAttribute removes and
			// re-adds attributes on this same element. Children are then walked in place: no
			// element is replaced in this pass, so NextSibling stays valid.
			IList attrs = toList(elem.Attributes);

			for (int i = 0, num = attrs.Count; i < num; i++)
			{
				XmlAttribute att = (XmlAttribute)attrs[i];
				changeAttributeNamesOfAttr(att, uri, fromName, toName);
			}

			for (XmlNode node = elem.FirstChild; node != null; node = node.NextSibling)
			{

				if (node.NodeType == XmlNodeType.Element)
				{
					changeAttributeNamesOfElement((XmlElement)node, uri, fromName, toName);
				}
			}
		}

		/// <summary>
		/// An attribute is replaced only when both its local name and its namespace match. The
		/// namespace stays uri and only the local name changes, keeping any prefix.
		/// </summary>
		private static void changeAttributeNamesOfAttr(XmlAttribute att, string uri, string fromName, string toName)
		{
			string nsURI = att.NamespaceURI;
			string name = att.LocalName;

			if (XBRLUtils.equals(name, fromName) && XBRLUtils.equals(nsURI, uri))
			{
				replaceAttribute(att, uri, toName);
			}
		}

		/// <summary>
		/// Public entry for one DOM node, with the same guards as the element-name entry. Element
		/// nodes are walked with their subtree, and attribute nodes are checked on their own. Other
		/// nodes have their element children walked.
		/// </summary>
		public static void changeAttributeNamesOfNode(XmlNode node, string uri, string fromName, string toName)
		{

			if (node == null || isEmpty(fromName) || isEmpty(toName) || fromName.Equals(toName))
			{
				return;
			}

			if (node.NodeType == XmlNodeType.Element)
			{
				changeAttributeNamesOfElement((XmlElement)node, uri, fromName, toName);
			}
			else if (node.NodeType == XmlNodeType.Attribute)
			{
				changeAttributeNamesOfAttr((XmlAttribute)node, uri, fromName, toName);
			}
			else
			{

				for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
				{

					if (child.NodeType == XmlNodeType.Element)
					{
						changeAttributeNamesOfElement((XmlElement)child, uri, fromName, toName);
					}
				}
			}
		}

		/// <summary>
		/// Renames type references named oldName in namespace uri, keeping the namespace. Only
		/// schemas are walked; linkbases are not visited. The guards, lock and Changing flag match
		/// the other passes.
		/// </summary>
		public static void changeTypeNamesOfTaxonomySet(TaxonomySet taxonomySet, string uri, string oldName, string newName)
		{

			if (taxonomySet == null || isEmpty(oldName) || isEmpty(newName) || oldName.Equals(newName))
			{
				return;
			}

			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{
					//
					// Do change
					//

					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{
						schema = (XMLSchema)schemas[i];
						changeTypeNamesOfXMLSchema(schema, uri, oldName, newName);
						i++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		private static void changeTypeNamesOfXMLSchema(XMLSchema schema, string uri, string oldName, string newName)
		{

			// Applies the same schema filter keyed on uri. This pass has no document-level step
			// and touches only element, attribute, content and simple type declarations.
			if (!XBRLStringManager.isXbrlIgnorableNsURI(uri))
			{
				if (XBRLStringManager.isXbrlIgnorableNsURI(schema.TargetNamespace))
				{
					return;
				}
			}

			ElementDeclList elements = schema.ElementDecls;

			for (int i = 0, num = elements.size(); i < num; i++)
			{
				ElementDecl element = elements[i];
				changeTypeNamesOfElementDecl(element, uri, oldName, newName);
			}

			AttrDeclList attrs = schema.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeTypeNamesOfAttrDecl(attr, uri, oldName, newName);
			}

			ContentTypeList conTypes = schema.ContentTypes;

			for (int i = 0, num = conTypes.size(); i < num; i++)
			{
				ContentType conType = conTypes[i];
				changeTypeNamesOfContentType(conType, uri, oldName, newName);
			}

			SimpleTypeList simTypes = schema.SimpleTypes;

			for (int i = 0, num = simTypes.size(); i < num; i++)
			{
				SimpleType simType = simTypes[i];
				changeTypeNamesOfSimpleType(simType, uri, oldName, newName);
			}
		}

		// 
		// Element
		// 

		private static void changeTypeNamesOfElementDecl(ElementDecl elemDecl, string uri, string oldName, string newName)
		{

			// An element declaration's type reference is renamed on a full match. Then its inline
			// content type and simple type are searched for base and attribute type references.
			if (XBRLUtils.equals(elemDecl.TypeLocalName, oldName) && XBRLUtils.equals(elemDecl.TypeNamespaceURI, uri))
			{
				elemDecl.setType(uri, newName);
			}

			ContentType conType = elemDecl.ContentType;

			if (conType != null)
			{
				changeTypeNamesOfContentType(conType, uri, oldName, newName);
			}

			SimpleType simType = elemDecl.SimpleType;

			if (simType != null)
			{
				changeTypeNamesOfSimpleType(simType, uri, oldName, newName);
			}
		}

		private static void changeTypeNamesOfAttrDecl(AttrDecl attrDecl, string uri, string oldName, string newName)
		{

			// The attribute's type reference is renamed on a full match before its inline simple
			// type is searched.
			if (XBRLUtils.equals(attrDecl.TypeLocalName, oldName) && XBRLUtils.equals(attrDecl.TypeNamespaceURI, uri))
			{
				attrDecl.setType(uri, newName);
			}

			SimpleType simType = attrDecl.SimpleType;

			if (simType != null)
			{
				changeTypeNamesOfSimpleType(simType, uri, oldName, newName);
			}
		}

		/// <summary>
		/// The base reference comes first, then a simple content's child simple type, then each
		/// local attribute's type reference.
		/// </summary>
		private static void changeTypeNamesOfContentType(ContentType conType, string uri, string oldName, string newName)
		{
			changeTypeNamesOfDerivedType(conType, uri, oldName, newName);

			if (conType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
			{
				SimpleType childSimType = ((SimpleContent)conType).ChildSimpleType;
				if (childSimType != null)
				{
					changeTypeNamesOfSimpleType(childSimType, uri, oldName, newName);
				}
			}

			AttrDeclList attrs = conType.AttrDecls;

			for (int i = 0, num = attrs.size(); i < num; i++)
			{
				AttrDecl attr = attrs[i];
				changeTypeNamesOfAttrDecl(attr, uri, oldName, newName);
			}
		}

		/// <summary>
		/// Recurses down the child simple type chain, renaming the base reference at every level
		/// that matches.
		/// </summary>
		private static void changeTypeNamesOfSimpleType(SimpleType simpleType, string uri, string oldName, string newName)
		{
			changeTypeNamesOfDerivedType(simpleType, uri, oldName, newName);

			SimpleType childSimType = simpleType.ChildSimpleType;

			if (childSimType != null)
			{
				changeTypeNamesOfSimpleType(childSimType, uri, oldName, newName);
			}
		}

		/// <summary>
		/// The base reference of any derived type is renamed on a full match of local name and
		/// namespace. Example: a base of uri with local name oldName becomes uri with newName.
		/// </summary>
		private static void changeTypeNamesOfDerivedType(DerivedType type, string uri, string oldName, string newName)
		{
			if (XBRLUtils.equals(type.BaseLocalName, oldName) && XBRLUtils.equals(type.BaseNamespaceURI, uri))
			{
				type.setBase(uri, newName);
			}
		}

		/// <summary>
		/// Replaces role values equal to oldRole with newRole on extended links and their locators,
		/// in every schema and in linkbases of every link type. Arcs and resources are not changed
		/// by this pass.
		/// </summary>
		public static void changeRolesOfTaxonomySet(TaxonomySet taxonomySet, string oldRole, string newRole)
		{

			if (taxonomySet == null || isEmpty(oldRole) || isEmpty(newRole) || oldRole.Equals(newRole))
			{
				return;
			}

			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{
					//
					// Do change
					//

					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{

						// Schemas are passed as plain XBRL documents here, because roles live only
						// on their XLink declarations.
						schema = (XMLSchema)schemas[i];
						changeRolesOfXBRLDocument(schema, oldRole, newRole);
						i++;
					}

					LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;

					while (linkType <= LinkType.LINK_TYPE_MAX)
					{
						XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(linkType);

						int j = 0;
						num = linkbases.size();

						Linkbase lb;

						while (j < num)
						{
							lb = (Linkbase)linkbases[j];
							changeRolesOfXBRLDocument(lb, oldRole, newRole);
							j++;
						}

						linkType++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		/// <summary>
		/// Only the XLink declarations of the document are examined for roles.
		/// </summary>
		private static void changeRolesOfXBRLDocument(XBRLDocument xbrlDoc, string oldRole, string newRole)
		{

			XLinkDeclList xlinks = xbrlDoc.XLinkDecls;

			for (int i = 0, num = xlinks.size(); i < num; i++)
			{
				XLinkDecl xlink = xlinks[i];
				changeRolesOfXLinkDecl(xlink, oldRole, newRole);
			}
		}

		private static void changeRolesOfXLinkDecl(XLinkDecl xlDecl, string oldRole, string newRole)
		{

			// The extended link's own role is replaced when it equals oldRole.
			if (XBRLUtils.equals(xlDecl.Role, oldRole))
			{
				xlDecl.Role = newRole;
			}

			LinkInformationList linkInfos = xlDecl.LinkInformationList;

			for (int i = 0, num = linkInfos.size(); i < num; i++)
			{
				LinkInformation linkInfo = linkInfos[i];

				// Both locators of each link entry, and the locator of each isolated entry below,
				// are checked against oldRole.
				changeRolesOfLocator(linkInfo.SrcLocator, oldRole, newRole);
				changeRolesOfLocator(linkInfo.DestLocator, oldRole, newRole);
			}

			IsolatedLinkInformationList isolatedLinkInfos = xlDecl.IsolatedLinkInformationList;

			for (int i = 0, num = isolatedLinkInfos.size(); i < num; i++)
			{
				IsolatedLinkInformation isolatedLinkInfo = isolatedLinkInfos[i];
				changeRolesOfLocator(isolatedLinkInfo.Locator, oldRole, newRole);
			}
		}

		private static void changeRolesOfLocator(Locator loc, string oldRole, string newRole)
		{

			// A locator's role is replaced only on an exact match with oldRole.
			if (XBRLUtils.equals(loc.Role, oldRole))
			{
				loc.Role = newRole;
			}
		}

		/// <summary>
		/// Replaces arcrole values equal to oldArcrole with newArcrole on the arcs of every link
		/// entry, in schemas and in linkbases of every link type. Isolated entries have no arc and
		/// are not visited.
		/// </summary>
		public static void changeArcrolesOfTaxonomySet(TaxonomySet taxonomySet, string oldArcrole, string newArcrole)
		{

			if (taxonomySet == null || isEmpty(oldArcrole) || isEmpty(newArcrole) || oldArcrole.Equals(newArcrole))
			{
				return;
			}

			lock (taxonomySet)
			{
				((TaxonomySetImpl)taxonomySet).Changing = true;

				try
				{
					//
					// Do change
					//

					XBRLDocumentList schemas = taxonomySet.AllSchemas;
					int i = 0;
					int num = schemas.size();

					XMLSchema schema;

					while (i < num)
					{

						schema = (XMLSchema)schemas[i];
						changeArcrolesOfXBRLDocument(schema, oldArcrole, newArcrole);
						i++;
					}

					LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;

					while (linkType <= LinkType.LINK_TYPE_MAX)
					{

						XBRLDocumentList linkbases = taxonomySet.getAllLinkbases(linkType);

						int j = 0;
						num = linkbases.size();

						Linkbase lb;

						while (j < num)
						{
							lb = (Linkbase)linkbases[j];
							changeArcrolesOfXBRLDocument(lb, oldArcrole, newArcrole);
							j++;
						}

						linkType++;
					}

				}
				finally
				{
					((TaxonomySetImpl)taxonomySet).Changing = false;
				}
			}

		}

		/// <summary>
		/// Only XLink declarations are examined for arcroles.
		/// </summary>
		private static void changeArcrolesOfXBRLDocument(XBRLDocument xbrlDoc, string oldArcrole, string newArcrole)
		{

			XLinkDeclList xlinks = xbrlDoc.XLinkDecls;

			for (int i = 0, num = xlinks.size(); i < num; i++)
			{
				XLinkDecl xlink = xlinks[i];
				changeArcrolesOfXLinkDecl(xlink, oldArcrole, newArcrole);
			}
		}

		private static void changeArcrolesOfXLinkDecl(XLinkDecl xlDecl, string oldArcrole, string newArcrole)
		{

			LinkInformationList linkInfos = xlDecl.LinkInformationList;

			for (int i = 0, num = linkInfos.size(); i < num; i++)
			{
				LinkInformation linkInfo = linkInfos[i];
				changeArcrolesOfArc(linkInfo.Arc, oldArcrole, newArcrole);
			}
		}

		/// <summary>
		/// An arc's arcrole is replaced only when it equals oldArcrole.
		/// </summary>
		private static void changeArcrolesOfArc(Arc arc, string oldArcrole, string newArcrole)
		{

			if (XBRLUtils.equals(arc.Arcrole, oldArcrole))
			{
				arc.Arcrole = newArcrole;
			}
		}

		// 
		// Util
		// 

		private static bool isEmpty(string str)
		{

			// Null and zero-length strings both count as empty, so every public guard treats them
			// the same way.
			return (str == null || str.Length == 0);
		}

		/// <summary>
		/// Copies a live attribute map into an independent ArrayList, so callers can remove or
		/// replace attributes while iterating over the copy.
		/// </summary>
		private static IList toList(XmlNamedNodeMap map)
		{
			IList list = new ArrayList();

			for (int i = 0, num = map.Count; i < num; i++)
			{
				list.Add(map.Item(i));
			}

			return list;
		}

		/// <summary>
		/// Takes the same kind of copy for a child node list, which is live and would shrink as
		/// children are removed.
		/// </summary>
		private static IList toList(XmlNodeList nodeList)
		{
			IList list = new ArrayList();

			for (int i = 0, num = nodeList.Count; i < num; i++)
			{
				list.Add(nodeList.Item(i));
			}

			return list;
		}

		/// <summary>
		/// An attribute with no owner element is left as it is. The prefix of the qualified name is
		/// kept. The old attribute is removed by local name and namespace, then one with the same
		/// value is set under newURI, prefixed when a prefix existed. Example: p:amount renamed to
		/// total becomes p:total.
		/// </summary>
		private static void replaceAttribute(XmlAttribute att, string newURI, string newName)
		{
			XmlElement elem = att.OwnerElement;

			if (elem == null)
			{
				return;
			}

			string nsURI = att.NamespaceURI;
			string name = att.LocalName;
			string value = att.Value;

			string fqName = att.Name;
			string prefix = fqName != null ? XMLUtils.getNamespacePrefix(fqName) : null;

			elem.RemoveAttribute(name, nsURI);

			if (isEmpty(prefix))
			{
				XMLUtils.SetAttribute(elem, newName, newURI, value);
			}
			else
			{
				XMLUtils.SetAttribute(elem, prefix + XBRLWords_Fields.COLON + newName, newURI, value);
			}
		}

		/// <summary>
		/// An element without a parent cannot be swapped, so null is returned. The next sibling is
		/// captured before removal so the replacement lands in the same position. InsertBefore with
		/// a null reference appends it as the last child. The new element keeps the old prefix.
		/// </summary>
		private static XmlElement replaceElement(XmlElement elem, string newURI, string newName)
		{

			XmlNode parent = elem.ParentNode;

			if (parent == null)
			{
				return null;
			}

			string fqName = elem.Name;
			string prefix = fqName != null ? XMLUtils.getNamespacePrefix(fqName) : null;
			XmlNode nextNode = elem.NextSibling;

			parent.RemoveChild(elem);

			XmlDocument doc = elem.OwnerDocument;
			XmlElement newChild;
			if (isEmpty(prefix))
			{
				newChild = doc.CreateElement(newName, newURI);
			}
			else
			{
				newChild = doc.CreateElement(prefix + XBRLWords_Fields.COLON + newName, newURI);
			}

			// Attributes and children move from the old element to the new one, so the replacement
			// carries the whole content of the original.
			moveElement(elem, newChild);

			parent.InsertBefore(newChild, nextNode);

			return newChild;
		}

		/// <summary>
		/// Each attribute is removed from the old element before it is set on the new one, because
		/// an XmlAttribute attached to one element cannot be set on another. Children are then
		/// moved one by one from a copied list, keeping their order.
		/// </summary>
		private static void moveElement(XmlElement fromElem, XmlElement toElem)
		{

			IList attrs = toList(fromElem.Attributes);

			for (int i = 0, num = attrs.Count; i < num; i++)
			{
				XmlAttribute att = (XmlAttribute)attrs[i];

				fromElem.RemoveAttributeNode(att);
				toElem.SetAttributeNode(att);
			}

			IList childs = toList(fromElem.ChildNodes);

			for (int i = 0, num = childs.Count; i < num; i++)
			{
				XmlNode child = (XmlNode)childs[i];

				fromElem.RemoveChild(child);
				toElem.AppendChild(child);
			}
		}

	}

}
