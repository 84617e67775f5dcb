/*
 * Builds an XML Schema complex type definition component from a complexType element and its
 * children, reporting schema errors through the parser as it goes. create reads and validates the
 * element's attributes, installs this factory as the reader's content handler and makes the new
 * component the context's current complex type. startElement then receives each XSD-namespace
 * child, checks it against the allowed child order and hands it to a lazily created child factory.
 * poped finalises the content type and content model, defaults the base type to anyType when no
 * simpleContent or complexContent was seen, and restores the enclosing complex type in the
 * context. The static helpers test type derivation and deep-copy a complex type with its attribute
 * uses, wildcard, particles and annotations.
 */
using System;
using System.Collections;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	// XSCComplexTypeDefinition生成支援クラス
	public class XSCComplexTypeDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// Component under construction; set to null when attribute parsing fails or setError is
		/// called, which makes startElement ignore later children and poped skip finalisation.
		/// </summary>
		protected internal XSCComplexTypeDefinition m_complex;
		protected internal XMLSchemaParsingContext m_context;
		/// <summary>
		/// Parent passed to create; an XSCSchema parent means a top-level definition, which poped
		/// checks again for the redefine rule.
		/// </summary>
		protected internal XMLSchemaComponent m_parent;
		/// <summary>
		/// The context's current complex type before create replaced it; poped puts it back so
		/// nested definitions restore their outer one.
		/// </summary>
		protected internal XSCComplexTypeDefinition m_complexParent;
		/// <summary>
		/// Copy of the reader's position at the complexType start tag, so errors raised later in
		/// create and in poped point at that element.
		/// </summary>
		protected internal Locator m_locator;
		/// <summary>
		/// Effective value of the mixed attribute; false when it is absent, empty or not a valid
		/// boolean.
		/// </summary>
		protected internal bool m_mixed;
		/// <summary>
		/// True whenever a mixed attribute was present, even if its value was rejected.
		/// </summary>
		protected internal bool m_mixedExist;
		/// <summary>
		/// Furthest child category reached so far, as one of the CONTENT_ values; startElement
		/// compares against it to enforce child order.
		/// </summary>
		private int m_contentExist;
		/// <summary>
		/// Set once simpleContent or complexContent is seen; when still false, poped gives the type
		/// a base of anyType by restriction.
		/// </summary>
		protected internal bool m_contentTypeExist;
		/// <summary>
		/// Copy of the complexType element's attributes, passed to the annotation factory; stays
		/// null when the element had none.
		/// </summary>
		protected internal Attributes m_attributes;
		protected internal XSCAnnotationFactory m_annotationFactory;
		/// <summary>
		/// Child factories are created on first use and reused for later children through their
		/// reset methods.
		/// </summary>
		XSCSimpleContentFactory m_simpleFactory;
		XSCComplexContentFactory m_complexContFactory;
		XSCModelGroupDefinitionFactory m_modelGroupDefFactory;
		XSCModelGroupFactory m_modelGroupFactory;
		XSCAttributeDeclarationFactory m_attrDeclFactory;
		XSCAttributeGroupDefinitionFactory m_attrGroupFactory;
		XSCWildcardFactory m_wildcardFactory;

		protected internal const string MIXED_ATTR = "mixed";

		/// <summary>
		/// The order of these values matters: startElement treats any value above
		/// CONTENT_ANNOTATION as "content already seen", and poped treats values below
		/// CONTENT_DATATYPE as "no content child".
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_DATATYPE = 2;
		private const int CONTENT_MODELGROUP = 3;
		private const int CONTENT_ATTRIBUTE = 4;
		private const int CONTENT_ANYATTRIBUTE = 5;

		private const string XSD_NAMESPACE = "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// Bit flags combined in the prohibited substitutions and final values; #all gives 1 | 2 =
		/// 3.
		/// </summary>
		private const int DERIVATION_EXTENSION = 1;
		private const int DERIVATION_RESTRICTION = 2;

		/// <summary>
		/// Content type codes stored on the component; create starts every type as
		/// CONTENT_TYPE_EMPTY.
		/// </summary>
		private const int CONTENT_TYPE_EMPTY = 1;
		private const int CONTENT_TYPE_SIMPLE = 2;
		private const int CONTENT_TYPE_ELEMENT_ONLY = 3;
		private const int CONTENT_TYPE_MIXED = 4;

		/// <summary>
		/// COMPLEX_CONTENT_MODEL is passed to the model group factories; the compositor values are
		/// also compared with XSCModelGroup.getCompositor in poped.
		/// </summary>
		private const int COMPLEX_CONTENT_MODEL = 2;
		private const int COMPOSITOR_ALL = 1;
		private const int COMPOSITOR_CHOICE = 2;
		private const int COMPOSITOR_SEQUENCE = 3;

		/// <summary>
		/// STATUS_ANNOTATION_SKELTON is compared with the parser's parse status; the two positions
		/// are build positions set on top-level components in create.
		/// </summary>
		private const int STATUS_ANNOTATION_SKELTON = 4;
		private const int ANNOTATION_POSITION = 1;
		private const int REDEFINE_CONTENT_POSITION = 2;

    // コンストラクタ
    public XSCComplexTypeDefinitionFactory() : base()
    {
      InitBlock();
    }
    /// <summary>
    /// Starts the child-order state at "nothing seen"; reset does the same when the factory is
    /// reused.
    /// </summary>
    private void InitBlock()
    {
      m_contentExist = CONTENT_NOT_SPECIFIED;
    }

    // 型定義プロパティ
    public virtual XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
    {
    	// The component is created and the factory pushed on the reader before any validation, so
    	// poped runs and restores the context even when create returns null.
    	m_complex = new XSCComplexTypeDefinition(context.m_root, parent, context.namespaceNameList);
    	m_context = context;
    	m_parent = parent;
    	m_locator = new Locator(context.m_locator);
    	push(context.m_reader, this);            // Push

    	int numAtts = atts.getLength();
    	string abstractStr = null;
    	string blockStr = null;
    	string finalStr = null;
    	string mixedExist = null;
    	string name = null;
    	string id = null;
    	Attributes otherAttrs = null;
    	
    	// スキーマ属性の取り出し
    	for (int i = 0; i < numAtts; i++)
    	{
    		string uri = atts.getURI(i);
    		
    		// Attributes whose URI is null are neither read nor stored.
    		if (uri != null)
    		{
    			// Attributes in the XSD namespace itself are not allowed on complexType and are
    			// reported with error 5929.
    			if (uri.Equals(XSD_NAMESPACE))
    			{
    				context.m_parser.OnError(5929, new String[] {atts.getQName(i), "complexType"}, context.m_locator);
    			}
    			else if (uri.Equals(""))
    			{
    				string localName = atts.getLocalName(i);
    				
    				if (localName.Equals("abstract"))
    				{
    					abstractStr = atts.getValue(i);
    				}
    				else if (localName.Equals("block"))
    				{
    					blockStr = atts.getValue(i);
    				}
    				else if (localName.Equals("final"))
    				{
    					finalStr = atts.getValue(i);
    				}
    				else if (localName.Equals("id"))
    				{
    					id = context.checkIdAttribute(atts.getValue(i), "complexType", context.namespaceNameList.idTypeInstance);
    				}
    				else if (localName.Equals(MIXED_ATTR))
    				{
    					mixedExist = atts.getValue(i);
    				}
    				else if (localName.Equals("name"))
    				{
    					name = atts.getValue(i);
    				}
    				else
    				{
    					context.m_parser.OnError(5929, new String[] {atts.getLocalName(i), "complexType"}, context.m_locator);
    				}
    			}
    			else 
    			{
    				// Attributes from other namespaces are collected and attached to the component
    				// at the end of create.
    				if (otherAttrs == null)
    				{
    					otherAttrs = new Attributes();
    				}
    				
    				otherAttrs.addAttribute(uri,
    												atts.getLocalName(i),
    												atts.getQName(i),
    												atts.getType(i),
    												atts.getValue(i));
    			}
    		}
    	}
    	
    	if (atts.getLength() > 0)
    	{
    		// Kept only when the element has attributes, which decides whether startElement passes
    		// null or this copy to the annotation factory.
    		m_attributes = new Attributes(atts);
    	}
    	
    	// 名前属性
    	m_complexParent = context.m_complex;
    	// Set before the name checks, so context.m_complex refers to this component even on the
    	// failure paths until poped restores m_complexParent.
    	context.m_complex = m_complex;
    	
    	// A top-level type needs a non-empty name that is a valid NCName; each failure reports an
    	// error, drops the component and returns null.
    	if (parent is XSCSchema)			// トップレベル
    	{
    		if (name == null)
    		{
    			context.m_parser.OnError(5960, m_locator);
    			m_complex = null;
    			return null;
    		}
    		
    		if (name.Length == 0)
    		{
    			context.m_parser.OnError(5932, new String[] {"complexType", "name"}, m_locator);
    			m_complex = null;
    			return null;
    		}
    		
    		try
    		{
    			// Returns the validated name, which replaces the raw attribute value.
    			name = context.validateNCNameXMLRepresentation(name);
    		}
    		catch (XMLSchemaException ex)
    		{
    			context.m_parser.OnError(5931, new String[] {"complexType", "name", name}, m_locator);
    			context.m_parser.OnError(ex.ErrorCode, ex.Message, m_locator);
    			m_complex = null;
    			return null;
    		}
    	}
    	else if (name != null)
    	{
    		// A name on a local complexType draws warning 4499 and is discarded, so the local type
    		// stays anonymous.
    		context.m_parser.OnWarning(4499, m_locator);
    		name = null;
    	}
    	
    	m_complex.setName(name);
    	m_complex.setTargetNamespace(context.m_targetNamespace);
    	
    	// abstract属性
    	if (abstractStr != null)
    	{
    		if (abstractStr.Length == 0)
    		{
    			context.m_parser.OnError(5932, new String[] {"complexType", "abstract"}, m_locator);
    			abstractStr = null;
    		}
    		else
    		{
    			try
    			{
    				// Validated against the built-in boolean type; the QualifiedName of the result
    				// is compared with "true" and "1" below, and a failed value is treated as
    				// absent.
    				abstractStr = context.namespaceNameList.booleanTypeInstance.validateSimpleTypeXMLRepresentation(abstractStr, context.NamespacePrefixMap).QualifiedName;
    			}
    			catch (XMLSchemaException ex)
    			{
    				context.m_parser.OnError(5931, new String[] {"complexType", "abstract", abstractStr}, m_locator);
    				context.m_parser.OnError(ex.ErrorCode, ex.Message, m_locator);
    				abstractStr = null;
    			}
    		}
    	}
    	
    	if (abstractStr != null)
    	{
    		// Any other valid boolean, such as "false" or "0", sets abstract to false, as does an
    		// absent or rejected value.
    		if (abstractStr.Equals("true") || abstractStr.Equals("1"))
    		{
    			m_complex.setAbstract(true);
    		}
    		else
    		{
    			m_complex.setAbstract(false);
    		}
    	}
    	else
    	{
    		m_complex.setAbstract(false);
    	}
    	
    	// block属性
    	if (blockStr != null)
    	{
    		// The block list is split into tokens and each token sets one flag; for example
    		// "extension restriction" gives 1 | 2 = 3, while "extension extension" reports 5945
    		// and leaves 1.
    		Tokenizer st = new Tokenizer(blockStr);
    		numAtts = st.Count;
    		
    		int prohibitedSubst = 0;
    		
    		for (int i = 0; i < numAtts; i++)
    		{
    			string token = st.NextToken();
    			
    			if (token.Equals("#all"))
    			{
    				prohibitedSubst = (DERIVATION_EXTENSION | DERIVATION_RESTRICTION);
    				
    				// #all combined with any other token reports 5945 and stops the scan with both
    				// flags set plus any flags from earlier tokens.
    				if (numAtts > 1)
    				{
    					context.m_parser.OnError(5945, m_locator);
    					break;
    				}
    			}
    			else if (token.Equals("extension"))
    			{
    				if ((prohibitedSubst & DERIVATION_EXTENSION) == DERIVATION_EXTENSION)
    				{
    					context.m_parser.OnError(5945, m_locator);
    				}
    				else
    				{
    					prohibitedSubst |= DERIVATION_EXTENSION;
    				}
    			}
    			else if (token.Equals("restriction"))
    			{
    				if ((prohibitedSubst & DERIVATION_RESTRICTION) == DERIVATION_RESTRICTION)
    				{
    					context.m_parser.OnError(5945, m_locator);
    				}
    				else
    				{
    					prohibitedSubst |= DERIVATION_RESTRICTION;
    				}
    			}
    			else
    			{
    				context.m_parser.OnError(5945, m_locator);
    			}
    		}
    		
    		m_complex.setProhibitedSubstitutions(prohibitedSubst);
    	}
    	else
    	{
    		// With no block attribute the schema's blockDefault is mapped: its bit 2 gives
    		// extension and its bit 4 gives restriction, so a blockDefault of 6 yields 3.
    		int prohibitedSubst = ((context.m_blockDefault & 2) == 2) ? DERIVATION_EXTENSION : 0;
    		prohibitedSubst |= ((context.m_blockDefault & 4) == 4) ? DERIVATION_RESTRICTION : 0;
    		m_complex.setProhibitedSubstitutions(prohibitedSubst);
    	}
    	
    	// final属性
    	if (finalStr != null)
    	{
    		Tokenizer st = new Tokenizer(finalStr);
    		numAtts = st.Count;
    		
    		int finalVal = 0;
    		
    		for (int i = 0; i < numAtts; i++)
    		{
    			string token = st.NextToken();
    			
    			if (token.Equals("#all"))
    			{
    				finalVal = (DERIVATION_EXTENSION | DERIVATION_RESTRICTION);
    				
    				if (numAtts > 1)
    				{
    					context.m_parser.OnError(5956, m_locator);
    					break;
    				}
    			}
    			else if (token.Equals("extension"))
    			{
    				if ((finalVal & DERIVATION_EXTENSION) == DERIVATION_EXTENSION)
    				{
    					context.m_parser.OnError(5956, m_locator);
    				}
    				else
    				{
    					finalVal |= DERIVATION_EXTENSION;
    				}
    			}
    			else if (token.Equals("restriction"))
    			{
    				if ((finalVal & DERIVATION_RESTRICTION) == DERIVATION_RESTRICTION)
    				{
    					context.m_parser.OnError(5956, m_locator);
    				}
    				else
    				{
    					finalVal |= DERIVATION_RESTRICTION;
    				}
    			}
    			else
    			{
    				context.m_parser.OnError(5956, m_locator);
    			}
    		}
    		
    		m_complex.setFinal(finalVal);
    	}
    	else
    	{
    		// final follows the same mapping from the schema's finalDefault, with 5956 as the
    		// error for bad tokens.
    		int finalVal = ((context.m_finalDefault & 2) == 2) ? DERIVATION_EXTENSION : 0;
    		finalVal |= ((context.m_finalDefault & 4) == 4) ? DERIVATION_RESTRICTION : 0;
    		m_complex.setFinal(finalVal);
    	}
    	
    	// デフォルトの型設定
    	m_complex.setContentType(CONTENT_TYPE_EMPTY);
    	
    	// mixed属性
    	m_mixedExist = (mixedExist != null);
    	
    	// mixed is validated like abstract; an empty or invalid value reports an error and leaves
    	// m_mixed false.
    	if (mixedExist != null)
    	{
    		if (mixedExist.Length == 0)
    		{
    			context.m_parser.OnError(5932, new String[] {"complexType", MIXED_ATTR}, m_locator);
    			mixedExist = null;
    		}
    		else
    		{
    			try
    			{
    				mixedExist = context.namespaceNameList.booleanTypeInstance.validateSimpleTypeXMLRepresentation(mixedExist, context.NamespacePrefixMap).QualifiedName;
    			}
    			catch (XMLSchemaException ex)
    			{
    				context.m_parser.OnError(5931, new String[] {"complexType", MIXED_ATTR, mixedExist}, m_locator);
    				context.m_parser.OnError(ex.ErrorCode, ex.Message, m_locator);
    				mixedExist = null;
    			}
    		}
    	}
    	
    	if (mixedExist != null)
    	{
    		if (mixedExist.Equals("true") || mixedExist.Equals("1"))
    		{
    			m_mixed = true;
    		}
    		else
    		{
    			m_mixed = false;
    		}
    	}
    	else
    	{
    		m_mixed = false;
    	}

    	// Top-level types parsed while the parser is in the annotation skeleton status are marked
    	// with the annotation build position.
    	if (context.m_parser.getParseStatus() == STATUS_ANNOTATION_SKELTON && parent is XSCSchema)
    	{
    		m_complex.setBuildPosition(ANNOTATION_POSITION);
    	}

    	// Checked after the annotation case, so a top-level type inside redefine content ends up
    	// with the redefine position when both apply.
    	if (context.m_isRedefineContent && (parent is XSCSchema))
    	{
    		m_complex.setBuildPosition(REDEFINE_CONTENT_POSITION);
    	}

    	if (id != null)
    	{
    		m_complex.setId(id);
    	}
    
    	if (otherAttrs != null)
    	{
    		m_complex.setNonSchemaNsAttributes(otherAttrs);
    	}

    	return m_complex;
    }

    // startElementアクション
    public override void startElement(String namespaceURI, String localName, String qName, Attributes atts)
    {
    	// Children outside the XSD namespace are ignored, as is everything after create or
    	// setError dropped the component.
    	if (!namespaceURI.Equals(XSD_NAMESPACE))
    	{
    		return;
    	}
    	
    	// エラー発生で処理不能の時
    	if (m_complex == null)
    	{
    		return;
    	}
    	
    	if (localName.Equals("simpleContent"))
    	{
    		// A content child is allowed only when nothing or just an annotation came before, so a
    		// second content child or one after attributes reports 5948.
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"simpleContent"}, m_context.m_locator);
    			// Errors push the context's null content handler onto the reader, so later events
    			// go to it instead of this factory.
    			setNullContentHandler();
    			return;
    		}
    		
    		m_contentExist = CONTENT_DATATYPE;
    		m_contentTypeExist = true;
    		
    		if (m_simpleFactory == null)
    		{
    			m_simpleFactory = new XSCSimpleContentFactory();
    		}
    		else
    		{
    			m_simpleFactory.reset();
    		}
    		
    		// The child factory gets a back reference to this factory.
    		m_simpleFactory.m_complexFactory = this;
    		m_complex.setContentType(CONTENT_TYPE_SIMPLE);
    		m_simpleFactory.create(m_context, atts, m_complex);
    	}
    	else if (localName.Equals("complexContent"))
    	{
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"complexContent"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}
    		
    		m_contentExist = CONTENT_DATATYPE;
    		// Marks that an explicit derivation was given, which stops poped from defaulting the
    		// base type to anyType.
    		m_contentTypeExist = true;
    		
    		if (m_complexContFactory == null)
    		{
    			m_complexContFactory = new XSCComplexContentFactory();
    		}
    		else
    		{
    			m_complexContFactory.reset();
    		}
    		
    		m_complexContFactory.m_complexFactory = this;
    		// Under complexContent the content type follows the complexType's own mixed value.
    		m_complex.setContentType(m_mixed ? CONTENT_TYPE_MIXED : CONTENT_TYPE_ELEMENT_ONLY);
    		m_complexContFactory.create(m_context, atts, m_complex);
    	}
    	else if (localName.Equals("group"))
    	{
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"group"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_MODELGROUP;

    		if (m_modelGroupDefFactory == null)
    		{
    			m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
    		}
    		else
    		{
    			m_modelGroupDefFactory.reset();
    		}

    		// A model group, attribute or wildcard placed directly in complexType sets the
    		// derivation method to restriction.
    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		m_complex.setContentType(m_mixed ? CONTENT_TYPE_MIXED : CONTENT_TYPE_ELEMENT_ONLY);

    		// A null particle leaves the content model unset, and poped then treats the type as
    		// having no model.
    		XSCParticle particle = (XSCParticle)m_modelGroupDefFactory.createLocal(m_context, atts, m_complex, COMPLEX_CONTENT_MODEL);

    		if (particle != null)
    		{
    			m_complex.setContentModel(particle);
    		}
    	}
    	else if (localName.Equals("all"))
    	{
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"all"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_MODELGROUP;

    		if (m_modelGroupFactory == null)
    		{
    			m_modelGroupFactory = new XSCModelGroupFactory();
    		}
    		else
    		{
    			m_modelGroupFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		m_complex.setContentType(m_mixed ? CONTENT_TYPE_MIXED : CONTENT_TYPE_ELEMENT_ONLY);

    		XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, COMPLEX_CONTENT_MODEL, COMPOSITOR_ALL);

    		if (particle != null)
    		{
    			m_complex.setContentModel(particle);
    		}
    	}
    	else if (localName.Equals("choice"))
    	{
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"choice"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_MODELGROUP;

    		if (m_modelGroupFactory == null)
    		{
    			m_modelGroupFactory = new XSCModelGroupFactory();
    		}
    		else
    		{
    			m_modelGroupFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		m_complex.setContentType(m_mixed ? CONTENT_TYPE_MIXED : CONTENT_TYPE_ELEMENT_ONLY);

    		XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, COMPLEX_CONTENT_MODEL, COMPOSITOR_CHOICE);

    		if (particle != null)
    		{
    			m_complex.setContentModel(particle);
    		}
    	}
    	else if (localName.Equals("sequence"))
    	{
    		if (m_contentExist > CONTENT_ANNOTATION)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"sequence"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_MODELGROUP;

    		if (m_modelGroupFactory == null)
    		{
    			m_modelGroupFactory = new XSCModelGroupFactory();
    		}
    		else
    		{
    			m_modelGroupFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		m_complex.setContentType(m_mixed ? CONTENT_TYPE_MIXED : CONTENT_TYPE_ELEMENT_ONLY);

    		XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, COMPLEX_CONTENT_MODEL, COMPOSITOR_SEQUENCE);

    		if (particle != null)
    		{
    			m_complex.setContentModel(particle);
    		}
    	}
    	else if (localName.Equals("attribute"))
    	{
    		// Attributes may follow an annotation, a model group or other attributes, but not
    		// simpleContent, complexContent or anyAttribute, which report 5947.
    		if (m_contentExist == CONTENT_DATATYPE || m_contentExist > CONTENT_ATTRIBUTE)
    		{
    			m_context.m_parser.OnError(5947, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_ATTRIBUTE;

    		if (m_attrDeclFactory == null)
    		{
    			m_attrDeclFactory = new XSCAttributeDeclarationFactory();
    		}
    		else
    		{
    			m_attrDeclFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		XSCAttributeUse attrUse = m_attrDeclFactory.createLocal(m_context, atts, m_complex);

    		if (attrUse == null)
    		{
    			return;
    		}

    		// A use without a declaration is added without the duplicate check below.
    		if (attrUse.getAttributeDeclaration() == null)
    		{
    			m_complex.addAttributeUsePair(attrUse);
    			return;
    		}

    		string[] ns = new string[]{attrUse.getAttributeDeclaration().getTargetNamespace(), attrUse.getAttributeDeclaration().getName()};
    		ArrayList attrUseVec = m_complex.getAttributeUse();

    		int numUses = attrUseVec.Count;
    		// Walks the existing uses from last to first, looking for a declaration with the same
    		// name and target namespace.
    		while (--numUses >= 0)
    		{
    			XSCAttributeDeclaration test = ((XSCAttributeUse)attrUseVec[numUses]).getAttributeDeclaration();
    			if (test != null && ns[1].Equals(test.getName()))
    			{
    				// Namespaces match when both are null or both are equal strings; for two
    				// attributes "a" with no namespace this reports 5904 with {"a"}, otherwise
    				// 5908 with namespace and name.
    				if ((ns[0] == null && ns[0] == test.getTargetNamespace()) || (ns[0] != null && ns[0].Equals(test.getTargetNamespace())))
    				{
    					if (ns[0] == null)
    					{
    						string[] error = new String[] {ns[1]};
    						m_context.m_parser.OnError(5904, error, m_context.m_locator);
    					}
    					else
    					{
    						m_context.m_parser.OnError(5908, ns, m_context.m_locator);
    					}
    					// The duplicate is not added and its factory is told of the error.
    					m_attrDeclFactory.setError();
    					return;
    				}
    			}
    		}
    		m_complex.addAttributeUsePair(attrUse);
    	}
    	else if (localName.Equals("attributeGroup"))
    	{
    		if (m_contentExist == CONTENT_DATATYPE || m_contentExist > CONTENT_ATTRIBUTE)
    		{
    			m_context.m_parser.OnError(5947, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_ATTRIBUTE;

    		if (m_attrGroupFactory == null)
    		{
    			m_attrGroupFactory = new XSCAttributeGroupDefinitionFactory();
    		}
    		else
    		{
    			m_attrGroupFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);

    		// Only the reference is read here; an unsolved reference is queued on the context with
    		// a copy of the current position, and nothing is queued when no reference string is
    		// returned.
    		String[] refString = m_attrGroupFactory.getRefString(m_context, atts);

    		if (refString != null)
    		{
    			m_context.addUnsolved(new UnsolvedComplexRefAttrGroup(m_complex, refString, new Locator(m_context.m_locator)));
    		}
    	}
    	else if (localName.Equals("anyAttribute"))
    	{
    		// anyAttribute may follow anything except simpleContent, complexContent or another
    		// anyAttribute.
    		if (m_contentExist == CONTENT_DATATYPE || m_contentExist == CONTENT_ANYATTRIBUTE)
    		{
    			m_context.m_parser.OnError(5948, new String[] {"anyAttribute"}, m_context.m_locator);
    			setNullContentHandler();
    			return;
    		}

    		m_contentExist = CONTENT_ANYATTRIBUTE;

    		if (m_wildcardFactory == null)
    		{
    			m_wildcardFactory = new XSCWildcardFactory();
    		}
    		else
    		{
    			m_wildcardFactory.reset();
    		}

    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		m_complex.setAttributeWildcard((XSCWildcard)m_wildcardFactory.createAnyAttr(m_context, atts, m_complex));
    	}
    	else if (localName.Equals("annotation"))
    	{
    		// An annotation is allowed only as the very first child; any later one reports 5895.
    		if (m_contentExist != CONTENT_NOT_SPECIFIED)
    		{
    			m_context.m_parser.OnError(5895, new String[] {"complexType"}, m_context.m_locator);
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

    		// The complexType's attribute copy is handed over when one was kept.
    		if (m_attributes == null)
    		{
    			m_complex.addAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_complex, null));
    		}
    		else
    		{
    			m_complex.addAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_complex, m_attributes));
    		}
    	}
    	else
    	{
    		// Any other XSD element is not a valid child of complexType and reports 6120.
    		m_context.m_parser.OnError(6120, new String[] {localName, "complexType"}, m_context.m_locator);
    		setNullContentHandler();
    	}
    }

    // poped アクション
    public override void poped()
    {
    	// Restored before the null check so the enclosing type is back in the context even when
    	// this definition failed.
    	m_context.m_complex = m_complexParent;

    	// ロードしたスキーマにエラーが有り正常にロードできなかった場合
    	if (m_complex == null)
    	{
    		return;
    	}
      	
    	// Reached when no child other than an annotation was seen: a mixed type gets a particle
    	// with minOccurs and maxOccurs 0 and no term, otherwise the type is empty with no model.
    	if (m_contentExist < CONTENT_DATATYPE)
    	{
    		if (m_mixed)
    		{
    			XSCParticle nothingParticle = new XSCParticle(m_context.m_root, m_complex, m_context.namespaceNameList);

    			try
    			{
    				nothingParticle.setMinOccurs(0);
    				nothingParticle.setMaxOccurs(0);
    			}
    			catch (XMLSchemaException ex)
    			{
    				// ここには来ない
    			}

    			m_complex.setContentModel(CONTENT_TYPE_MIXED, nothingParticle);
    		}
    		else
    		{
    			m_complex.setContentModel(CONTENT_TYPE_EMPTY, null);
    		}
    	}
    	else if (m_complex.getContentModel() != null)
    	{
    		XMLSchemaComponent model = m_complex.getContentModel();
    		
    		// Only a particle whose term is a model group is examined; an empty group here is
    		// normalised the same way as no content.
    		if (model is XSCParticle && ((XSCParticle)model).getTerm() is XSCModelGroup)
    		{
    			XSCModelGroup modelGroup = (XSCModelGroup)((XSCParticle)model).getTerm();
    			int compositor = modelGroup.getCompositor();
    			
    			// For example, mixed="true" with an empty sequence keeps the particle but sets it
    			// to 0..0 and drops its term, while the same sequence without mixed makes the type
    			// empty with no model.
    			if ((compositor == COMPOSITOR_SEQUENCE || compositor == COMPOSITOR_ALL)
    				&& modelGroup.ParticlesVector.Count == 0)
    			{
    				if (m_complex.getContentType() == CONTENT_TYPE_MIXED)
    				{
    					try
    					{
    						((XSCParticle)model).setMinOccurs(0);
    						((XSCParticle)model).setMaxOccurs(0);
    					}
    					catch (XMLSchemaException ex)
    					{
    						// ここには来ない
    					}
    					((XSCParticle)model).setTerm((XSCModelGroup) null);
    				}
    				else
    				{
    					m_complex.setContentModel(CONTENT_TYPE_EMPTY, null);
    				}
    			}
    			else if (compositor == COMPOSITOR_CHOICE && ((XSCParticle)model).getMinOccurs() == 0 && modelGroup.ParticlesVector.Count == 0)
    			{
    				// An empty choice is normalised only when its particle's minOccurs is 0.
    				if (m_complex.getContentType() == CONTENT_TYPE_MIXED)
    				{
    					try
    					{
    						((XSCParticle)model).setMinOccurs(0);
    						((XSCParticle)model).setMaxOccurs(0);
    					}
    					catch (XMLSchemaException ex)
    					{
    						// ここには来ない
    					}
    					((XSCParticle)model).setTerm((XSCModelGroup) null);
    				}
    				else
    				{
    					m_complex.setContentModel(CONTENT_TYPE_EMPTY, null);
    				}
    			}
    		}
    	}
    	else if (m_mixed)
    	{
    		// A mixed type with no content model, for example one with only attributes or whose
    		// model group was not built, gets the same 0..0 particle with no term.
    		XSCParticle nothingParticle = new XSCParticle(m_context.m_root, m_complex, m_context.namespaceNameList);

    		try
    		{
    			nothingParticle.setMinOccurs(0);
    			nothingParticle.setMaxOccurs(0);
    		}
    		catch (XMLSchemaException ex)
    		{
    			// ここには来ない
    		}

    		m_complex.setContentModel(CONTENT_TYPE_MIXED, nothingParticle);
    	}

    	// Without simpleContent or complexContent the type restricts a new anyType, except inside
    	// redefine content at top level, where 6097 is reported and no base type is set.
    	if (!m_contentTypeExist)
    	{
    		if (m_context.m_isRedefineContent && (m_parent is XSCSchema))
    		{
    			m_context.m_parser.OnError(6097, m_locator);
    			return;
    		}
    		
    		m_complex.setDerivationMethod(DERIVATION_RESTRICTION);
    		XSCAnyType anyType = new XSCAnyType(m_context.namespaceNameList);
    		m_complex.setBaseTypeDefinition(anyType);
    	}
    }
    
    // リセット
    internal virtual void reset()
    {
    	// Clears per-element state so the factory can be reused for another complexType; create
    	// overwrites the other fields.
    	m_mixed = false;
    	m_mixedExist = false;
    	m_attributes = null;
    	m_contentExist = CONTENT_NOT_SPECIFIED;
    	m_contentTypeExist = false;
    }
    
    // ナルコンテントハンドラにセットする
    protected internal virtual void setNullContentHandler()
    {
    	// Pushes the null handler on top of this factory on the reader.
    	push(m_context.m_reader, m_context.m_nullContentHandler);
    }
    
    // 処理不能 : Model Groupによる内容確定無し
    internal virtual void setError()
    {
    	// Drops the component so startElement ignores further children and poped does no
    	// finalisation, then diverts events to the null handler.
    	m_complex = null;
    	setNullContentHandler();
    }
    
    internal static bool isDeriveTypeDefinition(XSCDataTypeDefinition baseType, XSCDataTypeDefinition dataType)
    {
    	// Returns whether dataType is derived from baseType; anyType as base accepts every type,
    	// and a simple dataType is judged by the simple type factory unless the base is complex.
    	if (baseType is XSCAnyType)
    	{
    		return true;
    	}
    	
    	if (dataType.isSimpleTypeDefinition())
    	{
    		if (baseType.isComplexTypeDefinition())
    		{
    			return false;
    		}
    		
    		return XSCSimpleTypeDefinitionFactory.isDerivedType((XSCSimpleTypeDefinition)baseType, (XSCSimpleTypeDefinition)dataType);
    	}
    	
    	// A complex type can derive from a simple base only when its content type is simple.
    	if (baseType.isSimpleTypeDefinition() && ((XSCComplexTypeDefinition)dataType).getContentType() != CONTENT_TYPE_SIMPLE)
    	{
    		return false;
    	}
    	
    	XSCDataTypeDefinition test = dataType;
    	
    	// Follows the complex base chain: for C extending B extending anyType, testing base B
    	// steps from C to B and returns true, while an unrelated complex base reaches anyType and
    	// returns false.
    	while (test != null)
    	{
    		if (test.Equals(baseType))
    		{
    			return true;
    		}
    		else if (test is XSCAnySimpleType)
    		{
    			// Reaching anySimpleType succeeds only when the base being tested is an ur-type
    			// definition.
    			if (baseType is XSCUrTypeDefinition)
    			{
    				return true;
    			}
    			return false;
    		}
    		else if (test is XSCAnyType)
    		{
    			return false;
    		}
    		else if (test.isComplexTypeDefinition())
    		{
    			test = ((XSCComplexTypeDefinition)test).getBaseTypeDefinition();
    		}
    		else
    		{
    			break;
    		}
    	}
    	
    	// The chain ended without reaching a simple type, so there is no derivation.
    	if (test == null)
    	{
    		return false;
    	}
    	
    	// Once the chain has left complex types, a complex base cannot be an ancestor.
    	if (baseType.isComplexTypeDefinition())
    	{
    		return false;
    	}
    	
    	// The simple type reached has already been compared with baseType, so its own base type is
    	// passed to the simple type derivation check.
    	test = ((XSCSimpleTypeDefinition)test).getBaseTypeDefinition();
    	
    	return XSCSimpleTypeDefinitionFactory.isDerivedType((XSCSimpleTypeDefinition)baseType, (XSCSimpleTypeDefinition)test);
    }
    
    internal static bool makeClone(XSCComplexTypeDefinition from, XSCComplexTypeDefinition to, XSCSchema root)
    {
    	// to is first filled from from, then its attribute uses, wildcard, content model and
    	// annotations are replaced with copies parented to to; a false result can leave to partly
    	// copied.
    	to.Clone(from);
    	
    	if (!copyAttributeUses(from, to, root))
    	{
    		return false;
    	}
    	
    	// The wildcard held by to after Clone is replaced with its own copy, parented to to.
    	if (to.getAttributeWildcard() != null)
    	{
    		XSCWildcard attrWild = XSCWildcardFactory.makeClone(to.getAttributeWildcard(), root);
    		attrWild.Parent = to;
    		to.setAttributeWildcard(attrWild);
    	}
    	
    	if (!copyParticles(from, to, root))
    	{
    		return false;
    	}
    	
    	// Annotations are taken from to when it already has some; otherwise the array from from is
    	// used.
    	ArrayList annotations = to.AnnotationsVector;
    	XSCAnnotation[] annotation = from.getAnnotations();
    	int number = annotations.Count;
    	
    	if (number > 0)
    	{
    		annotation = new XSCAnnotation[number];
    		annotations.CopyTo(annotation);
    	}
    	
    	// With no annotations on either side there is nothing more to copy.
    	if (number == 0)
    	{
    		if (annotation == null)
    		{
    			return true;
    		}
    		
    		number = annotation.Length;
    	}
    	
    	for (int i = 0; i < number; i++)
    	{
    		// Each annotation is cloned and reparented to to, overwriting the array entry in
    		// place.
    		XSCAnnotation an = XSCAnnotationFactory.makeClone(annotation[i]);
    		an.m_parent = to;
    		annotation[i] = an;
    	}
    	
    	to.setAnnotations(annotation);
    	
    	return true;
    }
    
    internal static bool copyAttributeUses(XSCComplexTypeDefinition orgComplex, XSCComplexTypeDefinition newComplex, XSCSchema root)
    {
    	// The array is sized from the original's list, so an empty list sets a zero-length array
    	// on the new type.
    	ArrayList attrUsesList = orgComplex.getAttributeUse();
    	int numAttrUses = attrUsesList.Count;
    	XSCAttributeUse[] attrUses = new XSCAttributeUse[numAttrUses];
    	
    	if (!copyAttributeUses(newComplex, attrUsesList, attrUses, root))
    	{
    		return false;
    	}
    	
    	newComplex.setAttributeUsePairs(attrUses);
    	
    	return true;
    }
    
    internal static bool copyAttributeUses(XSCComplexTypeDefinition complex, ArrayList attrUseVec, XSCAttributeUse[] attrUse, XSCSchema root)
    {
    	// Fills attrUse with copies of the uses in attrUseVec; an empty list succeeds without
    	// touching the array.
    	if (attrUseVec.Count == 0)
    	{
    		return true;
    	}
    	
    	int len = attrUseVec.Count;
    	attrUseVec.CopyTo(attrUse);
    	
    	for (int i = 0; i < len; i++)
    	{
    		// Each use is cloned into a fresh object that replaces the array entry; a use without
    		// a declaration fails the copy.
    		XSCAttributeUse attrUses = new XSCAttributeUse(attrUse[i].namespaceNameList);
    		XSCAttributeDeclaration attrDecl = new XSCAttributeDeclaration(attrUses.namespaceNameList);
    		attrUses.Clone(attrUse[i]);
    		attrUse[i] = attrUses;
    		
    		if (attrUses.getAttributeDeclaration() == null)
    		{
    			return false;
    		}
    		
    		// Declarations whose scope is the schema stay shared; local ones are cloned and
    		// rescoped and reparented to the new complex type.
    		if (!(attrUses.getAttributeDeclaration().getScope() is XSCSchema))
    		{
    			attrDecl.Clone(attrUses.getAttributeDeclaration());
    			attrDecl.setScope(complex);
    			attrDecl.Parent = complex;
    			attrUses.setAttributeDeclaration(attrDecl);
    			
    			if (attrDecl.getAnnotation() != null)
    			{
    				XSCAnnotation anno = XSCAnnotationFactory.makeClone(attrDecl.getAnnotation());
    				
    				// A failed annotation clone or a missing type definition on the copied
    				// declaration fails the copy, leaving later entries as the original uses.
    				if (anno == null)
    				{
    					return false;
    				}
    				
    				anno.m_parent = attrDecl;
    				attrDecl.setAnnotation(anno);
    			}
    			
    			XSCSimpleTypeDefinition sType = attrDecl.getTypeDefinition();
    			
    			if (sType == null)
    			{
    				return false;
    			}
    		}
    	}
    	
    	return true;
    }
    
    internal static bool copyParticles(XSCComplexTypeDefinition orgComplex, XSCComplexTypeDefinition newComplex, XSCSchema root)
    {
    	// Copies the content model of orgComplex into newComplex, choosing the case by the model's
    	// kind.
    	XMLSchemaComponent content = orgComplex.getContentModel();
    	
    	// model-less case is permitted only for empty content type
    	if (content == null)
    	{
    		// Having no model is accepted only when the content type is empty.
    		if (orgComplex.getContentType() == CONTENT_TYPE_EMPTY)
    		{
    			return true;
    		}
    		return false;
    	}
    	
    	// simpleContent case
    	if (content is XSCSimpleTypeDefinition)
    	{
    		// A named simple type is left as it stands on the copy without being cloned.
    		if (((XSCSimpleTypeDefinition)content).getName() != null)
    		{
    			// simpleContent case : unnamed simple type can be cloned
    			return true;
    		}
    
    		// The unnamed simple type and its annotation are cloned and set as the new type's
    		// content model.
    		XSCSimpleTypeDefinition newContent = XSCSimpleTypeDefinitionFactory.makeClone((XSCSimpleTypeDefinition)content);
    		
    		if (newContent.getAnnotation() != null)
    		{
    			XSCAnnotation anno = XSCAnnotationFactory.makeClone(newContent.getAnnotation());
    			anno.m_parent = newContent;
    			newContent.setAnnotation(anno);
    		}
    		
    		newComplex.setContentModel(newContent);
    		
    		return true;
    	}
    	
    	// complexContent case
    	XSCParticle newParticle = new XSCParticle(orgComplex.namespaceNameList);
    	// Any other model is a particle from complex content, cloned and parented to the new type.
    	newParticle.Clone((XSCParticle)content);
    	newParticle.Parent = newComplex;
    	
    	XMLSchemaComponent term = newParticle.getTerm();
    	
    	// A particle without a term is accepted only as the 0..0 particle that poped builds for
    	// mixed types.
    	if (term == null)
    	{
    		if (newParticle.getMinOccurs() > 0 || newParticle.getMaxOccurs() > 0)
    		{
    			return false;
    		}
    		else
    		{
    			// empty content
    			newComplex.setContentModel(newParticle);
    			return true;
    		}
    	}
    
    	// The model group is deep-copied by its factory before being placed under the cloned
    	// particle.
    	XSCModelGroup newModelGrop = new XSCModelGroup(orgComplex.namespaceNameList);
    	
    	if (!XSCModelGroupFactory.makeClone((XSCModelGroup)term, newModelGrop, newComplex, root))
    	{
    		return false;
    	}
    	
    	newModelGrop.Parent = newParticle;
    	newParticle.setTerm(newModelGrop);
    	newComplex.setContentModel(newParticle);
    	
    	return true;
    }
  }
}
