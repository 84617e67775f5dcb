using System;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    /*
     * Flags field defines
     */
    public struct Node_Fields
    {
        /// <summary>
        /// These are node kind codes returned by Node.Type.
        /// </summary>
        public const byte ELEMENT = 0;
        public const byte TEXT = 1;
        public const byte ATTRIBUTE = 2;
        public const byte ROOT = 3;
        public const byte PROCESSING_INSTRUCTION = 4;
        public const byte COMMENT = 5;
        /// <summary>
        /// N_TYPES counts the six kinds 0 to 5. ALLTYPES uses the same value, one past the last
        /// kind.
        /// </summary>
        public const int N_TYPES = 6;
        public const byte ALLTYPES = 6;
        /// <summary>
        /// This data model builds no namespace nodes; the kind is declared for the callers that
        /// test for one.
        /// </summary>
        public const byte NAMESPACE = 7;
    }

    /// <summary>
    /// The XML data model defines an API to a collection of RootNode objects and provides access to tree traversal.
    /// </summary>
    public interface Node : Item, SourceLocator
    {
        byte Type { get; }
        Name Name { get; }
        SafeItemIterator TypedValue { get; }
        Node Parent { get; }
        SafeItemIterator Children { get; }
        SafeItemIterator FollowingSiblings { get; }

        /// <summary>
        /// It returns a URI which is used as a reference.
        /// </summary>
        Uri URI { get; }
        Uri DocumentURI { get; }
        /// <summary>
        /// The namespace bindings in scope on this node. SaxOnDom reports them as xmlns attributes.
        /// </summary>
        NamespacePrefixMap NamespacePrefixMap { get; }
        bool IsId();
        bool IsIdRefs();
        SafeItemIterator Attributes { get; }
        string GeneratedId { get; }
        RootNode Root { get; }
        SchemaCorpus SchemaCorpus { get; }
        int SchemaNode { get; }
        int SchemaTypeNode { get; }
        /// <summary>
        /// Compares the document order of this node and the given node.
        /// </summary>
        int compareTo(Node node);
        bool matchesId(string id);
        string getAttributeValue(Name name);
        Node getAttribute(Name name);
        string getUnparsedEntityURI(string name);
        AtomicBooleanValue isNilled();
        bool isSameAs(Node node);
    }
}
