/*
 * Holds the properties of a complex type definition, which the schema reader fills through
 * internal setters and callers read through public getters, plus the built-in anyType. The content
 * is two fields kept together, a content-type code and a content model, and setContentModel(int,
 * ...) sets both in one call. Attribute uses and annotations are collected in ArrayLists while the
 * schema is built. changeToArray runs once afterwards, trimming the attribute list and compacting
 * a particle content model. Clone copies another definition field by field but gives the copy its
 * own lists, and XSCAnyType assembles its content and attribute wildcard in its constructor.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// A complex type definition: its base type and derivation method, its content (empty, a
	/// simple type, or a particle for element-only and mixed content), its attribute uses and
	/// attribute wildcard.
	/// </summary>
	public class XSCComplexTypeDefinition : XSCDataTypeDefinition
	{
		// content types
		public const int TYPE_EMPTY = 1;
		public const int TYPE_SIMPLE = 2;
		public const int TYPE_CHILDELEMENT = 3;
		public const int TYPE_MIXED = 4;
		/// <summary>
		/// The CTYPE_ names are aliases of the TYPE_ codes, so both spellings compare equal, e.g.
		/// CTYPE_ELEMENT_ONLY == TYPE_CHILDELEMENT == 3.
		/// </summary>
		public const int CTYPE_EMPTY = TYPE_EMPTY;
		public const int CTYPE_SIMPLE = TYPE_SIMPLE;
		public const int CTYPE_ELEMENT_ONLY = TYPE_CHILDELEMENT;
		public const int CTYPE_MIXED = TYPE_MIXED;

		protected internal XSCSchema m_root;
		protected internal XMLSchemaComponent m_parent;

		private string m_name;
		/// <summary>
		/// Stores an index into namespaceNameList, not the URI text: setTargetNamespace interns the
		/// string and getTargetNamespace maps the index back; until it is set the field keeps the
		/// default 0.
		/// </summary>
		private int m_namespaceURI;
		private XSCDataTypeDefinition m_baseType;
		private int m_derivationMethod;
		private int m_final;
		private int m_prohibitedSubstitutions;
		private bool m_abstract;
		/// <summary>
		/// Starts as TYPE_EMPTY, so a definition whose content is never set reports empty content
		/// together with a null content model.
		/// </summary>
		private int m_contentType = TYPE_EMPTY;
		private XMLSchemaComponent m_contentModel;
		private ArrayList m_attrUseVec = new ArrayList(10);
		private XSCWildcard m_attrWildcard;
		private ArrayList m_annotationVec = new ArrayList(2);
		private int m_buildPosition;
		/// <summary>
		/// Makes changeToArray run only once; Clone does not copy it, so a clone starts
		/// unconverted.
		/// </summary>
		private bool m_changeFlag;

		/// <summary>
		/// Builds a definition with no schema root and no parent; both can be assigned later
		/// through Root and Parent.
		/// </summary>
		internal XSCComplexTypeDefinition(NamespaceNameList namespaceNames) : this(null, null, namespaceNames)
		{
		}

		internal XSCComplexTypeDefinition(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			m_root = root;
			m_parent = parent;
		}

		internal XSCSchema Root
		{
			get { return m_root; }
			set { m_root = value; }
		}

		internal XMLSchemaComponent Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		public override string getName()
		{
			return m_name;
		}

		internal void setName(string name)
		{
			m_name = name;
		}

		public override string getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}

		internal void setTargetNamespace(string namespaceURI)
		{
			m_namespaceURI = namespaceNameList.intern(namespaceURI);
		}

		public XSCDataTypeDefinition getBaseTypeDefinition()
		{
			return m_baseType;
		}

		internal void setBaseTypeDefinition(XSCDataTypeDefinition baseType)
		{
			m_baseType = baseType;
		}

		/// <summary>DerivationMethod.EXTENSION or DerivationMethod.RESTRICTION.</summary>
		public int getDerivationMethod()
		{
			return m_derivationMethod;
		}

		internal void setDerivationMethod(int derivationMethod)
		{
			m_derivationMethod = derivationMethod;
		}

		/// <summary>Derivation methods (bits of DerivationMethod) that may not derive from this type.</summary>
		public int getFinal()
		{
			return m_final;
		}

		internal void setFinal(int final)
		{
			m_final = final;
		}

		/// <summary>Derivation methods (bits of DerivationMethod) that may not substitute this type.</summary>
		public int getProhibitedSubstitutions()
		{
			return m_prohibitedSubstitutions;
		}

		internal void setProhibitedSubstitutions(int prohibited)
		{
			m_prohibitedSubstitutions = prohibited;
		}

		public bool isAbstract()
		{
			return m_abstract;
		}

		internal void setAbstract(bool isAbstract)
		{
			m_abstract = isAbstract;
		}

		/// <summary>One of TYPE_EMPTY, TYPE_SIMPLE, TYPE_CHILDELEMENT, TYPE_MIXED.</summary>
		public int getContentType()
		{
			return m_contentType;
		}

		internal void setContentType(int contentType)
		{
			m_contentType = contentType;
		}

		/// <summary>A simple type definition for simple content, a particle otherwise, or null.</summary>
		public XMLSchemaComponent getContentModel()
		{
			return m_contentModel;
		}

		internal void setContentModel(XMLSchemaComponent contentModel)
		{
			m_contentModel = contentModel;
		}

		/// <summary>
		/// Sets the content type and the model in one step so the two stay consistent; the
		/// one-argument overload above changes only the model.
		/// </summary>
		internal void setContentModel(int contentType, XMLSchemaComponent contentModel)
		{
			m_contentType = contentType;
			m_contentModel = contentModel;
		}

		/// <summary>The attribute uses (XSCAttributeUse).</summary>
		public ArrayList getAttributeUse()
		{
			// Returns the live list, not a copy, so changes made through it affect this
			// definition; setAttributeUsePairs later replaces the list, after which a held
			// reference no longer tracks the type.
			return m_attrUseVec;
		}

		internal void addAttributeUsePair(XSCAttributeUse attrUse)
		{
			m_attrUseVec.Add(attrUse);
		}

		internal void setAttributeUsePairs(XSCAttributeUse[] attrUses)
		{
			// A null array makes the ArrayList constructor throw ArgumentNullException, unlike
			// setAnnotations, which treats null as empty.
			m_attrUseVec = new ArrayList(attrUses);
		}

		public XSCWildcard getAttributeWildcard()
		{
			return m_attrWildcard;
		}

		internal void setAttributeWildcard(XSCWildcard wildcard)
		{
			m_attrWildcard = wildcard;
		}

		internal ArrayList AnnotationsVector
		{
			get { return m_annotationVec; }
		}

		internal void addAnnotation(XSCAnnotation annotation)
		{
			// Null annotations are skipped, so an array built by getAnnotations from annotations
			// added here holds no null entries.
			if (annotation != null)
			{
				m_annotationVec.Add(annotation);
			}
		}

		internal void setAnnotations(XSCAnnotation[] annotations)
		{
			// Null resets the annotations to an empty list rather than leaving the old ones in
			// place.
			m_annotationVec = annotations == null ? new ArrayList(2) : new ArrayList(annotations);
		}

		/// <summary>The annotations, or null when there are none.</summary>
		public XSCAnnotation[] getAnnotations()
		{
			// No annotations gives null, not a zero-length array; with two annotations a fresh
			// array of length 2 is filled, so editing it leaves the list untouched.
			if (m_annotationVec.Count == 0)
			{
				return null;
			}
			XSCAnnotation[] annotations = new XSCAnnotation[m_annotationVec.Count];
			m_annotationVec.CopyTo(annotations);
			return annotations;
		}

		internal int getBuildPosition()
		{
			return m_buildPosition;
		}

		internal void setBuildPosition(int buildPosition)
		{
			m_buildPosition = buildPosition;
		}

		/// <summary>Compacts the particles of the content model once the schema is complete.</summary>
		internal void changeToArray()
		{
			if (m_changeFlag)
			{
				return;
			}
			m_changeFlag = true;
			// Drops the spare capacity left from the initial 10 slots once no more attribute uses
			// are expected.
			m_attrUseVec.TrimToSize();
			// Only particle content is compacted; simple-type content or a null model is left as
			// is.
			if (m_contentModel is XSCParticle)
			{
				((XSCParticle) m_contentModel).changeToArray();
			}
		}

		/// <summary>Copies every property of another complex type; the lists become own copies.</summary>
		internal virtual void Clone(XSCComplexTypeDefinition sc)
		{
			m_root = sc.m_root;
			m_parent = sc.m_parent;
			m_name = sc.m_name;
			m_namespaceURI = sc.m_namespaceURI;
			m_baseType = sc.m_baseType;
			m_derivationMethod = sc.m_derivationMethod;
			m_final = sc.m_final;
			m_prohibitedSubstitutions = sc.m_prohibitedSubstitutions;
			m_abstract = sc.m_abstract;
			m_contentType = sc.m_contentType;
			m_contentModel = sc.m_contentModel;
			// The lists are new, but their elements, like the content model and the wildcard, are
			// shared with the source.
			m_attrUseVec = new ArrayList(sc.m_attrUseVec);
			m_attrWildcard = sc.m_attrWildcard;
			m_annotationVec = new ArrayList(sc.m_annotationVec);
			m_buildPosition = sc.m_buildPosition;
			// The id and the attributes from other namespaces come through the base class
			// accessors.
			setId(sc.getId());
			setNonSchemaNsAttributes(sc.getNonSchemaNsAttributes());
		}
	}

	/// <summary>
	/// The ur-type anyType: mixed content of any elements and any attributes, processed laxly. It
	/// is its own base type.
	/// </summary>
	public class XSCAnyType : XSCComplexTypeDefinition, XSCUrTypeDefinition
	{
		internal XSCAnyType(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			// Names itself anyType in the XML Schema namespace and is its own base, so code
			// walking up the base chain must stop when getBaseTypeDefinition() returns the type
			// itself.
			setName(ANY_TYPE);
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			setBaseTypeDefinition(this);
			setDerivationMethod(DerivationMethod.RESTRICTION);

			// The content is a sequence holding one particle whose term is an any-namespace lax
			// wildcard, with minOccurs 0 and maxOccurs unbounded, so any number of any elements is
			// allowed, including none.
			XSCModelGroup group = new XSCModelGroup(null, this, namespaceNames);
			group.setCompositor(XSCModelGroup.SEQUENCE);
			XSCParticle particle = new XSCParticle(null, group, namespaceNames);
			XSCWildcard any = new XSCWildcard(null, particle, namespaceNames);
			any.setNamespaceConstraintType(XSCWildcard.ANY);
			any.setProcessContents(XSCWildcard.LAX);
			particle.setTerm(any);
			particle.setMinOccurs(0);
			particle.setMaxOccurs(XSCParticle.UNBOUNDED);
			group.addParticle(particle);
			// The outer particle wraps the group; its own occurrence bounds are not set here and
			// keep XSCParticle's defaults.
			XSCParticle content = new XSCParticle(null, this, namespaceNames);
			content.setTerm(group);
			setContentModel(TYPE_MIXED, content);

			// The attribute wildcard is a separate XSCWildcardOfUrType instance, not the element
			// wildcard above, so changes to one do not reach the other.
			XSCWildcard anyAttribute = new XSCWildcardOfUrType(namespaceNames);
			anyAttribute.setNamespaceConstraintType(XSCWildcard.ANY);
			anyAttribute.setProcessContents(XSCWildcard.LAX);
			setAttributeWildcard(anyAttribute);
		}
	}
}
