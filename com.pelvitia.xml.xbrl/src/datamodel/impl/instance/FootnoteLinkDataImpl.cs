/*
 * Links instance values to footnotes and records, per value and footnote, the LinkInformation
 * whose arc joined them. Footnotes can only be added for a value found in the owning document, and
 * link information only for a footnote already added, so the order is addFootnote then
 * setLinkInformation. getResolvedFootnotes then keeps, per language, the footnote whose arc has
 * the highest priority.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    using com.pelvitia.xml.xbrl.datamodel.impl.common;
    using com.pelvitia.xml.xbrl.datamodel.instance;
    using com.pelvitia.xml.xbrl.util;

    using System;
    using System.Collections;

    [Serializable] public sealed class FootnoteLinkDataImpl : LinkDataImpl, FootnoteLinkData {

        private const String EMPTY = "";
        /// <summary>
        /// Message bundle loaded once; used only to fill in the link-data name in the
        /// wrong-arc-type error.
        /// </summary>
        internal static ResourceBundle res;
        static FootnoteLinkDataImpl() {
            res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");
        }

        /// <summary>
        /// Value to ArrayList of footnotes in insertion order; a key exists only while its list is
        /// non-empty, so Values yields only values with footnotes.
        /// </summary>
        private Hashtable footnoteMap;
        /// <summary>
        /// Value to Hashtable mapping each footnote to its LinkInformation; filled only by
        /// setLinkInformation.
        /// </summary>
        private Hashtable linkInfoSet;

        public IEnumerator Values {
            get {
                return footnoteMap.Keys.GetEnumerator();
            }
        }

        public override XBRLLinkDataType LinkDataType {
            get {
                return XBRLLinkDataType.LINK_DATA_TYPE_FOOTNOTE;
            }
        }

        public FootnoteLinkDataImpl(XBRLDocument xbrlDoc) : base(xbrlDoc) {
            footnoteMap = new Hashtable();
            linkInfoSet = new Hashtable();
        }

        /// <summary>
        /// Values with no footnotes yield an empty enumerator rather than null.
        /// </summary>
        public IEnumerator getFootnotes(Value value) {
            ArrayList footnotes = (ArrayList)footnoteMap[value];
            if (footnotes == null) {
                return new EmptyEnumeration();
            }
            return footnotes.GetEnumerator();
        }

        /// <summary>
        /// Groups by language, with a null language under the empty string; a later footnote
        /// replaces the kept one only if its arc priority is strictly higher, so ties keep the
        /// first. Example: A in en at priority 0, B in en at 1 and C with no language resolve to B
        /// and C, in Hashtable order.
        /// </summary>
        public IEnumerator getResolvedFootnotes(Value value) {
            Hashtable resolvedInfos = new Hashtable();
            IEnumerator enm = getFootnotes(value);
            while (enm.MoveNext()) {
                Footnote newFt = (Footnote)enm.Current;
                String newLang = newFt.Language == null ? EMPTY : newFt.Language;
                LinkInformation newInfos = getLinkInformation(value, newFt);
                // Every footnote of the value must have link information, otherwise the whole call
                // fails rather than skipping it.
                if (newInfos == null) {
                    Object[] objs0 = new Object[] {this};
                    throw new XBRLDataException(XBRLDataException.ILG_VALUE_FOR_LINK_PROCESS_1, (String[])null, objs0);
                }
                Footnote oldFt = (Footnote)resolvedInfos[newLang];
                if (oldFt == null) {
                    resolvedInfos[newLang] = newFt;
                    continue;
                }
                LinkInformation oldInfos = getLinkInformation(value, oldFt);
                int newPriority = newInfos.Arc.Priority;
                int oldPriority = oldInfos.Arc.Priority;
                if (newPriority > oldPriority) {
                    resolvedInfos[newLang] = newFt;
                }
            }
            return resolvedInfos.Values.GetEnumerator();
        }

        public bool addFootnote(Value value, Footnote footnote) {
            if ( value == null || footnote == null ) {
				throw new NullReferenceException();
			}
            // Linear scan over the owning document, so each add costs time proportional to all its
            // values.
            if (!containsValue(value)) {
                throw new XBRLDataException(8200, (String[])null, (Object[])null);
            }
			ArrayList  footnotes= (ArrayList)footnoteMap[ value ];
			if ( footnotes == null ) {
				footnotes = new ArrayList();
				footnoteMap[ value ]= footnotes;
			}
            // Duplicates, by the footnote's Equals, are refused with false; ArrayList.Add never
            // returns a negative index, so a new footnote always yields true.
            if ( footnotes.Contains( footnote ) ) {
                return false;
            }
            return footnotes.Add(footnote) >= 0;
		}

        /// <summary>
        /// Walks every item, each of its contexts, each XPath under that context and each value
        /// there, matching by reference.
        /// </summary>
        private bool containsValue(Value value) {
			XBRLDocument xbrlDoc = this.OwnerDocument;
			int offset = 0;
			while ( offset < xbrlDoc.ElementCount ) {
				XBRLElement element = xbrlDoc.getElement( offset );
				if ( element.ElementType == XBRLElementType.ELEMENT_TYPE_ITEM ) {
					Item item = ( Item )element;
					IEnumerator iter= item.Contexts;
					while ( iter.MoveNext() ) {
						Context con = ( Context )iter.Current;
						IEnumerator xpaths = item.getXPaths(con);
						while (xpaths.MoveNext()) {
							String xpath = (String)xpaths.Current;
							IEnumerator vals = item.getValues(con, xpath);
							while (vals.MoveNext()) {
								Value val= ( Value )vals.Current;
								if ( val == value ) {
									return true;
								}
							}
						}
					}
				}
				offset++;
			}
			return false;
		}

        public bool removeFootnote(Value value, Footnote footnote) {
			if ( value == null || footnote == null ) {
				throw new NullReferenceException();
			}
			// Link information is dropped even if the footnote turns out not to be in the list.
			Hashtable infoSet= ( Hashtable )linkInfoSet[ value ];
			if ( infoSet != null ) {
				infoSet.Remove( footnote );
			}
			ArrayList	footnotes= ( ArrayList )footnoteMap[ value ];
			if ( footnotes == null ) {
				return false;
			}
			int	offset= footnotes.IndexOf( footnote );
			if ( offset >= 0 ) {
				footnotes.RemoveAt( offset );
			}
			// Keeps footnoteMap free of empty lists.
			if ( footnotes.Count == 0 ) {
				footnoteMap.Remove( value );
			}
			return offset >= 0;
		}

        public LinkInformation getLinkInformation(Value value, Footnote footnote) {
            if (value == null || footnote == null) {
                throw new NullReferenceException();
            }
            Hashtable infoSet = (Hashtable)linkInfoSet[value];
            if (infoSet == null) {
                 return null;
            }
            return (LinkInformation)infoSet[footnote];
        }

        public void setLinkInformation(Value value, Footnote footnote, LinkInformation linkInfo) {
            if (value == null || footnote == null || linkInfo == null) {
                throw new NullReferenceException();
            }
            ArrayList footnotes = (ArrayList)footnoteMap[value];
            // Checks run in order: footnote registered for the value, arc of footnote type, link
            // information owned by this link data; the first failure throws and nothing is stored.
            if (!(footnotes != null && footnotes.Contains(footnote))) {
                Object[] objs0 = null;
                throw new XBRLDataException(8199, (String[])null, objs0);
            }
            if (linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_FOOTNOTE) {
                String[] strs0 = {res.getString("footnote")};
                Object[] objs0 = null;
                throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_2, strs0, objs0);
            }
            if (linkInfo.OwnerLinkData != this) {
                throw new XBRLDataException(12294, (String[])null, (Object[])null);
            }
			Hashtable infoSet= (Hashtable)linkInfoSet[ value ];
			if ( infoSet == null ) {
				infoSet= new Hashtable();
				linkInfoSet[ value ]= infoSet;
			}
			// Replaces any earlier link information for the same pair.
			infoSet[ footnote ]= linkInfo;
        }

        public Footnote createFootnote() {
            return new FootnoteImpl();
        }

    }

}
