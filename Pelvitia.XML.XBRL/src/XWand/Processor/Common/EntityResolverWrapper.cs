using System;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Helper.Files;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Xsc;
using DocumentCache = Pelvitia.XML.XBRL.XWand.Helper.DocumentCache;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
    /// <summary>
    /// This class exists for the cache operation of a DTD/SCHEMA file in entity resolver. 
    /// Usually, the process which gets DTD/SCHEMA from cache is performed in resolveEntity.
    /// </summary>	
    /// <remarks>
    /// In case the document does not exist in the cache, information from the local file
    /// is set saved in the cache, and then is read again.
    /// </remarks>
    public sealed class EntityResolverWrapper : EntityResolverEx, EntityResolver
    {
        private static readonly SetSupport IGNORE_URI_SET = new HashSetSupport();
        private XBRLEntityResolver entResolver;
        private DocumentCache m_docCache;

        private void InitBlock()
        {
            // Runs before the setter in the constructor, so the version is never left null.
            m_specVersion = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
        }

        /// <summary>
        /// Returns or sets XBRL Document version.
        /// </summary>
        /// <value>
        /// <blockquote>
        /// XBRL Document version.
        /// </blockquote>
        /// </value>
        public string SpecVersion
        {
            get => m_specVersion;
            set
            {
                if (value == null)
                {
                    value = XBRLPropertiesImpl.SPEC_VERSION_LATEST;
                }
                m_specVersion = value;
            }
        }

        private string m_specVersion;

        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        /// <param name="entResolver">XBRL Entity Resolver. Use the local file first, then
        ///  Entity Resolver set custom-made. </param>
        /// <param name="docCache">XBRL scheme default cache.
        /// </param>
        public EntityResolverWrapper(XBRLEntityResolver entResolver, DocumentCache docCache, string specVersion)
        {
            InitBlock();
            this.entResolver = entResolver;
            m_docCache = docCache;
            SpecVersion = specVersion;
        }

        /// <seealso cref="Pelvitia.XML.XBRL.Sax.EntityResolver.resolveEntity(String,String)">
        /// </seealso>
        public InputSource resolveEntity(string publicId, string systemId)
        {
            return resolveEntity(publicId, systemId, null);
        }

        /// <seealso cref="getInputSource">
        /// </seealso>
        public InputSource resolveEntity(string publicId, string systemId, string namespace_Renamed)
        {
            InputSource input = null;
            // Resolution is tried only when an entity resolver is set and there is either a system
            // identifier or a standard XBRL namespace; otherwise null is returned.
            if (entResolver != null && (systemId != null || (XBRLStringManager.isXbrlStdNsURI(namespace_Renamed))))
            {
                bool cached = false;
                Source source = m_docCache != null ? m_docCache.get(namespace_Renamed, systemId) : null;
                if (source == null)
                {
                    // Bundled schema files are tried before the external resolver and are returned
                    // directly, so they never enter the document cache.
                    input = XBRLFiles.getSchemaInputSource(namespace_Renamed, systemId, m_specVersion);
                    if (input != null)
                    {
                        return input;
                    }
                }
                if (source != null)
                {
                    cached = true;
                }
                // The namespaces in IGNORE_URI_SET are never passed to the external resolver and
                // fall through to the bundled files or to the system identifier.
                if (source == null && (namespace_Renamed == null || !IGNORE_URI_SET.Contains(namespace_Renamed)))
                {
                    source = entResolver.resolveInputEntity(namespace_Renamed, systemId);
                }
                if (source == null)
                {
                    input = XBRLFilesNC.getSchemaInputSource(namespace_Renamed, systemId, m_specVersion);
                    if (input != null)
                    {
                        return input;
                    }
                }
                if (source == null)
                {
                    if (systemId == null)
                    {
                        // With no source and no system identifier there is nothing to open.
                        return null;
                    }
                    // As a last resort the system identifier itself is opened as a stream.
                    source = new StreamSource(systemId);
                }
                // Set document to the document cache.
                if (!cached && m_docCache != null && ((namespace_Renamed != null) || (systemId != null)) && !m_docCache.contains(namespace_Renamed, systemId))
                {
                    m_docCache.put(namespace_Renamed, systemId, source);
                    // Cannot take the original source again, so regenerate from a document cache.
                    source = m_docCache.get(namespace_Renamed, systemId);
                }
                input = XMLUtils.sourceToInputSource(source);
            }
            return input;
        }

        static EntityResolverWrapper()
        {
            // These namespaces are resolved without the external entity resolver, using only the
            // bundled files or the system identifier.
            IGNORE_URI_SET.Add("http://www.w3.org/2005/xpath-datatypes"); //  old  url:"http://www.w3.org/2003/05/xpath-datatypes"
            IGNORE_URI_SET.Add("http://www.w3.org/XML/1998/namespace"); //  old url:"http://www.w3.org/2001/xml.xsd"
        }
    }
}
