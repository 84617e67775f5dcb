/*
 * Models a namespace binding as a leaf XmlNode that belongs to an element without being one of its
 * children. It holds the owner element, the bound URI and the local name. It reports no parent,
 * siblings, children or attributes, and it rejects or ignores every tree mutation. The URI is
 * exposed through both NamespaceURI and Value. Equality and hashing are built from the URI and the
 * owner element only, so a copy made by Clone compares equal to the node it came from.
 */
using System;
using System.Xml;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// NamespaceNode implemention class.
    /// </summary>
    public class NamespaceNodeImpl : NamespaceNode
    {
        #region member variables

        ///<summary>
        ///Owner element.
        ///</summary>
        private XmlElement ownerElement = null;

        ///<summary>
        ///URI mapped to prefix.
        ///</summary>
        private String namespaceURI = null;

        ///<summary>
        ///Attribute LocalName.
        ///</summary>
        private String localName = null;

        #endregion

        #region properties

        /// <summary>
        /// This is the only link from the node back into the document: ParentNode, both sibling
        /// properties and both child properties return null, so code that moves from this node into
        /// the tree has to start here.
        /// </summary>
        public override XmlElement OwnerElement
        {
            get{ return ownerElement; }
        }

        public override XmlAttributeCollection Attributes
        {
            get { return null; }
        }

        /// <summary>
        /// Always returns an empty string, even when the owner element has a base URI of its own.
        /// </summary>
        public override String BaseURI
        {
            get { return ""; }
        }

        public override XmlNode FirstChild
        {
            get { return null; }
        }

        public override bool HasChildNodes
        {
            get { return false; }
        }

        public override String InnerText
        {
            get { return ""; }
            // The setter discards the value without error, whereas InnerXml throws on both get and
            // set.
            set { ; }
        }

        public override String InnerXml
        {
            get { throw new InvalidOperationException(); }
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// Reports read-only, yet the Value setter below still replaces the stored URI.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override XmlNode LastChild
        {
            get { return null; }
        }

        public override String LocalName
        {
            get { return localName; }
        }

        /// <summary>
        /// Name and LocalName both return the stored local name and Prefix is null, so no qualified
        /// name is ever built for this node.
        /// </summary>
        public override String Name
        {
            get { return localName; }
        }

        public override String NamespaceURI
        {
            get { return namespaceURI; }
        }

        public override XmlNode NextSibling
        {
            get { return null; }
        }

        public override XmlDocument OwnerDocument
        {
            // Read through the owner element, so this property needs the node to have been
            // constructed with a non-null owner.
            get { return ownerElement.OwnerDocument; }
        }

        public override XmlNode ParentNode
        {
            get { return null; }
        }

        public override String Prefix
        {
            get { return null; }
        }

        public override XmlNode PreviousSibling
        {
            get { return null; }
        }

        public override String Value
        {
            get { return namespaceURI; }
            // Writes the same field that NamespaceURI reads, so the two properties always change
            // together.
            set { namespaceURI = value; }
        }

        public override XmlNodeType NodeType
        {
            get{ return (XmlNodeType)18; } // XPointer namespace node
        }

        #endregion

        #region constructors

        /// <summary>
        /// Sets the specified parameter as a member variable.
        /// </summary>
        /// <param name="ownerElement">Owner element.</param>
        /// <param name="namespaceURI">URI mapped to prefix.</param>
        /// <param name="localName">prefix.</param>
        internal NamespaceNodeImpl(XmlElement ownerElement, String namespaceURI,
            String localName)
        {
            this.ownerElement = ownerElement;
            this.namespaceURI = namespaceURI;
            this.localName = localName;
        }

        #endregion

        #region methods

        public override XmlNode AppendChild(XmlNode newChild)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Returns a copy of NamespaceNode.
        /// </summary>
        /// <returns>NamespaceNode copy.</returns>
        public override XmlNode Clone()
        {
            // The copy shares the owner element reference rather than copying the element, and it
            // compares equal to this node through Equals.
            return new NamespaceNodeImpl(ownerElement,namespaceURI,localName);
        }

        public override XmlNode CloneNode(bool deep)
        {
            // The deep flag has no effect because the node never has children.
            return Clone();
        }

        public override bool Equals(Object obj)
        {
            if (null == obj){ return false; }
            // Requires the exact same runtime type, so an instance of another NamespaceNode
            // subclass holding the same values is not equal.
            if (GetType() != obj.GetType()){ return false; }
            NamespaceNode eq = (NamespaceNode)obj;
            // The URI is compared by string value and the owner element by reference. The local
            // name takes no part, so two nodes on one element that share a URI but differ in local
            // name are equal.
            if ((eq.NamespaceURI == NamespaceURI) 
                && (eq.OwnerElement == OwnerElement)){ return true; }
            return false;
        }

        public override int GetHashCode()
        {
            // Built from the same two values that Equals compares, which keeps equal nodes at
            // equal hash codes. Both the owner element and the URI must be non-null here.
            return OwnerElement.GetHashCode() + NamespaceURI.GetHashCode();
        }

        public override XmlNode InsertAfter(XmlNode newChild, XmlNode refChild)
        {
            throw new InvalidOperationException();
        }

        public override XmlNode InsertBefore(XmlNode newChild, XmlNode refChild)
        {
            throw new InvalidOperationException();
        }

        public override XmlNode ReplaceChild(XmlNode newChild, XmlNode oldChild)
        {
            // Unlike AppendChild and the two insert methods, which throw, replacing or removing a
            // child just returns null.
            return null;
        }

        public override XmlNode RemoveChild(XmlNode oldChild)
        {
            return null;
        }

        #endregion

    }
}
