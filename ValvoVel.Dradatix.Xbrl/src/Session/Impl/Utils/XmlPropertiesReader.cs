/*
 * Loads an XML report-properties or configuration file and checks it against an XSD schema
 * embedded in the assembly, choosing the schema by reader type. It then turns the element tree
 * into a tree of XmlPropertiesReader nodes. Each node is a string dictionary of its element's
 * attributes and also keeps the element name, its inner text and its child elements grouped by tag
 * name. The constructor is private, so the public static Parse is the entry point. It calls the
 * private recursive Parse only when validation reported no errors, and otherwise raises the first
 * validation error. Callers walk the result with Children and read values with GetAttributeValue
 * and Content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using System.Xml;
using System.Xml.Schema;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    //Internal class to read the xml document from config file
    [Serializable]
    internal class XmlPropertiesReader : ExceptionlessDictionary<string, string>
    {
        private const long serialVersionUID = -8746328965706604126L;
        
        /// <summary>
        /// Element name and inner text, set once by the constructor and returned by Name and
        /// Content.
        /// </summary>
        private string name;
        private string content;
        /// <summary>
        /// These must match the embedded resource names exactly. If no resource matches,
        /// GetManifestResourceStream returns null, the StreamReader constructor throws, and the
        /// catch reports a load error.
        /// </summary>
        private const string REPORT_PROPERTIES_FILE_XSD_RESOURCE = "ValvoVel.Dradatix.Xbrl.Resources.SdkXbrlApiProperties.xsd.txt";
        private const string CONFIGURATION_PROPERTIES_FILE_XSD_RESOURCE = "ValvoVel.Dradatix.Xbrl.Resources.SdkXbrlApiConfiguration.xsd.txt";

        public static XmlPropertiesReader Parse(XmlPropertiesReader_Type readerType, FileInfo xmlFile)
        {
            string methodName ="Parse";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "readerType = " + readerType, "xmlFile = " + xmlFile);
            }
            
            // Stays null unless validation finds no errors.
            XmlPropertiesReader result = null;

            //validation errors
            IList<Exception> validationErrors = null; //for storing all validation errors
            // Declared outside the try so that the finally block can close whichever of them was
            // opened.
            FileStream xmlFileStream = null;
            StreamReader streamReader = null;
            try
            {
                // A missing or unreadable file throws here and is reported through the catch with
                // the load error key for this reader type.
                xmlFileStream = new FileStream(xmlFile.FullName,FileMode.Open,FileAccess.Read);
                XmlDocument document = new XmlDocument();
                // With no resolver, the document does not fetch external resources such as DTDs or
                // external entities while loading.
                document.XmlResolver = null;

                //Schema file is load as XmlReader using StreamReader
                string SCHEMA_XSD_RESOURCE = ((readerType == XmlPropertiesReader_Type.REPORT_PROPERTIES) ? REPORT_PROPERTIES_FILE_XSD_RESOURCE : CONFIGURATION_PROPERTIES_FILE_XSD_RESOURCE);

                streamReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(SCHEMA_XSD_RESOURCE));
                // A null target namespace means the schema's own targetNamespace is used.
                document.Schemas.Add(null, XmlReader.Create(streamReader));
                
                // The handler collects error-severity events and only logs warnings, so warnings
                // alone do not stop parsing.
                ValidationErrorHandler errorHandler = new ValidationErrorHandler(readerType, xmlFile);
                
                // Load itself does not check the schema. Validate then checks the whole tree from
                // the root and sends each problem to the callback instead of throwing.
                document.Load(xmlFileStream);
                document.Validate(errorHandler.ValidationCallBack, document.DocumentElement);

                //Get the validation errors
                validationErrors = errorHandler.GetErrors();

                //No validation error so pass the root element for parsing
                if (validationErrors.Count == 0)
                {
                    // Conversion starts at the root element and recurses through all descendant
                    // elements.
                    XmlElement root = document.DocumentElement;
                    result = Parse(root);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one thrown by the recursive Parse, is reported with a
                // load key whose only message argument is the file path.
                if (readerType == XmlPropertiesReader_Type.REPORT_PROPERTIES)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_PROPERTIES_FILE_LOAD", new Object[]{xmlFile.FullName}, e);
                }
                else
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD", new Object[]{xmlFile.FullName}, e);
                }
            }
            finally
            {
                // Close failures are swallowed, so cleanup cannot replace the exception that is
                // already propagating.
                if (xmlFileStream != null)
                {
                    try
                    {
                        xmlFileStream.Close();
                    }
                    catch (IOException)
                    {
                    }
                }

                if (streamReader != null) {
                    try
                    {
                        streamReader.Close();
                    } 
                    catch (IOException)
                    {
                    }
                }
            }

            //Hadle with any exception or validation error found in the schema.
            //It is exception result in the Session.Create or Session.Instance failure
            if (validationErrors.Count > 0)
            {
                // We will return one of the error...
                if (readerType == XmlPropertiesReader_Type.REPORT_PROPERTIES)
                {
                    // The handler has already logged every error; only the first one is attached
                    // to the raised error.
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_PROPERTIES_FILE_LOAD", new Object[] { xmlFile.FullName }, validationErrors[0]);
                }
                else
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_CONFIGURATION_PROPERTIES_FILE_LOAD", new Object[] { xmlFile.FullName }, validationErrors[0]);
                }
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, result);
            }

            // On success this is the node for the document element, with all of its descendants
            // attached.
            return result;
        }

        /// <summary>
        /// Example: &lt;a x="1"&gt;&lt;b&gt;hi&lt;/b&gt;&lt;/a&gt; gives a node named "a" with
        /// content "hi", attribute x = "1", and a child list under "b" holding one node.
        /// </summary>
        private static XmlPropertiesReader Parse(XmlElement element)
        {
            string methodName ="Parse";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "element = " + element);
            }

            // InnerText joins the text of all descendants, so the content of an element that has
            // children includes their text as well.
            XmlPropertiesReader node = new XmlPropertiesReader(element.Name, element.InnerText);

            XmlAttributeCollection attrs = element.Attributes;
			// Every attribute of the element becomes a key/value entry of the node itself, under
			// the attribute's full name.
			IEnumerator attrEnumerator = attrs.GetEnumerator();

			while (attrEnumerator.MoveNext())
            {
				XmlAttribute attr = (XmlAttribute)attrEnumerator.Current;
                string key = attr.Name;
                string val = attr.Value;
                node.Add(key, val);
            }

            //Get all the child node
            XmlNodeList childNodes = element.ChildNodes;

			IEnumerator childNodeEnumerator = childNodes.GetEnumerator();
			while (childNodeEnumerator.MoveNext())
            {
				XmlNode childNode = (XmlNode)childNodeEnumerator.Current;
				// Only element children become child nodes; text is already captured in the
				// content, and comments and other node types are skipped.
				if (childNode.NodeType == XmlNodeType.Element)
                {
                    // Children that share a tag name are appended to the same list, in document
                    // order.
                    string name = childNode.Name;

                    //Parse the child and put it in the parent.
                    node.AddChild(name, Parse((XmlElement)childNode));                    
                }
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, node);
            }

            return node;
        }

        //Logger and class name for logging purpose
        private static readonly string CLASS_NAME = typeof(XmlPropertiesReader).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(XmlPropertiesReader));

        /// <summary>
        /// Maps each tag name to its child nodes in document order. AddChild and Children(string)
        /// check the indexer's result for null, so an absent name must yield null here rather than
        /// throw.
        /// </summary>
        private IDictionary<string, IList<XmlPropertiesReader>> nameChildren = new ExceptionlessDictionary<string, IList<XmlPropertiesReader>>();

        //Constructor
        private XmlPropertiesReader(string name, string content)
        {
            string methodName ="XmlPropertiesReader";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "name = " + name, "content = " + content);
            }

            this.name = name;
            this.content = content;

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// The list for a name is created when the first child with that name is added and is
        /// reused for later ones.
        /// </summary>
        private void AddChild(string name, XmlPropertiesReader child)
        {
            string methodName ="AddChild";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "name = " + name, "child = " + child);
            }

            IList<XmlPropertiesReader> tags = nameChildren[name];
            if (tags == null)
            {
                tags = new List<XmlPropertiesReader>();
                nameChildren[name] = tags;
            }
            
            tags.Add(child);

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
            }
        }

        /// <summary>
        /// XmlElement.Name is the qualified name, so it includes any namespace prefix.
        /// </summary>
        public string Name()
        {
            string methodName ="Name";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, name);
            }

            return name;
        }

        public string Content()
        {
            string methodName ="Content";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, content);
            }

            return content;
        }

        /// <summary>
        /// For an unknown name a new empty list is returned without being stored. Adding to it does
        /// not change this node, while a list for a known name is the stored one.
        /// </summary>
        public IList<XmlPropertiesReader> Children(string name)
        {
            string methodName ="Children";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "name = " + name);
            }

            IList<XmlPropertiesReader> childrenArr = nameChildren[name];
            if (childrenArr == null)
            {
                childrenArr = new List<XmlPropertiesReader>();
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, childrenArr);
            }

            return childrenArr;
        }

        /// <summary>
        /// Returns one list per distinct tag name; the order of the groups follows the dictionary's
        /// Values.
        /// </summary>
        public ICollection<IList<XmlPropertiesReader>> Children()
        {
            string methodName ="Children";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
            }

            ICollection<IList<XmlPropertiesReader>> childrenArr = nameChildren.Values;
            if (childrenArr == null)
            {
                childrenArr = new List<IList<XmlPropertiesReader>>();
            }

            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, childrenArr);
            }

            return childrenArr;
        }

        /// <summary>
        /// Reads this node's own entries, which are the attributes stored during parsing. The name
        /// must match the attribute's full name, and for an absent attribute the result is whatever
        /// the indexer yields.
        /// </summary>
        public string GetAttributeValue(string name)
        {
            string methodName ="GetAttributeValue";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, methodName, "name = " + name);
            }

            string attribute = this[name];
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, attribute);
            }

            return attribute;
        }
    }
}
