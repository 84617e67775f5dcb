/*
 * Reads the restriction element of a simple type and gathers everything needed to build the type
 * later. It takes either a base QName or an inner simpleType, plus the facets as raw strings.
 * Single-valued facets go into fixed-size parallel arrays indexed by the facet constants, and
 * patterns and enumerations go into parallel ArrayLists. create() pushes the handler and reads the
 * attributes, and startElement enforces the child order. Each facet element pushes a FacetHandler,
 * which stores the facet's annotation in the slot reserved at the same index. poped() passes all
 * of it to an UnsolvedRestrictedSimpleType stored in m_parentFactory.m_unsolved.
 * setAttributesForFacets later copies the recorded ids and foreign attributes onto the built facet
 * objects.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Reads the restriction element of a simple type: the base type (base attribute or an inner
	/// simpleType) and the facets. The facets are kept as written; they are applied when the base
	/// type is resolved (UnsolvedRestrictedSimpleType).
	/// </summary>
	public class XSCRestrictedSimpleTypeDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		// indexes of the single-valued facets in m_facets and its companion arrays
		public const int LENGTH = 0;
		public const int MIN_LENGTH = 1;
		public const int MAX_LENGTH = 2;
		public const int WHITE_SPACE = 3;
		public const int MAX_INCLUSIVE = 4;
		public const int MAX_EXCLUSIVE = 5;
		public const int MIN_INCLUSIVE = 6;
		public const int MIN_EXCLUSIVE = 7;
		public const int TOTAL_DIGITS = 8;
		public const int FRACTION_DIGITS = 9;
		/// <summary>
		/// These aliases share values with the underscored names, so both forms address the same
		/// slot.
		/// </summary>
		public const int MINLENGTH = MIN_LENGTH;
		public const int MAXLENGTH = MAX_LENGTH;
		public const int WHITESPACE = WHITE_SPACE;
		public const int MAXINCLUSIVE = MAX_INCLUSIVE;
		public const int MAXEXCLUSIVE = MAX_EXCLUSIVE;
		public const int MININCLUSIVE = MIN_INCLUSIVE;
		public const int MINEXCLUSIVE = MIN_EXCLUSIVE;
		public const int TOTALDIGITS = TOTAL_DIGITS;
		public const int FRACTIONDIGITS = FRACTION_DIGITS;
		/// <summary>
		/// Must equal the number of names in FACET_NAMES, since every per-facet array is sized by
		/// it.
		/// </summary>
		private const int FACET_COUNT = 10;

		/// <summary>
		/// The order must match the index constants, because Array.IndexOf on this array gives the
		/// slot. For example, "whiteSpace" is at position 3, which is WHITE_SPACE.
		/// </summary>
		private static readonly string[] FACET_NAMES = {
			"length", "minLength", "maxLength", "whiteSpace", "maxInclusive",
			"maxExclusive", "minInclusive", "minExclusive", "totalDigits", "fractionDigits"
		};

		// content order: annotation, then simpleType, then facets (attributes and anyAttribute
		// follow in simple content restrictions)
		protected internal const int CONTENT_NOT_SPECIFIED = 0;
		protected internal const int CONTENT_ANNOTATION = 1;
		protected internal const int CONTENT_SIMPLETYPE = 2;
		/// <summary>
		/// No code here sets a state above CONTENT_FACET, so the "&gt; CONTENT_FACET" check on
		/// facets fires only if a subclass does.
		/// </summary>
		protected internal const int CONTENT_FACET = 3;

		protected internal XMLSchemaParsingContext m_context;
		protected internal XMLSchemaComponent m_parent;
		protected internal Locator m_locator;
		protected internal XSCSimpleTypeDefinitionFactory m_parentFactory;
		/// <summary>
		/// Null when there is no base attribute, or when it failed to resolve.
		/// </summary>
		protected internal string[] m_resolvedBaseName;
		/// <summary>
		/// m_baseExist is set only after the base resolved; m_simpleExist is set when an inner
		/// simpleType starts.
		/// </summary>
		protected internal bool m_baseExist;
		protected internal bool m_simpleExist;
		protected internal int m_contentExist;
		protected internal bool m_isError;
		protected internal XSCSimpleTypeDefinitionFactory m_simpleFactory;
		protected internal XSCAnnotationFactory m_annotationFactory;
		protected internal XSCAnnotation m_annotation;
		protected internal Attributes m_attributes;

		/// <summary>
		/// Slot i belongs to the facet with index constant i, and a null value means that facet was
		/// not written.
		/// </summary>
		protected internal string[] m_facets;
		protected internal bool[] m_fixed;
		protected internal Locator[] m_locates;
		protected internal XSCAnnotation[] m_facetAnnotation;
		protected internal string[] m_idValues;
		protected internal Attributes[] m_nonSchemaNsAttributes;
		/// <summary>
		/// Entry n of each pattern list describes the same pattern element, since readFacet always
		/// adds to all five lists together. The enumeration lists follow the same rule.
		/// </summary>
		protected internal ArrayList m_patterns;
		protected internal ArrayList m_patternLocates;
		protected internal ArrayList m_patternAnnotation;
		protected internal ArrayList m_ptrnIdValues;
		protected internal ArrayList m_ptrnNonSchemaNsAttributes;
		protected internal ArrayList m_enums;
		protected internal ArrayList m_enumLocates;
		protected internal ArrayList m_enumAnnotation;
		protected internal ArrayList m_enumIdValues;
		protected internal ArrayList m_enumNonSchemaNsAttributes;

		/// <summary>
		/// A new factory and a reset one start from the same empty arrays.
		/// </summary>
		public XSCRestrictedSimpleTypeDefinitionFactory()
		{
			clearFacets();
		}

		/// <summary>
		/// New arrays are made rather than cleared, so the ones passed to the previous unsolved
		/// type in poped are never written by the next restriction.
		/// </summary>
		private void clearFacets()
		{
			m_facets = new string[FACET_COUNT];
			m_fixed = new bool[FACET_COUNT];
			m_locates = new Locator[FACET_COUNT];
			m_facetAnnotation = new XSCAnnotation[FACET_COUNT];
			m_idValues = new string[FACET_COUNT];
			m_nonSchemaNsAttributes = new Attributes[FACET_COUNT];
			m_patterns = new ArrayList();
			m_patternLocates = new ArrayList();
			m_patternAnnotation = new ArrayList();
			m_ptrnIdValues = new ArrayList();
			m_ptrnNonSchemaNsAttributes = new ArrayList();
			m_enums = new ArrayList();
			m_enumLocates = new ArrayList();
			m_enumAnnotation = new ArrayList();
			m_enumIdValues = new ArrayList();
			m_enumNonSchemaNsAttributes = new ArrayList();
		}

		public virtual XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_parent = parent;
			// Kept for errors reported from poped, after the context locator has moved on.
			m_locator = new Locator(context.m_locator);
			push(context.m_reader, this);
			string baseName = null;
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				if (uri == null)
				{
					continue;
				}
				if (uri.Equals(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI))
				{
					context.m_parser.OnError(5929, new string[] { atts.getQName(i), "restriction" }, context.m_locator);
				}
				else if (uri.Length == 0)
				{
					string localName = atts.getLocalName(i);
					if (localName.Equals("base"))
					{
						baseName = atts.getValue(i);
					}
					else if (localName.Equals("id"))
					{
						context.checkIdAttribute(atts.getValue(i), "restriction", context.namespaceNameList.idTypeInstance);
					}
					else
					{
						context.m_parser.OnError(5929, new string[] { localName, "restriction" }, context.m_locator);
					}
				}
			}
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}
			// Not an error here; poped reports it if no inner simpleType follows either.
			if (baseName == null)
			{
				// the base type then comes from an inner simpleType
				return null;
			}
			// An empty base attribute is treated differently from an absent one: it makes the
			// whole restriction fail.
			if (baseName.Length == 0)
			{
				context.m_parser.OnError(5932, new string[] { "restriction", "base" }, m_locator);
				m_isError = true;
				return null;
			}
			try
			{
				baseName = context.validateQNameXMLRepresentation(baseName);
				m_resolvedBaseName = context.resolveQName(baseName);
			}
			catch (XMLSchemaException e)
			{
				// The reported text is baseName as it stands, which is the validated form when
				// only the resolution failed.
				context.m_parser.OnError(5931, new string[] { "restriction", "base", baseName }, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				m_isError = true;
				return null;
			}
			// Only reached after a successful resolution.
			m_baseExist = true;
			return null;
		}

		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			// After a failed base, all content is ignored and poped only passes the error up.
			if (!XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI) || m_isError)
			{
				return;
			}
			if (localName.Equals("annotation"))
			{
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5895, new string[] { "restriction" }, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_ANNOTATION;
				if (m_annotationFactory == null)
				{
					m_annotationFactory = new XSCAnnotationFactory();
				}
				else
				{
					m_annotationFactory.reset();
				}
				m_annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_parent, m_attributes);
			}
			else if (localName.Equals("simpleType"))
			{
				// A resolved base and an inner simpleType exclude each other.
				if (m_baseExist)
				{
					m_context.m_parser.OnError(6156, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				// This rejects a second simpleType, or a simpleType that comes after the facets.
				if (m_simpleExist || m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(6161, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_simpleExist = true;
				m_contentExist = CONTENT_SIMPLETYPE;
				if (m_simpleFactory == null)
				{
					m_simpleFactory = new XSCSimpleTypeDefinitionFactory();
				}
				else
				{
					m_simpleFactory.reset();
				}
				m_simpleFactory.create(m_context, atts, null);
			}
			else if (localName.Equals("pattern") || localName.Equals("enumeration") || Array.IndexOf(FACET_NAMES, localName) >= 0)
			{
				if (m_contentExist > CONTENT_FACET)
				{
					m_context.m_parser.OnError(6158, new string[] { localName }, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_FACET;
				readFacet(localName, atts);
			}
			else
			{
				m_context.m_parser.OnError(6120, new string[] { localName, "restriction" }, m_context.m_locator);
				setNullContentHandler();
			}
		}

		/// <summary>Records one facet element; its annotation child is read by a FacetHandler.</summary>
		private void readFacet(string facetName, Attributes atts)
		{
			// Every path through this method pushes a handler, either a FacetHandler or the null
			// one, so the facet element's end pops that handler and not this factory.
			string value = null;
			string fixedValue = null;
			string id = null;
			Attributes nonSchemaNsAttributes = null;
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				if (uri == null)
				{
					continue;
				}
				if (uri.Length == 0)
				{
					string localName = atts.getLocalName(i);
					if (localName.Equals("value"))
					{
						value = atts.getValue(i);
					}
					else if (localName.Equals("fixed") && !facetName.Equals("pattern") && !facetName.Equals("enumeration"))
					{
						fixedValue = atts.getValue(i);
					}
					else if (localName.Equals("id"))
					{
						// The value kept is the one checkIdAttribute returns.
						id = m_context.checkIdAttribute(atts.getValue(i), facetName, m_context.namespaceNameList.idTypeInstance);
					}
					else
					{
						m_context.m_parser.OnError(5929, new string[] { localName, facetName }, m_context.m_locator);
					}
				}
				else if (uri.Equals(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI))
				{
					m_context.m_parser.OnError(5929, new string[] { atts.getQName(i), facetName }, m_context.m_locator);
				}
				else
				{
					// Attributes from other namespaces are collected per facet, and the set is
					// created only when the first one appears.
					if (nonSchemaNsAttributes == null)
					{
						nonSchemaNsAttributes = new Attributes();
					}
					nonSchemaNsAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
				}
			}
			// Without a value the facet is dropped and its content skipped.
			if (value == null)
			{
				m_context.m_parser.OnError(5930, new string[] { facetName, "value" }, m_context.m_locator);
				setNullContentHandler();
				return;
			}
			bool isFixed = false;
			// An invalid fixed value is reported, and the facet is still kept as not fixed.
			if (fixedValue != null)
			{
				try
				{
					isFixed = m_context.namespaceNameList.booleanTypeInstance.toBoolean(fixedValue);
				}
				catch (XMLSchemaException)
				{
					m_context.m_parser.OnError(5931, new string[] { facetName, "fixed", fixedValue }, m_context.m_locator);
				}
			}
			Locator locator = new Locator(m_context.m_locator);
			if (facetName.Equals("pattern"))
			{
				m_patterns.Add(value);
				m_patternLocates.Add(locator);
				// A null placeholder keeps the lists aligned; the FacetHandler fills slot Count -
				// 1 if an annotation follows.
				m_patternAnnotation.Add(null);
				m_ptrnIdValues.Add(id);
				m_ptrnNonSchemaNsAttributes.Add(nonSchemaNsAttributes);
				push(m_context.m_reader, new FacetHandler(this, m_patternAnnotation, m_patternAnnotation.Count - 1, facetName, atts));
			}
			else if (facetName.Equals("enumeration"))
			{
				// Stored as an XSQName with the current prefix map, so an enumeration value that
				// holds a QName keeps its namespace binding.
				m_enums.Add(XSQName.valueOf(value, m_context.NamespacePrefixMap));
				m_enumLocates.Add(locator);
				m_enumAnnotation.Add(null);
				m_enumIdValues.Add(id);
				m_enumNonSchemaNsAttributes.Add(nonSchemaNsAttributes);
				push(m_context.m_reader, new FacetHandler(this, m_enumAnnotation, m_enumAnnotation.Count - 1, facetName, atts));
			}
			else
			{
				// Always found, because startElement only calls this for pattern, enumeration or a
				// name in FACET_NAMES.
				int index = Array.IndexOf(FACET_NAMES, facetName);
				// A second occurrence of the same facet, such as two maxLength elements, is
				// reported, and the first value is kept.
				if (m_facets[index] != null)
				{
					m_context.m_parser.OnError(6159, new string[] { facetName }, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_facets[index] = value;
				m_fixed[index] = isFixed;
				m_locates[index] = locator;
				m_idValues[index] = id;
				m_nonSchemaNsAttributes[index] = nonSchemaNsAttributes;
				// A null list tells the FacetHandler to write into m_facetAnnotation[index].
				push(m_context.m_reader, new FacetHandler(this, null, index, facetName, atts));
			}
		}

		/// <summary>
		/// Queues the restricted type; it is built when its base type is resolved. A restriction
		/// without a parent belongs to an enclosing type definition, which resolves it.
		/// </summary>
		public override void poped()
		{
			if (m_isError)
			{
				m_parentFactory.m_isError = true;
				return;
			}
			// Neither a base nor an inner simpleType was given, so no base type can be found.
			if (!m_baseExist && !m_simpleExist)
			{
				m_context.m_parser.OnError(6160, m_locator);
				m_parentFactory.m_isError = true;
				return;
			}
			UnsolvedSimpleType inner = null;
			if (m_simpleExist)
			{
				// A failed inner simpleType, or one that produced no unsolved type, fails this
				// restriction too.
				if (m_simpleFactory.m_isError || m_simpleFactory.m_unsolved == null)
				{
					m_parentFactory.m_isError = true;
					return;
				}
				inner = m_simpleFactory.m_unsolved;
			}
			// A named type gets {target namespace, name}, and an anonymous one gets null. The
			// enclosing simpleType's annotation takes precedence.
			string[] targetQName = m_parentFactory.m_name == null ? null : new string[] { m_context.m_targetNamespace, m_parentFactory.m_name };
			XSCAnnotation annotation = m_parentFactory.m_annotation != null ? m_parentFactory.m_annotation : m_annotation;
			// The collected arrays and lists are passed as they are. The two boolean arguments
			// come from the parser being in redefine state and from the context's redefine flag.
			UnsolvedRestrictedSimpleType unsolved = new UnsolvedRestrictedSimpleType(m_parent, targetQName, m_resolvedBaseName, inner,
				m_parentFactory.m_final, m_fixed, m_facets, m_locates, m_facetAnnotation, m_patterns, m_patternLocates, m_patternAnnotation,
				m_enums, m_enumLocates, m_enumAnnotation, annotation,
				m_context.m_parser.getParseStatus() == XMLSchemaParser.PARSE_STATE_REDEFINE, m_context.m_isRedefineContent,
				m_locator, m_context.namespaceNameList);
			// The enclosing simpleType's own id and foreign attributes are passed first, then
			// those of the facets.
			unsolved.setIdValues(m_parentFactory.m_idValue, m_idValues, m_ptrnIdValues, m_enumIdValues);
			unsolved.setNonSchemaNsAttributes(m_parentFactory.m_nonSchemaNsAttributes, m_nonSchemaNsAttributes, m_ptrnNonSchemaNsAttributes, m_enumNonSchemaNsAttributes);
			m_parentFactory.m_unsolved = unsolved;
			// Only a type with a parent component is queued for resolution; a parentless one just
			// gets the schema root.
			if (m_parent != null)
			{
				m_context.addUnsolved(unsolved);
			}
			else
			{
				unsolved.Schema = m_context.m_root;
			}
		}

		/// <summary>
		/// The context, parent, locator and parent factory are not cleared; create and the caller
		/// set them again.
		/// </summary>
		protected internal virtual void reset()
		{
			m_resolvedBaseName = null;
			m_baseExist = false;
			m_simpleExist = false;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_isError = false;
			m_annotation = null;
			m_attributes = null;
			clearFacets();
		}

		protected internal void setNullContentHandler()
		{
			// Makes the reader skip the subtree of the current element.
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}

		/// <summary>
		/// Gives the facets of a type the id and foreign attributes their elements carried: the
		/// single-valued facets by kind, patterns and enumerations in order.
		/// </summary>
		internal static void setAttributesForFacets(FacetCollection facets, string[] idValues, ArrayList ptrnIdValues, ArrayList enumIdValues,
			Attributes[] nonSchemaNsAtts, ArrayList ptrnNonSchemaNsAtts, ArrayList enumNonSchemaNsAtts)
		{
			// A null collection leaves nothing to do.
			if (facets == null)
			{
				return;
			}
			// Patterns and enumerations are matched by position: the n-th pattern facet in the
			// collection gets the n-th recorded pattern id and attributes.
			int pattern = 0;
			int enumeration = 0;
			foreach (object item in facets)
			{
				XSCFacet facet = item as XSCFacet;
				if (facet == null)
				{
					continue;
				}
				int type = facet.getFacetType();
				if (type == XSCConstraintFacet.FACET_PATTERN)
				{
					// itemAt yields null past the end of a list, so a facet with no recorded entry
					// is left unchanged.
					setAttributes(facet, itemAt(ptrnIdValues, pattern) as string, itemAt(ptrnNonSchemaNsAtts, pattern) as Attributes);
					pattern++;
				}
				else if (type == XSCConstraintFacet.FACET_ENUMERATION)
				{
					setAttributes(facet, itemAt(enumIdValues, enumeration) as string, itemAt(enumNonSchemaNsAtts, enumeration) as Attributes);
					enumeration++;
				}
				else
				{
					// Facet types outside the switch map to -1 and are skipped.
					int index = facetIndex(type);
					if (index >= 0)
					{
						setAttributes(facet, idValues == null ? null : idValues[index], nonSchemaNsAtts == null ? null : nonSchemaNsAtts[index]);
					}
				}
			}
		}

		private static void setAttributes(XSCFacet facet, string id, Attributes attributes)
		{
			// A null id or attribute set leaves the facet's current value in place.
			if (id != null)
			{
				facet.setId(id);
			}
			if (attributes != null)
			{
				facet.setNonSchemaNsAttributes(attributes);
			}
		}

		private static object itemAt(ArrayList list, int index)
		{
			// A null list or an index past the end gives null instead of throwing.
			return (list == null || index >= list.Count) ? null : list[index];
		}

		/// <summary>The index in m_facets of a single-valued facet type, or -1.</summary>
		private static int facetIndex(int facetType)
		{
			switch (facetType)
			{
				case XSCConstraintFacet.FACET_LENGTH: return LENGTH;
				case XSCConstraintFacet.FACET_MINLENGTH: return MIN_LENGTH;
				case XSCConstraintFacet.FACET_MAXLENGTH: return MAX_LENGTH;
				case XSCConstraintFacet.FACET_WHITESPACE: return WHITE_SPACE;
				case XSCConstraintFacet.FACET_MAXINCLUSIVE: return MAX_INCLUSIVE;
				case XSCConstraintFacet.FACET_MAXEXCLUSIVE: return MAX_EXCLUSIVE;
				case XSCConstraintFacet.FACET_MININCLUSIVE: return MIN_INCLUSIVE;
				case XSCConstraintFacet.FACET_MINEXCLUSIVE: return MIN_EXCLUSIVE;
				case XSCConstraintFacet.FACET_TOTALDIGITS: return TOTAL_DIGITS;
				case XSCConstraintFacet.FACET_FRACTIONDIGITS: return FRACTION_DIGITS;
				default: return -1;
			}
		}

		/// <summary>Reads the content of one facet element: at most one annotation.</summary>
		private sealed class FacetHandler : StackableContentHandlerImpl
		{
			/// <summary>
			/// m_annotations is the pattern or enumeration list, or null for a single-valued facet;
			/// m_index is the slot to fill.
			/// </summary>
			private readonly XSCRestrictedSimpleTypeDefinitionFactory m_owner;
			private readonly ArrayList m_annotations;
			private readonly int m_index;
			private readonly string m_facetName;
			private readonly Attributes m_facetAttributes;
			private bool m_hasAnnotation;

			internal FacetHandler(XSCRestrictedSimpleTypeDefinitionFactory owner, ArrayList annotations, int index, string facetName, Attributes facetAttributes)
			{
				m_owner = owner;
				m_annotations = annotations;
				m_index = index;
				m_facetName = facetName;
				// The facet element's attributes are copied only when there are any, and passed to
				// the annotation factory.
				m_facetAttributes = facetAttributes.getLength() > 0 ? new Attributes(facetAttributes) : null;
			}

			public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
			{
				XMLSchemaParsingContext context = m_owner.m_context;
				// Elements from other namespaces are ignored.
				if (!XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI))
				{
					return;
				}
				// Anything other than a first annotation, including a second annotation, is
				// reported and its subtree skipped.
				if (!localName.Equals("annotation") || m_hasAnnotation)
				{
					context.m_parser.OnError(6120, new string[] { localName, m_facetName }, context.m_locator);
					push(context.m_reader, context.m_nullContentHandler);
					return;
				}
				m_hasAnnotation = true;
				// A new annotation factory is made for each facet annotation, unlike the reused
				// factory in the owner.
				XSCAnnotationFactory factory = new XSCAnnotationFactory();
				XSCAnnotation annotation = (XSCAnnotation) factory.create(context, atts, m_owner.m_parent, m_facetAttributes);
				if (m_annotations != null)
				{
					m_annotations[m_index] = annotation;
				}
				else
				{
					m_owner.m_facetAnnotation[m_index] = annotation;
				}
			}
		}
	}
}
