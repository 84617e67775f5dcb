/*
 * Wraps a taxonomy processor and an instance processor behind one object, giving both the same
 * parser, transformer, error handler, loose/strict mode and counter-arc setting. Loading, saving
 * and linkbase-processor calls are passed straight to the processor that owns them. Whole
 * documents can also be written to and read from binary streams. importDocument copies taxonomies,
 * contexts, elements and link data from one document into another. It keeps a source-to-copy map,
 * so any object reached twice is copied only once. Its phases must run in order, because each
 * later phase looks up copies made by the earlier ones.
 */
using System;
using System.Collections;
using System.IO;

using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
using com.pelvitia.xml.xbrl.math;
using com.pelvitia.xml.xbrl.processor.taxonomy;
using com.pelvitia.xml.xbrl.processor.instance;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>
	/// The Guid attribute gives the class a fixed GUID for COM interop.
	/// </summary>
	[System.Runtime.InteropServices.Guid("B62EFBDB-4CEE-38B0-99C0-7B356947C26F")]
	public class XBRLProcessor
	{
        // Property names
		private const System.String ID_MODE_PROPERTY = "http://www.pelvitia.com/xml/xbrl/id-mode";
		private const System.String COMPLEMENT_COUNTER_ARC_PROPERTY = "http://www.pelvitia.com/xml/xbrl/complement-counter-arc";
		private const System.String PARSER_PROPERTY = "http://www.pelvitia.com/xml/xbrl/parser";
		private const System.String TRANSFORMER_PROPERTY = "http://www.pelvitia.com/xml/xbrl/transformer";
		/// <summary>
		/// This is the only property the constructor gives no default. Until setProperty accepts an
		/// ArrayList for it, getProperty returns whatever xbrlProps holds for an unset name.
		/// </summary>
		private const System.String SKIP_FILES_PROPERTY = "http://www.pelvitia.com/xml/xbrl/skip-files";
		private const System.String INSTANCE_DOCUMENT_ELEMENT_PROPERTY = "http://www.pelvitia.com/xml/xbrl/instance-document-element";

        // Message codes
		private const int SERIALIZATION_PROCESS_STARTED = 4115;
		/// <summary>
		/// Each code is wrapped in an XBRLProcessorException, with optional replacement strings and
		/// supporting objects. The three STARTED codes go to the handler's message method. The
		/// property codes go to error, and the remaining codes go to throwFatalError.
		/// </summary>
		private const int DESERIALIZATION_PROCESS_STARTED = 4116;
		private const int IMPORTING_PROCESS_STARTED = 4117;
		private const int INVALID_PROPERTY_VALUE = 12289;
		private const int NOT_RECOGNIZED_PROPERTY = 12290;
		private const int NOT_NAMESPACE_AWARE = 12301;
		private const int NO_INSTANCE_INFORMATION = 16386;
		private const int DOCTYPEEXCEPTION = 16390;
		private const int TARGETNAMESPACE_DUPLICATION = 16401;
		private const int UNEXPECTED_ERROR = 16448;
		private const int INVALID_INS_DOC_OBJECT = 16451;

        // Private members
		private TaxonomyProcessor taxProc;
		/// <summary>
		/// The constructor gives insProc a reference to taxProc, so instance loading works against
		/// the same taxonomy processor this class exposes.
		/// </summary>
		private InstanceProcessor insProc;
		/// <summary>
		/// Records only the values setProperty accepted, because every rejecting branch returns
		/// before the store. getProperty reads back from here.
		/// </summary>
		private XBRLProperties xbrlProps;

        /// <summary>
        /// Kept so that the constructor can send the same instances through setProperty. A
        /// successful set of PARSER_PROPERTY or TRANSFORMER_PROPERTY replaces them.
        /// </summary>
        private DocumentBuilder parser;
		private Transformer transformer;
        // error handler
		private XBRLErrorHandler errHandler;

		/// <summary>
		/// Setting null installs a DefaultErrorHandler bound to this processor. The setter also
		/// pushes the handler into both processors, so all three always report to the same handler.
		/// Both processors must already exist when it runs.
		/// </summary>
		public virtual XBRLErrorHandler ErrorHandler
		{
			get
			{
				return errHandler;
			}
			
			set
			{
				errHandler = value == null?new DefaultErrorHandler(this):value;
				taxProc.XBRLErrorHandler = errHandler;
				insProc.XBRLErrorHandler = errHandler;
			}
			
		}
		/// <summary>
		/// The link-type switches are write-only. Each passes its value to the processor that uses
		/// it, and the matching isXxxEnabled method reads it back.
		/// </summary>
		public virtual bool PresentationLinkEnabled
		{
			set
			{
				taxProc.PresentationLinkEnabled = value;
			}
			
		}
		public virtual bool CalculationLinkEnabled
		{
			set
			{
				taxProc.CalculationLinkEnabled = value;
			}
			
		}
		public virtual bool DefinitionLinkEnabled
		{
			set
			{
				taxProc.DefinitionLinkEnabled = value;
			}
			
		}
		public virtual bool LabelLinkEnabled
		{
			set
			{
				taxProc.LabelLinkEnabled = value;
			}
			
		}
		public virtual bool ReferenceLinkEnabled
		{
			set
			{
				taxProc.ReferenceLinkEnabled = value;
			}
			
		}
		/// <summary>
		/// Unlike the other link switches, footnotes are handled by the instance processor.
		/// </summary>
		public virtual bool FootnoteLinkEnabled
		{
			set
			{
				insProc.FootnoteLinkEnabled = value;
			}
			
		}
		/// <summary>
		/// Number of linkbase processors currently registered with the taxonomy processor through
		/// addLinkbaseProcessor.
		/// </summary>
		public virtual int LinkbaseProcessorCount
		{
			get
			{
				return taxProc.LinkbaseProcessorCount;
			}
			
		}
		
		///// Constructor //////

		public XBRLProcessor()
		{
			// Going by createDocumentBuilder's parameter order, this parser is non-validating and
			// namespace-aware. It must be namespace-aware, because setProperty rejects any parser
			// that is not.
			parser = new DocumentBuilder(false, true, false);
			transformer = new Transformer();
			
			// The processors are created before ErrorHandler is assigned, because its setter
			// writes into both of them.
			taxProc = new TaxonomyProcessor();
			insProc = new InstanceProcessor();
			xbrlProps = new XBRLProperties();
			
			// A null value selects the console DefaultErrorHandler and passes it to both
			// processors.
			ErrorHandler = null;

				// Set the default options
			taxProc.PresentationLinkEnabled = true;
			taxProc.CalculationLinkEnabled = true;
			taxProc.DefinitionLinkEnabled = true;
			taxProc.LabelLinkEnabled = true;
			taxProc.ReferenceLinkEnabled = true;
			
			insProc.FootnoteLinkEnabled = true;
			
			// Linking the processors after the option flags are set leaves those defaults in place
			// before any property is applied.
			insProc.TaxonomyProcessor = taxProc;

			// The defaults go through setProperty, so they pass the same checks as caller values
			// and are recorded in xbrlProps for getProperty.
			try
			{
			    // Set the default properties
				setProperty(ID_MODE_PROPERTY, "loose");
				setProperty(COMPLEMENT_COUNTER_ARC_PROPERTY, "no");
				setProperty(PARSER_PROPERTY, parser);
				setProperty(TRANSFORMER_PROPERTY, transformer);
				setProperty(INSTANCE_DOCUMENT_ELEMENT_PROPERTY, "group");
			}
			catch (XBRLProcessorException xpe)
			{
				Console.Error.Write(xpe.StackTrace);
				// Any XBRLProcessorException raised while applying a default makes construction
				// fail with a SystemException that carries the same message.
				throw new System.SystemException(xpe.Message);
			}
		}

		/////// Public methods of XBRL processor /////////
		public virtual void  setProperty(System.String name, System.Object value_Renamed)
		{
			// The property name is the single replacement string for every invalid-value and
			// unrecognised-name message below.
			System.String[] repStrs = new System.String[]{name};
			// A null name or value throws before any setting changes.
			if (name == null || value_Renamed == null)
			{
				throw new System.NullReferenceException();
			}
			
			// Each branch checks the value, updates both processors, and only then falls through
			// to the store at the end. A bad value is reported to the error handler and the method
			// returns with nothing changed. Values are compared with Equals, so only the exact
			// strings "loose" and "strict" are accepted.
			if (name.Equals(ID_MODE_PROPERTY))
			{
				if (value_Renamed.Equals("loose"))
				{
					taxProc.LooseMode = true;
					insProc.LooseMode = true;
				}
				else if (value_Renamed.Equals("strict"))
				{
					taxProc.LooseMode = false;
					insProc.LooseMode = false;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else if (name.Equals(COMPLEMENT_COUNTER_ARC_PROPERTY))
			{
				// The value must be exactly "yes" or "no". "yes" sets CompCArc to true on both
				// processors.
				if (value_Renamed.Equals("yes"))
				{
					taxProc.CompCArc = true;
					insProc.CompCArc = true;
				}
				else if (value_Renamed.Equals("no"))
				{
					taxProc.CompCArc = false;
					insProc.CompCArc = false;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else if (name.Equals(PARSER_PROPERTY))
			{
				// The parser must be a DocumentBuilder that reports itself namespace-aware. The
				// namespace failure is reported with no replacement strings.
				if (value_Renamed is DocumentBuilder)
				{
					DocumentBuilder parser = (DocumentBuilder) value_Renamed;
					if (!parser.isNamespaceAware())
					{
						com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                            new XBRLProcessorException(
                                    NOT_NAMESPACE_AWARE,
                                    null, null));
						return ;
					}
					// The local variable hides the field, so this.parser is needed to update the
					// field.
					this.parser = parser;
					taxProc.Parser = parser;
					insProc.Parser = parser;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else if (name.Equals(TRANSFORMER_PROPERTY))
			{
				// Any Transformer instance is accepted and shared by both processors.
				if (value_Renamed is Transformer)
				{
					transformer = (Transformer) value_Renamed;
					taxProc.Transformer = transformer;
					insProc.Transformer = transformer;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else if (name.Equals(SKIP_FILES_PROPERTY))
			{
				// Only an ArrayList is accepted, and only the taxonomy processor receives it. Any
				// other collection type is reported as an invalid value.
				if (value_Renamed is System.Collections.ArrayList)
				{
					System.Collections.ArrayList skipList = (System.Collections.ArrayList) value_Renamed;
					taxProc.SkipFileList = skipList;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else if (name.Equals(INSTANCE_DOCUMENT_ELEMENT_PROPERTY))
			{
				// The value must be a string equal to "group" or "xbrl". The constructor's default
				// is "group", which the instance processor receives as its document element name.
				if (value_Renamed is System.String)
				{
					if (!value_Renamed.Equals("group") &&
						!value_Renamed.Equals("xbrl"))
					{
						com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                            new XBRLProcessorException(
                                        INVALID_PROPERTY_VALUE,
                                        repStrs, null));
						return ;
					}
					insProc.DocumentElementName = (System.String) value_Renamed;
				}
				else
				{
					com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                        new XBRLProcessorException(INVALID_PROPERTY_VALUE,
                                                    repStrs, null));
					return ;
				}
			}
			else
			{
				// Any name outside the six constants is reported as not recognised and is not
				// stored.
				com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                    new XBRLProcessorException(NOT_RECOGNIZED_PROPERTY,
                                                repStrs, null));
				return ;
			}
			// Reached only after one of the branches above has accepted and applied the value.
			xbrlProps.setProperty(name, value_Renamed);
		}

		/// <summary>
		/// A name outside the six constants is reported to the error handler, but the lookup in
		/// xbrlProps still runs afterwards. A null name throws NullReferenceException from the
		/// first Equals call.
		/// </summary>
		public virtual System.Object getProperty(System.String name)
		{
		    if (!(name.Equals(ID_MODE_PROPERTY) ||
		    		name.Equals(COMPLEMENT_COUNTER_ARC_PROPERTY) ||
		    		name.Equals(PARSER_PROPERTY)  ||
		    		name.Equals(TRANSFORMER_PROPERTY) ||
		    		name.Equals(SKIP_FILES_PROPERTY) ||
		    		name.Equals(INSTANCE_DOCUMENT_ELEMENT_PROPERTY)))
		    {
				System.String[] repStrs = new System.String[]{name};
				com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error(errHandler,
                    new XBRLProcessorException(NOT_RECOGNIZED_PROPERTY,
                                                repStrs, null));
			}
			return xbrlProps.getProperty(name);
		}

		/// <summary>
		/// These read back the flags set through the write-only properties, asking the processor
		/// that owns each flag.
		/// </summary>
		public virtual bool isPresentationLinkEnabled()
		{
			return taxProc.isPresentationLinkEnabled();
		}

		public virtual bool isCalculationLinkEnabled()
		{
			return taxProc.isCalculationLinkEnabled();
		}

		public virtual bool isDefinitionLinkEnabled()
		{
			return taxProc.isDefinitionLinkEnabled();
		}

		public virtual bool isLabelLinkEnabled()
		{
			return taxProc.isLabelLinkEnabled();
		}

		public virtual bool isReferenceLinkEnabled()
		{
			return taxProc.isReferenceLinkEnabled();
		}

		public virtual bool isFootnoteLinkEnabled()
		{
			return insProc.isFootnoteLinkEnabled();
		}

		/////// Public methods for taxonomy /////////
		public virtual XBRLDocument createNewDocument()
		{
			// Returns an empty document, which can serve as the target of importDocument or of
			// loadInstance with an existing document.
			return new XBRLDocumentImpl();
		}

		public virtual XBRLDocument loadTaxonomy(Source taxSource)
		{
		    // Wraps the single source in a one-element array so both overloads share the array
		    // path.
		    Source[] taxSources = new Source[] { taxSource };
			return loadTaxonomy(taxSources);
		}

		public virtual XBRLDocument loadTaxonomy(Source[] taxSources)
		{
			return taxProc.loadTaxonomy(taxSources);
		}

		public virtual void  saveTaxonomy(XBRLDocument xbrlDoc,
			TaxonomyInformation taxInfo, Result result)
		{
			// Writes only the schema described by taxInfo to the given result. Its linkbases are
			// not written here.
			taxProc.saveTaxonomy(xbrlDoc, taxInfo, result);
		}

		public virtual void  saveTaxonomy(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo,
			Result result)
		{
			taxProc.saveTaxonomy(xbrlDoc, lbInfo, result);
		}

		/// <summary>
		/// Writes the schema with a null Result, then every linkbase reachable from it. Where a
		/// null Result leads is up to the taxonomy processor.
		/// </summary>
		public virtual void  saveTaxonomy(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo)
		{
		    saveTaxonomy(xbrlDoc, taxInfo, null);
		    saveLinkbases(xbrlDoc, taxInfo);
		}

		/// <summary>
		/// Depth-first walk over the five linkbase kinds, in the order presentation, calculation,
		/// definition, label, reference. Each linkbase is saved and then its own linkbases are
		/// saved. For example, a taxonomy with presentation linkbase P, where P lists label
		/// linkbase L, and calculation linkbase C saves P, then L, then C. A linkbase reachable
		/// through two parents is saved once per path.
		/// </summary>
		private void  saveLinkbases(XBRLDocument xbrlDoc, DocumentInformation docInfo)
		{
			for (int i = 0; i < docInfo.PresentationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation lbInfo = docInfo.getPresentationLinkbaseInformation(i);
				saveTaxonomy(xbrlDoc, lbInfo, null);
				saveLinkbases(xbrlDoc, lbInfo);
			}
			
			for (int i = 0; i < docInfo.CalculationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation lbInfo = docInfo.getCalculationLinkbaseInformation(i);
				saveTaxonomy(xbrlDoc, lbInfo, null);
				saveLinkbases(xbrlDoc, lbInfo);
			}
			
			for (int i = 0; i < docInfo.DefinitionLinkbaseInformationCount; i++)
			{
				LinkbaseInformation lbInfo = docInfo.getDefinitionLinkbaseInformation(i);
				saveTaxonomy(xbrlDoc, lbInfo, null);
				saveLinkbases(xbrlDoc, lbInfo);
			}
			
			for (int i = 0; i < docInfo.LabelLinkbaseInformationCount; i++)
			{
				LinkbaseInformation lbInfo = docInfo.getLabelLinkbaseInformation(i);
				saveTaxonomy(xbrlDoc, lbInfo, null);
				saveLinkbases(xbrlDoc, lbInfo);
			}
			
			for (int i = 0; i < docInfo.ReferenceLinkbaseInformationCount; i++)
			{
				LinkbaseInformation lbInfo = docInfo.getReferenceLinkbaseInformation(i);
				saveTaxonomy(xbrlDoc, lbInfo, null);
				saveLinkbases(xbrlDoc, lbInfo);
			}
		}

		/////// Public methods for instance /////////
		public virtual XBRLDocument loadInstance(XBRLDocument xbrlDoc, Source insSource)
		{
			// The two overloads differ only in whether an existing document is handed to the
			// instance processor.
			return insProc.loadInstance(xbrlDoc, insSource);
		}

		public virtual XBRLDocument loadInstance(Source insSource)
		{
			return insProc.loadInstance(insSource);
		}

        public virtual void saveInstance(XBRLDocument xbrlDoc, Result result)
		{
			insProc.saveInstance(xbrlDoc, result);
		}

		/////// Pubile methods for normalization /////////
		public virtual void  serializeDocument(XBRLDocument xbrlDoc, System.IO.Stream outStream)
		{
			// The start message is reported before the null check, so even a call with a null
			// document logs it.
			com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.message(errHandler,
				new XBRLProcessorException(
					SERIALIZATION_PROCESS_STARTED, null, null));

			if (xbrlDoc == null)
			{
				throw new System.ArgumentNullException();
			}
			
			// SupportClass.Serialize writes the whole object graph through this writer.
			System.IO.BinaryWriter binWriter = new System.IO.BinaryWriter(outStream);
			SupportClass.Serialize(binWriter, xbrlDoc);
			// Closes the caller's stream. When called from serializeDocumentToFile, the using
			// block then disposes it a second time, which FileStream accepts.
			outStream.Close();
		}

		/// <summary>
		/// FileMode.Create overwrites an existing file of the same name.
		/// </summary>
		public void serializeDocumentToFile(XBRLDocument xbrlDoc, System.String fileName)
		{
			using (System.IO.Stream fout = new System.IO.FileStream(fileName, FileMode.Create))
			{
				serializeDocument(xbrlDoc, fout);
			}
		}

		public virtual XBRLDocument deserializeDocument(System.IO.Stream inStream)
		{
			com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.message(errHandler,
				new XBRLProcessorException(
					DESERIALIZATION_PROCESS_STARTED, null, null));

			// The reader is closed on the success path only. When the content is rejected,
			// throwFatalError throws before that point.
			System.IO.BinaryReader binReader = new System.IO.BinaryReader(inStream);
			XBRLDocument xbrlDoc = null;
			try
			{
				// The cast throws InvalidCastException when the stream holds an object graph whose
				// root is not an XBRLDocument.
				xbrlDoc = (XBRLDocument) SupportClass.Deserialize(binReader);
			}
			catch (System.InvalidCastException)
			{
				// throwFatalError reports the error and then always throws, so this catch never
				// falls through with a null document.
				throwFatalError(INVALID_INS_DOC_OBJECT, null, null);
			}
			catch (System.Runtime.Serialization.SerializationException e) when (e.InnerException is System.InvalidCastException)
			{
				// a type that no document holds, refused by the formatter before it is made
				throwFatalError(INVALID_INS_DOC_OBJECT, null, null);
			}
			// Closing the BinaryReader also closes the underlying stream.
			binReader.Close();
			return xbrlDoc;
		}

		public virtual XBRLDocument deserializeDocumentFromFile(System.String fileName)
		{
			// FileMode.Open throws if the file does not exist.
			using (System.IO.Stream fin = new System.IO.FileStream(fileName, FileMode.Open))
			{
				return deserializeDocument(fin);
			}
		}

		public virtual bool addLinkbaseProcessor(LinkbaseProcessor lbProc)
		{
			// The linkbase processor methods are handled entirely by the taxonomy processor. Their
			// return values come straight from it.
			return taxProc.addLinkbaseProcessor(lbProc);
		}

		public virtual bool removeLinkbaseProcessor(LinkbaseProcessor lbProc)
		{
			return taxProc.removeLinkbaseProcessor(lbProc);
		}

		public virtual bool containsLinkbaseProcessor(LinkbaseProcessor lbProc)
		{
			return taxProc.containsLinkbaseProcessor(lbProc);
		}

		public virtual LinkbaseProcessor getLinkbaseProcessor(int index)
		{
			return taxProc.getLinkbaseProcessor(index);
		}

		/// <summary>
		/// Merges ixDoc into xbrlDoc. First, every taxonomy in both documents must have a non-empty
		/// target namespace, and no namespace in ixDoc may already exist in xbrlDoc. These checks
		/// finish before anything is added. Copying then runs in five phases: taxonomy information,
		/// contexts, elements, root relation link data, then label, reference and footnote data.
		/// dmSet maps each source object to its copy, and later phases use it to find earlier
		/// copies.
		/// </summary>
		public virtual void importDocument(XBRLDocument xbrlDoc, XBRLDocument ixDoc)
		{
            // Hashtable for maintaining mapping between original and duplicated objects
		    Hashtable dmSet = new Hashtable();
		    // nsSet maps each target namespace of xbrlDoc to its taxonomy information. Only its
		    // keys are used, for the duplicate check.
		    Hashtable nsSet = new Hashtable();

			com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.message(errHandler,
				new XBRLProcessorException(
					IMPORTING_PROCESS_STARTED, null, null));

		    // Check duplicated targetNamespaces
		    for (int i = 0; i < xbrlDoc.TaxonomyInformationCount; i++)
		    {
		        TaxonomyInformation ti = xbrlDoc.getTaxonomyInformation(i);

		        if (ti.TargetNamespace == null || ti.TargetNamespace.Length == 0)
		        {
		            System.String[] repStrs = new System.String[]{ti.SystemId};
		            System.Object[] supObjs = new System.Object[]{ti};
		            throwFatalError(
		                    DOCTYPEEXCEPTION, repStrs, supObjs);
		        }

		        // If xbrlDoc itself holds two taxonomies with one namespace, the later one
		        // replaces the earlier in nsSet. The key is still present either way.
		        nsSet[ti.TargetNamespace] = ti;
		    }

		    for (int i = 0; i < ixDoc.TaxonomyInformationCount; i++)
		    {
		        TaxonomyInformation ti = ixDoc.getTaxonomyInformation(i);

		        if (ti.TargetNamespace == null || ti.TargetNamespace.Length == 0)
		        {
		            System.String[] repStrs = new System.String[]{ti.SystemId};
		            System.Object[] supObjs = new System.Object[]{ti};
		            throwFatalError(
		                    DOCTYPEEXCEPTION, repStrs, supObjs);
		        }

		        // For example, if xbrlDoc holds a taxonomy whose namespace equals that of an ixDoc
		        // taxonomy, the import stops here, naming the ixDoc taxonomy's system id.
		        if (nsSet.ContainsKey(ti.TargetNamespace))
		        {
		            System.String[] repStrs = new System.String[]{ti.SystemId};
		            System.Object[] supObjs = new System.Object[]{ti};
		            throwFatalError(
		                    TARGETNAMESPACE_DUPLICATION,
		                    repStrs, supObjs);
		        }
		    }
		    
		    // Import documents
		    try
		    {
		        // Import taxonomyInformation
		        for (int i = 0; i < ixDoc.TaxonomyInformationCount; i++)
		        {
		            TaxonomyInformation iTaxInfo = ixDoc.getTaxonomyInformation(i);
		            TaxonomyInformation taxInfo = xbrlDoc.createTaxonomyInformation();
		            
		            // Schema imports and linkbase information reached from this taxonomy are
		            // entered into dmSet inside the call. The taxonomy itself is mapped once it
		            // has been added.
		            importTaxonomyInformation(taxInfo, iTaxInfo, dmSet);

		            xbrlDoc.addTaxonomyInformation(taxInfo);
				    dmSet[iTaxInfo] = taxInfo;
		        }

		        // Import contexts
		        for (int i = 0; i < ixDoc.ContextCount; i++)
		        {
		            // Checked inside the loop, so a source with no contexts can be imported into a
		            // document that has no instance information.
		            if (xbrlDoc.InstanceInformation == null)
		            {
		                System.Object[] supObjs = new System.Object[]{xbrlDoc};
		                throwFatalError(
		                        NO_INSTANCE_INFORMATION, null, supObjs);
		            }

		            Context iContext = ixDoc.getContext(i);
		            // The copy is made with the source's context type, which the numeric cast in
		            // importContext relies on.
		            Context context = xbrlDoc.createContext(
		                    xbrlDoc.InstanceInformation, iContext.ContextType);
		            
		            importContext(context, iContext);
		            
		            xbrlDoc.addContext(context);

					dmSet[iContext] = context;
					// Maps the source's owning instance information to xbrlDoc's instance
					// information. Every imported context therefore belongs to xbrlDoc's single
					// instance.
					dmSet[iContext.OwnerInstanceInformation] = xbrlDoc.InstanceInformation;
		        }

				// Import elements
				for (int i = 0; i < ixDoc.ElementCount; i++)
				{
					XBRLElement iElem = ixDoc.getElement(i);
					// Finds the copied owner taxonomy through dmSet. This works only because every
					// ixDoc taxonomy was imported in the first phase.
					TaxonomyInformation taxInfo = (TaxonomyInformation) dmSet[iElem.OwnerTaxonomyInformation];
					// The copy has the source's element type, so the Item and OtherElement casts
					// in importElement match.
					XBRLElement elem = xbrlDoc.createElement(taxInfo, iElem.ElementType);
					
					importElement(elem, iElem, dmSet);
					
					xbrlDoc.addElement(elem);
					
					// The mapping lets the link-data phases find the copy of each element.
					dmSet[iElem] = elem;
				}

				// Duplicate link data
				for (int i = 0; i < ixDoc.RootPresentationLinkDataCount; i++)
				{
					PresentationLinkData iLinkData = ixDoc.getRootPresentationLinkData(i);
					// Only root link data is created here. Children are created and mapped
					// recursively inside importRelationLinkData.
					PresentationLinkData linkData = (PresentationLinkData) xbrlDoc.createLinkData(iLinkData.LinkDataType);
					
					importRelationLinkData(linkData, iLinkData, dmSet);
				
					xbrlDoc.addRootPresentationLinkData(linkData);
					dmSet[iLinkData] = linkData;
				}
				for (int i = 0; i < ixDoc.RootCalculationLinkDataCount; i++)
				{
					CalculationLinkData iLinkData = ixDoc.getRootCalculationLinkData(i);
					CalculationLinkData linkData = (CalculationLinkData) xbrlDoc.createLinkData(iLinkData.LinkDataType);
					
					importRelationLinkData(linkData, iLinkData, dmSet);
					
					xbrlDoc.addRootCalculationLinkData(linkData);
					dmSet[iLinkData] = linkData;
				}
				for (int i = 0; i < ixDoc.RootDefinitionLinkDataCount; i++)
				{
				    DefinitionLinkData iLinkData = ixDoc.getRootDefinitionLinkData(i);
				    DefinitionLinkData linkData = (DefinitionLinkData) xbrlDoc.createLinkData(iLinkData.LinkDataType);
				    
				    importRelationLinkData(linkData, iLinkData, dmSet);
                    
					xbrlDoc.addRootDefinitionLinkData(linkData);
					dmSet[iLinkData] = linkData;
				}
				
				// xbrlDoc has one label link data object. The source's labels are merged into it
				// rather than into a new object, and the same applies to references and footnotes
				// below.
				LabelLinkData iLabelLinkData = ixDoc.LabelLinkData;
				LabelLinkData labelLinkData = xbrlDoc.LabelLinkData;
				importLabelLinkData(labelLinkData, iLabelLinkData, dmSet);
					
				ReferenceLinkData referenceLinkData = xbrlDoc.ReferenceLinkData;
				ReferenceLinkData iReferenceLinkData = ixDoc.ReferenceLinkData;
				importReferenceLinkData(referenceLinkData, iReferenceLinkData, dmSet);
					
				FootnoteLinkData iFootnoteLinkData = ixDoc.FootnoteLinkData;
				FootnoteLinkData footnoteLinkData = xbrlDoc.FootnoteLinkData;
				// Footnotes are keyed by the source Value objects themselves. importElement also
				// adds those same Value objects to the copied items, so the keys match.
				importFootnoteLinkData(footnoteLinkData, iFootnoteLinkData, dmSet);
			}
			catch (XBRLDataException xde)
			{
		        System.String[] repStrs = new System.String[]{xde.Message};
		        System.Object[] supObjs = new System.Object[]{xde};
				throwFatalError(UNEXPECTED_ERROR, repStrs, supObjs);
			}
		}
			
		/// <summary>
		/// Schema imports already in dmSet are reused rather than created again. The document-level
		/// fields and linkbase lists are then copied by importDocumentInformation.
		/// </summary>
		private void  importTaxonomyInformation(TaxonomyInformation taxInfo, TaxonomyInformation iTaxInfo, System.Collections.Hashtable dmSet)
		{
			taxInfo.TargetNamespace = iTaxInfo.TargetNamespace;
			
			for (int i = 0; i < iTaxInfo.SchemaImportCount; i++)
			{
				SchemaImport iSchemaImport = iTaxInfo.getSchemaImport(i);
				SchemaImport schemaImport;
				
				if (dmSet.ContainsKey(iSchemaImport))
				{
					schemaImport = (SchemaImport) dmSet[iSchemaImport];
				}
				else
				{
					schemaImport = taxInfo.createSchemaImport();
					schemaImport.Namespace = iSchemaImport.Namespace;
					schemaImport.SchemaLocation = iSchemaImport.SchemaLocation;
					
				    dmSet[iSchemaImport] = schemaImport;
				}
				
				taxInfo.addSchemaImport(schemaImport);
			}
			
			importDocumentInformation(taxInfo, iTaxInfo, dmSet);
		}
		
		/// <summary>
		/// Linkbase information carries only the shared document-level data, so copying it is the
		/// same as for any document.
		/// </summary>
		private void  importLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation iLbInfo, System.Collections.Hashtable dmSet)
		{
			importDocumentInformation(lbInfo, iLbInfo, dmSet);
		}

		/// <summary>
		/// Copies the system id and schema location, then handles the five linkbase lists the same
		/// way. A linkbase already in dmSet is reused. Otherwise it is created on this document,
		/// filled recursively, and mapped. A linkbase listed by several documents is therefore
		/// copied once and added to each parent. Each copy is mapped only after its recursive
		/// import returns.
		/// </summary>
		private void  importDocumentInformation(DocumentInformation docInfo, DocumentInformation iDocInfo, System.Collections.Hashtable dmSet)
		{
			docInfo.SystemId = iDocInfo.SystemId;
			docInfo.SchemaLocation = iDocInfo.SchemaLocation;

			for (int i = 0; i < iDocInfo.PresentationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation iLbInfo = iDocInfo.getPresentationLinkbaseInformation(i);
				LinkbaseInformation lbInfo;
				
				if (dmSet.ContainsKey(iLbInfo))
				{
					lbInfo = (LinkbaseInformation) dmSet[iLbInfo];
				}
				else
				{
					lbInfo = docInfo.createLinkbaseInformation();
					importLinkbaseInformation(lbInfo, iLbInfo, dmSet);
			        
					dmSet[iLbInfo] = lbInfo;
				}
				
				docInfo.addPresentationLinkbaseInformation(lbInfo);
			}
			
			for (int i = 0; i < iDocInfo.CalculationLinkbaseInformationCount; i++)
			{
				LinkbaseInformation iLbInfo = iDocInfo.getCalculationLinkbaseInformation(i);
				LinkbaseInformation lbInfo;
				
				if (dmSet.ContainsKey(iLbInfo))
				{
					lbInfo = (LinkbaseInformation) dmSet[iLbInfo];
				}
				else
				{
					lbInfo  = docInfo.createLinkbaseInformation();
					importLinkbaseInformation(lbInfo, iLbInfo, dmSet);
			        
					dmSet[iLbInfo] = lbInfo;
				}
				
				docInfo.addCalculationLinkbaseInformation(lbInfo);
			}
			
			for (int i = 0; i < iDocInfo.DefinitionLinkbaseInformationCount; i++)
			{
				LinkbaseInformation iLbInfo = iDocInfo.getDefinitionLinkbaseInformation(i);
				LinkbaseInformation lbInfo;
				
				if (dmSet.ContainsKey(iLbInfo))
				{
					lbInfo = (LinkbaseInformation) dmSet[iLbInfo];
				}
				else
				{
					lbInfo = docInfo.createLinkbaseInformation();
					importLinkbaseInformation(lbInfo, iLbInfo, dmSet);
			        
					dmSet[iLbInfo] = lbInfo;
				}
				
				docInfo.addDefinitionLinkbaseInformation(lbInfo);
			}
			
			for (int i = 0; i < iDocInfo.LabelLinkbaseInformationCount; i++)
			{
				LinkbaseInformation iLbInfo = iDocInfo.getLabelLinkbaseInformation(i);
				LinkbaseInformation lbInfo;
				
				if (dmSet.ContainsKey(iLbInfo))
				{
					lbInfo = (LinkbaseInformation) dmSet[iLbInfo];
				}
				else
				{
					lbInfo = docInfo.createLinkbaseInformation();
					importLinkbaseInformation(lbInfo, iLbInfo, dmSet);
			        
					dmSet[iLbInfo] = lbInfo;
				}
				
				docInfo.addLabelLinkbaseInformation(lbInfo);
			}
			
			for (int i = 0; i < iDocInfo.ReferenceLinkbaseInformationCount; i++)
			{
				LinkbaseInformation iLbInfo = iDocInfo.getReferenceLinkbaseInformation(i);
				LinkbaseInformation lbInfo;
				
				if (dmSet.ContainsKey(iLbInfo))
				{
					lbInfo = (LinkbaseInformation) dmSet[iLbInfo];
				}
				else
				{
					lbInfo = docInfo.createLinkbaseInformation();
					importLinkbaseInformation(lbInfo, iLbInfo, dmSet);
			        
					dmSet[iLbInfo] = lbInfo;
				}
				
				docInfo.addReferenceLinkbaseInformation(lbInfo);
			}
		}

		/// <summary>
		/// The entity, period, scenario and unit values are assigned straight from the source
		/// context.
		/// </summary>
		private void  importContext(Context context, Context iContext)
		{
			context.Entity = iContext.Entity;
			// The Id is set only when the source has one, leaving the new context's own Id in
			// place otherwise.
			if (iContext.Id != null)
			{
				context.Id = iContext.Id;
			}
			context.Period = iContext.Period;
			context.Scenario = iContext.Scenario;
			context.Unit = iContext.Unit;
			
			// Numeric contexts also carry CWA and Precision. Both casts hold because the target
			// was created with the source's context type.
			if (iContext.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC)
			{
				NumericContext iNumContext = (NumericContext) iContext;
				NumericContext numContext = (NumericContext) context;
				
				numContext.CWA = iNumContext.CWA;
				numContext.Precision = iNumContext.Precision;
			}
		}
		
		/// <summary>
		/// The source elements' Abstract and Documentation values are assigned directly. Id and
		/// Name are copied only when not null.
		/// </summary>
		private void  importElement(XBRLElement elem, XBRLElement iElem, System.Collections.Hashtable dmSet)
		{
			elem.Abstract = iElem.Abstract;
			elem.Documentation = iElem.Documentation;
			
			
			if (iElem.Id != null)
			{
				elem.Id = iElem.Id;
			}
			if (iElem.Name != null)
			{
				elem.Name = iElem.Name;
			}
			elem.setType(iElem.TypeNamespaceURI, iElem.TypeLocalName);
			
			if (iElem.ElementType == XBRLElementType.ELEMENT_TYPE_ITEM)
			{
				Item iItem = (Item) iElem;
				Item item = (Item) elem;
				
				item.Balance = iItem.Balance;
				item.StockFlow = iItem.StockFlow;
				
				// For every context, every XPath, and every value under that pair, the source
				// Value object is added to the copy under the mapped context. Values are added,
				// not rebuilt. The context lookup depends on the context phase having run first.
				for (System.Collections.IEnumerator cit = iItem.Contexts; cit.MoveNext(); )
				{
					Context iContext = (Context) cit.Current;
					Context context = (Context) dmSet[iContext];
				
					for (System.Collections.IEnumerator eit = iItem.getXPaths(iContext); eit.MoveNext(); )
					{
						System.String xPath = (System.String) eit.Current;
						
						for (System.Collections.IEnumerator vit = iItem.getValues(iContext, xPath); vit.MoveNext(); )
						{
							Value iValue = (Value) vit.Current;
							
							item.addValue(context, xPath, iValue);
						}
					}
				}
			}
			else if (iElem.ElementType == XBRLElementType.ELEMENT_TYPE_OTHER)
			{
				OtherElement iOtherElem = (OtherElement) iElem;
				OtherElement otherElem = (OtherElement) elem;
				
				// Other elements keep the source's substitution group as a namespace URI and
				// local-name pair.
				otherElem.setSubstitutionGroup(iOtherElem.SubstitutionGroupNamespaceURI,
											iOtherElem.SubstitutionGroupLocalName);
			}
		}
		
		/// <summary>
		/// Builds the copy's child tree recursively. Each child takes its parent's link data type
		/// and is created on the parent's owner document. A child already in dmSet is reused, so a
		/// node shared by several parents is copied once. Each parent-child pair also gets copies
		/// of its link information.
		/// </summary>
		private void  importRelationLinkData(RelationLinkData linkData, RelationLinkData iLinkData, System.Collections.Hashtable dmSet)
		{
			XBRLDocument doc = linkData.OwnerDocument;
			
			XBRLElement iElement = iLinkData.Element;
			if (iElement != null)
			{
				// Hashtable returns null for a missing key, so an element absent from dmSet leaves
				// Element null.
				XBRLElement element = (XBRLElement) dmSet[iElement];
				linkData.Element = element;
			}
			
			for (int i = 0; i < iLinkData.ChildCount; i++)
			{
				RelationLinkData iChild = iLinkData.getChild(i);
				RelationLinkData child;
				
				if (dmSet.ContainsKey(iChild))
				{
					child = (RelationLinkData) dmSet[iChild];
				}
				else
				{
					child = (RelationLinkData) doc.createLinkData(linkData.LinkDataType);
					importRelationLinkData(child, iChild, dmSet);
						
					dmSet[iChild] = child;
				}
				
				// On the RelationLinkDataImpl type the insertChild_nc variant is called. Any other
				// implementation gets the interface insertChild. Both receive a null second
				// argument.
				if (linkData is com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.RelationLinkDataImpl)
				{
					((com.pelvitia.xml.xbrl.datamodel.impl.taxonomy.RelationLinkDataImpl) linkData).insertChild_nc(child, null);
				} 
				else 
				{
				    linkData.insertChild(child, null);
				}
				
				for (System.Collections.IEnumerator it = iLinkData.getLinkInformation(iChild); it.MoveNext(); )
				{
					LinkInformation iLinkInfo = (LinkInformation) it.Current;
					LinkInformation linkInfo;
					
					if (dmSet.ContainsKey(iLinkInfo))
					{
						linkInfo = (LinkInformation) dmSet[iLinkInfo];
					}
					else
					{
						linkInfo = createLinkInformation(linkData, iLinkInfo, dmSet);
						dmSet[iLinkInfo] = linkInfo;
					}
					
					// A LinkInformation shared by several pairs is created once through dmSet and
					// then attached to each pair.
					linkData.addLinkInformation(child, linkInfo);
				}
			}
		}
		
		/// <summary>
		/// Labels are added as the source objects under the copied element. The link information is
		/// copied and set only when the source has some for that element-and-label pair.
		/// </summary>
		private void  importLabelLinkData(LabelLinkData labelLinkData, LabelLinkData iLabelLinkData, System.Collections.Hashtable dmSet)
		{
			for (System.Collections.IEnumerator eit = iLabelLinkData.Elements; eit.MoveNext(); )
			{
				XBRLElement iElement = (XBRLElement) eit.Current;
				XBRLElement element = (XBRLElement) dmSet[iElement];
				
				for (System.Collections.IEnumerator lit = iLabelLinkData.getLabels(iElement); lit.MoveNext(); )
				{
					Label iLabel = (Label) lit.Current;
					
					labelLinkData.addLabel(element, iLabel);
					
					LinkInformation iLinkInfo = iLabelLinkData.getLinkInformation(iElement, iLabel);
					if (iLinkInfo != null)
					{
						LinkInformation linkInfo;

                        if (dmSet.ContainsKey(iLinkInfo))
                        {
                            linkInfo = (LinkInformation) dmSet[iLinkInfo];
                        }
                        else
                        {
                            linkInfo = createLinkInformation(labelLinkData, iLinkInfo, dmSet);
                            dmSet[iLinkInfo] = linkInfo;
                        }
						
						labelLinkData.setLinkInformation(element, iLabel, linkInfo);
					}
				}
			}
		}
		
		/// <summary>
		/// Works like the label import, with References in place of Labels.
		/// </summary>
		private void  importReferenceLinkData(ReferenceLinkData referenceLinkData, ReferenceLinkData iReferenceLinkData, System.Collections.Hashtable dmSet)
		{
			for (System.Collections.IEnumerator eit = iReferenceLinkData.Elements; eit.MoveNext(); )
			{
				XBRLElement iElement = (XBRLElement) eit.Current;
				XBRLElement element = (XBRLElement) dmSet[iElement];
				
				for (System.Collections.IEnumerator lit = iReferenceLinkData.getReferences(iElement); lit.MoveNext(); )
				{
					Reference iReference = (Reference) lit.Current;
					
					referenceLinkData.addReference(element, iReference);
					
					LinkInformation iLinkInfo = iReferenceLinkData.getLinkInformation(iElement, iReference);
					if (iLinkInfo != null)
					{
						LinkInformation linkInfo;

                        if (dmSet.ContainsKey(iLinkInfo))
                        {
                            linkInfo = (LinkInformation) dmSet[iLinkInfo];
                        }
                        else
                        {
                            linkInfo = createLinkInformation(referenceLinkData, iLinkInfo, dmSet);
                            dmSet[iLinkInfo] = linkInfo;
                        }
						
						referenceLinkData.setLinkInformation(element, iReference, linkInfo);
					}
				}
			}
		}
		
		/// <summary>
		/// Footnotes and their Value keys are added unchanged. Only the link information is rebuilt
		/// for the target document.
		/// </summary>
		private void  importFootnoteLinkData(FootnoteLinkData footnoteLinkData, FootnoteLinkData iFootnoteLinkData, System.Collections.Hashtable dmSet)
		{
			for (System.Collections.IEnumerator vit = iFootnoteLinkData.Values; vit.MoveNext(); )
			{
				Value iValue = (Value) vit.Current;
				
				for (System.Collections.IEnumerator fit = iFootnoteLinkData.getFootnotes(iValue); fit.MoveNext(); )
				{
					Footnote iFootnote = (Footnote) fit.Current;
					
					footnoteLinkData.addFootnote(iValue, iFootnote);
					
					LinkInformation iLinkInfo = iFootnoteLinkData.getLinkInformation(iValue, iFootnote);
					if (iLinkInfo != null)
					{
						LinkInformation linkInfo;
						
						if (dmSet.ContainsKey(iLinkInfo))
						{
							linkInfo = (LinkInformation) dmSet[iLinkInfo];
						}
						else
						{
							linkInfo = createLinkInformation(footnoteLinkData, iLinkInfo, dmSet);
							dmSet[iLinkInfo] = linkInfo;
						}
						
						footnoteLinkData.setLinkInformation(iValue, iFootnote, linkInfo);
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the XLink structure behind one arc. The document owning the arc's XLink
		/// declaration is found through dmSet, which needs the taxonomy phase to have mapped it.
		/// Then the declaration, arc, optional counter arc and both locators are each reused from
		/// dmSet or created once. The counter arc and locators are created on the main arc's
		/// declaration.
		/// </summary>
		private LinkInformation createLinkInformation(LinkData linkData, LinkInformation iLinkInfo, System.Collections.Hashtable dmSet)
		{
			XBRLArc iArc = iLinkInfo.Arc;
			XBRLArc iCArc = iLinkInfo.CounterArc;
			XBRLLocator iSrcLoc = iLinkInfo.SrcLocator;
			XBRLLocator iDestLoc = iLinkInfo.DestLocator;
			
			XBRLXLinkDecl iXLinkDecl = iArc.OwnerXLinkDecl;
			DocumentInformation iDocInfo = iXLinkDecl.OwnerDocumentInformation;
			
			DocumentInformation docInfo = (DocumentInformation) dmSet[iDocInfo];
			XBRLXLinkDecl xLinkDecl;
			if (dmSet.ContainsKey(iXLinkDecl))
			{
				xLinkDecl = (XBRLXLinkDecl) dmSet[iXLinkDecl];
			}
			else
			{
				xLinkDecl = docInfo.createXLinkDecl();
				importXLinkDecl(xLinkDecl, iXLinkDecl);

				dmSet[iXLinkDecl] = xLinkDecl;
			}
			
			XBRLArc arc;
			if (dmSet.ContainsKey(iArc))
			{
				arc = (XBRLArc) dmSet[iArc];
			}
			else
			{
				arc = xLinkDecl.createArc(iArc.ArcType);
				importArc(arc, iArc);

				dmSet[iArc] = arc;
			}
			
			XBRLArc cArc;
			// The null test comes first because Hashtable.ContainsKey throws ArgumentNullException
			// for a null key. A missing counter arc stays null.
			if (iCArc == null || dmSet.ContainsKey(iCArc))
			{
				cArc = iCArc == null ? null : (XBRLArc) dmSet[iCArc];
			}
			else
			{
				cArc = xLinkDecl.createArc(iCArc.ArcType);
				importArc(cArc, iCArc);

				dmSet[iCArc] = cArc;
			}
			
			XBRLLocator srcLoc;
			if (dmSet.ContainsKey(iSrcLoc))
			{
				srcLoc = (XBRLLocator) dmSet[iSrcLoc];
			}
			else
			{
				srcLoc = xLinkDecl.createLocator();
				importLocator(srcLoc, iSrcLoc);

				dmSet[iSrcLoc] = srcLoc;
			}
			
			XBRLLocator destLoc;
			if (dmSet.ContainsKey(iDestLoc))
			{
				destLoc = (XBRLLocator) dmSet[iDestLoc];
			}
			else
			{
				destLoc = xLinkDecl.createLocator();
				importLocator(destLoc, iDestLoc);

				dmSet[iDestLoc] = destLoc;
			}
			
			return linkData.createLinkInformation(arc, cArc, srcLoc, destLoc);
		}
		
		private void  importXLinkDecl(XBRLXLinkDecl xlDecl, XBRLXLinkDecl iXlDecl)
		{
			xlDecl.Role = iXlDecl.Role;
			xlDecl.Title = iXlDecl.Title;
		}
		
		/// <summary>
		/// Calculation arcs also copy Weight, and presentation arcs copy Order. Both casts are
		/// valid because the arc was created with the source's arc type.
		/// </summary>
		private void  importArc(XBRLArc arc, XBRLArc iArc)
		{
			arc.ArcRole = iArc.ArcRole;
			arc.Priority = iArc.Priority;
			arc.Title = iArc.Title;
			arc.Use = iArc.Use;
			
			if (iArc.ArcType == XBRLArcType.ARC_TYPE_CALCULATION)
			{
				CalculationArc iCalcArc = (CalculationArc) iArc;
				CalculationArc calcArc = (CalculationArc) arc;
				
				calcArc.Weight = iCalcArc.Weight;
			}
			
			if (iArc.ArcType == XBRLArcType.ARC_TYPE_PRESENTATION)
			{
				PresentationArc iPresArc = (PresentationArc) iArc;
				PresentationArc presArc = (PresentationArc) arc;
				
				presArc.Order = iPresArc.Order;
			}
		}
		
		/// <summary>
		/// Only the label, role and title are copied. Locator targets are not set here.
		/// </summary>
		private void  importLocator(XBRLLocator loc, XBRLLocator iLoc)
		{
			loc.Label = iLoc.Label;
			loc.Role = iLoc.Role;
			loc.Title = iLoc.Title;
		}

		/////// Private methods /////////
		private void throwFatalError(System.String msg)
		{
			// The handler is told first, then the exception is always thrown, whatever the handler
			// does.
			XBRLProcessorException exception = new XBRLProcessorException(msg);
			com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.fatalError(errHandler, exception);
			throw exception;
		}
		
		private void throwFatalError(int code, System.String[] repStrs,
            System.Object[] supObjs)
		{
			// Every caller in this class relies on this throw to stop at the failure point.
			XBRLProcessorException xpe = new XBRLProcessorException(code, repStrs, supObjs);
			com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.fatalError(errHandler, xpe);
			throw xpe;
		}

		/// <summary>
		/// These wrappers give each overload and constructor above its own unique name, and each
		/// passes its arguments through unchanged.
		/// </summary>
		public XBRLDocument loadTaxonomySource(Source taxSource)
		{
			return loadTaxonomy(taxSource);
		}

		public XBRLDocument loadTaxonomySources(Source[] taxSources)
		{
			return loadTaxonomy(taxSources);
		}

		public XBRLDocument loadInstanceReplace(XBRLDocument xbrlDoc, Source insSource)
		{
			return loadInstance(xbrlDoc, insSource);
		}

		public XBRLDocument loadInstanceNew(Source insSource)
		{
			return loadInstance(insSource);
		}

		public void saveTaxonomyXMLSchema(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo,
            Result result)
		{
			saveTaxonomy(xbrlDoc, taxInfo, result);
		}

		public void saveTaxonomyAll(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo)
		{
			saveTaxonomy(xbrlDoc, taxInfo);
		}
		
		public void saveTaxonomyLinkbase(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo,
            Result result)
		{
			saveTaxonomy(xbrlDoc, lbInfo, result);
		}

		public StreamSource createStreamSourceFromSystemId(System.String systemId)
		{
			return new StreamSource(systemId);
		}

		public StreamSource createStreamSourceFromStream(System.IO.Stream inStream)
		{
			return new StreamSource(inStream);
		}

		public StreamSource createStreamSourceFromStreamWithSystemId(System.IO.Stream inStream, System.String systemId)
		{
			return new StreamSource(inStream, systemId);
		}

		public StreamResult createStreamResultFromSystemId(System.String id)
		{
			return new StreamResult(id);
		}
		
		public SAXResult createSAXResultFromSystemId(System.String id)
		{
			return new SAXResult(id);
		}
		
		public BigDecimal createBigDecimalFromDecimal(decimal value)
		{
			return new BigDecimal(value);
		}
		
		public BigDecimal createBigDecimalFromDouble(double d)
		{
			return new BigDecimal(d);
		}
		
		public BigDecimal createBigDecimalFromString(System.String str)
		{
			return new BigDecimal(str);
		}
		
		public DocumentBuilder createDocumentBuilder(bool validating, bool namespaceAware, bool whitespace)
		{
			return new DocumentBuilder(validating, namespaceAware, whitespace);
		}

		public XBRLProcessorException createXBRLProcessorException(System.String str)
		{
			return new XBRLProcessorException(str);
		}
		
		public XBRLProcessorException createXBRLProcessorExceptionForDetailedMessage(int code, System.String[] repStrs, System.Object[] supObjs)
		{
			return new XBRLProcessorException(code, repStrs, supObjs);
		}

		/// <summary>
		/// Prints each report to standard error with a level prefix and never changes throwFlag.
		/// Whether an exception follows is decided by the flag's value where XBRLErrorHandlerUtil
		/// calls in.
		/// </summary>
		private class DefaultErrorHandler : XBRLErrorHandler
		{
			private void  InitBlock(XBRLProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private XBRLProcessor enclosingInstance;
			public XBRLProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public DefaultErrorHandler(XBRLProcessor enclosingInstance)
			{
				// Stores the processor that created this handler, which the Enclosing_Instance
				// property exposes.
				InitBlock(enclosingInstance);
			}
			
			public virtual void error(IXBRLProcessorException exception,
                                        ref bool throwFlag)
			{
				Console.Error.WriteLine("[ERROR] " + exception.Message);
			}
			
			public virtual void fatalError(IXBRLProcessorException exception,
                                            ref bool throwFlag)
			{
				Console.Error.WriteLine("[FATAL ERROR] " + exception.Message);
			}
			
			public virtual void warning(IXBRLProcessorException exception,
                                        ref bool throwFlag)
			{
				Console.Error.WriteLine("[WARNING] " + exception.Message);
			}
			
			public virtual void message(IXBRLProcessorException exception,
                                        ref bool throwFlag)
			{
				Console.Error.WriteLine("[MESSAGE] " + exception.Message);
			}
		}
	}
}
