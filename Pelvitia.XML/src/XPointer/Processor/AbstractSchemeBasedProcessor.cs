/*
 * Base for processors that resolve the data of one XPointer scheme against a document into a
 * LocationSet; it keeps the namespace bindings and XLink properties given at construction and
 * offers subclasses a factory for empty location sets.
 */
using System;
using System.Xml;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Expression;
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Processor
{
    internal abstract class AbstractSchemeBasedProcessor
    {
        private NamespaceBindingMap namespaceBindingMap;
        private XLinkProperties properties;

        public abstract string SchemeName { get; }

        public virtual XLinkProperties Properties
        {
            get { return properties; }
            set { properties = value; }
        }
        protected NamespaceBindingMap NamespaceBindingMap
        {
            get { return namespaceBindingMap; }
        }
        /// <summary>
        /// A namespace map is required and null raises NullReferenceException; properties may be
        /// null and replaced later through the setter.
        /// </summary>
        public AbstractSchemeBasedProcessor(NamespaceBindingMap map, XLinkProperties properties)
        {
            if (null == map)
            {
                throw new NullReferenceException();
            }
            namespaceBindingMap = map;
            this.properties = properties;
        }

        /// <summary>
        /// Subclasses receive the document plus the here and origin nodes and return the matching
        /// locations.
        /// </summary>
        public abstract LocationSet retrieve(String schemeData, XmlDocument doc, XmlNode hereNode, XmlNode originNode);

        internal static LocationSetImpl CreateLocationSet()
        {
            return new LocationSetImpl();
        }

    }
}
