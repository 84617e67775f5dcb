/*
 * Wraps one System.Xml node as an XPointer location and answers point, range, string-value and
 * navigation queries for it through the XPath view of the tree that XPathNodeUtility provides. In
 * that view, entity references are looked through, the document type is skipped, and a run of
 * adjacent text, CDATA and element whitespace acts as one child. A point is a container node plus
 * an offset. For documents and elements the offset counts XPath children; for text runs, comments
 * and processing instructions it counts characters. Navigation properties build a new wrapper on
 * each call and return null where the XPath model has no such node.
 */
using System;
using System.Xml;
using Pelvitia.XML.XPointer.Expression;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Location.Helper
{
    /// <summary>
    /// Location for a single node; every answer is computed on demand from rawNode, so nothing is
    /// cached and later changes to the tree show up in the next call.
    /// </summary>
    public sealed class XPNodeImpl : AbstractLocation, XPNode
	{
		/// <summary>
		/// The wrapped node, set only by a constructor; every property below switches on its
		/// NodeType.
		/// </summary>
		private XmlNode rawNode;

        /// <summary>
        /// Point at offset 0 inside the node itself, for the kinds that can hold points; attribute
        /// and namespace nodes are rejected with their own error codes, and any other kind with a
        /// general one.
        /// </summary>
        public override Point StartingPoint
        {
            get
            {
                switch (rawNode.NodeType)
                {
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.Comment:
                    case XmlNodeType.Document:
                    case XmlNodeType.Whitespace:
                        return new PointImpl(rawNode, 0);

                    case XmlNodeType.Attribute:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8203);

                    case XPathNodeUtility.NAMESPACE_NODE_TYPE:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8258);

                    default:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                }
            }
        }

        public override Point EndingPoint
        {
            get
            {
                // For containers the offset is the number of XPath children, so an element holding
                // <a/>, the text "x" and a comment ends at 3. For text it is the total length of
                // the run starting at this node, so "ab" followed by a CDATA "cd" ends at 4.
                int offset = 0;
                XmlNode next;

                switch (rawNode.NodeType)
                {
                    case XmlNodeType.Document:
                        // Counts children run by run, because getXPathNextSibling skips the rest
                        // of a text run; two adjacent text nodes count once.
                        for (next = XPathNodeUtility.getXPathFirstChild(rawNode);
                             null != next;
                             next = XPathNodeUtility.getXPathNextSibling(next))
                        {
                            offset++;
                        }
                        break;

                    case XmlNodeType.Element:
                        for (next = XPathNodeUtility.getXPathFirstChild(rawNode);
                             null != next;
                             next = XPathNodeUtility.getXPathNextSibling(next))
                        {
                            offset++;
                        }
                        break;

                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Whitespace:
                        // Walks forward from this node only, so text earlier in the same run is
                        // not counted.
                        for (next = rawNode; null != next; next = XPathNodeUtility.getXPathNextTextInGroup(next))
                        {
                            offset += next.Value.Length;
                        }
                        break;

                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.Comment:
                        // Comments and processing instructions are leaves, so their end offset is
                        // simply the length of their content.
                        offset = rawNode.Value.Length;
                        break;

                    case XmlNodeType.Attribute:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8203);

                    case XPathNodeUtility.NAMESPACE_NODE_TYPE:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8258);

                    default:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                }
                return new PointImpl(rawNode, offset);
            }
        }

        public override Range CoverRange
        {
            get
            {
                Point begin = null;
                Point end = null;
                // Attribute and namespace nodes have no place among their owner's XPath children,
                // so their covering range is their own value; the document has no parent, so it
                // covers its own children; every other node is covered by its child slot in the
                // parent.
                switch (rawNode.NodeType)
                {
                    case XmlNodeType.Attribute:
                    case XPathNodeUtility.NAMESPACE_NODE_TYPE:
                        begin = new PointImpl(rawNode, 0);
                        end = new PointImpl(rawNode, rawNode.Value.Length);
                        break;
                    case XmlNodeType.Document:
                        begin = new PointImpl(rawNode, 0);
                        int offset = 0;
                        // Same child count as EndingPoint gives for a document, e.g. a root
                        // element plus one comment gives offsets 0 to 2.
                        for (XmlNode next = XPathNodeUtility.getXPathFirstChild(rawNode); 
                            null != next; 
                            next = XPathNodeUtility.getXPathNextSibling(next))
                        {
                            offset++;
                        }
                        end = new PointImpl(rawNode, offset);
                        break;
                    default:
                        XmlNode parentNode = XPathNodeUtility.getXPathParentNode(rawNode);
                        offset = 0;
                        // Finds the node's index among the parent's XPath children by reference;
                        // as the third child it yields points 2 and 3 in the parent.
                        for (XmlNode next = XPathNodeUtility.getXPathFirstChild(parentNode);
                            null != next;
                            next = XPathNodeUtility.getXPathNextSibling(next))
                        {
                            if (next == rawNode)
                            {
                                break;
                            }
                            offset++;
                        }
                        begin = new PointImpl(parentNode, offset);
                        end = new PointImpl(parentNode, offset + 1);
                        break;
                }

                return new RangeImpl(begin, end);
            }
        }

        public override Range InsideRange
        {
            get
            {
                Range insideRange;
                // Unlike CoverRange, the inside range always lives in the node itself, starting at
                // offset 0.
                Point begin = new PointImpl(rawNode, 0);
                switch (rawNode.NodeType)
                {
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.ProcessingInstruction:
                    case XmlNodeType.Comment:
                    case XmlNodeType.Document:
                    case XmlNodeType.Whitespace:
                        // Reuses EndingPoint, so elements end after their last XPath child and
                        // text ends after its whole forward run.
                        insideRange = new RangeImpl(begin, EndingPoint);
                        break;
                    case XmlNodeType.Attribute:
                    case XPathNodeUtility.NAMESPACE_NODE_TYPE:
                        // EndingPoint rejects attribute and namespace nodes, so their end is taken
                        // directly from the value length.
                        Point end = new PointImpl(rawNode, rawNode.Value.Length);
                        insideRange = new RangeImpl(begin, end);
                        break;
                    default:
                        throw new XPointerException(ErrorCode.FATAL_ERR, 8202);
                }

                return insideRange;
            }
        }

        public override string StringValue
        {
            get
            {
                // 1024 is only the initial capacity; the helper clears the builder before filling
                // it.
                System.Text.StringBuilder buffer = new System.Text.StringBuilder(1024);
                XPathNodeUtility.getXPathStringValue(rawNode, buffer);
                return buffer.ToString();
            }
        }

        public override string NamespaceURI
        {
            get
            {
                String ret = rawNode.NamespaceURI;
                // An empty namespace is turned into null, so callers need test only for null to
                // detect "no namespace".
                if (null == ret || 0 == ret.Length)
                {
                    return null;
                }
                else
                {
                    return ret;
                }
            }
        }

        public override string LocalPart
        {
            get
            {
                return rawNode.LocalName;
            }
        }

        public override string QName
        {
            get
            {
                return rawNode.Name;
            }
        }

        public override Location RootLocation
        {
			get
			{
				// A document is its own root; any other node is wrapped through OwnerDocument, so
				// each call allocates a new wrapper.
				XPNode rootlocation = (rawNode.NodeType == XmlNodeType.Document) ?
					this : new XPNodeImpl(rawNode.OwnerDocument);
				return rootlocation;
			}
		}

        public override Location ParentLocation
        {
            get
            {
				// Checked first because the document has no XPath parent; for other kinds the
				// helper skips entity and entity-reference ancestors and maps attributes to their
				// owner element.
				if (rawNode.NodeType == XmlNodeType.Document)
				{
					return null;
				}

				XmlNode parent = XPathNodeUtility.getXPathParentNode(rawNode);
				return (parent == null) ? null : new XPNodeImpl(parent);
			}
		}
        public override LocationSet AttributeLocations
        {
            get
            {
				// Non-element nodes, and elements without an attribute map, return an empty set
				// rather than null.
				LocationSetImpl set = new LocationSetImpl();

				if (XmlNodeType.Element == rawNode.NodeType)
				{
					XmlNamedNodeMap attributes = rawNode.Attributes;

					if (null == attributes)
					{
						return set;
					}

					int count = attributes.Count;

					// Iterates by index over the live map, so the set keeps document order of the
					// remaining attributes.
					for (int i = 0; i < count; i++)
					{
						XmlNode attr = attributes.Item(i);
						String attrName = attr.Name;
						if (attrName.Equals("xmlns") || attrName.StartsWith("xmlns:"))
						{
							// Namespace declarations are reported as attributes,
							// but they shouldn't be treated as attribute nodes.
							continue;
						}
						set.addLocation(new XPNodeImpl(attr));
					}
				}
				return set;
			}
		}

        public override LocationSet ChildLocations
        {
            get
            {
				LocationSetImpl set = new LocationSetImpl();

				// One location per XPath child: text runs appear once under their first member,
				// entity content appears in place, and leaf kinds give an empty set because the
				// first-child helper returns null for them.
				for (XmlNode next = XPathNodeUtility.getXPathFirstChild(rawNode);
					null != next;
					next = XPathNodeUtility.getXPathNextSibling(next))
				{
					set.addLocation(new XPNodeImpl(next));
				}

				return set;
			}
		}

        public override Location PreviousSiblingLocation
        {
            get
            {
				// For text the helper steps to the node before the whole run; attributes,
				// namespace nodes and the document have no siblings and give null.
				XmlNode prevSibling = XPathNodeUtility.getXPathPreviousSibling(rawNode);
				return (prevSibling == null) ? null : new XPNodeImpl(prevSibling);
			}
		}

        public override Location NextSiblingLocation
        {
			get
			{
				// For text the helper skips the rest of the current run, so the result is the
				// first node after it.
				XmlNode nextSibling = XPathNodeUtility.getXPathNextSibling(rawNode);
				return (nextSibling == null) ? null : new XPNodeImpl(nextSibling);
			}
		}

        /// <summary>
        /// Exposes the wrapped node so other code can reach the underlying DOM node.
        /// </summary>
        public XmlNode RawNode
        {
            get
            {
                return rawNode;
            }
        }

        public XPNodeImpl()
            : base()
		{
            // Both constructors tag the location with the XPointer location type held in the
            // inherited field.
            type = XPointerConstants.LOC_TYPE_XPTR;
            rawNode = null;
		}

        public XPNodeImpl(XmlNode node)
            : base()
		{
            type = XPointerConstants.LOC_TYPE_XPTR;
            rawNode = node;
        }
	}
}
