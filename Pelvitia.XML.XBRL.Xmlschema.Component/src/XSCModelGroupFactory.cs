/*
 * Parses an XML Schema all, choice or sequence element into a particle whose term is a model
 * group, then gathers the group's children. create reads the element's attributes and reports
 * errors. It repairs minOccurs and maxOccurs, builds the particle and group, and pushes this
 * factory onto the reader's handler stack so that child elements reach startElement. Each child (a
 * local element, nested choice or sequence, group reference or wildcard) is built by its own
 * factory and added to the group. poped checks the particles of an all group, reset clears
 * per-element state so one instance can serve siblings, and makeClone deep-copies a finished
 * group.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using StackableContentHandlerImpl     = Pelvitia.XML.XBRL.Esax.StackableContentHandlerImpl;
	using Attributes                      = Pelvitia.XML.XBRL.Sax.Attributes;
	using Locator                         = Pelvitia.XML.XBRL.Sax.Locator;
	using XMLSchemaParser                 = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	using XMLSchemaParsingContext         = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext;
	using XMLSchemaException              = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	
	public class XSCModelGroupFactory:StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// Kind of parent the group sits in; startElement hands the same value on to nested group
		/// and group-reference factories.
		/// </summary>
		public const int PARENT_NOTYPE = 0;
		public const int PARENT_MODELGROUP_DEF = 1;
		public const int PARENT_COMPLEXTYPE = 2;
		
		/// <summary>
		/// Values for m_contentExist, which records whether an annotation or any particle has been
		/// seen, so an annotation is accepted only before everything else.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_PARTICLES = 2;
		
		private const short ERR_INTERNAL = 5893;
		private const short ERR_ATTRIBUTE_NOT_ALLOWED = 5929;
		private const short ERR_MAX_OCCURS_NOT_INTEGER = 6063;
		private const short ERR_ALL_PARTICLE_MAX_OCCURS = 6088;
		private const short ERR_ELEMENT_NOT_ALLOWED = 6120;
		
		
		/// <summary>
		/// Stays null when create built no group, and startElement then ignores every child
		/// element.
		/// </summary>
		private XSCModelGroup m_modelGroup;
		private XMLSchemaParsingContext m_context;
		private XMLSchemaComponent m_parent;
		private int m_parentType = PARENT_NOTYPE;
		private Locator m_locator;
		private string m_elemName;
		private int m_contentExist = CONTENT_NOT_SPECIFIED;
		
		/// <summary>
		/// Child factories are made on first use and reused through reset for later siblings.
		/// </summary>
		private XSCAnnotationFactory m_annotationFactory = null;
		/// <summary>
		/// Attributes of the compositor element itself, passed to the annotation factory when an
		/// annotation child appears.
		/// </summary>
		private Attributes m_attributes = null;
		
		private XSCModelGroupDefinitionFactory m_modelGroupDefFactory = null;
		private XSCModelGroupFactory m_modelGroupFactory = null;
		private XSCElementDeclarationFactory m_elemDeclFactory = null;
		private XSCWildcardFactory m_wildcardFactory = null;
		
		public XSCModelGroupFactory()
		{
		}
		
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			// This overload cannot tell which compositor it is building, so it reports an internal
			// error and yields no component; the nested calls in this file use the overload that
			// takes parentType and compositor.
			context.m_parser.OnError(ERR_INTERNAL, new string[]{""}, context.m_locator);
			return null;
		}
		
		
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent, int parentType, int compositor)
		{
			this.m_context = context;
			this.m_parent = parent;
			this.m_parentType = parentType;
			// The location is captured now because later errors for this element, including those
			// raised in poped, are reported after the reader has moved on.
			this.m_locator = new Locator(context.m_locator);
			
			// From here on, child elements of this compositor are delivered to this factory's
			// startElement.
			push(context.m_reader, this);
			
			m_elemName = null;
			// m_elemName is the element name used in every error message below.
			switch (compositor)
			{
				
				case XSCModelGroup.COMPOSITOR_ALL: 
					m_elemName = "all";
					break;
				
				case XSCModelGroup.COMPOSITOR_CHOICE: 
					m_elemName = "choice";
					break;
				
				case XSCModelGroup.COMPOSITOR_SEQUENCE: 
					m_elemName = "sequence";
					break;
				
				default: 
					context.m_parser.OnError(ERR_INTERNAL, new string[]{""}, m_locator);
					m_modelGroup.setCompositor(XSCModelGroup.COMPOSITOR_SEQUENCE);
					break;
				
			}
			
			int len = atts.getLength();
			string maxOccurs = null;
			string minOccurs = null;
			string id = null;
			Attributes nonSchemaNsAtts = null;
			for (int i = 0; i < len; i++)
			{
				string uri = atts.getURI(i);
				// Attributes with a null namespace URI are skipped entirely.
				if (uri != null)
				{
					// Attributes in the XML Schema namespace are not allowed here; unqualified
					// ones may only be id, minOccurs or maxOccurs; any other namespace is kept as
					// a foreign attribute of the group.
					if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
					{
						context.m_parser.OnError(ERR_ATTRIBUTE_NOT_ALLOWED, new string[]{atts.getQName(i), m_elemName}, context.m_locator);
					}
					else if (uri.Equals(""))
					{
						string attrLocalName = atts.getLocalName(i);
						if (attrLocalName.Equals("id"))
						{
							id = context.checkIdAttribute(atts.getValue(i), m_elemName
								, context.namespaceNameList.idTypeInstance);
						}
						else if (attrLocalName.Equals("maxOccurs"))
						{
							// A group directly under a model group definition may not carry
							// occurrence attributes, so the value is reported and dropped, leaving
							// the default.
							if (parent is XSCModelGroupDefinition)
							{
								context.m_parser.OnError(XMLSchemaParser.SCH_SRC_PARENT_ATTRIBUTE
									, new string[]{m_elemName, "maxOccurs"}, context.m_locator);
							}
							else
							{
								maxOccurs = atts.getValue(i);
							}
						}
						else if (attrLocalName.Equals("minOccurs"))
						{
							if (parent is XSCModelGroupDefinition)
							{
								context.m_parser.OnError(XMLSchemaParser.SCH_SRC_PARENT_ATTRIBUTE
									, new string[]{m_elemName, "minOccurs"}, context.m_locator);
							}
							else
							{
								minOccurs = atts.getValue(i);
							}
						}
						else
						{
							context.m_parser.OnError(ERR_ATTRIBUTE_NOT_ALLOWED
								, new string[]{atts.getLocalName(i), m_elemName}, context.m_locator);
						}
					}
					else
					{
						if (nonSchemaNsAtts == null)
						{
							nonSchemaNsAtts = new Attributes();
						}
						nonSchemaNsAtts.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
					}
				}
			}
			
			if (atts.getLength() > 0)
			{
				// Built from the full attribute list, including the attributes rejected above.
				this.m_attributes = new Attributes(atts);
			}
			
			XSCParticle particle = new XSCParticle(context.m_root, parent, context.namespaceNameList);
			
			int minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
			if (minOccurs != null)
			{
				minOccurs = minOccurs.Trim();
				// A blank value such as minOccurs="  " is reported and the default minimum is
				// kept.
				if (minOccurs.Length == 0)
				{
					context.m_parser.OnError(XMLSchemaParser.SCH_SRC_ATTRIBUTE_NO_VALUE, new string[]{m_elemName, "minOccurs"}, m_locator);
				}
				else
				{
					try
					{
						// On success the normalised digit string replaces the raw text; on failure
						// two errors are reported and "1" is parsed instead.
						minOccurs = context.validateNonNegativeIntegerXMLRepresentation(minOccurs);
					}
					catch (XMLSchemaException e)
					{
						context.m_parser.OnError(XMLSchemaParser.GLB_INVALID_ATTRIBUTE_VALUE, new string[]{m_elemName, "minOccurs", minOccurs}, m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						minOccurs = "1";
					}
					try
					{
						// A valid non-negative integer can still exceed Int32, for example
						// "3000000000", which raises OverflowException and falls back to the
						// default.
						minOccursValue = System.Int32.Parse(minOccurs);
					}
					catch (System.FormatException)
					{
						context.m_parser.OnError(XMLSchemaParser.SCH_SRC_NONNEG_INTEGER, new string[]{m_elemName}, m_locator);
						minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
					}
					catch (System.OverflowException)
					{
						context.m_parser.OnError(XMLSchemaParser.SCH_SRC_NONNEG_INTEGER, new string[]{m_elemName}, m_locator);
						minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
					}
				}
			}
			// An all group directly inside a complex type may only have minOccurs 0 or 1; for
			// example minOccurs="2" is reported and replaced by 1.
			if ((compositor == XSCModelGroup.COMPOSITOR_ALL) && (parent is XSCComplexTypeDefinition) && (minOccursValue != 1 && minOccursValue != 0))
			{
				context.m_parser.OnError(XMLSchemaParser.SCH_SRC_CT_ALL_MINOCCURS, m_locator);
				minOccursValue = 1;
			}
			
			int maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
			if (maxOccurs != null)
			{
				maxOccurs = maxOccurs.Trim();
				if (maxOccurs.Length == 0)
				{
					context.m_parser.OnError(XMLSchemaParser.SCH_SRC_ATTRIBUTE_NO_VALUE, new string[]{m_elemName, "maxOccurs"}, m_locator);
				}
				else if (maxOccurs.Equals("unbounded"))
				{
					maxOccursValue = XSCParticle.UNBOUNDED;
				}
				else
				{
					try
					{
						maxOccurs = context.validateNonNegativeIntegerXMLRepresentation(maxOccurs);
					}
					catch (XMLSchemaException e)
					{
						context.m_parser.OnError(XMLSchemaParser.GLB_INVALID_ATTRIBUTE_VALUE, new string[]{m_elemName, "maxOccurs", maxOccurs}, m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						maxOccurs = "1";
					}
					try
					{
						maxOccursValue = System.Int32.Parse(maxOccurs);
					}
					catch (System.FormatException)
					{
						context.m_parser.OnError(ERR_MAX_OCCURS_NOT_INTEGER, new string[]{m_elemName}, m_locator);
						maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
					}
					catch (System.OverflowException)
					{
						context.m_parser.OnError(ERR_MAX_OCCURS_NOT_INTEGER, new string[]{m_elemName}, m_locator);
						maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
					}
				}
			}
			// An all group inside a complex type must keep the default maximum, so "unbounded" or
			// any other value is reported and reset.
			if ((compositor == XSCModelGroup.COMPOSITOR_ALL) && (parent is XSCComplexTypeDefinition) && (maxOccursValue != XSCParticle.DEFAULT_MAX_OCCURS))
			{
				context.m_parser.OnError(XMLSchemaParser.SCH_SRC_CT_ALL_MAXOCCURS, m_locator);
				maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
			}
			
			// A group that can occur zero times produces no particle at all, and m_modelGroup
			// stays null so its children are ignored.
			if ((minOccursValue == 0) && (maxOccursValue == 0))
			{
				return null;
			}
			
			// Only a non-negative maximum is compared with the minimum. How the conflict is
			// repaired depends on which attributes were written: min 3 with max 2 resets min, min
			// 1 with max 0 resets max, min 5 with max 0 resets both, and when only one attribute
			// is present, that one is reset.
			if ((maxOccursValue >= 0) && (minOccursValue > maxOccursValue))
			{
				if ((maxOccurs != null) && (minOccurs != null))
				{
					if (minOccursValue == 1)
					{
						context.m_parser.OnError(XMLSchemaParser.SCH_SRC_OCCURS_RANGE_MAX, new string[]{m_elemName}, m_locator);
						maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
					}
					else if ((maxOccursValue == 0) && (minOccursValue > 1))
					{
						context.m_parser.OnError(XMLSchemaParser.SCH_SRC_OCCURS_RANGE_MAX, new string[]{m_elemName}, m_locator);
						minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
						maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
					}
					else
					{
						context.m_parser.OnError(XMLSchemaParser.SCH_SRC_OCCURS_RANGE, new string[]{m_elemName}, m_locator);
						minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
					}
				}
				else if (minOccurs != null)
				{
					context.m_parser.OnError(XMLSchemaParser.SCH_SRC_OCCURS_RANGE, new string[]{m_elemName}, m_locator);
					minOccursValue = XSCParticle.DEFAULT_MIN_OCCURS;
				}
				else if (maxOccurs != null)
				{
					context.m_parser.OnError(XMLSchemaParser.SCH_SRC_OCCURS_RANGE_MAX, new string[]{m_elemName}, m_locator);
					maxOccursValue = XSCParticle.DEFAULT_MAX_OCCURS;
				}
			}
			
			try
			{
				particle.setMinOccurs(minOccursValue);
				particle.setMaxOccurs(maxOccursValue);
			}
			catch (XMLSchemaException e)
			{
				// A rejected value is reported with the element name only, and the particle keeps
				// whatever the setters accepted.
				context.m_parser.OnError(e.ErrorCode, new string[]{m_elemName}, m_locator);
			}
			
			if ((minOccursValue == 0) && (maxOccursValue == 0))
			{
				m_modelGroup = null;
				return particle;
			}
			
			// The group is created with the particle as its parent and then installed as the
			// particle's term, so the two refer to each other.
			m_modelGroup = new XSCModelGroup(context.m_root, particle, m_context.namespaceNameList);
			m_modelGroup.setCompositor(compositor);
			particle.setTerm(m_modelGroup);
			
			if (id != null)
			{
				m_modelGroup.setId(id);
			}
			
			if (nonSchemaNsAtts != null)
			{
				m_modelGroup.setNonSchemaNsAttributes(nonSchemaNsAtts);
			}
			
			return particle;
		}
		
		public override void  startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			// Elements outside the XML Schema namespace are neither reported nor processed.
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
				return ;
			
			if (m_modelGroup == null)
				return ;
			
			// element is tested before the all-group check because it is allowed in every
			// compositor.
			if (localName.Equals("element"))
			{
				m_contentExist = CONTENT_PARTICLES;
				if (m_elemDeclFactory == null)
				{
					m_elemDeclFactory = new XSCElementDeclarationFactory();
				}
				else
				{
					m_elemDeclFactory.reset();
				}
				XSCParticle particle = m_elemDeclFactory.createLocal(m_context, atts, m_modelGroup);
				if (particle != null)
				{
					m_modelGroup.addParticle(particle);
				}
				return ;
			}
			else if ((m_modelGroup.getCompositor() == XSCModelGroup.COMPOSITOR_ALL) && (localName.Equals("annotation") == false) && (localName.Equals("element") == false))
			{
				m_context.m_parser.OnError(ERR_ELEMENT_NOT_ALLOWED, new string[]{localName, m_elemName}, m_context.m_locator);
				setNullContentHandler();
				return ;
			}
			else if (localName.Equals("choice"))
			{
				m_contentExist = CONTENT_PARTICLES;
				// One nested factory is shared by choice and sequence children. It is reset before
				// each use and pushes itself onto the reader, so it keeps its state until its own
				// element ends.
				if (m_modelGroupFactory == null)
				{
					m_modelGroupFactory = new XSCModelGroupFactory();
				}
				else
				{
					m_modelGroupFactory.reset();
				}
				// The nested group receives this group as its parent, so the occurrence checks
				// that test for an XSCComplexTypeDefinition parent do not apply to it.
				XSCParticle particle = (XSCParticle) (m_modelGroupFactory.create(m_context, atts, m_modelGroup, m_parentType, XSCModelGroup.COMPOSITOR_CHOICE));
				if (particle != null)
				{
					m_modelGroup.addParticle(particle);
				}
				return ;
			}
			else if (localName.Equals("sequence"))
			{
				m_contentExist = CONTENT_PARTICLES;
				if (m_modelGroupFactory == null)
				{
					m_modelGroupFactory = new XSCModelGroupFactory();
				}
				else
				{
					m_modelGroupFactory.reset();
				}
				XSCParticle particle = (XSCParticle) (m_modelGroupFactory.create(m_context, atts, m_modelGroup, m_parentType, XSCModelGroup.COMPOSITOR_SEQUENCE));
				if (particle != null)
				{
					m_modelGroup.addParticle(particle);
				}
				return ;
			}
			else if (localName.Equals("group"))
			{
				m_contentExist = CONTENT_PARTICLES;
				if (m_modelGroupDefFactory == null)
				{
					m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
				}
				else
				{
					m_modelGroupDefFactory.reset();
				}
				// A group reference also returns a particle, which is added like any other; a null
				// result adds nothing.
				XSCParticle particle = (XSCParticle) (m_modelGroupDefFactory.createLocal(m_context, atts, m_modelGroup, m_parentType));
				if (particle != null)
				{
					m_modelGroup.addParticle(particle);
				}
				return ;
			}
			else if (localName.Equals("any"))
			{
				m_contentExist = CONTENT_PARTICLES;
				if (m_wildcardFactory == null)
				{
					m_wildcardFactory = new XSCWildcardFactory();
				}
				else
				{
					m_wildcardFactory.reset();
				}
				XSCParticle particle = (XSCParticle) (m_wildcardFactory.createParticle(m_context, atts, m_modelGroup));
				if (particle != null)
				{
					m_modelGroup.addParticle(particle);
				}
				return ;
			}
			else if (localName.Equals("annotation"))
			{
				// An annotation is only valid as the first child. Either an earlier particle or an
				// earlier annotation leads to the content-sequence error, and the subtree is
				// skipped.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(XMLSchemaParser.SCH_SRC_CONTENT_SEQUENCE, new string[]{m_elemName}, m_context.m_locator);
					setNullContentHandler();
					return ;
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
				// The compositor's own attributes go with the annotation when create saved any;
				// otherwise null is passed.
				if (m_attributes == null)
				{
					m_modelGroup.setAnnotation((XSCAnnotation) (m_annotationFactory.create(m_context, atts, m_modelGroup, (Attributes) null)));
				}
				else
				{
					m_modelGroup.setAnnotation((XSCAnnotation) (m_annotationFactory.create(m_context, atts, m_modelGroup, m_attributes)));
				}
				return ;
			}
			
			// Any other schema element, such as attribute, is reported and its subtree skipped.
			m_context.m_parser.OnError(ERR_ELEMENT_NOT_ALLOWED, new string[]{localName, m_elemName}, m_context.m_locator);
			setNullContentHandler();
		}
		
		public override void  poped()
		{
			if (m_modelGroup == null)
				return ;
			
			// Each particle of an all group may occur at most once: every particle whose maxOccurs
			// is neither 0 nor 1 produces an error, and a null entry counts as 0.
			if (m_modelGroup.getCompositor() == XSCModelGroup.COMPOSITOR_ALL)
			{
				System.Collections.ArrayList particles = m_modelGroup.ParticlesVector;
				int length = particles.Count;
				while ((--length) >= 0)
				{
					XSCParticle particle = (XSCParticle) (particles[length]);
					int maxOccurs = (particle == null)?0:particle.getMaxOccurs();
					if ((maxOccurs != 0) && (maxOccurs != 1))
					{
						m_context.m_parser.OnError(ERR_ALL_PARTICLE_MAX_OCCURS, m_locator);
					}
				}
			}
		}
		
		/// <summary>
		/// Only per-element state is cleared here; context, parent and locator are overwritten by
		/// the next create.
		/// </summary>
		internal void  reset()
		{
			m_modelGroup = null;
			m_attributes = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
		}
		
		/// <summary>
		/// Pushing the context's null handler makes the reader send the rejected element's subtree
		/// there instead of to this factory.
		/// </summary>
		private void  setNullContentHandler()
		{
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		internal static bool makeClone(XSCModelGroup from, XSCModelGroup to, XSCComplexTypeDefinition target, XSCSchema root)
		{
			// Clone copies the fields of from into to; the annotation and particles copied by it
			// are then replaced by fresh copies that point back to to.
			to.Clone(from);
			
			// clone the annotation
			XSCAnnotation aAnnotation;
			if (to.getAnnotation() != null)
			{
				aAnnotation = XSCAnnotationFactory.makeClone(to.getAnnotation());
				aAnnotation.m_parent = to;
				to.setAnnotation(aAnnotation);
			}
			
			// Particles come from to when Clone filled them, and otherwise from from; if from has
			// none either, the clone is complete.
			System.Collections.ArrayList particles = to.ParticlesVector;
			int length = particles.Count;
			XSCParticle[] thoseParticles = from.getParticles();
			if (length == 0)
			{
				if (thoseParticles == null)
					return true;
				length = thoseParticles.Length;
				particles = new System.Collections.ArrayList(length);
				for (int i = 0; i < length; i++)
				{
					particles.Add(thoseParticles[i]);
				}
			}
			System.Collections.ArrayList thisParticles = new System.Collections.ArrayList(length);
			for (int i = 0; i < length; i++)
			{
				// Each particle is copied and re-parented to to. Model group terms are cloned
				// recursively, wildcards are cloned, and element declaration terms stay as the
				// same objects.
				XSCParticle aParticle = new XSCParticle((XSCParticle) particles[i]);
				aParticle.Parent = to;
				thisParticles.Add(aParticle);
				XMLSchemaComponent particle = aParticle.getTerm();
				if (particle != null)
				{
					if (particle is XSCModelGroup)
					{
						XSCModelGroup aModelGroup = new XSCModelGroup(root.namespaceNameList);
						// A false result from a nested clone stops the copy and is passed up
						// unchanged.
						if (!makeClone((XSCModelGroup) particle, aModelGroup, target, root))
						{
							return false;
						}
						aModelGroup.Parent = aParticle;
						aParticle.setTerm(aModelGroup);
					}
					else if (particle is XSCElementDeclaration)
					{
						// element declarations are shared, not cloned
					}
					else if (particle is XSCWildcard)
					{
						XSCWildcard aWildcard = XSCWildcardFactory.makeClone((XSCWildcard) particle, root);
						aWildcard.Parent = aParticle;
						aParticle.setTerm(aWildcard);
					}
				}
			}
			// The new particles replace to's list as an array of the same length.
			thoseParticles = new XSCParticle[length];
			thisParticles.CopyTo(thoseParticles);
			to.setParticles(thoseParticles);
			return true;
		}
	}
}
