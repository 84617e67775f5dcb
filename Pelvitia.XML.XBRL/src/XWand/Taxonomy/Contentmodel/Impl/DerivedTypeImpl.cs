using System;

using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Xsc;
using S=Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// Implementation class of <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.DerivedType">DerivedType</see>.
	/// </summary>
	[Serializable]
	public abstract class DerivedTypeImpl : DerivedTypeInt, DerivedType, AnnotationHolder, ModificationStatus
		{
		/// <summary>
		/// Holder of <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation">Annotation</see> objects.
		/// </summary>
		/// <remarks><c>AnnotationHolderImpl</c> has the default access modifier
		/// in order to be used from adjunct classes
		/// which are included in the same package.(<c>AnnotationHolderImpl</c>
		/// has default visibility.)</remarks>
		private AnnotationHolder m_annHolder;

		/// <summary>
		/// Name of this <c>DerivedType</c> instance.
		/// </summary>
		/// <remarks>This instance variable is <c>null</c>
		/// if and only if this <c>DerivedType</c> instance is an anonymous type.</remarks>
		private string m_name;

		/// <summary>
		/// Namespace URI of the type which will be derived from.
		/// </summary>
		/// <remarks>This instance variable is <c>null</c>
		/// if and only if the base type is ur-type.</remarks>
		private string m_baseNamespaceURI;

		/// <summary>
		/// Local name of the type which will be derived from.
		/// </summary>
		/// <remarks>This instance variable is <c>null</c>
		/// if and only if the base type is ur-type.</remarks>
		private string m_baseLocalName;

		/// <summary>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Common.UserAttrList">UserAttrList</see>
		/// implementation object of this class.
		/// </summary>
		private UserAttrList atts;

		/// <summary>
		/// An <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema">XMLSchema</see>
		/// implementation object including this object.
		/// </summary>
		private XMLSchema m_schema;

		/// <summary>
		/// A count of the <c>SchemaCorpus</c> accessed last time.
		/// </summary>
		/// <remarks>If the status of <see cref="m_schema">m_schema</see>
		/// or its <see cref="OwnerTaxonomySet">m_ownerTaxonomySet</see>
		/// has been changed after this variable was set, this variable value
		/// is smaller then that of current <see cref="Validator">validator</see> of its.</remarks>
		private long m_corpusCount;

		/// <summary>
		/// Internal status of the <c>SchemaCorpus</c> accessed last time.
		/// </summary>
		/// <remarks><para> 0 -- There was no correct type corresponding the
		/// <see cref="m_baseNamespaceURI">m_baseNamespaceURI</see> and
		/// <see cref="m_baseLocalName">m_baseLocalName</see>
		/// in the <c>SchemaCorpus</c> accessed last time.
		/// </para><para> 1 -- A type corresponding the
		/// <see cref="m_baseNamespaceURI">m_baseNamespaceURI</see> and
		/// <see cref="m_baseLocalName">m_baseLocalName</see>
		/// was found in a user <c>SchemaCorpus</c> in the <c>SchemaCorpus</c> accessed last time.
		/// </para><para> 2 -- A type corresponding the
		/// <see cref="m_baseNamespaceURI">m_baseNamespaceURI</see> and
		/// <see cref="m_baseLocalName">m_baseLocalName</see>
		/// was found in a standard <c>SchemaCorpus</c> in the <c>SchemaCorpus</c> accessed last time.
		/// </para></remarks>
		private short m_corpusStatus;

		/// <summary>
		/// Node ID of the <c>Type</c> node corresponding the
		/// <see cref="m_baseNamespaceURI">m_baseNamespaceURI</see> and
		/// <see cref="m_baseLocalName">m_baseLocalName</see>
		/// which is included in the <c>SchemaCorpus</c> accessed last time.
		/// </summary>
		/// <remarks>If the status of <see cref="m_schema">m_schema</see>
		/// or its <see cref="OwnerTaxonomySet">m_ownerTaxonomySet</see>
		/// has been changed after this variable was set, this variable value
		/// is smaller then that of current <see cref="Validator">validator</see> of this.</remarks>
		private int m_baseTypeNode;

		/// <summary>
		/// Implementation object of <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder">FacetHolder</see>
		/// or the object which range in which it is implemented like its sub-classes of this class,
		/// or <c>null</c> if there is not <c>Facets</c>.
		/// </summary>
		/// <remarks>Val as a matter of convenience is defined as the <c>SimpleType</c>
		/// of the structure by containing <c>FacetHolder</c>.
		/// Therefore, the range which implements <c>FacetHolder</c>
		/// serves as <c>DerivedTypeImpl</c> as a result.
		/// Moreover, because of being possible to implement, this
		/// <c>facetHolder</c> might be a object different
		/// from the inhertance relevant to this object.</remarks>
		private FacetHolderImpl facetHolder;

		/// <summary>
		/// Defining simpleType.
		/// </summary>
		private SimpleType m_simpleType;

		/// <summary>
		/// The flag which indicates whether this object has been modified or not.
		/// </summary>
		protected internal bool m_modified;

		/// <summary>
		/// <h5>NOTE: Only to be called from inside constructor.</h5>
		/// Checks whether the name of the type is valid.
		/// </summary>
		/// <param name="name"><c>Name</c> of this type.</param>
		protected internal abstract void checkName(string name);

		/// <summary>
		/// <h5>NOTE: Only to be called from inside constructor.</h5>
		/// Determines whether the given Type node can be the base type of this object or not.
		/// </summary>
		/// <param name="baseType">Node ID of the given Type node.</param>
		/// <param name="corpus">A <c>SchemaCorpus</c> which includes the given Type node.</param>
		/// <returns><c>true</c>, if the given Type node can be the base type of this object, </br>
		/// otherwise <c>false</c>.</returns>
		protected internal abstract bool acceptBaseType(int baseType, SchemaCorpus corpus);

		/// <summary>
		/// Gets the list of <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation">Annotation</see>
		/// objects. <b>The returned list is read-only</b>.
		/// (<b>If you change the contents, a undefined behavior will be occured</b>.)
		/// </summary>
		/// <value>The <c>AnnotationList</c> instance
		/// which contains <c>Annotation</c> objects held
		/// by this holder.</value>
		public virtual AnnotationList Annotations {
			get {
				return(m_annHolder.Annotations);
			}
		}

		/// <summary>
		/// Gets the namespace URI of this <c>DerivedType</c> instance.
		/// </summary>
		/// <remarks>If this <c>DerivedType</c> instance is an anonymous type, <c>null</c> is returned.
		/// Otherwise, the namespace URI is the targetNamespace of this instance's schema.
		/// Return value of this function never changed even if this instance is contained
		/// in an included or redefined schema.</remarks>
		/// <value>The namespace URI of this <c>DerivedType</c> instance.</value>
		public virtual string Namespace {
			get {
				return (m_name == null ? null : OwnerXMLSchema.getTargetNamespaceOfIncludingSchema());
			}
		}

		/// <summary>
		/// Gets the namespacePrefix corresponding with the namespace URI of this instance.
		/// </summary>
		/// <remarks>If this <c>DerivedType</c> instance is an anonymous type, <c>null</c> is returned.
		/// Otherwise, the namespacePrefix is the namespacePrefix of the targetNamespace of this instance's schema.
		/// this function do not return invalid prefix.</remarks>
		/// <value>The namespacePrefix corresponding with the namespace URI of this instance.</value>
		public virtual string Prefix {
			get {
				string ns = Namespace;
				// An anonymous type has no namespace, so no prefix is looked up.
				return(ns == null ? null : OwnerXMLSchema.getNamespacePrefix(ns));
			}
		}

		/// <summary>
		/// Gets or sets name of this <c>DerivedType</c> instance.
		/// </summary>
		/// <value>Name of this <c>DerivedType</c> instance.</value>
		/// <remarks>If this <c>DerivedType</c> instance is an anonymous type, <c>null</c> is returned.<br /><br />
		/// Set value can be null.  In this case, this instance will be an anonymous type.</remarks>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException">
		/// If the given parameter is not a valid type name with restraint of NCName;
		/// <c>XBRLIllegalArgumentException.FAILED_VALIDATION</c></exception>
		public virtual string Name {
			get {
				return(m_name);
			}
			set {
				XBRLValidator validator = Validator;
				XBRLDataProperties dprop = DataProperties;
				if (validator != null) {
					// When normalization is enabled the normalized NCName replaces the given
					// value, so checkName and the stored name both see the normalized form.
					string val = validator.validateNCName(value, false);
					if (val != null && dprop.NormalizeValueEnabled) {
						value = val;
					}
				}
				checkName(value);

				// Set modified
				string oldName = m_name;
				if (!XBRLUtils.equals(oldName, value)) {
					setModified(true);
				}

				m_name = value;
				//namespace correction
				if(dprop.AutoNSCorrectionEnabled && isModified()){
					NSChanger.changeTypeNamesOfTaxonomySet(OwnerXMLSchema.OwnerTaxonomySet, Namespace, oldName, value);
				}
			}
		}

		/// <summary>
		/// Gets namespace URI of the type which will be derived from.
		/// </summary>
		/// <value>Namespace URI of the type which will be derived from.</value>
		/// <remarks>The value is <c>null</c> if and only if the base type is ur-type.</remarks>
		public virtual string BaseNamespaceURI {
			get {
				return(m_baseNamespaceURI);
			}
		}

		/// <summary>
		/// Gets local name of the type which will be derived from.
		/// </summary>
		/// <value>Local name of the type which will be derived from.<br />
		/// The value is <c>null</c> if and only if the base type is ur-type.</value>
		public virtual string BaseLocalName {
			get {
				return(m_baseLocalName);
			}
		}

		/// <summary>
		/// Gets identifier of the SimpleType node which will be directly derived from.
		/// </summary>
		/// <value>Node ID of the SimpleType node which will be derived from.</value>
		/// <remarks>The value is <c>-1</c> if and only if the base type is not SimpleType.</remarks>
		public virtual int BaseSimpleType {
			get {
				SchemaCorpus corpus = SchemaCorpus;
				int simple = -1;
				// A 257 node is returned as is; for a 258 node only content class 1 yields a node,
				// its content type, and anything else gives -1.
				if (corpus != null && m_baseTypeNode != -1) {
					switch (corpus.getNodeType(m_baseTypeNode)) {
						case 257:
							simple = m_baseTypeNode;
							break;
						case 258:
							if (corpus.getContentClassOfComplexType(m_baseTypeNode)
								== 1) {
								simple = corpus.getContentTypeOfComplexType(m_baseTypeNode);
							}
							break;
						default:
							throw new XBRLDataException(0, new string[] {
								"Non-type node!: " + simple});
					}
				}
				return(simple);
			}
		}

		/// <summary>
		/// Gets a <see cref="Pelvitia.XML.XBRL.Xsc.SchemaCorpus">SchemaCorpus</see> including the type
		/// corresponding the <see cref="BaseNamespaceURI">BaseNamespaceURI</see> and
		/// <see cref="BaseLocalName">BaseLocalName</see> of this type.
		/// </summary>
		/// <value>A <c>SchemaCorpus</c> instance which has been set to
		/// this implementation object, or <c>null</c> if any user and/or standard <c>SchemaCorpus</c> has not been
		/// including the type corresponding <see cref="BaseNamespaceURI">BaseNamespaceURI</see> and
		/// <see cref="BaseLocalName">BaseLocalName</see>.</value>
		public virtual SchemaCorpus SchemaCorpus {
			// The cached base lookup is refreshed first, so the corpus chosen by m_corpusStatus
			// matches the current validator: 1 selects the user corpus, 2 the standard one, 0
			// gives null.
			get {
				updateSchemaCorpusIfNeeded();

				XBRLValidator validator = Validator;
				if ( null != validator )
					switch ( m_corpusStatus )
						{
						case 1: return(validator.UsrSchemaCorpus);
						case 2: return(validator.StdSchemaCorpus);
						}

				return(null);
				}
			}

		/// <summary>
		/// Gets a <see cref="Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator">XBRLValidator</see> which executes
		/// simple type validation corresponding to the owner <c>TaxonomySet</c> of the owner <c>XMLSchema</c>.
		/// </summary>
		/// <value>A <c>XBRLValidator</c> corresponding to the owner <c>TaxonomySet</c> of the owner <c>XMLSchema</c>,
		/// or <c>null</c> if it has not been set to this object.</value>
		public virtual XBRLValidator Validator {
			get {
				return (((XMLSchemaInt)m_schema).Validator);
				}
			}

		/// <summary>
		/// Gets a <see cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLDataProperties">XBRLDataProperties</see>
		/// of XBRL which this <c>FacetHolder</c> belongs to.
		/// </summary>
		/// <value>A <c>XBRLDataProperties</c> which has been set to
		/// this implementation object, or <c>null</c> if it has not been set.
		/// </value>
		public virtual XBRLDataProperties DataProperties {
			get {
				return(((XMLSchemaInt)m_schema).DataProperties);
				}
			}

		private bool Changing {
			get {
				return(((TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet).Changing);
				}
			}

		/// <summary>
		/// Gets the set of <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet">Facet</see> objects
		/// held by this object.
		/// </summary>
		/// <value>The Set of <c>Facet</c> objects held by this object.</value>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.Facets"/>
		public virtual FacetList Facets{
			get{
				FacetList facetList = null;
				if (facetHolder != null)
					facetList = facetHolder.Facets;
				else
					throw new XBRLDataException(0, new string[]{GetType().FullName});
				return facetList;
			}
		}

		/// <summary>
		/// <para>Sets the <c>enumeration</c> facets which represent a value space of the <c>DerivedType</c>
		/// implemented by this object.</para>
		/// <para>Once <c>enumeration</c> facets are set, all other <c>enumeration</c> facets set
		/// previously are removed.
		/// If the array passed from the parameter is <c>null</c> or its
		/// length is 0, this method removes all <c>enumeration</c> facets held by this object.</para>
		/// </summary>
		/// <value>The array of <c>enumeration</c> facets of the parameter <c>String</c> type.</value>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.Enumerations"/>
		public virtual string[] Enumerations{
			set{
				XMLSchema owner = OwnerXMLSchema;
				// Facets throws when this type was built without a facet holder, so enumerations
				// can only be set on such types.
				FacetList facets = Facets;

				//remove all current enums
				for (int i = facets.size()-1; i >= 0; i--) {
					if (facets.get(i) is Enumeration) {
						removeFacet(facets.get(i));
					}
				}

				// A null or empty array leaves no enumeration facets.
				for (int i = 0; value != null && i < value.Length; i++) {
					Enumeration enu = owner.createEnumeration(value[i]);
					addFacet(enu);
				}
			}
		}

		/// <summary>
		/// Gets a <see cref="Pelvitia.XML.XBRL.XWand.Common.UserAttrList">UserAttrList</see>
		/// implementation object of this class.
		/// </summary>
		/// <value>User defined attribute list handling object.</value>
		public virtual UserAttrList UserAttrs {
			get {
				return(atts);
			}
		}

		/// <summary>
		/// Gets a <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema">XMLSchema</see> instance including this object
		/// or <c>GlobalTypes</c> object which this object is a item member of.
		/// </summary>
		/// <value>A <c>XMLSchema</c> instance including this object,
		/// or <c>GlobalTypes</c> object which this object is a item member of.</value>
		public virtual XMLSchema OwnerXMLSchema {
			get {
				return(m_schema);
			}
		}

		/// <summary>
		/// The childSimpleType of this SimpleType.
		/// </summary>
		/// <value>The childSimpleType of this SimpleType.</value>
		/// <remarks>In the case where set to the instance set <c>SimpleType</c>
		/// in itself, but there are various instances during the loop, the
		/// setting doesn't set <c>Exception</c> and doesn't be performed.</remarks>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException">
		/// <c>"The network of simpleType constitutes a loop"</c>:
		/// If setting <c>SimpleType</c> to the whole network of the simpleType,
		/// but constitutes the loop and it itself doesn't include in the loop.<br></br>
		/// <c>LOADING_INCONSISTENT_WITH_CONTEXT</c>:
		/// If class of the target setting doesn't go together with the context.
		/// The context is a class of this SimpleType.<br></br></exception>
		public virtual SimpleType ChildSimpleType {
			get {
				return m_simpleType;
			}
			set {
				SimpleType simple = value;
				if (simple != null) {
					// A child simple type must belong to the same schema as this type.
					if (simple.OwnerXMLSchema != OwnerXMLSchema) {
						throw new XBRLDataException(4138);
					}
					if (simple == this) {
						throw new XBRLDataException("The network of simpleType constitutes a loop");
					}
					// The chain starting at the new child is followed; reaching this type or the
					// child itself again would form a loop, so the value is rejected before
					// anything changes.
					for (SimpleType typedef = simple.ChildSimpleType;
						 typedef != null;
						 typedef = typedef.ChildSimpleType) {
						if (typedef == simple || typedef == this) {
							throw new XBRLDataException("The network of simpleType constitutes a loop");
						}
					}
				}

				// Set modified
				if (m_simpleType != simple) {
					setModified(true);
				}
				m_simpleType = simple;
			}
		}

		/// <summary>
		/// Constructs a <c>DerivedTypeImpl</c> object
		/// in the <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl.ComplexTypeImpl">ComplexTypeImpl</see>
		/// or <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl.SimpleTypeImpl">FieldTypeDefImpl</see>
		/// constructor.
		/// </summary>
		/// <param name="schema"><see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.XMLSchema">XMLSchema</see> instance,
		/// in which will be a <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.TypeDef">TypeDef</see> instance.
		/// <c>XMLSchema</c> instance, in which this <c>TypeDef</c> instance will be.</param>
		/// <param name="hasFacets"><c>true</c> if this <c>DerivedType</c> instance has Facet(s),
		/// otherwise <c>false</c>.</param>
		/// <exception cref="System.NullReferenceException">If the <c>schema</c> parameter is <c>null</c>.</exception>
		/// <requires>precondition schema != null</requires>
		/// <effects>
		/// Constructs a <c>DerivedTypeImpl</c> instance.
		/// Initializes <see cref="M:Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.DerivedTypeImpl">this</see>
		/// so that it contains no <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet">Facet</see>
		/// and the base is <c>null</c>.
		/// If the <c>hasFacets</c> parameter is true, creates a <c>FacetHolderImpl</c> instance,
		/// otherwise <c>facets</c> is <c>null</c>
		/// </effects>
		protected internal DerivedTypeImpl(XMLSchema schema, bool hasFacets) {
			// The null check comes first so that no field is touched for a missing schema.
			if (schema == null) { throw new System.NullReferenceException(); }
			m_schema = schema;
			atts = new DerivedTypeAttrListImpl(this);

			// Information about SchemaCorpus
			m_corpusCount = 0;
			m_corpusStatus = 0;
			// Node -1 and status 0 mean no base type has been resolved yet.
			m_baseTypeNode = -1;

			// Facet holder
			facetHolder = hasFacets ? new FacetHolderImpl(this) : null;

			m_modified = false;

			// AnnotationHolder
			m_annHolder = new AnnotationHolderImpl();
		}

		/// <summary>
		/// Appends a <c>Annotation</c> object in the last
		/// of the set of <c>Annotation</c> objects held by
		/// this holder.
		/// </summary>
		/// <param name="annotation">the <c>Annotation</c> object to append, as a possibility <c>null</c>.</param>
		/// <requires>precondition annotation != null</requires>
		/// <effects>Adds the parameter <c>Annotation</c> object
		/// to the end of the set of <c>Annotation</c> objects
		/// held by this holder.
		/// If the parameter <c>Annotation</c> object
		/// is <c>null</c>, do nothing.</effects>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation"/>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.AnnotationHolder.addAnnotation"/>
		public virtual void addAnnotation(Annotation annotation) {
			m_annHolder.addAnnotation(annotation);
		}

		/// <summary>
		/// Inserts a <c>Annotation</c> object
		/// immediately before the <paramref name="ref"/> object in
		/// the set of <c>Annotation</c> objects held by
		/// this holder.
		/// </summary>
		/// <param name="annotation">the <c>Annotation</c> object to insert, as a possibility <c>null</c>.</param>
		/// <param name="ref">the object after which to insert,
		/// as a possibility <c>null</c>. If this object is <c>null</c>,
		/// the given <c>Annotation</c> object is inserted
		/// in the last of the set. If this object is not an element of
		/// the set, an exception occurs.</param>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException">
		/// If the <c>ref</c> object isn't included in <c>Annotation</c>
		/// list; <c>DELIVERED_OBJECT_DOES_NOT_EXIST_IN_LIST</c>.</exception>
		/// <requires>precondition annotation != null</requires>
		/// <requires>precondition ref == null || annotations.contains(ref) == true</requires>
		/// <effects>Inserts the parameter <c>Annotation</c> object
		/// immediately before the parameter <c>ref</c> object in the set of
		/// <c>Annotation</c> objects held by this holder.
		/// If the parameter <c>Annotation</c> object
		/// is <c>null</c>, do nothing.
		/// If the parameter <c>ref</c> object is <c>null</c>,
		/// adds the given <c>Annotation</c> object to the
		/// end of the set of <c>Annotation</c> objects
		/// held by this holder.</effects>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation"/>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.AnnotationHolder.insertAnnotation"/>
		public virtual void insertAnnotation(Annotation annotation, Annotation @ref) {
			m_annHolder.insertAnnotation(annotation, @ref);
		}

		/// <summary>
		/// Removes the given <c>Annotation</c> object from the
		/// set of <c>Annotation</c> objects held by this holder.
		/// </summary>
		/// <param name="annotation">the <c>Annotation</c> object to remove, as a possibility <c>null</c>.</param>
		/// <requires>precondition annotations.contains(annotation) == true</requires>
		/// <effects>Removes the parameter <c>Annotation</c> object
		/// from the set of <c>Annotation</c> objects held by this holder.
		/// If the set does not contain the given <c>Annotation</c> object,
		/// returns <c>false</c>.</effects>
		/// <returns><c>true</c> if the given <c>Annotation</c> object
		/// is an element of the set of <c>Annotation</c> objects held
		/// by this holder, otherwise <c>false</c>.</returns>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Annotation"/>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.AnnotationHolder.removeAnnotation"/>
		public virtual bool removeAnnotation(Annotation annotation) {
			return(m_annHolder.removeAnnotation(annotation));
		}

		/// <summary>
		/// Updates status of <see cref="Pelvitia.XML.XBRL.Xsc.SchemaCorpus">SchemaCorpus</see>
		/// if <see cref="Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator">XBRLValidator</see> which executes
		/// simple type validation of the <see cref="OwnerXMLSchema">OwnerXMLSchema</see>
		/// corresponding to the owner <c>TaxonomySet</c> of the <c>OwnerXMLSchema</c>
		/// has been varied.
		/// </summary>
		/// <remarks>This function is called before access to the object accessed from <c>SchemaCorpus</c>
		/// in this class.</remarks>
		public void updateSchemaCorpusIfNeeded(){
			XBRLValidator validator = this.Validator;
			if ( null != validator ) {
				lock ( validator ) {
					// The cached base node is reused until the validator's CorpusCount changes;
					// any change to the loaded schemas forces a new lookup.
					if (m_corpusCount != validator.CorpusCount) {
						SchemaCorpus corpus = validator.UsrSchemaCorpus;
						m_corpusStatus = 1;
						int baseType = XBRLValidator.getBaseType(m_baseNamespaceURI, m_baseLocalName, corpus);
						// A null local name means the ur-type, so there is no fallback to the
						// standard corpus and no base node is kept.
						if (baseType == -1 && m_baseLocalName != null) {
							corpus = validator.StdSchemaCorpus;
							m_corpusStatus = 2;
							baseType = XBRLValidator.getBaseType(m_baseNamespaceURI, m_baseLocalName, corpus);
							if (baseType == -1) {
								m_corpusStatus = 0;
							}
						}
						m_baseTypeNode = baseType;
						m_corpusCount = validator.CorpusCount;
					}
				}
			} else {
				// Without a validator no corpus can be reached, so the cached node and status are
				// cleared and SchemaCorpus returns null.
				m_corpusStatus = 0;
				m_baseTypeNode = -1;
			}
		}

		/// <summary>
		/// Set the namespace URI and local name of the base type of this object.
		/// </summary>
		/// <param name="namespaceURI">Namespace URI of the base.</param>
		/// <param name="localName">Local name of the base.</param>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException">
		/// If the given parameter is not a valid string(restriction is anyURI) in XBRLData;
		/// <c>FAILED_VALIDATION</c><br></br>
		/// If the given parameter is under XBRL Specification reservation
		/// (Only used the local name of Standard);
		/// <c>RESERVATION_Of_XBRL_SPECIFICATION</c></exception>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException">
		/// If the given type(parameter) is impossible to estabilish a logically
		/// consistent taxonomy;
		/// <c>IMPOSSIBLE_TO_ESTABLISH_LOGICALLY_CONSISTENT_TAXONOMY</c></exception>
		public void setBase(string namespaceURI, string localName) {
			// Namespaces for which XBRLStringManager.isPhNsURI holds are rejected before any state
			// is read or changed, so a failure here leaves the base type untouched.
			if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI)) {
				string[] msgParams = {namespaceURI};
				throw new XBRLIllegalArgumentException(
					4118, msgParams);
			}

			int baseType = -1;
			short corpusStatus = 0;
			// The previous base name, node and corpus status are captured so they can be put back
			// if facet validation fails against the new base.
			string oldNamespaceURI = m_baseNamespaceURI;
			string oldLocalName = m_baseLocalName;
			int oldBaseType = m_baseTypeNode;
			short oldCorpusStatus = m_corpusStatus;
			XBRLValidator vali = Validator;
			XBRLDataProperties props = DataProperties;

			if (vali != null) {
				string nsURI = vali.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
				if (nsURI != null && props.NormalizeValueEnabled) {
					namespaceURI = string.Intern(nsURI);
				}
				string lName = vali.validateNCName(localName);
				if (lName != null && props.NormalizeValueEnabled) {
					localName = string.Intern(lName);
				}

				//Check the existence of the base type.
				string ns = Utils.getNonNullString(namespaceURI);
				if (localName != null) {
					// The existence and scope checks are skipped while the owner taxonomy set
					// reports Changing, because during such a batch the base type may not be
					// resolvable yet.
					if (!Changing && !isDefinedAsType(ns, localName)) {
						throw new XBRLDataException(4180,
							new string[] {namespaceURI, localName});
					}
					// XBRL standard namespaces are exempt from the scope check; any other
					// namespace must be in scope for the owner schema.
					if (!Changing && !XBRLStringManager.isXbrlStdNsURI(ns) && XMLSchemaUtils.isOutOfScope(OwnerXMLSchema, ns)) {
						throw new XBRLDataException(4180,
							new string[] {namespaceURI, localName});
					}
					// The user corpus is searched first and the standard corpus only on a miss;
					// status 0 with node -1 means neither holds the type.
					SchemaCorpus corpus = vali.UsrSchemaCorpus;
					corpusStatus = 1;
					if ((baseType = XBRLValidator.getBaseType(namespaceURI, localName, corpus)) == -1) {
						corpus = vali.StdSchemaCorpus;
						corpusStatus = 2;
						if ((baseType = XBRLValidator.getBaseType(namespaceURI, localName, corpus)) == -1) {
							corpusStatus = 0;
						}
					}
					// acceptBaseType is consulted only when a node was found, so an unresolved
					// base is accepted here and left to later lookups.
					if (!Changing && baseType != -1 && !acceptBaseType(baseType, corpus)) {
						throw new XBRLDataException(
							4210,
							new string[] {namespaceURI, localName}, new object[] {this});
					}
				}
			}

			// Check whether the base type has been modified.
			if (!XBRLUtils.equals(m_baseNamespaceURI, namespaceURI) || !XBRLUtils.equals(m_baseLocalName, localName)) {
				setModified(true);
			}

			// Execute validation of facets after temporarily setting new base type.
			// Reset to the original if an exception occurs.
			lock(this){
				m_baseNamespaceURI = namespaceURI;
				m_baseLocalName = localName;
				m_baseTypeNode = baseType;
				m_corpusStatus = corpusStatus;
				try {
					if (facetHolder != null) {
						facetHolder.validateFacets(true);
					}
					if (vali != null) {
						// The corpus count is recorded only after validation succeeds, so the
						// lookup just done counts as current and updateSchemaCorpusIfNeeded will
						// not repeat it.
						m_corpusCount = vali.CorpusCount;
					}
				} catch (XBRLDataException e) {
					m_baseNamespaceURI = oldNamespaceURI;
					m_baseLocalName = oldLocalName;
					m_baseTypeNode = oldBaseType;
					m_corpusStatus = oldCorpusStatus;
					throw e;
				}
			}
		}

		private bool isDefinedAsType(string @namespace, string name) {
			// A missing namespace or name is never reported as a defined type.
			if (@namespace == null || name == null) {
				return false;
			}
			XBRLValidator vali = Validator;
			if (vali != null) {
				if (vali.isDefinedAsType(@namespace, name)) {
					return true;
				}
			}
			XMLSchema schema = OwnerXMLSchema;
			// The owner taxonomy set is searched first; a schema not yet listed in AllSchemas is
			// searched from itself and its descendants instead.
			TaxonomySet tSet = schema.OwnerTaxonomySet;
			XMLSchema ns = tSet.getXMLSchema(@namespace);
			if (ns == null && !tSet.AllSchemas.contains(schema)) {
				ns = schema.getDescendantOrSelfSchema(@namespace);
			}
			if (ns != null) {
				SimpleType typTmp = XMLSchemaUtils.getMergedSimpleTypeByName(ns, name);
				if (typTmp != null) {
					return true;
				}
				ContentType comTyp = XMLSchemaUtils.getMergedContentTypeByName(ns, name);
				if (comTyp != null) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Appends the specified <c>Facet</c> in the last
		/// of the list of <c>Facet</c>s held by this object.
		/// </summary>
		/// <param name="facet">the <c>Facet</c> object to be added, as a possibility <c>null</c>.</param>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException">
		/// If <c>SimpleType</c> isn't able to execute <c>Facet</c>;
		/// <c>ILLEGAL_FACET_SET</c></exception>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet"/>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.addFacet"/>
		public void addFacet(Facet facet) {
			if (facetHolder != null)
				facetHolder.addFacet(facet);
			else
				throw new XBRLDataException(0, new string[]{GetType().FullName});
		}

		/// <summary>
		/// Inserts the specified <c>Facet</c> immediately before
		/// the <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet">Facet</see>
		/// which is set as an argument in a <see cref="Pelvitia.XML.XBRL.XWand.Common.FacetList">FacetList</see> held by this object.
		/// </summary>
		/// <param name="facet">the <c>Facet</c> object to be added, as a possibility <c>null</c>.</param>
		/// <param name="ref">the object after which to insert,
		/// as a possibility <c>null</c>. If this object is <c>null</c>,
		/// the given <c>Facet</c> object is inserted
		/// in the last of the list. If this object is not an element of
		/// the list, an exception occurs.</param>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException">
		/// If <c>SimpleType</c> isn't able to execute <c>Facet</c>;
		/// <c>ILLEGAL_FACET_SET</c></exception>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException">
		/// If the given <c>ref</c> isn't in <c>FacetList</c>;
		/// <c>DELIVERED_OBJECT_DOES_NOT_EXIST_IN_LIST</c></exception>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet"/>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.insertFacet"/>
		public void insertFacet(Facet facet, Facet @ref) {
			if (facetHolder != null)
				facetHolder.insertFacet(facet, @ref);
			else
				throw new XBRLDataException(0, new string[]{GetType().FullName});
		}

		/// <summary>
		/// Removes the specified <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet">Facet</see> from a
		/// <see cref="Pelvitia.XML.XBRL.XWand.Common.FacetList">FacetList</see> held by this object.
		/// </summary>
		/// <param name="facet">the <c>Facet</c> object to remove, as a possibility <c>null</c>.</param>
		/// <requires>precondition facets != null</requires>
		/// <effects>Removes the parameter <c>Facet</c> object
		/// from the <c>FacetList</c> held by this object.
		/// If the list does not contain the given <c>Facet</c> object,
		/// returns <c>false</c>.</effects>
		/// <returns><c>true</c> if the given <c>Facet</c> object
		/// is an element of the set of <c>Facet</c> objects held
		/// by this object, otherwise <c>false</c>.</returns>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet"/>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.removeFacet"/>
		public bool removeFacet(Facet facet) {
			if (facetHolder != null)
				return facetHolder.removeFacet(facet);
			else
				throw new XBRLDataException(0, new string[]{"removeFacet() not supported in '" + GetType().ToString() + "'."});
		}

		/// <summary>
		/// Checks the validity of the <c>Facet</c>s and their values
		/// held by this object.
		/// </summary>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.XBRLDataException">
		/// If the validation of <c>Facet</c> isn't succeeded;
		/// <c>FACET_VALIDATION_FAILED</c><br></br>
		/// If a few <c>Facet</c>s in the list can't co-occur;
		/// <c>FACET_CO-OCCURENCE_RESTRICTION_FAILED</c></exception>
		/// <requires>precondition facets != null</requires>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Facet"/>
		/// <see cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetHolder.checkFacets"/>
		public void checkFacets() {
			if (facetHolder != null) {
				facetHolder.validateFacets(false);
				FacetListImpl facets = (FacetListImpl)facetHolder.Facets;
				facets.checkCoOccurrence();
				facets.checkRelativeConstraints(this);
			}
		}

		public virtual bool isDescendantOrSelfTypeOf(string @namespace, string name) {
			if (name == null) {
				// A null name is rejected at once; a null namespace is allowed and compared as
				// null.
				throw new System.NullReferenceException();
			}
			return isDescendantOrSelfTypeOf(@namespace, name, new S.HashSetSupport());
		}

		public virtual bool isDescendantOrSelfTypeOf(string @namespace, string name, S.HashSetSupport path) {
			// The path set stops the walk at a type already visited, so a cycle in base types
			// gives false instead of endless recursion.
			if (path.Contains(this)) {
				return false;
			}
			path.Add(this);
			if (XBRLUtils.equals(name, Name) && XBRLUtils.equals(@namespace, Namespace)) {
				return true;
			} else if (m_baseNamespaceURI == null || m_baseLocalName == null) {
				return false;
			} else if (XBRLUtils.equals(name, m_baseLocalName) && XBRLUtils.equals(@namespace, m_baseNamespaceURI)) {
				return true;
			} else {
				TaxonomySetImpl tSet = (TaxonomySetImpl)OwnerXMLSchema.OwnerTaxonomySet;
				XBRLValidator vali = Validator;
				// The validator's corpus is used only while the taxonomy set is unmodified; after
				// edits the base chain is followed through the type objects instead.
				if (vali != null && !tSet.isModified()) {
					lock (vali) {
						return vali.isDefinedAsDescendantOrSelfType(m_baseNamespaceURI, m_baseLocalName, @namespace, name);
					}
				} else {
					DerivedTypeInt baseT = (DerivedTypeInt)XMLSchemaUtils.getType(tSet, m_baseNamespaceURI, m_baseLocalName);
					return baseT != null ? baseT.isDescendantOrSelfTypeOf(@namespace, name, path) : false;
				}
			}
		}

		public virtual bool isModified() {
			return isModified(null);
		}
		/// <summary>
		/// Returns <c>true</c> if the definition of this object and subordinates
		/// were modified.
		/// Even if the modified flag of this object is not set,
		/// this method returns <c>true</c> when updates on other objects member to this object
		/// are detected, and changes the updates to this object on status.
		/// Usually, to call this method is equivalent to <c>TaxonomySet.isModified</c>.
		/// </summary>
		public virtual bool isModified(S.SetSupport procSet){
			XMLSchema oSchema = OwnerXMLSchema;
			TaxonomySetImpl ts = (TaxonomySetImpl)oSchema.OwnerTaxonomySet;
			// An unmodified taxonomy set is taken to mean nothing below it changed, so no further
			// checks run.
			if (! ts.isModified(procSet)) {
				return false;
			} else if (m_modified) {
				return true;
			} else if (XMLSchemaUtils.isModified(facetHolder, procSet)) {
				setModified(true);
				return true;
			} else if (XMLSchemaUtils.isModified(m_simpleType, procSet)) {
				setModified(true);
				return true;
			} else if (XMLSchemaUtils.isTypeModified(OwnerXMLSchema.OwnerTaxonomySet,BaseNamespaceURI, BaseLocalName)){
				setModified(true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets or unsets the modified flag of this object and subordinates.
		/// </summary>
		public virtual void setModified(bool modified) {
			setModified(modified, null);
		}
	
		/// <summary>
		/// Sets or unsets the modified flag of this object and subordinates.
		/// </summary>
		public virtual void setModified(bool modified, S.SetSupport procSet) {
			// Raising a flag that is already set does nothing; clearing always goes on to the
			// parts.
			if (modified && modified == m_modified) {
				return;
			}
			XMLSchema oSchema = OwnerXMLSchema;
			TaxonomySetImpl tSet = (TaxonomySetImpl)oSchema.OwnerTaxonomySet;
			// Flag changes are ignored while the taxonomy set is loading, so building a taxonomy
			// does not mark it modified.
			if (tSet.isLoading()) {
				return;
			}
			m_modified = modified;
			// Raising the flag goes up to the owning schema; clearing it goes down to the facets
			// and the child simple type.
			if (modified) {
				XMLSchemaUtils.setModified(oSchema, true, procSet);
			} else {
				XMLSchemaUtils.setModified(facetHolder, modified, procSet);
				XMLSchemaUtils.setModified(m_simpleType, modified, procSet);
			}
		}
	
		public override string ToString() {
			string ns = Utils.getNonNullString(Namespace);
			string name = Utils.getNonNullString(Name);
	
			// An anonymous type falls back to the default object text; a named one prints as
			// {namespace}name, with an empty namespace written as {}.
			if (name.Length > 0)
				return "{" + ns + "}" + name;
			else
				return base.ToString();
		}
	}
}
