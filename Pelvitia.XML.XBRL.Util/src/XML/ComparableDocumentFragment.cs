using System;
using System.Xml;

namespace Pelvitia.XML.XBRL.Util.XML
{
    /// <summary>
    /// Wrap class of XMLDocumentFragment to compare.
    /// </summary>

    class ComparableDocumentFragment : IComparable
    {
        private XmlDocumentFragment documentFragment;

        /// <summary>
        /// Consctructor.
        /// </summary>
        /// <param name="frag">A XML document fragment</param>

        public ComparableDocumentFragment(XmlDocumentFragment frag)
        {
            documentFragment = frag;
        }

        /// <summary>
        /// Performs a comparison of a specified XMLDocumentFragment object with
        /// the current XMLDocumentFragment object.
        ///</summary>
        /// <param name="o">An XMLDocumentFragment object to compare with the current
        ///  instance.</param>
        /// <returns>0 if they are equal,
        /// a positive value if the current instance follows obj in the sort order,
        /// or a negative value if the current instance precedes obj in the sort
        /// order if not equal.</returns>

        int IComparable.CompareTo(object o)
        {
            return compareTo(o);
        }

        /// <summary>
        /// Performs a comparison of a specified XMLDocumentFragment object with
        /// the current XMLDocumentFragment object.
        ///</summary>
        /// <param name="o">An XMLDocumentFragment object to compare with the current
        ///  instance.</param>
        /// <returns>0 if they are equal,
        /// a positive value if the current instance follows obj in the sort order,
        /// or a negative value if the current instance precedes obj in the sort
        /// order if not equal.</returns>

        public int compareTo(object o)
        {
            // A non-fragment argument throws InvalidCastException; a null argument reaches equals
            // and throws NullReferenceException there.
            ComparableDocumentFragment comp = (ComparableDocumentFragment)o;
            // Equality is checked first so that fragments equalsNodes calls equal sort as 0 even
            // when their text forms differ.
            if (this.equals(comp))
            {
                return 0;
            }
            // Unequal fragments are ordered by their serialized text; if both strings match
            // anyway, the result is 0 despite equals being false.
            string a = XMLUtils.documentFragmentToString(documentFragment);
            string b = XMLUtils.documentFragmentToString(comp.documentFragment);
            // String.CompareTo is culture-sensitive, so the order can vary with the current
            // culture.
            return a.CompareTo(b);
        }

        /// <summary>
        /// Check if the wrapped XMLDocumentFragment object is equal to a specified object.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>True if they are equal and false if not.</returns>

        public override bool Equals(object obj)
        {
            if (obj is ComparableDocumentFragment)
            {
                return this.equals((ComparableDocumentFragment)obj);
            }
            else
                return false;
        }

        /// <summary>
        /// Check if the wrapped XMLDocumentFragment object is equal to a specified 
        /// ComparableXMLDocumentFragment object.
        /// </summary>
        /// <param name="compFrag">ComparableXMLDocumentFragment object to compare to.</param>
        /// <returns>True if they are equal and false if not.</returns>

        public bool equals(ComparableDocumentFragment compFrag)
        {
            if (this.documentFragment == null)
            {
                return (compFrag.documentFragment == null);
            }
            else
            {
                if (compFrag.documentFragment == null)
                {
                    return false;
                }
                else
                {
                    return XMLUtils.equalsNodes(documentFragment, compFrag.documentFragment);
                }
            }
        }

        /// <summary>
        /// Returns a hash code for the current XMLDocumentFragment object as the sum of
        /// the hash codes of the NamespaceURIs and LocalNames of the XMLDocumentFragment,
        /// multiplied by (i + 1) when calculating the sum for the ith element.
        /// NamespaceURI is multiplied by 31
        /// </summary>
        /// <returns>Hash code for this XMLDocumentFragment.</returns>

        public override int GetHashCode()
        {
            // Null fragment hashes to 0, matching equals where two null fragments are equal. Only
            // direct child elements feed the hash, so fragments that equalsNodes treats as equal
            // must have the same child elements at the same positions for hashing to stay
            // consistent.
            return documentFragment == null ? 0 : hashCodeSub(documentFragment.ChildNodes);
        }

        /// <summary>
        /// Calculates a hash code of a specified XMLNodeList.
        /// </summary>
        /// <param name="list">XMLNodeList.</param>
        /// <returns>Hash code of the list.</returns>
        private int hashCodeSub(XmlNodeList list)
        {
            int i = 0;
            if (list == null || list.Count == 0)
            {
                return 0;
            }
            for (int j = 0, size = list.Count; j < size; j++)
            {
                XmlNode nd = list[j];
                // Text, comment and whitespace nodes still advance j, so they shift the weights of
                // later elements even though they add nothing themselves.
                if (nd.NodeType == XmlNodeType.Element)
                {
                    XmlElement elt = (XmlElement)nd;
                    if (elt.NamespaceURI != null)
                    {
                            // Position weighting makes order matter: swapping two child elements
                            // changes the sum. Example: a child at index 1 adds its namespace hash
                            // times 62 and its local name hash times 2. Overflow wraps silently in
                            // unchecked arithmetic, which is fine for a hash.
                            i += elt.NamespaceURI.GetHashCode() * (31 * (j + 1));
                    }
                    i += elt.LocalName.GetHashCode() * (j + 1);
                }
            }
            return i;
        }
    }
}
