/*
 * Reads one XML Schema document and builds its root schema component, acting as the first content
 * handler on a stackable SAX-style reader. parse opens the document from a supplied reader, a byte
 * stream, a character stream or a web request on the system ID. It wraps that in a non-validating
 * reader, fills the shared parsing context and pushes itself before driving the reader.
 * startElement accepts only a top-level schema element in the XML Schema namespace and passes its
 * attributes to a factory picked by the parse status, which setParser can switch to include,
 * redefine or import. Errors and warnings become FjParseException objects routed by severity to
 * the error handler, and parsers linked through the parent argument form a chain that
 * getRecursiveSchema walks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Helpers;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Parser
{
	/// <summary>
	/// Each instance holds state for one document at a time: its readers, context, parse status and
	/// factories.
	/// </summary>
	public class XMLSchemaParser:StackableContentHandlerImpl
	{
		public const string SCHEMA_ELEMENT = "schema";
		
		/// <summary>
		/// startElement reads these statuses to choose a factory; the schema status is the starting
		/// value, and setParser accepts only the other three.
		/// </summary>
		public const int PARSE_STATE_SCHEMA = 0;
		public const int PARSE_STATE_INCLUDE = 2;
		public const int PARSE_STATE_IMPORT = 3;
		public const int PARSE_STATE_REDEFINE = 4;
		
		public const int PARSE_SCHEMA = PARSE_STATE_SCHEMA;
		
		/// <summary>
		/// startElement compares against a literal with this same value.
		/// </summary>
		public const string XMLSCHEMA_NAMESPACE_URI = "http://www.w3.org/2001/XMLSchema";
		public const string SCHEMA_FOR_SCHEMA_URI_2001 = "http://www.w3.org/2001/XMLSchema";
		
		// Error codes reported through OnError; each selects a message of FiXmlErrorMessage.
		public const short XBRL_SCHEMA_UNEXPECTED_ERROR = 5893;
		public const short ERR_NOWHERE = 5893;
		public const short XBRL_SCHEMA_SCHEMA_SIMTYP_ATTRIBUTE = 5929;
		public const short XBRL_SCHEMA_SCHEMA_SIMTYP_NAME_MISSING = 6154;
		public const short XBRL_SCHEMA_SCHEMA_SIMPLE_REQ_VAL = 5932;
		public const short XBRL_SCHEMA_SCHEMA_SIMTYP_NAME_INVALID = 5931;
		public const short XBRL_SCHEMA_SCHEMA_NONAME_COMP = 4506;
		public const short XBRL_SCHEMA_SCHEMA_SIMTYP_FINAL_INVALID = 6139;
		public const short XBRL_SCHEMA_SCHEMA_TYP_DEF = 6138;
		public const short XBRL_SCHEMA_REDEFINE_COMP_TYP_DEF = 6099;
		public const short XBRL_SCHEMA_ANNO_MLT_ANNO = 6021;
		public const short XBRL_SCHEMA_SCHEMA_ELM_CONTENT = 6120;
		public const short XBRL_SCHEMA_SCHEMA_SIMTYP_CONTENT = 6153;
		public const short ERR_BASE_TYPE_NOT_SIMPLE = 6128;
		public const short ERR_INVALID_ATTRIBUTE = 5929;
		public const short ERR_INVALID_ATTRIBUTE_NO_STRING = 5932;
		public const short ERR_INVALID_ATTRIBUTE_QNAME = 5931;
		public const short ERR_INVALID_ATTRIBUTE_SEQUENCE = 5950;
		public const short ERR_INVALID_ELEMENT1 = 6120;
		public const short ERR_INVALID_ELEMENT_SEQUENCE = 5948;
		public const short ERR_INVALID_PARTICLE_SEQUENCE = 5948;
		public const short ERR_MANDATORY_ATTRIBUTE_MISSING = 5930;
		public const short ERR_TYPE_NOT_FOUND = 6170;
		public const short DATATYPE_NOT_FOUND = 6170;
		public const short COMPLEXTYPE_IN_ATTR = 5914;
		public const short EXCLUSIVE_ATTR = 5898;
		public const short EXTRA_ATTR = 5897;
		public const short GLB_INVALID_ATTRIBUTE_VALUE = 5931;
		public const short IGNORE_ELT = 6120;
		public const short ILLEGAL_ATTR = 5929;
		public const short ILLEGAL_ATTR_NAME = 5903;
		public const short ILLEGAL_ATTR_TYPE = 5900;
		public const short ILLEGAL_ATTR_VALUE = 5931;
		public const short ILLEGAL_CONTENT = 6021;
		public const short ILLEGAL_FIXED_OR_DEFAULT = 5916;
		public const short ILLEGAL_FORM_VALUE = 5901;
		public const short ILLEGAL_USE_ATTR = 5899;
		public const short INCONSISTENT_ATTR_SET = 5909;
		public const short NOTATION_AS_ATTR_TYPE = 5916;
		public const short NO_ATTR = 5906;
		public const short NO_ATTR_VALUE = 5932;
		public const short SCHEMA_INSTANCE_ATTR_NS = 5907;
		public const short SIMPLETYPE_ATTRVAL_DUPLICATED = 5913;
		public const short TYPE_3_3_6 = 5915;
		public const short SCH_CONSTRAINT_E_VALUE_ONLY = 6187;
		public const short SCH_CONSTRAINT_VALUE_INVALID = 6174;
		public const short SCH_SRC_ATTRIBUTE_NO_VALUE = 5932;
		public const short SCH_SRC_CONTENT_SEQUENCE = 6021;
		public const short SCH_SRC_CT_ALL_MAXOCCURS = 6086;
		public const short SCH_SRC_CT_ALL_MINOCCURS = 6087;
		public const short SCH_SRC_NONNEG_INTEGER = 6084;
		public const short SCH_SRC_OCCURS_RANGE = 6083;
		public const short SCH_SRC_OCCURS_RANGE_MAX = 6062;
		public const short SCH_SRC_PARENT_ATTRIBUTE = 6066;
		
		// Instance variables
		public String m_langName;
		
		/// <summary>
		/// Wraps m_xmlTextReader; parse always closes it in its finally block.
		/// </summary>
		public XmlValidatingReader m_xmlReader = null;
		public XmlTextReader m_xmlTextReader = null;
		public ErrorHandler m_errorHandler = null;
		public EntityResolver m_resolver = null;
		public readonly XMLSchemaParsingContext m_context;
		public string m_schemaResourceURI = null;
		public int m_parseStatus = PARSE_STATE_SCHEMA;

		/// <summary>
		/// Set by each parse call; null for a top-level parse, which ends the getRecursiveSchema
		/// chain.
		/// </summary>
		private XMLSchemaParser m_parent = null;
		
		/// <summary>
		/// Shared by all instances and created in the static constructor; getMessage turns an error
		/// code into a format string.
		/// </summary>
		private static readonly FjXmlMessage m_message;
		
		/// <summary>
		/// Created on first use and reset on later uses. The include, redefine and import factories
		/// come only from setParser and stay null unless it ran first.
		/// </summary>
		private XSCSchemaFactory m_schemaFactory = null;
		private XSCIncludeSchemaFactory m_includeFactory = null;
		private XSCRedefineSchemaFactory m_redefineFactory = null;
		private XSCImportSchemaFactory m_importFactory = null;
		
		/// <summary>
		/// Interns namespace strings to ints; it is shared with the context and the schema factory.
		/// </summary>
		internal readonly NamespaceNameList namespaceNameList;
		
		/// <summary>
		/// Stays -1 until setParser, in import status, stores the interned import namespace.
		/// </summary>
		public int m_importNamespace = - 1;
		
		/// <summary>
		/// The language name comes from the current culture at construction. The readonly context
		/// is created once, so reset clears it rather than replacing it.
		/// </summary>
		internal XMLSchemaParser(NamespaceNameList namespaceNames)
		{
			System.Globalization.CultureInfo cultInfo = System.Globalization.CultureInfo.CurrentCulture;
			m_langName = cultInfo.TwoLetterISOLanguageName;
			m_context = new XMLSchemaParsingContext();
			namespaceNameList = namespaceNames;
		}
		
		public XSCSchema parse(InputSource inputSource, XmlTextReader xmlReader, ErrorHandler errorHandler)
		{
			return parse(inputSource, xmlReader, errorHandler, null);
		}
		
		public XSCSchema parse(InputSource inputSource, XmlTextReader xmlreader, ErrorHandler errorHandler, XMLSchemaParser parent)
		{
			// This escaped URI is the reader's base URI and the locator's system ID, and
			// getRecursiveSchema matches against it.
			m_schemaResourceURI = XSAbsolutePath.toEscapedUri(inputSource.getSystemId());
			m_parent = parent;
			// A supplied reader wins; otherwise the byte stream, then the character stream, then a
			// web request on the URI supply the input.
			if (xmlreader == null)
			{
				if (inputSource.getByteStream() != null)
				{
					xmlreader = new XmlTextReader(m_schemaResourceURI, inputSource.getByteStream());
				}
				else if (inputSource.getCharacterStream() != null)
				{
					xmlreader = new XmlTextReader(m_schemaResourceURI, inputSource.getCharacterStream());
				}
				else
				{					
					WebRequest webreq = WebRequest.Create(m_schemaResourceURI);
					
					System.IO.Stream stream = null;
					if ((stream = webreq.GetResponse().GetResponseStream()) != null)
					{
						xmlreader = new XmlTextReader(m_schemaResourceURI, stream);
					}
					else
					{
						xmlreader = new XmlTextReader(m_schemaResourceURI);
					}
				}
			}
			// Namespace processing splits names into URI and local name for startElement.
			// Whitespace-only nodes are dropped, and a null resolver keeps the reader from
			// fetching external resources itself.
			xmlreader.Namespaces = true;
			xmlreader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			xmlreader.XmlResolver = null;
			m_xmlTextReader = xmlreader;
			XmlTextReader tempSchemaReader = m_xmlTextReader;
			m_xmlReader = new XmlValidatingReader(tempSchemaReader);
			m_xmlReader.Namespaces = true;
			// No validation is done; the wrapper only supplies the reader interface.
			m_xmlReader.ValidationType = System.Xml.ValidationType.None;
			m_xmlReader.XmlResolver = null;
			m_errorHandler = errorHandler;
			
			// The context must be wired before the reader is pushed and run, because handlers and
			// factories reach the reader, locator and namespace list through it.
			m_context.m_parser = this;
			HandlerStackableXMLReader tempReader = new HandlerStackableXMLReader(m_xmlReader, m_xmlTextReader);
			m_context.m_reader = tempReader;
			m_context.namespaceNameList = namespaceNameList;
			
			m_context.m_locator = new Locator();
			m_context.m_locator.setSystemId(m_schemaResourceURI);
			m_context.m_reader.setDocumentLocator(m_context.m_locator);
			m_context.m_reader.setErrorHandler(m_errorHandler);
			
			// Makes this parser the current handler; setNullContentHandler later pushes a null
			// handler on top of it.
			push(m_context.m_reader, this);
			
			try
			{
				m_context.m_reader.parse();
			}
			catch (System.Xml.XmlException exc)
			{
				throw exc;
			}
			catch (System.IO.IOException exc)
			{
				throw exc;
			}
			finally
			{
				m_xmlReader.Close();
			}
			// Returns whatever root the context holds after the parse; startElement stores one
			// only in schema status, when the factory returns a schema.
			return m_context.m_root;
		}
		
		public override void startElement(String namespaceURI, String localName, String qName, Attributes atts)
		{
			XSCSchema schema;
			
			// Elements outside the XML Schema namespace are skipped silently, with no error and no
			// change of handler.
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
				return;
			
			if (localName.Equals(SCHEMA_ELEMENT))
			{
				if (m_parseStatus == PARSE_STATE_SCHEMA)
				{
					if (m_schemaFactory == null)
					{
						m_schemaFactory = new XSCSchemaFactory(namespaceNameList);
					}
					else
					{
						m_schemaFactory.reset();
					}
					schema = (XSCSchema) m_schemaFactory.create(m_context, atts, null);
					if (schema != null)
					{
						m_context.m_root = schema;
					}
					else
					{
						// With no schema created, a null handler is pushed, so the rest of the
						// document is ignored.
						setNullContentHandler();
					}
				}
				else if (m_parseStatus == PARSE_STATE_INCLUDE)
				{
					// The factory's result is not kept here.
					m_includeFactory.create(m_context, atts, null);
				}
				else if (m_parseStatus == PARSE_STATE_REDEFINE)
				{
					m_redefineFactory.create(m_context, atts, null);
				}
				else
				{
					// Any status other than schema, include or redefine ends up here, import
					// included.
					m_importFactory.create(m_context, atts, null);
				}
			}
			else
			{
				// Any other XML Schema element at the top is an error. For a root xs:element the
				// inserts are {"element", "top level"}, and parsing then stops.
				short messageCode = 6120;
				
				String[] param = new String[]{localName, "top level"};
				OnError(messageCode, param, m_context.m_locator);
				
				setNullContentHandler();
			}
		}

		/// <summary>
		/// Passes a null message to the string overload.
		/// </summary>
		public void OnError(short code, Locator locator)
		{
			OnError(code, (String) null, locator);
		}
		
		public void OnError(short code, String[] insStrings, Locator locator, Exception exception)
		{
			// The code's format string gets the insert strings in its {0}, {1} and later
			// placeholders.
			String message = String.Format(m_message.getMessage(code, null), (Object[]) insStrings);
			
			OnError(code, message, locator, exception);
		}

		public void OnError(short code, String[] insStrings, Locator locator)
		{
			OnError(code, insStrings, locator, null);
		}
		
		public void OnError(short code, String message, Locator locator, Exception exception)
		{
			// The position is copied from the locator onto this exception; the wrapper below
			// carries it as its inner exception, with line and column passed as 0.
			FjParseException exc = new FjParseException(code, message, exception);
			exc.PublicId = locator.getPublicId();
			exc.SystemId = locator.getSystemId();
			exc.LineNumber = locator.getLineNumber();
			exc.ColumnNumber = locator.getColumnNumber();
			
			try
			{
				XmlException exception2 = new XSXmlException(exc.Message, exc, 0, 0);
				// The exception's Warning and FatalError flags pick the handler method; otherwise
				// error is called.
				if (exc.Warning)
				{
					m_errorHandler.warning(exception2);
				}
				else if (exc.FatalError)
				{
					m_errorHandler.fatalError(exception2);
				}
				else
				{
					m_errorHandler.error(exception2);
				}
			}
			catch (System.Xml.XmlException exception2)
			{
				// workのエラーハンドラで発生した SAXException は、throw する。
				throw exception2;
			}
		}

		public void OnError(short code, String message, Locator locator)
		{
			OnError(code, message, locator, null);
		}
		
		/// <summary>
		/// Warnings are reported only when the schema pool's notify flag is on, so setSchemaPool
		/// must have been called. They still go through OnError, so severity depends on the
		/// exception's flags.
		/// </summary>
		public void OnWarning(short code, Locator locator)
		{
			if (m_context.m_schemaPool.getNotifyWarningError())
			{
				OnError(code, (String) null, locator);
			}
		}

		public void OnWarning(short code, String[] insStrings, Locator locator)
		{
			if (m_context.m_schemaPool.getNotifyWarningError())
			{
				// Formatted the same way as the OnError overload that takes insert strings.
				String message = String.Format(m_message.getMessage(code, null), (Object[]) insStrings);
				OnError(code, message, locator);
			}
		}
		
		public void OnWarning(short code, String message, Locator locator)
		{
			if (m_context.m_schemaPool.getNotifyWarningError())
			{
				OnError(code, message, locator);
			}
		}
		
		/* This method sets SchemaPool to use by parser.
		*/
		public void  setSchemaPool(XMLSchemaPool schemaPool)
		{
			if (m_context != null)
			{
				m_context.m_schemaPool = schemaPool;
			}
		}
		
		/* This method reset all instance variables.
		*/
		public void  reset()
		{
			// Clears the context and the references to the handler, reader, resolver and parent;
			// the parse status and factories keep their values.
			m_context.reset();
			m_errorHandler = null;
			m_xmlReader = null;
			m_resolver = null;
			m_parent = null;
		}
		
		/* Stop parsing.
		*/
		private void  setNullContentHandler()
		{
			// The null handler goes on top of this one, so later events no longer reach
			// startElement.
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		public void setEntityResolver(EntityResolver resolver)
		{
			m_resolver = resolver;
		}
		
		public EntityResolver getEntityResolver()
		{
			return m_resolver;
		}
		
		public int getParseStatus()
		{
			return this.m_parseStatus;
		}
		
		/// <summary>
		/// Must run before parse for an include, redefine or import document. An unknown status,
		/// including the schema status, returns false and changes nothing. Otherwise the factory,
		/// the status and the context's target namespace are stored.
		/// </summary>
		public bool setParser(int parseStatus, string namespace_Renamed, string importNamespace, XSCSchemaFactory factory)
		{
			if (m_context == null)
				return false;
			
			if (parseStatus == PARSE_STATE_INCLUDE)
			{
				this.m_includeFactory = (XSCIncludeSchemaFactory) factory;
			}
			else if (parseStatus == PARSE_STATE_REDEFINE)
			{
				this.m_redefineFactory = (XSCRedefineSchemaFactory) factory;
			}
			else if (parseStatus == PARSE_STATE_IMPORT)
			{
				this.m_importFactory = (XSCImportSchemaFactory) factory;
				// Only import status records the interned import namespace.
				this.m_importNamespace = namespaceNameList.intern(importNamespace);
			}
			else
				return false;
			
			this.m_parseStatus = parseStatus;
			this.m_context.m_targetNamespace = namespace_Renamed;
			
			return true;
		}
		
		/// <summary>
		/// Finds a schema already being parsed in this chain of parsers. The system ID must equal
		/// the escaped URI, and a null namespace matches only a null target namespace. For example,
		/// if parser B (parent A, reading a.xsd) is asked for a.xsd with A's target namespace, B
		/// passes the call to A, which returns its root.
		/// </summary>
		public XSCSchema getRecursiveSchema(string namespace_Renamed, string systemId)
		{
			if (systemId == null)
				return null;
			
			if (systemId.Equals(m_schemaResourceURI))
			{
				if ((namespace_Renamed == null && namespace_Renamed == m_context.m_targetNamespace) || namespace_Renamed != null && namespace_Renamed.Equals(m_context.m_targetNamespace))
				{
					return m_context.m_root;
				}
			}
			
			if (m_parent != null)
			{
				// No match at this level passes the query to the parent, so lookups climb to the
				// top-level parser.
				return m_parent.getRecursiveSchema(namespace_Renamed, systemId);
			}
			
			return null;
		}
		
		/// <summary>
		/// Only stores the flag in the context for other code to read.
		/// </summary>
		public void setUserOptionWarning(bool bUserOptionWarning)
		{
			m_context.m_bUserOptionWarning = bUserOptionWarning;
		}
		static XMLSchemaParser()
		{
			// Static variables
			m_message = new FjXmlMessage();
		}
	}
}
