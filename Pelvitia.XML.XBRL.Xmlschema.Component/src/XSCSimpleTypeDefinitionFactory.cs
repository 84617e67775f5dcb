/*
 * Reads one simpleType element and routes its parts to the factories that build the type. create
 * checks the attributes, the name rule for top-level and local types, and the final value, then
 * leaves this factory on the handler stack so startElement sees each child. startElement gives a
 * restriction, list or union child to a reused child factory and an annotation to the annotation
 * factory, and a counter keeps their order. poped installs an anySimpleType fallback for failed
 * local types or passes the result to a parent union factory, and reset clears per-element state
 * for reuse. Static helpers attach a type to its owner, copy a type and test derivation.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

     /// <summary>
     /// Acts both as the factory that create is called on and as the content handler that receives
     /// the element's children, so one instance carries the whole element's state.
     /// </summary>
     public class XSCSimpleTypeDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
     {
         /// <summary>
         /// The CONTENT_ values are compared with &lt; and &gt; in startElement and poped, not only
         /// with ==, so their numeric order (not specified, annotation, derived) is part of the
         /// logic and must be kept if values are added.
         /// </summary>
         protected internal const int CONTENT_NOT_SPECIFIED = 0;
         protected internal const int CONTENT_ANNOTATION = 1;
         protected internal const int CONTENT_DERIVED = 2;

         protected internal const int PARENT_NOT_SIMPLEFACTORY = 0;
         protected internal const int PARENT_RESTRICT_FACTORY = 1;
         protected internal const int PARENT_LIST_FACTORY = 2;
         protected internal const int PARENT_UNION_FACTORY = 3;

         /// <summary>
         /// The finished simple type for this element. In the code here it is only filled by the
         /// anySimpleType fallback in poped, and poped hands it to a parent union factory when it
         /// is set.
         /// </summary>
         protected internal XSCSimpleTypeDefinition m_simple;
         protected internal XMLSchemaParsingContext m_context;
         /// <summary>
         /// The component that will own the type: the schema for a top-level type, or a
         /// declaration, complex type, list or union for a local one. It is passed unchanged to
         /// each child factory and to setSimpleType, and its kind decides the name rule in create.
         /// </summary>
         protected internal XMLSchemaComponent m_parent;

         /// <summary>
         /// When set, poped adds this element's result to that union factory as a member. reset
         /// does not clear it.
         /// </summary>
         private XSCUnionSimpleTypeDefinitionFactory m_parentUnionFactory;
         /// <summary>
         /// Holds the position taken at the start of create; every error from the name and final
         /// checks in create is reported at it, while startElement and poped report at the
         /// context's current locator.
         /// </summary>
         internal Locator m_locator;
         protected internal System.String m_name;
         /// <summary>
         /// A bit set of XMLSchemaConstants.FINAL_ flags, built either from the final attribute or
         /// from the schema's finalDefault; 0 means no derivation is blocked.
         /// </summary>
         protected internal int m_final;
         protected internal System.String[] m_resolvedBaseName;
         protected internal System.String m_idValue;
         /// <summary>
         /// Attributes from namespaces other than the schema namespace. Stays null until the first
         /// such attribute is seen, so null means there were none.
         /// </summary>
         protected internal Attributes m_nonSchemaNsAttributes;
         /// <summary>
         /// Passed to the parent union factory in place of m_simple when m_simple is null.
         /// </summary>
         protected internal UnsolvedSimpleType m_unsolved;
         /// <summary>
         /// Holds one of the CONTENT_ values and only ever increases while one element is read;
         /// reset returns it to CONTENT_NOT_SPECIFIED.
         /// </summary>
         internal int m_contentExist;
         /// <summary>
         /// Created on first use and then reused through reset, like the three derivation factories
         /// below.
         /// </summary>
         protected internal XSCAnnotationFactory m_annotationFactory;
         /// <summary>
         /// Null when the simpleType element had no attributes at all; the annotation factory is
         /// then given null instead of an empty set.
         /// </summary>
         protected internal Attributes m_attributes;
         protected internal XSCAnnotation m_annotation;
         internal XSCRestrictedSimpleTypeDefinitionFactory m_restrictFactory;
         internal XSCListSimpleTypeDefinitionFactory m_listFactory;
         internal XSCUnionSimpleTypeDefinitionFactory m_unionFactory;
         /// <summary>
         /// Once true, startElement ignores every later schema child and poped takes its error
         /// branch. Only reset sets it back to false.
         /// </summary>
         internal bool m_isError;

         public XSCSimpleTypeDefinitionFactory()
         {
             // The counter gets its starting value here as well as in reset, so a new instance and
             // a reset one begin in the same state.
             InitBlock();
         }
         private void InitBlock()
         {
             m_contentExist = CONTENT_NOT_SPECIFIED;
         }

         /// <summary>
         /// Assigns the context and parent, reads the attributes, applies the name rule for the
         /// parent's kind, then computes m_final. Fields such as m_idValue, m_name and
         /// m_nonSchemaNsAttributes are only assigned here, never cleared, so a reused instance
         /// depends on reset having run first.
         /// </summary>
         public virtual XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
         {
             m_context = context;
             m_parent = parent;
             m_locator = new Locator(context.m_locator);
             // The factory pushes itself as content handler before it checks anything, so the
             // children of this element always reach startElement. This holds even when the early
             // returns below are taken.
             this.push(context.m_reader, this);

             // attsCount is reused further down as the number of tokens in the final value.
             int attsCount = atts.getLength();
             // The raw final value is held here and parsed only after the loop and after the name
             // checks, so a name error returns before final is looked at.
             System.String str = null;
             int i;

             System.String tmpURI;
             for (i = 0; i < attsCount; i++)
             {
                 tmpURI = atts.getURI(i);
                 if (tmpURI != null)
                 {
                     // No attribute in the schema namespace is allowed on simpleType. Attributes
                     // from other namespaces are kept for the component, and attributes with no
                     // namespace URI at all are skipped without any check.
                     if (tmpURI.Equals("http://www.w3.org/2001/XMLSchema"))
                     {
                         // The qualified name is used in this message, while the unknown
                         // unqualified attribute below is reported by its local name.
                         context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_ATTRIBUTE, new System.String[] { atts.getQName(i), "simpleType" }, context.m_locator);
                     }
                     else if (tmpURI.Equals(""))
                     {
                         System.String tmpLocalName = atts.getLocalName(i);
                         if (tmpLocalName.Equals("final"))
                         {
                             str = atts.getValue(i);
                         }
                         else if (tmpLocalName.Equals("id"))
                         {
                             // What checkIdAttribute returns is what is stored; the id is checked
                             // as the element's id of type simpleType.
                             m_idValue = context.checkIdAttribute(atts.getValue(i), "simpleType", context.namespaceNameList.idTypeInstance);
                         }
                         else if (tmpLocalName.Equals("name"))
                         {
                             // Stored as read; whether it is kept, checked or dropped is decided
                             // after the loop, once the parent's kind is tested.
                             m_name = atts.getValue(i);
                         }
                         else
                         {
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_ATTRIBUTE, new System.String[] { atts.getLocalName(i), "simpleType" }, context.m_locator);
                         }
                     }
                     else// 3.2.6 on memory model p.25, p.80 -> other namespaceName 
                     {
                         // Created lazily, so the common case with no foreign attributes allocates
                         // nothing.
                         if (m_nonSchemaNsAttributes == null)
                         {
                             m_nonSchemaNsAttributes = new Attributes();
                         }
                         m_nonSchemaNsAttributes.addAttribute(tmpURI, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
                     }
                 }
             }

             // A copy of all attributes, from every namespace, is kept so that a later annotation
             // child can be given them.
             if (atts.getLength() > 0)
             {
                 m_attributes = new Attributes(atts);
             }
             // Only a top-level type may have a name, and there it must be present, not empty and
             // a valid NCName. Otherwise create stops early with the error flag set, and
             // startElement and poped both act on that flag.
             if (parent is XSCSchema)
             {
                 if (m_name == null)
                 {
                     context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_NAME_MISSING, m_locator);
                     m_isError = true;
                     return null;
                 }
                 if (m_name.Length == 0)
                 {
                     context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMPLE_REQ_VAL, new System.String[] { "simpleType", "name" }, m_locator);
                     m_isError = true;
                     return null;
                 }
                 try
                 {
                     // The result of the validation replaces m_name, so the stored name is
                     // whatever validateNCNameXMLRepresentation returns, not necessarily the raw
                     // attribute text.
                     m_name = context.validateNCNameXMLRepresentation(m_name);
                 }
                 catch (XMLSchemaException e)
                 {
                     context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_NAME_INVALID, new System.String[] { "simpleType", "name", m_name }, m_locator);
                     // Two errors are reported for one bad name: the simpleType-specific one above
                     // and the detailed one carried by the exception.
                     context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                     m_isError = true;
                     return null;
                 }
             }
             else if (m_name != null)
             {
                 // A name on a local type is only a warning: the name is dropped and parsing goes
                 // on normally.
                 context.m_parser.OnWarning(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_NONAME_COMP, m_locator);
                 m_name = null;
             }

             // The final value is rebuilt from nothing on every call, either from the attribute
             // tokens or from the schema default below. It never keeps a value from a previous
             // element.
             m_final = 0;
             if (str != null)
             {
                 // Count is read once into attsCount and the loop calls NextToken that many times.
                 // If the value yields no tokens, m_final stays 0 with no error, and finalDefault
                 // is not applied because str was not null.
                 Tokenizer tokenizer = new Tokenizer(str);
                 attsCount = tokenizer.Count;
                 for (i = 0; i < attsCount; i++)
                 {
                     System.String item = tokenizer.NextToken();
                     // FINAL_ALL is assigned, not ORed, so earlier bits are overwritten: "list
                     // #all" sets the list bit, then m_final becomes FINAL_ALL alone, and one
                     // error is reported.
                     if (item.Equals("#all"))
                     {
                         m_final = XMLSchemaConstants.FINAL_ALL;
                         // Once "#all" is read, any other token in the list makes the whole value
                         // invalid, so the error is reported once and the rest of the list is not
                         // read. If "#all" comes later in the list, the error is reported only
                         // here, after the earlier tokens have already been added.
                         if (attsCount > 1)
                         {
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                             break;
                         }
                     }
                     else if (item.Equals("restriction"))
                     {
                         // A token that repeats one already seen is reported as invalid and is not
                         // added a second time, so each bit is set at most once.
                         if ((m_final & XMLSchemaConstants.FINAL_RESTRICTION) == XMLSchemaConstants.FINAL_RESTRICTION)
                         {
                             // For example "restriction list restriction" reports one error on the
                             // third token and ends with FINAL_RESTRICTION | FINAL_LIST.
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                         }
                         else
                         {
                             m_final |= XMLSchemaConstants.FINAL_RESTRICTION;
                         }
                     }
                     else if (item.Equals("list"))
                     {
                         if ((m_final & XMLSchemaConstants.FINAL_LIST) == XMLSchemaConstants.FINAL_LIST)
                         {
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                         }
                         else
                         {
                             m_final |= XMLSchemaConstants.FINAL_LIST;
                         }
                     }
                     else if (item.Equals("union"))
                     {
                         if ((m_final & XMLSchemaConstants.FINAL_UNION) == XMLSchemaConstants.FINAL_UNION)
                         {
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                         }
                         else
                         {
                             m_final |= XMLSchemaConstants.FINAL_UNION;
                         }
                     }
                     else if (item.Equals("extension"))
                     {
                         if ((m_final & XMLSchemaConstants.FINAL_EXTENSION) == XMLSchemaConstants.FINAL_EXTENSION)
                         {
                             context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                         }
                         else
                         {
                             m_final |= XMLSchemaConstants.FINAL_EXTENSION;
                         }
                     }
                     else
                     {
                         // An unknown token such as "foo" is reported, but the loop goes on, so
                         // valid tokens after it are still added.
                         context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID, m_locator);
                     }
                 }
             }
             else
             {
                 // With no final attribute, the schema's finalDefault bits are mapped onto this
                 // type's final bits: bit 4 of finalDefault sets bit 1 here and bit 2 sets bit 8.
                 // For example a finalDefault of 6 gives a final of 9, and a finalDefault of 1
                 // gives 0.
                 m_final = ((context.m_finalDefault & 4) == 4) ? 1 : 0;
                 m_final |= ((context.m_finalDefault & 2) == 2) ? 8 : 0;
             }
             // Always returns null. The component is built later by the restriction, list or union
             // factory, which is given this object as its parent factory.
             return null;
         }

         /// <summary>
         /// Each child start tag is dispatched by its local name. A child accepted here is handed
         /// to a factory whose create runs with the same context, and any rejected child is
         /// followed by setNullContentHandler so its subtree is not parsed.
         /// </summary>
         public override void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
         {
             // Elements from other namespaces are ignored here and do not move the content-order
             // counter.
             if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
             {
                 return ;
             }
             // After a fatal error in create or in an earlier child, every following schema child
             // is skipped, and poped decides what fallback, if any, to install.
             if (m_isError)
             {
                 return ;
             }
             if (localName.Equals("restriction"))
             {
                 // The counter only moves upward: not specified, then annotation, then derived. A
                 // second restriction, list or union, or one that follows another, fails this test
                 // and the rest of its subtree goes to the null handler.
                 if (m_contentExist > CONTENT_ANNOTATION)
                 {
                     // Only the content counter blocks a second derivation; m_isError is not set,
                     // so the first derivation still counts and poped takes its normal path.
                     m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_TYP_DEF, m_context.m_locator);
                     this.setNullContentHandler();
                 }
                 else
                 {
                     // The counter is raised before the child factory runs, so even if that
                     // factory fails, poped does not also report the type as having no content.
                     m_contentExist = CONTENT_DERIVED;
                     if (m_restrictFactory == null)
                     {
                         m_restrictFactory = new XSCRestrictedSimpleTypeDefinitionFactory();
                     }
                     else
                     {
                         m_restrictFactory.reset();
                     }
                     // The child factory is reused between elements, so reset comes before create
                     // and the parent link is set again each time.
                     m_restrictFactory.m_parentFactory = this;
                     // The child factory is given m_parent, not this object, as the owning
                     // component; this factory is reachable from it only through m_parentFactory.
                     m_restrictFactory.create(m_context, atts, m_parent);
                 }
             }
             else if (localName.Equals("list"))
             {
                 // A list or union placed directly under a redefine at schema level is refused.
                 // The error flag also makes every later child element be ignored.
                 if (m_context.m_isRedefineContent && m_parent is XSCSchema)
                 {
                     m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_REDEFINE_COMP_TYP_DEF, new System.String[] { "list" }, m_context.m_locator);
                     // Unlike the content-order error, this one sets m_isError, so every later
                     // child is skipped and poped takes its error branch; because the parent is
                     // the schema, poped installs no fallback.
                     m_isError = true;
                     this.setNullContentHandler();
                 }
                 else
                 {
                     if (m_contentExist > CONTENT_ANNOTATION)
                     {
                         m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_TYP_DEF, m_context.m_locator);
                         this.setNullContentHandler();
                     }
                     else
                     {
                         // Same order as the restriction branch: raise the counter, reuse or
                         // create the factory, link it back, then create.
                         m_contentExist = CONTENT_DERIVED;
                         if (m_listFactory == null)
                         {
                             m_listFactory = new XSCListSimpleTypeDefinitionFactory();
                         }
                         else
                         {
                             m_listFactory.reset();
                         }
                         m_listFactory.m_parentFactory = this;
                         m_listFactory.create(m_context, atts, m_parent);
                     }
                 }
             }
             else if (localName.Equals("union"))
             {
                 // Same redefine check as for list, reported with "union" as the element name.
                 if (m_context.m_isRedefineContent && m_parent is XSCSchema)
                 {
                     m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_REDEFINE_COMP_TYP_DEF, new System.String[] { "union" }, m_context.m_locator);
                     m_isError = true;
                     this.setNullContentHandler();
                 }
                 else
                 {
                     if (m_contentExist > CONTENT_ANNOTATION)
                     {
                         m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_TYP_DEF, m_context.m_locator);
                         this.setNullContentHandler();
                     }
                     else
                     {
                         m_contentExist = CONTENT_DERIVED;
                         if (m_unionFactory == null)
                         {
                             m_unionFactory = new XSCUnionSimpleTypeDefinitionFactory();
                         }
                         else
                         {
                             m_unionFactory.reset();
                         }
                         m_unionFactory.m_parentFactory = this;
                         m_unionFactory.create(m_context, atts, m_parent);
                     }
                 }
             }
             else if (localName.Equals("annotation"))
             {
                 // An annotation is accepted only as the first child. Any annotation after another
                 // child, including after a derivation, is reported as a repeated annotation.
                 if (m_contentExist != CONTENT_NOT_SPECIFIED)
                 {
                     m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_ANNO_MLT_ANNO, new System.String[] { "simpleType" }, m_context.m_locator);
                     this.setNullContentHandler();
                 }
                 else
                 {
                     // Setting the counter to CONTENT_ANNOTATION still lets one restriction, list
                     // or union follow, since the derivation test rejects only values above
                     // CONTENT_ANNOTATION.
                     m_contentExist = CONTENT_ANNOTATION;
                     if (m_annotationFactory == null)
                     {
                         m_annotationFactory = new XSCAnnotationFactory();
                     }
                     else
                     {
                         m_annotationFactory.reset();
                     }
                     if (m_attributes == null)
                     {
                         // With no attributes on the simpleType element, null is passed, matching
                         // how m_attributes was left unset in create.
                         m_annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_parent, null);
                     }
                     else
                     {
                         m_annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_parent, m_attributes);
                     }
                 }
             }
             else
             {
                 // An unexpected schema element such as element or attribute is reported and
                 // skipped without moving the counter, so a valid restriction after it is still
                 // accepted.
                 m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_ELM_CONTENT, new System.String[] { localName, "simpleType" }, m_context.m_locator);
                 this.setNullContentHandler();
             }
         }
/// <exception cref="XMLSchemaException">XMLSchemaException</exception>
         public override void poped()
         {
             // Local types whose parse failed still get an anySimpleType put in their place, so
             // the declaration that owns them keeps a type. Top-level and redefine types get
             // nothing, because their parse ended in an error.
             if (m_isError)
             {
                 // The fallback is installed only when all three hold: a parent exists, it is not
                 // the schema, and the context is not reading redefine content. A failed top-level
                 // type therefore adds nothing to the schema.
                 if (m_parent != null && m_parent is XSCSchema == false && !m_context.m_isRedefineContent)
                 {
                     try
                     {
                         m_simple = new XSCAnySimpleType(m_context.namespaceNameList);
                         // setSimpleType picks the attach method from the parent's kind, so the
                         // fallback lands where a good type would have: type definition of a
                         // declaration, content model of a complex type, item type of a list, or
                         // member of a union.
                         setSimpleType(m_parent, m_simple);
                     }
                     catch (XMLSchemaException e)
                     {
                         // Errors thrown while attaching the fallback are reported through the
                         // parser and are not rethrown out of poped.
                         m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                     }
                 }
                 // Returning here skips the union branch below, so a failed member type is not
                 // added to a parent union factory.
                 return ;
             }
             // Annotation alone, or no content at all, is not a complete simple type. The same
             // anySimpleType fallback is used, but this one keeps the name and the target
             // namespace.
             if (m_contentExist < CONTENT_DERIVED)
             {
                 // This error is reported for every kind of parent, including the schema, even
                 // though the fallback below is installed only for local types.
                 m_context.m_parser.OnError(XMLSchemaParser.XBRL_SCHEMA_SCHEMA_SIMTYP_CONTENT, m_context.m_locator);
                 if (m_parent != null && m_parent is XSCSchema == false && !m_context.m_isRedefineContent)
                 {
                     try
                     {
                         m_simple = new XSCAnySimpleType(m_context.namespaceNameList);
                         m_simple.setName(m_name);
                         m_simple.setTargetNamespace(m_context.m_targetNamespace);
                         setSimpleType(m_parent, m_simple);
                     }
                     catch (XMLSchemaException e)
                     {
                         m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                     }
                 }
                 // The flag is set only after the fallback is attached, so anything reading
                 // m_isError after poped sees this element as failed.
                 m_isError = true;
             }
             else if (m_parentUnionFactory != null)
             {
                 // m_simple takes priority over m_unsolved; if both are null, nothing is added to
                 // the union factory.
                 if (m_simple != null)
                 {
                     m_parentUnionFactory.addSimpleTypeVec(m_simple);
                 }
                 else if (m_unsolved != null)
                 {
                     m_parentUnionFactory.addSimpleTypeVec(m_unsolved);
                 }
             }
         }

        /// <summary>
        /// Write-only; the stored value is read only in poped.
        /// </summary>
        virtual internal  XSCUnionSimpleTypeDefinitionFactory ParentUnionFactory
        {
            set
            {
                m_parentUnionFactory = value;
            }
			
        }

         /// <summary>
         /// Clears every field that holds state for one element, so a single instance can handle
         /// the next simpleType. The context, the parent and the child factories are left as they
         /// are.
         /// </summary>
         protected internal virtual void reset()
         {
             m_simple = null;
             m_name = null;
             m_resolvedBaseName = null;
             m_idValue = null;
             m_nonSchemaNsAttributes = null;
             m_unsolved = null;
             m_final = 0;
             m_contentExist = CONTENT_NOT_SPECIFIED;
             m_attributes = null;
             m_annotation = null;
             // Clearing the flag matters for reuse: without it a failure in one element would make
             // startElement skip every child of the next one.
             m_isError = false;
         }

 /// <exception cref="XMLSchemaException">XMLSchemaException</exception>
         protected internal void  setNullContentHandler()
         {
             // The context's shared null handler is pushed on the same reader, so the child
             // element just started and all of its descendants go to it instead of to this
             // factory.
             this.push(m_context.m_reader, m_context.m_nullContentHandler);
         }

         /// <summary>
         /// Marks the element as failed and sends its remaining subtree to the null handler, so
         /// poped takes the error path.
         /// </summary>
         protected internal void  setError()
         {
             m_isError = true;
             setNullContentHandler();
         }
 /// <exception cref="XMLSchemaException">XMLSchemaException</exception>
         internal static void  setSimpleType(XMLSchemaComponent parent, XSCSimpleTypeDefinition datatype)
         {
             // A parent of none of the listed kinds, or a null parent, falls through every test,
             // so nothing is attached and no error is raised.
             if (parent is XSCSchema)
             {
                 ((XSCSchema) parent).addTypeDefinition(datatype);
             }
             else if (parent is XSCAttributeDeclaration)
             {
                 ((XSCAttributeDeclaration) parent).setTypeDefinition(datatype);
             }
             else if (parent is XSCElementDeclaration)
             {
                 ((XSCElementDeclaration) parent).setTypeDefinition(datatype);
             }
             else if (parent is XSCComplexTypeDefinition)
             {
                 ((XSCComplexTypeDefinition) parent).setContentModel(datatype);
             }
             // This chain starts with a plain if, not else if, so it is tested even after a match
             // in the chain above.
             if (parent is XSCListSimpleTypeDefinition)
             {
                 ((XSCListSimpleTypeDefinition) parent).setItemTypeDefinition(datatype);
             }
             else if (parent is XSCUnionSimpleTypeDefinition)
             {
                 ((XSCUnionSimpleTypeDefinition) parent).addMemberTypeDefinition(datatype);
             }
         }

/// <exception cref="XMLSchemaException">XMLSchemaException</exception>
         internal static XSCSimpleTypeDefinition makeClone(XSCSimpleTypeDefinition simple)
         {
             // Built-in types are shared, not copied, so every user of one built-in type gets the
             // same object back.
             if (simple.isBuiltIn())
             {
                 return simple;
             }
             XSCSimpleTypeDefinition ret_simple = null;
             // The copy is chosen by variety first: union and list types each have one class, and
             // the atomic kinds follow below.
             if (simple.getVariety() == XSCSimpleTypeDefinition.VARIETY_UNION)
             {
                 ret_simple = new XSCUnionSimpleTypeDefinition(simple.namespaceNameList);
                 ((XSCUnionSimpleTypeDefinition) ret_simple).Clone((XSCUnionSimpleTypeDefinition) simple);
                 // The annotation is read from the new object after Clone, so it is the annotation
                 // Clone carried over that gets replaced by its own copy.
                 if (ret_simple.getAnnotation() != null)
                 {
                     XSCAnnotation temp = XSCAnnotationFactory.makeClone(ret_simple.getAnnotation());
                     if (temp == null)
                     {
                         // A failed annotation copy is treated as an unexpected error and thrown,
                         // so no copy is returned with a shared annotation in place of a copied
                         // one.
                         throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                     ret_simple.setAnnotation(temp);
                 }
                 return ret_simple;
             }
             else if (simple.getVariety() == XSCSimpleTypeDefinition.VARIETY_LIST)
             {
                 ret_simple = new XSCListSimpleTypeDefinition(simple.namespaceNameList);
                 ((XSCListSimpleTypeDefinition) ret_simple).Clone((XSCListSimpleTypeDefinition) simple);
                 if (ret_simple.getAnnotation() != null)
                 {
                     XSCAnnotation temp = XSCAnnotationFactory.makeClone(ret_simple.getAnnotation());
                     if (temp == null)
                     {
                         throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                     ret_simple.setAnnotation(temp);
                 }
                 return ret_simple;
             }
             else
             {
                 // For types that have a derived subclass, the derived class is tested first,
                 // because an object of the derived class also passes the test for the base class.
                 if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.STRING_TYPE)
                 {
                     if (simple is XSCStringDerivedTypeDefinition)
                     {
                         ret_simple = new XSCStringDerivedTypeDefinition(simple.namespaceNameList);
                         ((XSCStringDerivedTypeDefinition) ret_simple).Clone((XSCStringDerivedTypeDefinition) simple);
                     }
                     else if (simple is XSCStringTypeDefinition)
                     {
                         ret_simple = new XSCStringTypeDefinition(simple.namespaceNameList);
                         ((XSCStringTypeDefinition) ret_simple).Clone((XSCStringTypeDefinition) simple);
                     }
                     else
                     {
                         // A string-kind type whose class is neither of the two known string
                         // classes has no copy routine and is reported as an unexpected error.
                         throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.BOOLEAN_TYPE)
                 {
                     ret_simple = new XSCBooleanTypeDefinition(simple.namespaceNameList);
                     ((XSCBooleanTypeDefinition) ret_simple).Clone((XSCBooleanTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.FLOAT_TYPE)
                 {
                     if (simple is XSCFloatDerivedTypeDefinition)
                     {
                         ret_simple = new XSCFloatDerivedTypeDefinition(simple.namespaceNameList);
                         ((XSCFloatDerivedTypeDefinition) ret_simple).Clone((XSCFloatDerivedTypeDefinition) simple);
                     }
                     else if (simple is XSCFloatTypeDefinition)
                     {
                         ret_simple = new XSCFloatTypeDefinition(simple.namespaceNameList);
                         ((XSCFloatTypeDefinition) ret_simple).Clone((XSCFloatTypeDefinition) simple);
                     }
                     else
                     {
                         throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.DOUBLE_TYPE)
                 {
                     if (simple is XSCDoubleDerivedTypeDefinition)
                     {
                         ret_simple = new XSCDoubleDerivedTypeDefinition(simple.namespaceNameList);
                         ((XSCDoubleDerivedTypeDefinition) ret_simple).Clone((XSCDoubleDerivedTypeDefinition) simple);
                     }
                     else if (simple is XSCDoubleTypeDefinition)
                     {
                         ret_simple = new XSCDoubleTypeDefinition(simple.namespaceNameList);
                         ((XSCDoubleTypeDefinition) ret_simple).Clone((XSCDoubleTypeDefinition) simple);
                     }
                     else
                     {
                        throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.DECIMAL_TYPE)
                 {
                     // Decimal has a single class here, unlike the long and int kinds below, which
                     // also check for a derived class.
                     ret_simple = new XSCDecimalTypeDefinition(simple.namespaceNameList);
                     ((XSCDecimalTypeDefinition) ret_simple).Clone((XSCDecimalTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
                 {
                     ret_simple = new XSCIDTypeDefinition(simple.namespaceNameList);
                     ((XSCIDTypeDefinition) ret_simple).Clone((XSCIDTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.IDREF_TYPE)
                 {
                     ret_simple = new XSCIDREFTypeDefinition(simple.namespaceNameList);
                     ((XSCIDREFTypeDefinition) ret_simple).Clone((XSCIDREFTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ENTITY_TYPE)
                 {
                     ret_simple = new XSCENTITYTypeDefinition(simple.namespaceNameList);
                     ((XSCENTITYTypeDefinition) ret_simple).Clone((XSCENTITYTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NOTATION_TYPE)
                 {
                     ret_simple = new XSCNOTATIONTypeDefinition(simple.namespaceNameList);
                     ((XSCNOTATIONTypeDefinition) ret_simple).Clone((XSCNOTATIONTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.QName_TYPE)
                 {
                     ret_simple = new XSCQNameTypeDefinition(simple.namespaceNameList);
                     ((XSCQNameTypeDefinition) ret_simple).Clone((XSCQNameTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.LANGUAGE_TYPE)
                 {
					ret_simple = new XSCLanguageTypeDefinition(simple.namespaceNameList); 
					((XSCLanguageTypeDefinition) ret_simple).Clone((XSCLanguageTypeDefinition)simple);	
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.IDREFS_TYPE)
                 {
                     ret_simple = new XSCIDREFSTypeDefinition(simple.namespaceNameList);
                     ((XSCIDREFSTypeDefinition) ret_simple).Clone((XSCIDREFSTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ENTITIES_TYPE)
                 {
                     ret_simple = new XSCENTITIESTypeDefinition(simple.namespaceNameList);
                     ((XSCENTITIESTypeDefinition) ret_simple).Clone((XSCENTITIESTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NMTOKEN_TYPE)
                 {
					ret_simple = new XSCNMTOKENTypeDefinition(simple.namespaceNameList); 
					((XSCNMTOKENTypeDefinition) ret_simple).Clone((XSCNMTOKENTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NMTOKENS_TYPE)
                 {
                     ret_simple = new XSCNMTOKENSTypeDefinition(simple.namespaceNameList);
                     ((XSCNMTOKENSTypeDefinition) ret_simple).Clone((XSCNMTOKENSTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NAME_TYPE)
                 {
					ret_simple = new XSCNameTypeDefinition(simple.namespaceNameList); 
					((XSCNameTypeDefinition) ret_simple).Clone((XSCNameTypeDefinition)simple);	
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NCNAME_TYPE)
                 {
					ret_simple = new XSCNCNameTypeDefinition(simple.namespaceNameList); 
					((XSCNCNameTypeDefinition) ret_simple).Clone((XSCNCNameTypeDefinition)simple);	
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.INTEGER_TYPE)
                 {
                     ret_simple = new XSCIntegerTypeDefinition(simple.namespaceNameList);
                     ((XSCIntegerTypeDefinition)ret_simple).Clone((XSCIntegerTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NONPOSITIVEINTEGER_TYPE)
                 {
                    ret_simple = new XSCNonPositiveIntegerTypeDefinition(simple.namespaceNameList);
                    ((XSCNonPositiveIntegerTypeDefinition)ret_simple).Clone((XSCNonPositiveIntegerTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NEGATIVEINTEGER_TYPE)
                 {
                    ret_simple = new XSCNegativeIntegerTypeDefinition(simple.namespaceNameList);
                    ((XSCNegativeIntegerTypeDefinition)ret_simple).Clone((XSCNegativeIntegerTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.LONG_TYPE)
                 {
                     // Same pattern as string, float and double: the derived class is matched
                     // first and an unknown class throws.
                     if (simple is XSCLongDerivedTypeDefinition)
                     {
                        ret_simple = new XSCLongDerivedTypeDefinition(simple.namespaceNameList);
                        ((XSCLongDerivedTypeDefinition) ret_simple).Clone((XSCLongDerivedTypeDefinition) simple);
                     }
                     else if (simple is XSCLongTypeDefinition)
                     {
                        ret_simple = new XSCLongTypeDefinition(simple.namespaceNameList);
                        ((XSCLongTypeDefinition) ret_simple).Clone((XSCLongTypeDefinition) simple);
                     }
                     else
                     {
                        throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.INT_TYPE)
                 {
                     if (simple is XSCIntDerivedTypeDefinition)
                     {
                        ret_simple = new XSCIntDerivedTypeDefinition(simple.namespaceNameList);
                        ((XSCIntDerivedTypeDefinition) ret_simple).Clone((XSCIntDerivedTypeDefinition) simple);
                     }
                     else if (simple is XSCIntTypeDefinition)
                     {
                        ret_simple = new XSCIntTypeDefinition(simple.namespaceNameList);
                        ((XSCIntTypeDefinition) ret_simple).Clone((XSCIntTypeDefinition) simple);
                     }
                     else
                     {
                        throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.SHORT_TYPE)
                 {
                    ret_simple = new XSCShortTypeDefinition(simple.namespaceNameList);
                    ((XSCShortTypeDefinition)ret_simple).Clone((XSCShortTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.BYTE_TYPE)
                 {
                     ret_simple = new XSCByteTypeDefinition(simple.namespaceNameList);
                    ((XSCByteTypeDefinition)ret_simple).Clone((XSCByteTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NONNEGATIVEINTEGER_TYPE)
                 {
					ret_simple = new XSCNonNegativeIntegerTypeDefinition(simple.namespaceNameList); 
					((XSCNonNegativeIntegerTypeDefinition) ret_simple).Clone((XSCNonNegativeIntegerTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.UNSIGNEDLONG_TYPE)
                 {
                    ret_simple = new XSCUnsignedLongTypeDefinition(simple.namespaceNameList);
                    ((XSCUnsignedLongTypeDefinition)ret_simple).Clone((XSCUnsignedLongTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.UNSIGNEDINT_TYPE)
                 {
                    ret_simple = new XSCUnsignedIntTypeDefinition(simple.namespaceNameList);
                    ((XSCUnsignedIntTypeDefinition)ret_simple).Clone((XSCUnsignedIntTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.UNSIGNEDSHORT_TYPE)
                 {
                    ret_simple = new XSCUnsignedShortTypeDefinition(simple.namespaceNameList);
                    ((XSCUnsignedShortTypeDefinition)ret_simple).Clone((XSCUnsignedShortTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.UNSIGNEDBYTE_TYPE)
                 {
                    ret_simple = new XSCUnsignedByteTypeDefinition(simple.namespaceNameList);
                    ((XSCUnsignedByteTypeDefinition)ret_simple).Clone((XSCUnsignedByteTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.POSITIVEINTEGER_TYPE)
                 {
					ret_simple = new XSCPositiveIntegerTypeDefinition(simple.namespaceNameList); 
					((XSCPositiveIntegerTypeDefinition) ret_simple).Clone((XSCPositiveIntegerTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.TIME_TYPE)
                 {
                    ret_simple = new XSCTimeTypeDefinition(simple.namespaceNameList);
                    ((XSCTimeTypeDefinition)ret_simple).Clone((XSCTimeTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.DATE_TYPE)
                 {
                    ret_simple = new XSCDateTypeDefinition(simple.namespaceNameList);
                    ((XSCDateTypeDefinition)ret_simple).Clone((XSCDateTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.TOKEN_TYPE)
                 {
					ret_simple = new XSCTokenTypeDefinition(simple.namespaceNameList); 
					((XSCTokenTypeDefinition) ret_simple).Clone((XSCTokenTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.DURATION_TYPE)
                 {
                     ret_simple = new XSCDurationTypeDefinition(simple.namespaceNameList);
                     ((XSCDurationTypeDefinition) ret_simple).Clone((XSCDurationTypeDefinition) simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.DATETIME_TYPE)
                 {
                    ret_simple = new XSCDateTimeTypeDefinition(simple.namespaceNameList);
                    ((XSCDateTimeTypeDefinition)ret_simple).Clone((XSCDateTimeTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.GYEARMONTH_TYPE)
                 {
                    ret_simple = new XSCGYearMonthTypeDefinition(simple.namespaceNameList);
                    ((XSCGYearMonthTypeDefinition)ret_simple).Clone((XSCGYearMonthTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.GYEAR_TYPE)
                 {
                    ret_simple = new XSCGYearTypeDefinition(simple.namespaceNameList);
                    ((XSCGYearTypeDefinition)ret_simple).Clone((XSCGYearTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.GDAY_TYPE)
                 {
                    ret_simple = new XSCGDayTypeDefinition(simple.namespaceNameList);
                    ((XSCGDayTypeDefinition)ret_simple).Clone((XSCGDayTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.GMONTHDAY_TYPE)
                 {
                    ret_simple = new XSCGMonthDayTypeDefinition(simple.namespaceNameList);
                    ((XSCGMonthDayTypeDefinition)ret_simple).Clone((XSCGMonthDayTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ANYURI_TYPE)
                 {
                    ret_simple = new XSCAnyURITypeDefinition(simple.namespaceNameList);
                    ((XSCAnyURITypeDefinition)ret_simple).Clone((XSCAnyURITypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.NORMALIZEDSTRING_TYPE)
                 {
					ret_simple = new XSCNormalizedStringTypeDefinition(simple.namespaceNameList);
					((XSCNormalizedStringTypeDefinition) ret_simple).Clone((XSCNormalizedStringTypeDefinition)simple);
				}
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.GMONTH_TYPE)
                 {
                    ret_simple = new XSCGMonthTypeDefinition(simple.namespaceNameList);
                    ((XSCGMonthTypeDefinition)ret_simple).Clone((XSCGMonthTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.HEXBINARY_TYPE)
                 {
                    ret_simple = new XSCHexBinaryTypeDefinition(simple.namespaceNameList);
                    ((XSCHexBinaryTypeDefinition)ret_simple).Clone((XSCHexBinaryTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.BASE64BINARY_TYPE)
                 {
                    ret_simple = new XSCBase64BinaryTypeDefinition(simple.namespaceNameList);
                    ((XSCBase64BinaryTypeDefinition)ret_simple).Clone((XSCBase64BinaryTypeDefinition)simple);
                 }
                 else if (simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ANYSIMPLETYPE_TYPE)
                 {
                     // anySimpleType is not copied, but its annotation is still replaced by a copy
                     // below.
                     ret_simple = simple;
                 }
                 else
                 {
                     // Any built-in kind not listed above cannot be copied and ends in an
                     // unexpected error, before any annotation work is done.
                     throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                 }

                 // One shared step for every atomic branch: whatever annotation the copy holds is
                 // replaced by a separate copy, and a failed copy throws.
                 if (ret_simple.getAnnotation() != null)
                 {
                     XSCAnnotation temp = XSCAnnotationFactory.makeClone(ret_simple.getAnnotation());
                     if (temp == null)
                     {
                         throw new XMLSchemaException(XMLSchemaParser.XBRL_SCHEMA_UNEXPECTED_ERROR, new System.String[]{""});
                     }
                     ret_simple.setAnnotation(temp);
                 }
                 return ret_simple;
             }
         }

         /// <summary>
         /// Returns true when simpleType is baseType or comes from it by following base links. Any
         /// base that is anySimpleType matches everything. The walk ends at the first anySimpleType
         /// on the chain, so that chain has to end in one. A null base along the way would throw.
         /// </summary>
         public static bool isDerivedType(XSCSimpleTypeDefinition baseType, XSCSimpleTypeDefinition simpleType)
         {
             // This short cut returns true without looking at simpleType at all, even when
             // simpleType is null.
             if (baseType is XSCAnySimpleType)
             {
                 return true;
             }
             // For example, if B restricts A, then isDerivedType(A, B) tests B, then A, and
             // returns true; isDerivedType(B, A) tests A, then A's bases up to anySimpleType, and
             // returns false.
             XSCSimpleTypeDefinition currentType = simpleType;
             bool derived = false;
             while (true)
             {
                 // Equals is used, so two distinct objects match only if the type's Equals says
                 // so; otherwise this is a reference comparison.
                 if (currentType.Equals(baseType))
                 {
                     derived = true;
                     break;
                 }
                 else if (currentType is XSCAnySimpleType)
                 {
                     // Reaching anySimpleType without a match ends the walk with false, since
                     // anySimpleType was already ruled out as the base above.
                     break;
                 }
                 currentType = currentType.getBaseTypeDefinition();
             }
             return derived;
         }
     }
}
