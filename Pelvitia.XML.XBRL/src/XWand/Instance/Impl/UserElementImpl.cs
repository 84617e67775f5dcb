/*
 * A common base for instance elements built from a schema element declaration, such as items and
 * tuples. The name, the namespace and the nil rules come from that declaration, while the
 * validator and data properties come from the owner instance's taxonomy set. Changing the id keeps
 * the owner instance's id index in step while the element is attached under that instance.
 * Footnote links are reached through the instance's footnote resource link. Duplicate detection
 * requires the same declaration and the same parent, then applies a test defined by the subclass.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	[Serializable()]
	public abstract class UserElementImpl : InstanceElementImpl, UserElement, Anchor
	{

		String id;
		ElementDecl elemDecl;
		bool nil;
		bool m_isNilSpecified;


		public abstract Pelvitia.XML.XBRL.XWand.Common.UserAttrList UserAttrs { get; }

		public virtual String Namespace
		{
			get
			{
				return elemDecl.Namespace;
			}
		}
		public virtual String Prefix
		{
			get
			{
				String ns = Namespace;
				// The prefix is whatever the owner instance maps to the declaration's namespace; a
				// null namespace gives null without any lookup.
				return (ns != null ? OwnerInstance.getNamespacePrefix(ns) : null);
			}
		}
		public virtual String Name
		{
			get
			{
				return elemDecl.Name;
			}
		}
		public virtual String Id
		{
			get
			{
				return id;
			}
			set
			{
				String newID = value;
				XBRLValidator validator = Validator;
				XBRLDataProperties xdProps = DataProperties;
				if (validator != null)
				{
					String normID = validator.validateID(newID);
					// The id is validated only when a validator exists, and the normalized form is
					// kept only if normalization is enabled.
					if (normID != null && xdProps.NormalizeValueEnabled)
					{
						newID = normID;
					}
				}
				Instance ins = OwnerInstance;
				InstanceElement root = InstanceUtils.getRootElement(this);
				// Only an element whose root is its owner instance takes part in that instance's
				// id index.
				if (root == ins)
				{
					InstanceImpl insImpl = (InstanceImpl)ins;
					// The order matters: the check runs before any change, removeUserElementId is
					// called while id still holds the old value, and addUserElementId is called
					// after the new value is stored.
					insImpl.checkUserElement(this, newID);
					insImpl.removeUserElementId(this);
					id = newID;
					insImpl.addUserElementId(this);
				}
				else
				{
					id = newID;
				}
			}
		}
		public virtual ElementDecl ElementDecl
		{
			get
			{
				return elemDecl;
			}
		}
		public virtual bool NilSpecified
		{
			get
			{
				return m_isNilSpecified;
			}
			set
			{
				m_isNilSpecified = value;
			}
		}
		public virtual AnchorType AnchorType
		{
			get
			{
				return AnchorType.ANCHOR_TYPE_USER_ELEMENT;
			}
		}
		public virtual XBRLDataProperties DataProperties
		{
			get
			{
				return TaxonomySet.DataProperties;
			}
		}
		public virtual XBRLValidator Validator
		{
			get
			{
				return TaxonomySet.Validator;
			}
		}
		protected internal virtual TaxonomySetImpl TaxonomySet
		{
			get
			{
				return (TaxonomySetImpl)OwnerInstance.TaxonomySet;
			}
		}

		public UserElementImpl(Instance instance, ElementDecl elemDecl):base(instance)
		{
			// Rejects a null declaration, one missing from its own schema's element declarations
			// (4115), one whose schema belongs to a different taxonomy set than the instance's
			// (4109), and an abstract one (4132, with the including schema's target namespace and
			// the name).
			if (elemDecl == null)
			{
				throw new System.NullReferenceException();
			}
			XMLSchema xmlSchema = elemDecl.OwnerXMLSchema;
			if (!xmlSchema.ElementDecls.contains(elemDecl))
			{
				throw new Pelvitia.XML.XBRL.XWand.Common.XBRLDataException(4115, null, null);
			}
			if (xmlSchema.OwnerTaxonomySet != instance.TaxonomySet)
			{
				throw new Pelvitia.XML.XBRL.XWand.Common.XBRLDataException(4109, null, null);
			}
			if (elemDecl.Abstract)
			{
				String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
				String ln = elemDecl.Name;
				throw new Pelvitia.XML.XBRL.XWand.Common.XBRLDataException(4132, new String[]{ns, ln}, null);
			}
			this.elemDecl = elemDecl;
			nil = false;
		}

		public virtual bool Nil
		{
			get
			{
				return nil;
			}
			set
			{
				bool nil = value;
				// Setting nil to true requires a nillable declaration and empty content. Items
				// must have no specified value, fraction numeric items must also have no numerator
				// or denominator, and tuples must have no children. Each violation throws before
				// any field changes.
				if (nil)
				{
					InstanceElementType elemType = ElementType;
					if (!ElementDecl.Nillable)
					{
						throw new Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalStateException(4163, null);
					}
					if (elemType == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM || elemType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
					{
						Item itemThis = (Item)this;
						if (itemThis.SpecifiedValue != null)
						{
							throw new Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalStateException(4164, null);
						}
						if (elemType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM)
						{
							NumericItem numItemThis = (NumericItem)itemThis;
							if (this.elemDecl.FractionItemDecl && (numItemThis.Numerator != null || numItemThis.Denominator != null))
							{
								throw new Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalStateException(4164, null);
							}
						}
					}
					if (elemType == InstanceElementType.ELEMENT_TYPE_TUPLE)
					{
						Tuple tupleThis = (Tuple)this;
						if (tupleThis.Children.size() > 0)
						{
							throw new Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalStateException(4165, null);
						}
					}
				}
				// Either value marks nil as specified, and setting false needs no checks. The
				// local nil hides the field, which is why this.nil is used here.
				this.m_isNilSpecified = true;
				this.nil = nil;
			}
		}

		public abstract bool hasUserAttrs();

		public Link getLink(LinkType linkType)
		{
			// Only the footnote link type is accepted. The element gets the instance's footnote
			// link only when it is one of that link's anchors; otherwise the result is null.
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);
			Instance ins = this.OwnerInstance;
			if (linkType == LinkType.LINK_TYPE_FOOTNOTE)
			{
				ResourceLink resLink = ins.getResourceLink(linkType);
				if (resLink.Anchors.contains(this))
				{
					return resLink;
				}
			}
			return null;
		}

		static readonly LinkModelList EMPTY_LINK_MODEL_LIST = new EmptyLinkModelListImpl();
		public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter, String role, String arcrole)
		{
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);
			ResourceLink resLink = (ResourceLink)this.getLink(linkType);
			if (resLink != null)
			{
				return resLink.getResourceModels(this, filter, role, arcrole);
			}
			else
			{
				// Without a link, the shared empty list is returned instead of null.
				return EMPTY_LINK_MODEL_LIST;
			}
		}

		public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter, String role, String arcrole, String resRole, String lang)
		{
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);
			ResourceLink resLink = (ResourceLink)this.getLink(linkType);
			if (resLink != null)
			{
				return resLink.getResourceModels(this, filter, role, arcrole, resRole, lang);
			}
			else
			{
				return EMPTY_LINK_MODEL_LIST;
			}
		}

		public virtual ResourceLinkModel addResource(LinkType linkType, Resource resource, XLinkDecl xlDecl, String arcrole, String destResRole)
		{
			if (resource == null || xlDecl == null)
			{
				// A null resource or declaration is rejected before the link type check; after
				// that the resource is added to the instance's footnote link together with this
				// element.
				throw new NullReferenceException();
			}
			LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_FOOTNOTE, LinkType.LINK_TYPE_FOOTNOTE);
			Instance ins = this.OwnerInstance;
			ResourceLink resLink = ins.getResourceLink(linkType);
			return resLink.addResource(this, resource, xlDecl, arcrole, destResRole);
		}

		public bool s_equals(XBRLComparable comparable, IDictionary compCache)
		{
			// Anything that is not a UserElement compares unequal, and the rest goes to the
			// subclass overload.
			if (comparable == null || !(comparable is UserElement))
			{
				return false;
			}
			return s_equals((UserElement)comparable, compCache);
		}

		public abstract bool isDuplicate_NPE(UserElement elem, IDictionary compCache);

		public bool p_equals(UserElement elem)
		{
			// Parents are compared by reference, so two elements under the same parent object
			// match, and so do two elements whose Parent is null.
			return elem != null && elem.Parent == this.Parent;
		}

		public virtual bool isDuplicate(UserElement elem)
		{
			return isDuplicate(elem, null);
		}

		public virtual bool isDuplicate(UserElement elem, IDictionary compCache)
		{
			// A duplicate is a different object with the very same declaration object and the same
			// parent. The cheap checks run first and short-circuit before the subclass's
			// isDuplicate_NPE decides.
			return elem != null && elem != this && elem.ElementDecl == ElementDecl && elem.p_equals(this) && isDuplicate_NPE(elem, compCache);
		}

		public override String ToString()
		{
			ElementDecl elemDecl = ElementDecl;
			if (elemDecl != null)
			{
				return "user element for " + elemDecl.ToString();
			}
			return base.ToString();
		}

		public abstract bool s_equals(UserElement param1);
		public abstract bool s_equals(UserElement param1, IDictionary param2);
	}
}
