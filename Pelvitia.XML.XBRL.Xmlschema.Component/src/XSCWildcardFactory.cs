/*
 * Builds XSCWildcard components while the schema parser reads an any or anyAttribute element.
 * createParticle or createAnyAttr pushes this factory as the reader's content handler and sorts
 * the element's attributes into recognised ones, errors and foreign-namespace extras. It then
 * calls create, which turns the stored namespace and processContents strings into the wildcard's
 * constraint. Child elements arrive at startElement, which accepts one annotation and sends
 * anything else to the null content handler. Per-element strings live in fields, so reset must run
 * before the factory is reused, and makeClone copies a wildcard with an annotation of its own.
 */
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// <p>This is an internal class for the XMLSchemaParser. This creates
	/// XSCWildcard instances.</p>
	/// </summary>
	public class XSCWildcardFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// The wildcard under construction. It is null after a particle with both minOccurs and
		/// maxOccurs 0, which makes startElement skip the children.
		/// </summary>
		private XSCWildcard			m_wildcard;

		private XMLSchemaParsingContext	m_context;
		private string			m_elemName;
		private const string		ANY_ATTRVAL = "##any";
		private const string		OTHER_ATTRVAL = "##other";
		private const string		TGTNMSPACE_ATTRVAL = "##targetNamespace";
		private const string		LOCAL_ATTRVAL = "##local";
		private const int			CONTENT_NOT_SPECIFIED = 0;
		private const int			CONTENT_ANNOTATION = 1;
		private const int			NOT_SPECIFIED = 0;
		private const int			TARGETNAMESPACE = 1;
		private const int			LOCAL = 2;
		private const int			WHITESPACE_COLLAPSE = 4;
		private const short		ERR_ANNOTATION_DUPLICATED = 5896;
		private const short		ERR_INVALID_ATTRIBUTE = 5929;
		private const short		ERR_INVALID_ATTRIBUTE_VALUE = 5931;
		private const short		ERR_EMPTY_ATTRIBUTE_VALUE = 5932;
		private const short		ERR_MAX_OCCURS_TOO_SMALL = 6062;
		private const short		ERR_MAX_OCCURS_NOT_INTEGER = 6063;
		private const short		ERR_MIN_OCCURS_TOO_LARGE = 6083;
		private const short		ERR_MIN_OCCURS_NOT_INTEGER = 6084;
		private const short		ERR_UNEXPECTED_ELEMENT = 6120;
		private const short		ERR_ANY_NOT_ALONE = 6179;
		private const short		ERR_OCCURS_NOT_ALLOWED = 6180;
		private const short		ERR_OTHER_NOT_ALONE = 6181;
		private const short		ERR_INVALID_PROCESS_CONTENTS = 6182;
		/// <summary>
		/// Records whether an annotation child has been seen, so that a second one is reported as
		/// duplicated.
		/// </summary>
		private int				m_contentExist;
		/// <summary>
		/// A copy of the wildcard element's attributes, passed on to the annotation factory when an
		/// annotation child is read.
		/// </summary>
		private Attributes		m_attributes;
		private XSCAnnotationFactory	m_annotationFactory;
		private const string		PROCESSCONTENTS_ATTR = "processContents";

		/// <summary>
		/// Raw attribute strings are held here until the occurs checks or create read them; reset
		/// clears them.
		/// </summary>
		private string			m_maxOccurs = null; // default value is "1".
		private string			m_minOccurs = null; // default value is "1".
		private string			m_namespace = null;
		private string			m_procCont = null;

		/**
		 * Creates an XSCWildcardFactory.
		 */
		public XSCWildcardFactory()
		{
			InitBlock();
		}
		private void InitBlock()
		{
			m_contentExist=CONTENT_NOT_SPECIFIED;
		}

		/// <summary>
		/// Creates an XSCWildcard from an anyAttribute element.
		/// </summary>
		public XMLSchemaComponent createAnyAttr(XMLSchemaParsingContext context, Attributes atts,
			XMLSchemaComponent parent)
		{
			m_context = context;
			// Registering this handler lets the anyAttribute element's child elements reach
			// startElement below.
			push(context.m_reader, this);
			m_elemName = "anyAttribute";
			int len = atts.getLength();
			string id = null;
			Attributes anyAttrs = null;
			// Attributes with a null URI are skipped and schema-namespace attributes are errors.
			// Unqualified attributes are recognised by local name, and any other namespace is kept
			// as a non-schema attribute on the wildcard.
			for (int i=0; i<len;i++) {
				string uri = atts.getURI(i);
				if (uri==null){
				}
				else if (uri.Equals(XMLSchemaConstants.Schema_NamespaceURI)){
					m_context.m_parser.OnError(ERR_INVALID_ATTRIBUTE,
											 new string[]{ atts.getQName(i) , "anyAttribute"},
											 m_context.m_locator);
				}
				else if (uri.Equals("")) { // unqualified attribute
					string localName=atts.getLocalName(i);
					if (localName.Equals("id")) {
						id = context.checkIdAttribute(atts.getValue(i) , m_elemName , context.namespaceNameList.idTypeInstance);
					}
					else if (localName.Equals("maxOccurs")) {
						// anyAttribute takes no occurrence bounds, so maxOccurs and minOccurs are
						// only reported, never stored.
						context.m_parser.OnError(ERR_OCCURS_NOT_ALLOWED,
												new string[]{"maxOccurs"},
												context.m_locator);
					}
					else if (localName.Equals("minOccurs")) {
						context.m_parser.OnError(ERR_OCCURS_NOT_ALLOWED,
												new string[]{"minOccurs"},
												context.m_locator);
					}
					else if (localName.Equals("namespace")) {
						m_namespace = atts.getValue(i);
					}
					else if (localName.Equals(PROCESSCONTENTS_ATTR)) {
						m_procCont = atts.getValue(i);
					}
					else{
						context.m_parser.OnError(ERR_INVALID_ATTRIBUTE,
												new string[]{ atts.getLocalName(i) , m_elemName},
												context.m_locator);
					}
				}
				else { //other namespace
					if (anyAttrs==null)
						anyAttrs = new Attributes();
					anyAttrs.addAttribute(uri , atts.getLocalName(i) , atts.getQName(i) , atts.getType(i) , atts.getValue(i) );
				}
			}
			// create reads the m_namespace and m_procCont values set by the loop above, so it has
			// to run after that loop.
			if (create(context, atts, parent) == null)
				return null;
			if (id != null)
				m_wildcard.setId(id);
			if (anyAttrs!=null&&m_wildcard!=null)
				m_wildcard.setNonSchemaNsAttributes(anyAttrs);
			return m_wildcard;
		}

		/// <summary>
		/// Creates an XSCParticle whose term is an XSCWildcard from an any element.
		/// </summary>
		public XMLSchemaComponent createParticle(XMLSchemaParsingContext context, Attributes atts,
			XMLSchemaComponent parent)
		{
			m_context = context;
			push(context.m_reader, this);
			m_elemName = "any";
			int len = atts.getLength();
			string id = null;
			Attributes anyAttrs = null;
			for (int i=0; i<len; i++) {
				string uri=atts.getURI(i);
				if (uri==null) {
				}
				else if (uri.Equals(XMLSchemaConstants.Schema_NamespaceURI)) {
					m_context.m_parser.OnError(ERR_INVALID_ATTRIBUTE,
											 new string[]{ atts.getQName(i) , "any"},
											 m_context.m_locator);
				}
				else if (uri.Equals("")) { // unqualified attribute
					string localName=atts.getLocalName(i);
					if (localName.Equals("id")) {
						id = context.checkIdAttribute(atts.getValue(i) , m_elemName , context.namespaceNameList.idTypeInstance);
					}
					else if (localName.Equals("maxOccurs")) {
						// Unlike for anyAttribute, the bounds are stored here and checked once all
						// attributes have been read.
						m_maxOccurs = atts.getValue(i);
					}
					else if (localName.Equals("minOccurs")) {
						m_minOccurs = atts.getValue(i);
					}
					else if (localName.Equals("namespace")) {
						m_namespace = atts.getValue(i);
					}
					else if (localName.Equals(PROCESSCONTENTS_ATTR)) {
						m_procCont = atts.getValue(i);
					}
					else{
						context.m_parser.OnError(ERR_INVALID_ATTRIBUTE,
												new string[]{ atts.getLocalName(i) , m_elemName},
												context.m_locator);
					}
				}
				else { //other namespace
					if (anyAttrs==null)
						anyAttrs = new Attributes();
					anyAttrs.addAttribute(uri , atts.getLocalName(i) , atts.getQName(i) , atts.getType(i) , atts.getValue(i) );
				}
			}

			XSCParticle particle = new XSCParticle(context.m_root, parent, context.namespaceNameList);

			// minOccurs
			int minOccurs = 1;
			if (m_minOccurs!=null) {
				// An empty value keeps the default of 1. Otherwise the value is normalised,
				// falling back to "1" after the validation error is reported, and then parsed; a
				// value int.Parse cannot hold is also reported and becomes 1.
				m_minOccurs = m_minOccurs.Trim();
				if (m_minOccurs.Length == 0) {
					context.m_parser.OnError(ERR_EMPTY_ATTRIBUTE_VALUE,
											new string[]{m_elemName, "minOccurs"},
											context.m_locator);
				}
				else {
					try {
						m_minOccurs = context.validateNonNegativeIntegerXMLRepresentation(m_minOccurs);
					}catch(XMLSchemaException e) {
						context.m_parser.OnError(ERR_INVALID_ATTRIBUTE_VALUE,
												 new string[]{m_elemName, "minOccurs", m_minOccurs},
												 context.m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, context.m_locator);
						m_minOccurs = "1";
					}
					try {
						minOccurs = int.Parse(m_minOccurs);
					}
					catch(System.FormatException) {
						context.m_parser.OnError(ERR_MIN_OCCURS_NOT_INTEGER , new string[]{m_elemName} , context.m_locator);
						minOccurs = 1;
					}
					catch(System.OverflowException) {
						context.m_parser.OnError(ERR_MIN_OCCURS_NOT_INTEGER , new string[]{m_elemName} , context.m_locator);
						minOccurs = 1;
					}
				}
			}

			// maxOccurs
			int maxOccurs = 1;
			if (m_maxOccurs!=null) {
				m_maxOccurs=m_maxOccurs.Trim();
				if (m_maxOccurs.Length == 0) {
					context.m_parser.OnError(ERR_EMPTY_ATTRIBUTE_VALUE,
											new string[]{m_elemName, "maxOccurs"},
											context.m_locator);
				}
				else if (m_maxOccurs.Equals("unbounded")) {
					// "unbounded" maps straight to XSCParticle.UNBOUNDED without any parsing.
					maxOccurs = XSCParticle.UNBOUNDED;
				}
				else {
					try {
						m_maxOccurs = context.validateNonNegativeIntegerXMLRepresentation(m_maxOccurs);
					}catch(XMLSchemaException e) {
						context.m_parser.OnError(ERR_INVALID_ATTRIBUTE_VALUE,
												 new string[]{m_elemName, "maxOccurs", m_maxOccurs},
												 context.m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, context.m_locator);
						m_maxOccurs = "1";
					}
					try {
						maxOccurs = int.Parse(m_maxOccurs);
					}
					catch(System.FormatException) {
						context.m_parser.OnError(ERR_MAX_OCCURS_NOT_INTEGER , new string[]{m_elemName} , context.m_locator);
						maxOccurs = 1;
					}
					catch(System.OverflowException) {
						context.m_parser.OnError(ERR_MAX_OCCURS_NOT_INTEGER , new string[]{m_elemName} , context.m_locator);
						maxOccurs = 1;
					}
				}
			}

			if (minOccurs != 0 || maxOccurs != 0) { // check both minOccurs and maxOccurs are not '0'.
				// Only a non-negative maxOccurs is compared with minOccurs.
				if (maxOccurs >= 0) {
					// Resets the bound that was given explicitly. minOccurs="1" maxOccurs="0"
					// resets max to 1, minOccurs="3" maxOccurs="0" resets both, and minOccurs="5"
					// maxOccurs="2" resets min. A lone minOccurs="4" resets min, and a lone
					// maxOccurs="0" resets max.
					if (minOccurs > maxOccurs) {
						if (m_maxOccurs!=null && m_minOccurs!=null){
							if (minOccurs==1) { // minOccurs is default value
								context.m_parser.OnError(ERR_MAX_OCCURS_TOO_SMALL , new string[]{m_elemName} , context.m_locator);
								maxOccurs = 1;
							}
							else if (maxOccurs==0 && minOccurs>1) {
								context.m_parser.OnError(ERR_MAX_OCCURS_TOO_SMALL , new string[]{m_elemName} , context.m_locator);
								minOccurs = 1;
								maxOccurs = 1;
							}
							else {
								context.m_parser.OnError(ERR_MIN_OCCURS_TOO_LARGE , new string[]{m_elemName} , context.m_locator);
								minOccurs = 1;
							}
						}
						else if (m_minOccurs!=null) {
							context.m_parser.OnError(ERR_MIN_OCCURS_TOO_LARGE , new string[]{m_elemName} , context.m_locator);
							minOccurs = 1;
						}
						else if (m_maxOccurs!=null) {
							context.m_parser.OnError(ERR_MAX_OCCURS_TOO_SMALL , new string[]{m_elemName} , context.m_locator);
							maxOccurs = 1;
						}
					}
				}
			}
			try {
				// If setMinOccurs throws, setMaxOccurs is skipped, and the error is reported with
				// the element name.
				particle.setMinOccurs(minOccurs);
				particle.setMaxOccurs(maxOccurs);
			}catch(XMLSchemaException e) {
				context.m_parser.OnError(e.ErrorCode, new string[]{ m_elemName }, context.m_locator);
			}


			// A 0..0 particle is returned without a term. create is never called, so m_wildcard
			// stays null and startElement ignores the children.
			if (minOccurs == 0 && maxOccurs == 0) {
				m_wildcard = null; // delete this particle from schema component tree
				return particle;
			}

			// create's wildcard becomes the particle's term; m_wildcard holds the same instance,
			// which receives the id and the foreign attributes.
			particle.setTerm((XSCWildcard)this.create(context, atts, parent));
			if (id != null)
				m_wildcard.setId(id);
			if (anyAttrs!=null&&m_wildcard!=null)
				m_wildcard.setNonSchemaNsAttributes(anyAttrs);

			return particle;
		}

		/// <summary>
		/// Creates an XSCWildcard from the namespace and processContents attributes.
		/// </summary>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts,
			XMLSchemaComponent parent)
		{
			// Every call makes a new wildcard, replacing any earlier one held in m_wildcard.
			m_wildcard = new XSCWildcard(context.m_root, parent, context.namespaceNameList);
			if (atts.getLength()>0) {
				m_attributes = new Attributes(atts);
			}
			if (m_namespace == null) {
				// default value is ##any
				m_wildcard.setNamespaceConstraint(XSCWildcard.ANY , (int[]) null);
			}
			else {
				int counter = 0;
				Tokenizer tokenizer = new Tokenizer(m_namespace);
				int size = tokenizer.Count;
				// A namespace attribute with no tokens gives an empty NAMESPACES list, which no
				// namespace can match.
				if (size == 0) {
					m_wildcard.setNamespaceConstraint(XSCWildcard.NAMESPACES , new string[0]);
				}
				else {
					int hasANY_OR_OTHER = 0;//NOT_SPECIFIED
					ArrayList valueList = new ArrayList(10);
					string token = null;
					// ##any and ##other end the scan at once, with an error if other tokens are
					// present: "urn:a ##any" still gives ANY.
					while (tokenizer.HasMoreTokens()) {
						token = tokenizer.NextToken();
						if (token.Equals(ANY_ATTRVAL)) {
							hasANY_OR_OTHER = XSCWildcard.ANY;
							if (size > 1)
								context.m_parser.OnError(ERR_ANY_NOT_ALONE,context.m_locator);
							break;
						}
						else if (token.Equals(OTHER_ATTRVAL)) {
							hasANY_OR_OTHER = XSCWildcard.NOT;
							if (size > 1)
								context.m_parser.OnError(ERR_OTHER_NOT_ALONE,context.m_locator);
							break;
						}
						else if (token.Equals(TGTNMSPACE_ATTRVAL)) {
							// ##targetNamespace adds the context's target namespace, and ##local
							// adds null for the absent namespace.
							valueList.Add(context.m_targetNamespace);
							counter |= TARGETNAMESPACE;
						}
						else if (token.Equals(LOCAL_ATTRVAL)) {
							valueList.Add(null);
							counter |= LOCAL;
						}
						else if (token.StartsWith("##")) {
							// Any other ##-prefixed token is reported and left out of the list.
							context.m_parser.OnError(ERR_INVALID_ATTRIBUTE_VALUE,
													new string[]{m_elemName, "namespace", token},
													context.m_locator);
						}
						else {
							// Plain URIs are whitespace-collapsed before they are stored.
							valueList.Add(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(token, WHITESPACE_COLLAPSE));
						}
					}
					if (hasANY_OR_OTHER == XSCWildcard.ANY) {
						m_wildcard.setNamespaceConstraint(XSCWildcard.ANY , (int[]) null);
					}
					else if (hasANY_OR_OTHER == XSCWildcard.NOT) {
						// ##other excludes only the target namespace, stored as the single NOT
						// value.
						m_wildcard.setNamespaceConstraint(XSCWildcard.NOT , new string[]{context.m_targetNamespace});
					}
					else {
						// If every token was rejected, the wildcard falls back to ANY rather than
						// an empty list: "##foo" gives ANY after the error.
						if (valueList.Count==0) {
							m_wildcard.setNamespaceConstraint(XSCWildcard.ANY , (int[]) null);
						}
						else{
							// Example: "##local urn:a" becomes NAMESPACES [null, "urn:a"].
							string [] namespaceConstraintValues = new string[valueList.Count];
							valueList.CopyTo(namespaceConstraintValues);
							m_wildcard.setNamespaceConstraint(XSCWildcard.NAMESPACES , namespaceConstraintValues);
						}
					}
				}
			}// End: m_namespace != null


			// processContents
			if (m_procCont == null) {
				// default value is Strict
				m_wildcard.setProcessContents(XSCWildcard.STRICT);
			}
			else if (m_procCont.Length == 0) {
				// Empty, unknown and missing values all end as STRICT, the first two after an
				// error. Matching is case-sensitive, so "Lax" is rejected.
				context.m_parser.OnError(ERR_EMPTY_ATTRIBUTE_VALUE,
										new string[]{m_elemName, XSCWildcardFactory.PROCESSCONTENTS_ATTR},
										context.m_locator);
				m_wildcard.setProcessContents(XSCWildcard.STRICT);
			}
			else if (m_procCont.Equals("lax")) {
				m_wildcard.setProcessContents(XSCWildcard.LAX);
			}
			else if (m_procCont.Equals("skip")) {
				m_wildcard.setProcessContents(XSCWildcard.SKIP);
			}
			else if (m_procCont.Equals("strict")) {
				m_wildcard.setProcessContents(XSCWildcard.STRICT);
			}
			else {
				context.m_parser.OnError(ERR_INVALID_PROCESS_CONTENTS, context.m_locator);
				m_wildcard.setProcessContents(XSCWildcard.STRICT);
			}
			return m_wildcard;
		}

		//---------------------------------
		// implements the following methods in the ContentHandler interface
		//---------------------------------
		/// <summary>
		/// Checks the schema namespace and gets the proper XMLSchemaComponentFactory instance.
		/// <li> If the instance of XMLSchemaComponentFactory is gotten, creates an
		/// XSCAnnotation instance by using the factory. </li>
		/// <li> If the instance of XMLSchemaComponentFactory is not gotten,
		/// raises an error and ignores this element. </li>
		/// </summary>
		/// <param name="namespaceURI"></param>
		/// <param name="localName"></param>
		/// <param name="qName"></param>
		/// <param name="atts"></param>
		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts) {
			// Children outside the schema namespace are passed over without an error.
			if (!namespaceURI.Equals(XMLSchemaConstants.Schema_NamespaceURI)) {
				return;
			}
			if (m_wildcard == null) {	// already raised an error and ignoring this element
				return;
			}
			if(localName.Equals(XMLSchemaConstants.ANNOTATION)) {
				// A second annotation is an error, and its subtree goes to the null handler.
				if (m_contentExist!=CONTENT_NOT_SPECIFIED) {
					m_context.m_parser.OnError(ERR_ANNOTATION_DUPLICATED,
											 new string[]{m_elemName},
											 m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_ANNOTATION;
				// One annotation factory is kept per wildcard factory and reset before it is
				// reused.
				if (m_annotationFactory == null) {
					m_annotationFactory = new XSCAnnotationFactory();
				}
				else {
					m_annotationFactory.reset();
				}
				// When create copied the wildcard element's attributes, they are handed to the
				// annotation factory along with the annotation's own attributes.
				if (m_attributes==null)
					m_wildcard.setAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_wildcard, null));
				else
					m_wildcard.setAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_wildcard, m_attributes));
				return;
			}
			// error
			m_context.m_parser.OnError(ERR_UNEXPECTED_ELEMENT,
									 new string[]{localName,m_elemName},
									 m_context.m_locator);
			// Any other schema element is unexpected here; it is reported, and its whole subtree
			// is routed to the null handler.
			setNullContentHandler();// ignores all of them.
			return;
		}

		/// <summary>
		/// Clears the per-element state. The create methods only overwrite attributes that are
		/// present, so without this a namespace or occurs value from an earlier element would carry
		/// over.
		/// </summary>
		internal void reset() {
			m_wildcard = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attributes=null;
			m_maxOccurs = null;
			m_minOccurs = null;
			m_namespace = null;
			m_procCont = null;
		}

		/// <summary>
		/// Sets ContentHandler interfaces with the preparedNullContentHandler.
		/// </summary>
		private void setNullContentHandler() {
			// Pushes the context's shared null content handler so that the current element's
			// content goes there.
			push(m_context.m_reader, m_context.m_nullContentHandler) ;
		}

		/// <summary>
		/// The copy shares the original's name list, root, parent and constraint array. It holds
		/// its own cloned annotation, reparented to the copy, so the two wildcards never share an
		/// annotation object.
		/// </summary>
		internal static XSCWildcard makeClone(XSCWildcard wildcard, XSCSchema root) {
			XSCWildcard result = new XSCWildcard(wildcard.namespaceNameList);

			result.Clone(wildcard);
			if (result.getAnnotation() != null) {
				XSCAnnotation annotation = XSCAnnotationFactory.makeClone(result.getAnnotation());
				annotation.m_parent = result;
				result.setAnnotation(annotation);
			}
			return result;
		}
	}// end : XSCWildcardFactory

	/// <summary>
	/// The <tt>{any}</tt> wildcard of the urType; every wildcard is a subset of it.
	/// </summary>
	public sealed class XSCWildcardOfUrType : XSCWildcard
	{
		//--------
		// constructor
		//--------
		internal XSCWildcardOfUrType(NamespaceNameList namespaceNames) : base( namespaceNames)
		{ }
		internal override bool isNSSubset(XSCWildcard wSub) //for urType
		{
			// The ur-type's wildcard contains every wildcard, so neither namespaces nor
			// processContents are compared.
			return true;
		}
	}
}
