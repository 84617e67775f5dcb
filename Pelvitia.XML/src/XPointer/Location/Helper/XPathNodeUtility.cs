/*
 * Static helpers that present a System.Xml tree in the XPath data model used by XPointer. Entity
 * references are looked through so their content appears in place, document types and a leading
 * XML declaration are skipped, and whitespace counts as text only when its parent is an element. A
 * run of adjacent text, CDATA and such whitespace is one XPath text node, represented by its first
 * member. First-child and sibling steps therefore move from run to run, getXPathNextTextInGroup
 * walks the members of one run, and the string-value functions join those members. Unsupported
 * node kinds raise XPointerException with FATAL_ERR.
 */
using System;
using System.Xml;
using Pelvitia.XML.XPointer.Processor;
using Pelvitia.XML.XPointer.Expression;

namespace Pelvitia.XML.XPointer.Location.Helper
{
    public class XPathNodeUtility
    {
        private const string STR_EMPTY = "";

        // node type reported by namespace nodes; System.Xml has no member for it
        internal const XmlNodeType NAMESPACE_NODE_TYPE = (XmlNodeType)18;

        /// <summary>
        /// Returns the XPath parent: attributes and namespace nodes map to their owner element, and
        /// content nodes climb until an element or the document is found.
        /// </summary>
        public static XmlNode getXPathParentNode(XmlNode node)
        {
            if (null == node)
            {
                return null;
            }

            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                    return ((XmlAttribute) node).OwnerElement;

                case XmlNodeType.Element:
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.Whitespace:
                    // go to non-entity anscestor
                    do
                    {
                        // Entity and entity-reference ancestors are passed over so that content
                        // inside a reference reports the enclosing element; any other ancestor
                        // kind raises an error.
                        node = node.ParentNode;
                        if (node == null) return null;
                        switch (node.NodeType)
                        {
                            case XmlNodeType.Element:
                            case XmlNodeType.Document:
                                return node;
                            case XmlNodeType.Entity:
                            case XmlNodeType.EntityReference:
                                ;
                                break;
                            default:
                                throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                        }
                    } while (null != node);
                    break;

                case XmlNodeType.Document:
                    return null;

                case NAMESPACE_NODE_TYPE:
                    // Namespace nodes are of the NamespaceNode type, whose owner element is their
                    // parent.
                    return ((NamespaceNode) node).OwnerElement;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return null;
        }

        /// <summary>
        /// Leaf kinds have no XPath children and give null; only elements and documents are
        /// searched, and other kinds raise an error.
        /// </summary>
        public static XmlNode getXPathFirstChild(XmlNode node)
        {
            if (null == node)
            {
                return null;
            }

            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.Whitespace:
                case NAMESPACE_NODE_TYPE:
                    return null;

                case XmlNodeType.Element:
                case XmlNodeType.Document:
                    break;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return getXPathFirstChildSub(node);
        }

        /// <summary>
        /// Returns the first child node in the XPath view, descending into entity references, or
        /// null when there is none.
        /// </summary>
        private static XmlNode getXPathFirstChildSub(XmlNode node)
        {
            // search first child ignoring entity references
            XmlNode firstChild = node.FirstChild;
            if (null != firstChild)
            {
                // As there is the case of generating the Node of Whitespace, goes on to the following Sibling.
                if (firstChild.NodeType.Equals(XmlNodeType.XmlDeclaration))
                {
                    // Skips the declaration and any whitespace directly after it at the head of
                    // the child list.
                    do
                    {
                        firstChild = firstChild.NextSibling;
                    } while (firstChild.NodeType == XmlNodeType.Whitespace);
                }
            }
            while (null != firstChild)
            {
                switch (firstChild.NodeType)
                {
                    // Whitespace directly under the document, or directly inside an entity
                    // reference during recursion, fails this parent test and is skipped.
                    case XmlNodeType.Whitespace:
                        // Considers Whitespace in the development of Element.
                        if (firstChild.ParentNode != null
                            && firstChild.ParentNode.NodeType == XmlNodeType.Element)
                        {
                            return firstChild;
                        }
                        break;
                    case XmlNodeType.DocumentType:
                        break;
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.Comment:
                        return firstChild;

                    case XmlNodeType.EntityReference:
                        {
                            // Searches inside the reference first; a reference with no usable
                            // content raises an error instead of being passed over.
                            XmlNode entityChild = getXPathFirstChildSub(firstChild);
                            if (null != entityChild)
                            {
                                return entityChild;
                            }
                            throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                        }

                    default:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                }

                firstChild = firstChild.NextSibling;

            }

            return firstChild;
        }

        /// <summary>
        /// Same kind filtering as getXPathFirstChild; the last child is the first member of the
        /// trailing text run, or the last non-text node.
        /// </summary>
        public static XmlNode getXPathLastChild(XmlNode node)
        {
            if (null == node)
            {
                return null;
            }
            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case XmlNodeType.Whitespace:
                case NAMESPACE_NODE_TYPE:
                    return null;

                case XmlNodeType.Element:
                case XmlNodeType.Document:
                    break;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return getLastNoEntityRefDescendant(node);
        }

        public static XmlNode getXPathNextSibling(XmlNode node)
        {
            if (null == node)
            {
                return null;
            }

            // The flag records whether the start is part of a text run, so the search can skip the
            // rest of that run instead of returning its next member.
            bool isText = false;
            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                case XmlNodeType.Document:
                case NAMESPACE_NODE_TYPE:
                    return null;

                case XmlNodeType.Element:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                    isText = false;
                    break;

                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                    isText = true;
                    break;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return getXPathNextSiblingSub(node, isText);
        }

        /// <summary>
        /// Scans following siblings; when the list ends inside an entity reference, it climbs to
        /// the reference and continues after it. Example: for E, T1, T2, F, starting at E gives T1,
        /// while starting at T1 gives F.
        /// </summary>
        private static XmlNode getXPathNextSiblingSub(XmlNode node, bool isText)
        {
            XmlNode current = node;
            do
            {
                XmlNode next = current.NextSibling;
                while (null != next)
                {
                    switch (next.NodeType)
                    {
                        case XmlNodeType.Whitespace:
                            //Considers * Whitespace * in the development of Element.
                            if (next.ParentNode != null
                                && next.ParentNode.NodeType == XmlNodeType.Element)
                            {
                                // Recursing from a run member with isText set skips the remaining
                                // members and returns the first node after the run.
                                if (isText)
                                {
                                    // recursively calls retrieving text value
                                    next = getXPathNextSiblingSub(next, isText);
                                }
                                return next;
                            }
                            break;
                        case XmlNodeType.DocumentType:
                            break;

                        case XmlNodeType.Element:
                        case XmlNodeType.ProcessingInstruction:
                        case XmlNodeType.Comment:
                            return next;

                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            if (isText)
                            {
                                next = getXPathNextSiblingSub(next, isText);
                            }
                            return next;

                        case XmlNodeType.EntityReference:
                            // Steps into the reference to its first non-reference descendant;
                            // empty references are skipped.
                            XmlNode firstNonEntityRef = getFirstNoEntityRefDescendant(next);
                            if (null != firstNonEntityRef)
                            {
                                if (isText && isTextNode(firstNonEntityRef))
                                {
                                    // Text at the start of the entity continues the current run,
                                    // so the scan resumes after that descendant and later climbs
                                    // back out through the reference.
                                    next = firstNonEntityRef;
                                    current = next;
                                    break;
                                }
                                return firstNonEntityRef;
                            }
                            break;

                        default:
                            throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                    }

                    next = next.NextSibling;
                }

                // Leaves an entity reference so that siblings following the reference are examined
                // next.
                current = current.ParentNode;
            } while (null != current && XmlNodeType.EntityReference == current.NodeType);

            return null;
        }


        public static XmlNode getXPathPreviousSibling(XmlNode node)
        {
            if (null == node)
            {
                return null;
            }

            // As in getXPathNextSibling, a text start means that text just before it belongs to
            // its own run and must be skipped.
            bool isText = false;
            switch (node.NodeType)
            {
                case XmlNodeType.Attribute:
                case XmlNodeType.Document:
                case NAMESPACE_NODE_TYPE:
                    return null;

                case XmlNodeType.Element:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                    isText = false;
                    break;

                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                    isText = true;
                    break;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return getXPathPreviousSiblingSub(node, isText);
        }

        /// <summary>
        /// Walks backward, keeping in acrossEntityResult the earliest text member seen so far. When
        /// a non-text node ends the walk, that member is returned as the start of the previous run,
        /// unless the start itself was text, in which case the collected text was its own run and
        /// the non-text node is returned.
        /// </summary>
        private static XmlNode getXPathPreviousSiblingSub(XmlNode node, bool isText)
        {
            // search sibling node ignoring entity references
            XmlNode acrossEntityResult = null;
            XmlNode current = node;
            do
            {
                XmlNode prev = current.PreviousSibling;

                while (null != prev)
                {
                    switch (prev.NodeType)
                    {
                        case XmlNodeType.XmlDeclaration:
                        case XmlNodeType.DocumentType:
                            break;
                        case XmlNodeType.Whitespace:
                            if (prev.ParentNode != null
                                && prev.ParentNode.NodeType == XmlNodeType.Element)
                            {
                                acrossEntityResult = prev;
                            }
                            break;
                        case XmlNodeType.Element:
                        case XmlNodeType.ProcessingInstruction:
                        case XmlNodeType.Comment:
                            // Nothing collected means this node is the immediate previous sibling.
                            if (null == acrossEntityResult)
                            {
                                return prev;
                            }
                            if (isText)
                            {
                                return prev;
                            }
                            return acrossEntityResult;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            // Overwritten on each step back, so it ends as the first member of the
                            // run.
                            acrossEntityResult = prev;
                            break;
                        case XmlNodeType.EntityReference:
                            XmlNode lastNonEntityRef = getLastNoEntityRefDescendant(prev);
                            if (null != lastNonEntityRef)
                            {
                                // Text at the end of an entity joins the run being collected. Any
                                // other last node in the entity is treated like an element met here.
                                if (isTextNode(lastNonEntityRef))
                                {
                                    acrossEntityResult = lastNonEntityRef;
                                    break;
                                }
                                if (null != acrossEntityResult && !isText)
                                {
                                    return acrossEntityResult;
                                }
                                return lastNonEntityRef;
                            }
                            break;
                        default:
                            throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                    }
                    prev = prev.PreviousSibling;
                }

                // Climbs out of an entity reference so that the siblings before the reference are
                // searched too.
                current = current.ParentNode;
            } while ((null != current) && (XmlNodeType.EntityReference == current.NodeType));

            // Only text was found before a text start, and that text is part of the start's own
            // run, so there is no previous sibling.
            if (acrossEntityResult != null && isTextNode(acrossEntityResult) && isText)
            {
                return null;
            }

            return acrossEntityResult;
        }

        /// <summary>
        /// Returns the next member of the same text run, or null when a non-text node or the end of
        /// the sibling list ends the run; non-text starts give null at once.
        /// </summary>
        public static XmlNode getXPathNextTextInGroup(XmlNode node)
        {
            if (!isTextNode(node))
            {
                return null;
            }

            XmlNode current = node;
            do
            {
                XmlNode next = current.NextSibling;

                while (null != next)
                {
                    switch (next.NodeType)
                    {
                        case XmlNodeType.Element:
                        case XmlNodeType.ProcessingInstruction:
                        case XmlNodeType.Comment:
                            return null;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.Whitespace:
                            return next;
                        case XmlNodeType.EntityReference:
                            // An entity whose content begins with text continues the run; one that
                            // begins with another non-whitespace node ends it; an empty one, or
                            // one starting with whitespace that is not counted as text, is stepped
                            // over.
                            XmlNode firstNonEntityRef = getFirstNoEntityRefDescendant(next);
                            if (isTextNode(firstNonEntityRef))
                            {
                                return firstNonEntityRef;
                            }
                            if (null != firstNonEntityRef && XmlNodeType.Whitespace != firstNonEntityRef.NodeType)
                            {
                                return null;
                            }
                            break;
                        default:
                            throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                    }
                    next = next.NextSibling;
                }

                // Climbs out of entity references so a run can continue after the reference that
                // contains the current node.
                current = current.ParentNode;
            } while (null != current && XmlNodeType.EntityReference == current.NodeType);
            return null;
        }

        /// <summary>
        /// Text and CDATA always count; whitespace counts only directly under an element, so
        /// whitespace at document level or directly inside an entity reference does not.
        /// </summary>
        public static bool isTextNode(XmlNode node)
        {
            if (null != node)
            {
                XmlNodeType type = node.NodeType;
                if ((type == XmlNodeType.Text) || (type == XmlNodeType.CDATA))
                {
                    return true;
                }
                if (type == XmlNodeType.Whitespace)
                {
                    if (node.ParentNode != null && node.ParentNode.NodeType == XmlNodeType.Element)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the builder with the XPath string value and returns it; a passed builder is
        /// cleared first, so it cannot be used to append to earlier content.
        /// </summary>
        public static System.Text.StringBuilder getXPathStringValue(XmlNode node, System.Text.StringBuilder result)
        {
            if (null == node)
            {
                throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            if (null == result)
            {
                result = new System.Text.StringBuilder(1024);
            }
            else
            {
                result.Length = 0;
            }

            switch (node.NodeType)
            {
                case XmlNodeType.Element:
                case XmlNodeType.Document:
                    // An element or document yields the concatenated text of all descendants;
                    // comments and processing instructions add nothing.
                    getDescendantTextValues(node, null, result);
                    break;

                case XmlNodeType.Attribute:
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                case NAMESPACE_NODE_TYPE:
                    result.Append(node.Value);
                    break;

                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                    // A text node yields its own value plus the rest of its run, e.g. "ab" and a
                    // following CDATA "cd" give "abcd".
                    for (XmlNode next = node; null != next; next = getXPathNextTextInGroup(next))
                    {
                        result.Append(next.Value);
                    }
                    break;

                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }
            return result;
        }

        /// <summary>
        /// Returns the first child that is not an entity reference, looking depth-first into
        /// references and skipping empty ones; any kind, including whitespace, may be returned, and
        /// null means none was found.
        /// </summary>
        public static XmlNode getFirstNoEntityRefDescendant(XmlNode node)
        {
            // Skip the Entity reference
            XmlNode firstChild = node.FirstChild;
            while (null != firstChild)
            {
                if (isEntityReference(firstChild))
                {
                    // ignoring eneity
                    XmlNode namedEntity = getFirstNoEntityRefDescendant(firstChild);
                    if (null != namedEntity)
                    {
                        return namedEntity;
                    }
                }
                else
                {
                    return firstChild;
                }
                firstChild = firstChild.NextSibling;
            }
            return null;
        }

        public static XmlNode getLastNoEntityRefDescendant(XmlNode node)
        {
            // A one-element array acts as a flag shared by all recursion levels; true means no
            // non-text node has yet been met at the end of the content.
            bool[] connectable = new bool[] { true };
            return getLastNoEntityRefDescendantSub(node, connectable);
        }

        /// <summary>
        /// Appends descendant text in document order and returns true once endNode is reached,
        /// which stops every enclosing loop; with a null endNode the whole subtree is read and
        /// false is returned.
        /// </summary>
        internal static bool getDescendantTextValues(XmlNode startNode, XmlNode endNode, System.Text.StringBuilder result)
        {
            if (startNode == endNode)
            {
                return true;
            }

            switch (startNode.NodeType)
            {
                case XmlNodeType.Element:
                case XmlNodeType.Document:
                    // Children are visited run by run, so each text run is appended once, by the
                    // text case below.
                    for (XmlNode child = getXPathFirstChild(startNode); null != child; child = getXPathNextSibling(child))
                    {
                        if (getDescendantTextValues(child, endNode, result))
                        {
                            return true;
                        }
                    }
                    break;

                case XmlNodeType.Text:
                case XmlNodeType.CDATA:
                case XmlNodeType.Whitespace:
                    for (XmlNode next = startNode; null != next; next = getXPathNextTextInGroup(next))
                    {
                        result.Append(next.Value);
                    }
                    break;

                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.Comment:
                    break;

                case XmlNodeType.Attribute:
                case XmlNodeType.EntityReference:
                case XmlNodeType.Entity:
                case XmlNodeType.DocumentType:
                case XmlNodeType.Notation:
                case XmlNodeType.SignificantWhitespace:
                case XmlNodeType.EndEntity:
                case XmlNodeType.XmlDeclaration:
                case NAMESPACE_NODE_TYPE:
                default:
                    throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
            }

            return false;
        }

        /// <summary>
        /// Walks children from the end. Each text node replaces the candidate, so the candidate
        /// ends as the first member of the trailing run; the first non-text node stops the walk and
        /// returns the candidate if there is one, otherwise itself.
        /// </summary>
        private static XmlNode getLastNoEntityRefDescendantSub(XmlNode node, bool[] connectable)
        {
            XmlNode candidate = null;
            XmlNode current = node.LastChild;
            for (; (null != current); current = current.PreviousSibling)
            {
                XmlNode lookingNode = current;
                if (isEntityReference(lookingNode))
                {
                    XmlNode namedEntity = getLastNoEntityRefDescendantSub(current, connectable);
                    if (null == namedEntity)
                    {
                        continue;
                    }

                    // Text from a nested reference that already met a non-text node is bounded
                    // within that reference, so it is returned at once. For content E, T the
                    // result is T; for content T alone the flag stays true and the run may extend
                    // to earlier siblings.
                    if (isTextNode(namedEntity) && !connectable[0])
                    {
                        return namedEntity;
                    }
                    lookingNode = namedEntity;
                }

                if (isTextNode(lookingNode))
                {
                    candidate = lookingNode;
                }
                else
                {
                    // Records the boundary for outer recursion levels before returning.
                    connectable[0] = false;
                    if (null != candidate)
                    {
                        return candidate;
                    }

                    if (null != lookingNode)
                    {
                        return lookingNode;
                    }
                }
            }

            return candidate;
        }

        /// <summary>
        /// Null-tolerant test used by both descendant searches.
        /// </summary>
        private static bool isEntityReference(XmlNode node)
        {
            if ((null == node) || (XmlNodeType.EntityReference != node.NodeType))
            {
                return false;
            }
            return true;
        }
    }
}
