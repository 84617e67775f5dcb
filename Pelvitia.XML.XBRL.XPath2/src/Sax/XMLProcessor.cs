/*
 * Turns SAX events into an in-memory node tree, either from a parser reading an input source or
 * from a DOM fragment replayed by SaxOnDom. A builder receives the events and numbers nodes in
 * creation order. It tracks the container that new children join, and buffers character data until
 * the next structural event. While building, it resolves element declarations from a schema corpus
 * so that text can be validated and given typed values. Namespace bindings are kept on a stack,
 * and parse failures raised as XmlException are rewrapped by the load methods as XPath exceptions.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Util;
using Pelvitia.XML.XBRL.Xsc;
using Stack = System.Collections.Stack;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	using XPathException = Pelvitia.XML.XBRL.XPath2.DM.XPathException;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap;
	
	using SafeItemIterator = Pelvitia.XML.XBRL.XPath2.DM.SafeItemIterator;
	using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
	using SchemaVM = Pelvitia.XML.XBRL.Xsc.SchemaVM;
	using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
	using Node = Pelvitia.XML.XBRL.XPath2.DM.Node;
	using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
	using RootNode = Pelvitia.XML.XBRL.XPath2.DM.RootNode;
	using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;
	using SchemaVMCache = Pelvitia.XML.XBRL.Xsc.SchemaVMCache;
	using SchemaValidatorException = Pelvitia.XML.XBRL.Xsc.SchemaValidatorException;
	using SimpleTypeValidationInfo = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo;
	using SaxOnDom = Pelvitia.XML.XBRL.XPath2.Util.SaxOnDom;
	
	/// <summary>
	/// One SAX reader is shared by every source load, and each load installs a fresh builder as its
	/// content and lexical handler, so loads on one instance must not overlap.
	/// </summary>
	public class XMLProcessor
	{
		/// <summary>
		/// Handed to the reader at each source load; the DOM fragment path never consults it.
		/// </summary>
		virtual public XmlSaxErrorHandler ErrorHandler
		{
			set
			{
				errorHandler = value;
			}
			
		}
		
		/// <summary>
		/// Namespace-prefix reporting makes xmlns attributes reach startElement, where the builder
		/// strips them. If the reader rejects either feature, the reader field is left null.
		/// </summary>
		public XMLProcessor(XmlSAXDocumentManager xmlReader)
		{
			try
			{
				xmlReader.setFeature("http://xml.org/sax/features/namespaces", true);
				xmlReader.setFeature("http://xml.org/sax/features/namespace-prefixes", true);
			}
			catch (System.Xml.XmlException)
			{
				this.xmlReader = null;
				return ;
			}
			this.xmlReader = xmlReader;
		}
		
		/// <summary>
		/// The shorter overloads default the document index to RootNode_Fields.NIL_INDEX, the
		/// context to a DefaultLoadContext and the corpus to VanillaSchema.SchemaCorpus, then
		/// delegate to the four-argument form.
		/// </summary>
		public virtual Node load(XmlInputSource source)
		{
			return load(source, RootNode_Fields.NIL_INDEX, new DefaultLoadContext());
		}
		
		public virtual Node load(XmlInputSource source, int documentIndex)
		{
			return load(source, documentIndex, new DefaultLoadContext());
		}
		
		public virtual Node load(XmlInputSource source, SchemaCorpus corpus)
		{
			return load(source, RootNode_Fields.NIL_INDEX, new DefaultLoadContext(), corpus);
		}
		
		public virtual Node load(XmlInputSource source, int documentIndex, SchemaCorpus corpus)
		{
			return load(source, documentIndex, new DefaultLoadContext(), corpus);
		}
		
		public virtual Node load(XmlInputSource source, LoadContext context)
		{
			return load(source, RootNode_Fields.NIL_INDEX, context, VanillaSchema.SchemaCorpus);
		}
		
		public virtual Node load(XmlInputSource source, int documentIndex, LoadContext context)
		{
			return load(source, documentIndex, context, VanillaSchema.SchemaCorpus);
		}
		
		public virtual Node load(XmlInputSource source, LoadContext context, SchemaCorpus corpus)
		{
			return load(source, RootNode_Fields.NIL_INDEX, context, corpus);
		}
		
		/// <summary>
		/// Parses the source synchronously into a new builder and returns its root. A null source
		/// yields the root of a builder that saw no events, with a null system id.
		/// </summary>
		public virtual Node load(XmlInputSource source, int documentIndex, LoadContext context, SchemaCorpus corpus)
		{
			if (source != null)
			{
				Builder builder;
				try
				{
					// The lexical-handler property must be set as well as the content handler, or
					// comment events would not reach the builder.
					builder = new BuilderImpl(context, source.Uri, documentIndex, corpus);
					xmlReader.setContentHandler(builder);
					xmlReader.setProperty("http://xml.org/sax/properties/lexical-handler", builder);
					xmlReader.setErrorHandler(errorHandler);
					xmlReader.parse(source);
					return builder.RootNode;
				}
				catch (System.Xml.XmlException se)
				{
					// Any XmlException reaching this handler is turned into an
					// XPathXMLProcessorException with code 2 that carries the parser message.
					XPathException xPathExc;
					if (se != null)
					{
						xPathExc = new XPathXMLProcessorException(2, new System.String[]{se.Message}, null, null);
					}
					else
					{
						System.Exception  we = se.InnerException;
						if (we != null)
						{
							xPathExc = (we is XPathException)?((XPathException) se.InnerException):new XPathXMLProcessorException(1, new System.String[]{we.Message}, null, null);
						}
						else
						{
							xPathExc = new XPathXMLProcessorException(3, new System.String[]{se.Message}, null, null);
						}
					}
					
					throw xPathExc;
				}
			}
			
			return new BuilderImpl(context, (System.String) null, documentIndex, corpus).RootNode;
		}
		
		public virtual SafeItemIterator load(Node target, System.Xml.XmlDocumentFragment documentFragment, SchemaCorpus corpus)
		{
			return load(target, documentFragment, new DefaultLoadContext(), corpus);
		}
		
		/// <summary>
		/// Replays a DOM fragment as SAX events into a builder tied to target, which links the
		/// built root element to target when the document ends. Returns the children of that root
		/// element, an iterator with no items if none was built, or null when target is null.
		/// </summary>
		public virtual SafeItemIterator load(Node target, System.Xml.XmlDocumentFragment documentFragment, LoadContext context, SchemaCorpus corpus)
		{
			if (target != null)
			{
				SaxOnDom saxOnDom = new SaxOnDom();
				
				try
				{
					Builder builder = new BuilderImpl(context, target, RootNode_Fields.NIL_INDEX, corpus);
					
					saxOnDom.ContentHandler = builder;
					saxOnDom.traverseDocumentFragment(target, documentFragment);
					
					RootNode rootNode;
					if ((rootNode = builder.RootNode) != null)
					{
						Node rootElem;
						if ((rootElem = rootNode.RootElem) != null)
						{
							return rootElem.Children;
						}
					}
					return new AnonymousClassSafeItemIterator(this);
				}
				catch (System.Xml.XmlException se)
				{
					System.Exception wrappedException;
					XPathException xpe;
					// A wrapped XPathException is rethrown unchanged. Any other inner exception,
					// such as a wrapped SchemaValidatorException, becomes code 1, and a bare
					// XmlException becomes code 3.
					if ((wrappedException = se.InnerException) != null)
					{
						xpe = (wrappedException is XPathException)?((XPathException) se.InnerException):new XPathXMLProcessorException(1, new System.String[]{wrappedException.Message}, null, null);
					}
					else
					{
						xpe = new XPathXMLProcessorException(3, new System.String[]{se.Message}, null, null);
					}
					throw xpe;
				}
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Maps an empty namespace URI or local name to null and interns the rest, so equal names
		/// share one string instance.
		/// </summary>
		private static System.String nullify(System.String str)
		{
			if ((str.Length <= 0))
			{
				return null;
			}
			return System.String.Intern(str);
		}
		
		/// <summary>
		/// Its next always returns null, so it serves as the empty result of a fragment load.
		/// </summary>
		private class AnonymousClassSafeItemIterator:SafeItemIterator, ItemIterator
		{
			private void  InitBlock(XMLProcessor enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public XMLProcessor Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public AnonymousClassSafeItemIterator(XMLProcessor enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			
			public virtual Item next()
			{
				return null;
			}
			private XMLProcessor enclosingInstance;
		}
		
		//  NOTE: this is the default implementation of a
		//  Locator for the case that we are generating
		//  a tree from a DOM.
		
		private class NullLocator:XmlSaxLocator
		{
			public System.String getPublicId()
			{
				return null;
			}
			public System.String getSystemId()
			{
				return null;
			}
			public int getLineNumber()
			{
				return - 1;
			}
			public int getColumnNumber()
			{
				return - 1;
			}
		}
		
		//  NOTE: this is the default implementation of the
		//  LoadContext interface.
		
		private class DefaultLoadContext:LoadContext
		{
			/// <summary>
			/// Both flags are true, so builders given this context create comment and
			/// processing-instruction nodes.
			/// </summary>
			public override bool IncludeComments
			{
				get
				{
					return true;
				}
				
			}
			public override bool IncludeProcessingInstructions
			{
				get
				{
					return true;
				}
				
			}
		}
		
		/// <summary>
		/// Keeps a cursor at the current container. Each event either flushes pending text and
		/// appends a node there, or moves the cursor down (startElement) or up (endElement).
		/// </summary>
		internal class BuilderImpl:Builder
		{
			virtual public RootNode RootNode
			{
				get
				{
					return rootNode;
				}
				
			}
			internal bool RemoveNamespaceDecls
			{
				set
				{
					this.removeNamespaceDecls = value;
				}
				
			}
			
			/// <summary>
			/// The chained constructor clears targetNode, so it is assigned again here after the
			/// chain runs.
			/// </summary>
			internal BuilderImpl(LoadContext context, Node target, int documentIndex, SchemaCorpus corpus):this(context, target.Root.SystemId, documentIndex, corpus)
			{
				this.targetNode = target;
			}
			
			/// <summary>
			/// Starts at 1024 chars and doubles in characters as needed.
			/// </summary>
			internal char[] dataBuf = new char[1 << 10];
			/// <summary>
			/// The root node takes index 1 in the constructor, so the first element gets 2.
			/// </summary>
			internal int currentIndex = 1;
			internal XmlSaxLocator locator = new NullLocator();
			/// <summary>
			/// The prefix stack is seeded with the empty map so endPrefixMapping can always Peek
			/// after a balanced Pop. rootElemSchemaNode starts at 0, which marks that no element
			/// has been seen.
			/// </summary>
			internal BuilderImpl(LoadContext context, System.String systemId, int documentIndex, SchemaCorpus corpus)
			{
				this.context = context;
				m_corpus = corpus;
				m_vmCache = new SchemaVMCache(corpus);
				
				this.includeProcessingInstructions = context.IncludeProcessingInstructions;
				this.includeComments = context.IncludeComments;
				this.namespacePrefixMapStack = new Stack();
				this.namespacePrefixMap = context.NameTable.EmptyNamespacePrefixMap;
				this.namespacePrefixMapStack.Push(namespacePrefixMap);
				this.currentNode = this.rootNode = new RootNodeImpl(systemId, documentIndex, currentIndex++, namespacePrefixMap, corpus);
				this.rootElem = null;
				this.targetNode = null;
				this.removeNamespaceDecls = true;
			}
			
			public virtual void  startDocument()
			{
			}
			
			/// <summary>
			/// Finishes validation, then, for fragment loads, points the built root element at
			/// target and the built root at target's root.
			/// </summary>
			public virtual void  endDocument()
			{
				try
				{
					if (null != m_schemaVM)
					{
						m_schemaVM.endDocument();
					}
					if (targetNode != null && rootElem != null)
					{
						rootElem.NodeRef = targetNode;
						rootNode.NodeRef = targetNode.Root;
					}
				}
				catch (SchemaValidatorException e)
				{
					throw new System.Xml.XmlException(e.Message, e);
				}
			}
			
			public virtual void  setDocumentLocator(XmlSaxLocator locator)
			{
				this.locator = locator;
			}

            public virtual void  startElement(string uri,
			                                  string lcname,
			                                  string qname,
			                                  XmlSaxAttributes atts)
			{
				// Pending text is flushed first so that it lands in the parent before this element
				// starts.
				flushData();
				
				uri = XMLProcessor.nullify(uri);
				lcname = XMLProcessor.nullify(lcname);
				
				ElementNodeImpl element;
                int theElementDeclaration = -1;
				try
				{
					// The lookup runs once: the field drops to -1 at once and holds the root
					// declaration only if one is found.
					if (rootElemSchemaNode == 0)
					{
						rootElemSchemaNode = -1;
						SchemaCorpus corpus = rootNode.SchemaCorpus;
						// For a fragment whose target has Type 0 and a schema node, validation
						// starts from that declaration via getSchemaVMBroadly instead of a corpus
						// search.
						if (targetNode != null && targetNode.Type == 0)
						{
							if ((theElementDeclaration = targetNode.SchemaNode) != -1)
							{
								m_schemaVM = m_vmCache.getSchemaVMBroadly(theElementDeclaration);
							}
						}
						if (theElementDeclaration == - 1)
						{
							// Schemas are searched in corpus order for a global element with this
							// namespace and local name. The first match picks the cached VM; with
							// none, the document is built without declarations.
							for (int i = 0, iLen = corpus.getSchemaCount(); i < iLen; i++)
							{
								int schema = corpus.getSchema(i);
								if (schema != - 1)
								{
									int ns = corpus.getNamespaceOfSchema(schema, uri);
									if (ns != - 1)
									{
										theElementDeclaration = corpus.getElemOfNamespace(ns, lcname);
										if (theElementDeclaration != - 1)
										{
											m_schemaVM = m_vmCache.getSchemaVM(theElementDeclaration);
											break;
										}
									}
								}
							}
						}
						if (theElementDeclaration != - 1)
						{
							m_schemaVM.startDocument();
							m_schemaVM.startElement(theElementDeclaration);
							rootElemSchemaNode = theElementDeclaration;
						}
					}
					// Later elements ask the running VM for their declaration. A result whose
					// corpus node type is 5 is treated as -1, so that element's text is handled as
					// undeclared.
					if (m_schemaVM != null && theElementDeclaration == - 1)
					{
						theElementDeclaration = m_schemaVM.startElement(uri, lcname, null, null);
						if (theElementDeclaration != - 1 && m_corpus.getNodeType(theElementDeclaration) == 5)
						{
							theElementDeclaration = - 1;
						}
					}
				}
				catch (SchemaValidatorException e)
				{
					throw new System.Xml.XmlException(e.Message, e);
				}
				try
				{
					//  remove namespace decl.
					if (removeNamespaceDecls)
					{
						// i is not advanced after a removal because the next attribute shifts into
						// slot i. For example, [xmlns, xmlns:a, id] keeps only id, and "xmlnsx" is
						// kept since its sixth char is not ':'.
						for (int i = 0; i < atts.GetLength(); )
						{
							System.String att = atts.GetFullName(i);
							if (att.StartsWith("xmlns"))
							{
								if (att.Length == 5 || att[5] == ':')
								{
									atts.RemoveAttribute(i);
									continue;
								}
							}
							i++;
						}
					}
					element = new ElementNodeImpl(qname, atts, locator, currentIndex++, currentNode, theElementDeclaration, - 1, namespacePrefixMap);
				}
				catch (XPathException e)
				{
					throw new System.Xml.XmlException(e.Message, e);
				}
				if (currentNode == rootNode)
				{
					rootElem = element;
				}
				// One index is reserved per remaining attribute: an element given 5 with 2
				// attributes leaves the next node at 8.
				currentIndex += atts.GetLength();
				currentNode = element;
			}
			
			/// <summary>
			/// Appends to the pending buffer, doubling its size until the data fits. Example: with
			/// 1024 chars and 1000 used, 3000 more need 4000, so the size goes 2048, then 4096, and
			/// the 1000 used chars are copied over.
			/// </summary>
			public virtual void  characters(char[] ch, int start, int length)
			{
				int newRequiredSize = length + dataBufUsed;
				
				if (newRequiredSize > dataBuf.Length)
				{
					int newDataBufSize = dataBuf.Length << 1;
					while (newRequiredSize > newDataBufSize)
					{
						newDataBufSize <<= 1;
					}
					char[] oldDataBuf = dataBuf;
					dataBuf = new char[newDataBufSize];
					if (dataBufUsed > 0)
						System.Array.Copy(oldDataBuf, 0, dataBuf, 0, dataBufUsed);
				}
				for (; length > 0; length--)
				{
					dataBuf[dataBufUsed++] = ch[start++];
				}
			}
			
			public virtual void  ignorableWhitespace(char[] ch, int start, int length)
			{
				characters(ch, start, length);
			}
			
			public virtual void  endElement(System.String uri, System.String lcname, System.String qname)
			{
				// Text still pending belongs to the closing element, so it is flushed before the
				// cursor moves up.
				flushData();
				
				try
				{
					if (null != m_schemaVM)
					{
						m_schemaVM.endElement(currentNode.SchemaNode); // container for child axis 
					}
				}
				catch (SchemaValidatorException e)
				{
					throw new System.Xml.XmlException(e.Message, e);
				}
				
				currentNode = (ContainerNodeImpl) currentNode.Parent;
			}
			
			public virtual void  processingInstruction(System.String target, System.String data)
			{
				// A null target is stored as a comment; otherwise the pending text is flushed
				// first so node order follows the document.
				if (target == null)
				{
					comment(data);
					return ;
				}
				if (includeProcessingInstructions)
				{
					flushData();
					new ProcessingInstructionNodeImpl(target, data, locator, currentIndex++, currentNode);
				}
			}
			
			/// <summary>
			/// Each mapping pushes a new map, and endPrefixMapping pops it. Since SAX reports
			/// mappings before their startElement, each element captures the bindings in scope. An
			/// empty prefix with an empty URI removes the default binding.
			/// </summary>
			public virtual void  startPrefixMapping(System.String prefix, System.String uri)
			{
				if (prefix.Length == 0)
				{
					// binding with default namespace('')
					if (uri.Length == 0)
					{
						namespacePrefixMap = namespacePrefixMap.unbindDefault();
					}
					else
					{
						namespacePrefixMap = namespacePrefixMap.bindDefault(uri);
					}
				}
				else
				{
					namespacePrefixMap = namespacePrefixMap.bind(prefix, uri);
				}
				namespacePrefixMapStack.Push(namespacePrefixMap);
			}
			
			public virtual void  endPrefixMapping(System.String prefix)
			{
				namespacePrefixMapStack.Pop();
				// Restores the bindings that were current before the matching startPrefixMapping.
				namespacePrefixMap = (NamespacePrefixMap) namespacePrefixMapStack.Peek();
			}
			
			public virtual void  skippedEntity(System.String name)
			{
				//never get called
			}
			
			private void  comment(System.String contents)
			{
				if (includeComments)
				{
					flushData();
					new CommentNodeImpl(contents, currentIndex++, currentNode);
				}
			}
			public virtual void  comment(char[] ch, int start, int length)
			{
				comment(new System.String(ch, start, length));
			}
			public virtual void  startCDATA()
			{
				//Nothing to do, Because SAXParser never calls this method.
			}
			public virtual void  endCDATA()
			{
				//Nothing to do, Because SAXParser never calls this method.
			}
			public virtual void  startEntity(System.String name)
			{
				//Nothing to do, Because SAXParser never calls this method.
			}
			public virtual void  endEntity(System.String name)
			{
				//Nothing to do, Because SAXParser never calls this method.
			}
			public virtual void  startDTD(System.String name, System.String publicId, System.String systemId)
			{
				//Nothing to do now.
			}
			public virtual void  endDTD()
			{
				//Nothing to do now.
			}
			public virtual void  unparsedEntityDecl(System.String name, System.String publicId, System.String systemId, System.String notationName)
			{
				// Records each unparsed entity's system id by name in the root's table.
				this.rootNode.unparsedEntityURITable[name] = systemId;
			}
			
			public virtual void  notationDecl(System.String name, System.String publicId, System.String systemId)
			{
				//Nothing to do now.
			}
			
			/// <summary>
			/// Turns the buffered text into nodes and typed values on currentNode, chosen by the
			/// content class of its declaration, and then empties the buffer. The VM sees the text
			/// even when it is whitespace only.
			/// </summary>
			private void  flushData()
			{
				if (null != m_schemaVM)
				{
					m_schemaVM.characters(dataBuf, 0, dataBufUsed);
					// Well, I don't want to ignore whitespace data when SchemaVM.Success.
				}
				int schemaNode = currentNode.SchemaNode;
				ItemSequence typedValues = null;
				if (schemaNode != - 1)
				{
					SchemaCorpus corpus = rootNode.SchemaCorpus;
					switch (corpus.getContentClassOfElem(schemaNode))
					{
						
						case 1: 
							{
								int simpleType = corpus.getSimpleTypeOfElem(schemaNode);
								SimpleTypeValidationInfo info = new SimpleTypeValidationInfo();
								System.String str = new System.String(dataBuf, 0, dataBufUsed);
								bool isValid = true;
								try
								{
									// Current prefix bindings are passed so that prefixed values
									// can be resolved. The returned string, which may differ from
									// the input, is what the text node holds.
									str = corpus.SimpleTypeValidator.validate(str, simpleType, info, new Util.NamespacePrefixMapWrapper(namespacePrefixMap));
								}
								catch (SchemaValidatorException)
								{
									isValid = false;
								}
								if (str.Length > 0)
								{
									new TextNodeImpl(str, currentIndex++, currentNode);
								}
								// Valid text yields the validator's typed value. Invalid non-empty
								// text yields an untyped string value, and invalid empty text an
								// empty sequence.
								typedValues = new ItemSequence();
								if (isValid)
								{
									typedValues.append(info.TypedValue);
								}
								else if (str.Length > 0)
								{
									typedValues.append(new AtomicUntypedStringValueOfNode(currentNode));
								}
								break;
							}
						
						case 0: 
						case 3: 
							{
								//check space
								bool anotherThanWhitespace = true;
								int i;
								for (i = 0; i < dataBufUsed && anotherThanWhitespace == true; i++)
								{
									switch (dataBuf[i])
									{
										
										case '\t': 
										case '\n': 
										case '\r': 
										case ' ': 
											break;
										
										default: 
											anotherThanWhitespace = false;
											break;
										
									}
								}
								if (anotherThanWhitespace)
								{
									break;
								}
								new TextNodeImpl(dataBuf, 0, dataBufUsed, currentIndex++, currentNode);
								break;
							}
						
						case 2: 
							{
								// Any text is kept as untyped. Each flush assigns a fresh
								// sequence, so the value left on the node comes from its last
								// flush.
								typedValues = new ItemSequence();
								if (dataBufUsed > 0)
								{
									new TextNodeImpl(dataBuf, 0, dataBufUsed, currentIndex++, currentNode);
									typedValues.append(new AtomicUntypedStringValueOfNode(currentNode));
								}
								break;
							}
						}
						//switch inner
				}
				else
				{
					// With no declaration, a sequence is made only on the node's first flush;
					// later text adds text nodes but does not change the typed value.
					if (currentNode.typedValues == null)
					{
						typedValues = new ItemSequence();
					}
					if (dataBufUsed > 0)
					{
						new TextNodeImpl(dataBuf, 0, dataBufUsed, currentIndex++, currentNode);
						if (typedValues != null)
						{
							typedValues.append(new AtomicUntypedStringValueOfNode(currentNode));
						}
					}
				}
				if (typedValues != null)
				{
					currentNode.typedValues = typedValues;
				}
				dataBufUsed = 0;
			}
			
			/// <summary>
			/// Count of chars pending in dataBuf since the last flush.
			/// </summary>
			internal int dataBufUsed;
			internal RootNodeImpl rootNode;
			
			internal NodeImpl rootElem;
			internal ContainerNodeImpl currentNode;
			
			internal bool includeProcessingInstructions;
			internal bool includeComments;
			internal LoadContext context;
			
			//  namespace
			private readonly SchemaVMCache m_vmCache;
			private SchemaVM m_schemaVM;
			private readonly SchemaCorpus m_corpus;
			/// <summary>
			/// 0 before the first element, -1 when no root declaration was found, otherwise that
			/// declaration.
			/// </summary>
			private int rootElemSchemaNode;
			/// <summary>
			/// Non-null only for fragment loads.
			/// </summary>
			private Node targetNode;
			private NamespacePrefixMap namespacePrefixMap;
			private readonly Stack namespacePrefixMapStack;
			private bool removeNamespaceDecls;
		}
		
		/// <summary>
		/// The handler that both the reader and SaxOnDom drive; it exposes the tree's root once
		/// events end.
		/// </summary>
		internal interface Builder:XmlSaxContentHandler, XmlSaxLexicalHandler
		{
			RootNode RootNode
			{
				get;
				
			}
		}
		
		private XmlSAXDocumentManager xmlReader;
		private XmlSaxErrorHandler errorHandler;
	}
}
