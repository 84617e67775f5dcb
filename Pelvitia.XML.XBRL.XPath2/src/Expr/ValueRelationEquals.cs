/*
 * Tests two atomic values for equality. Numeric pairs are compared by numeric equality. Other
 * pairs are dispatched on the first operand's primitive type id, where each branch accepts only
 * certain second-operand ids and casts both operands to the matching value type. A string mixed
 * with an anyURI value is handled by promoting the URI side to a string and calling relate again.
 * Any pair no branch accepts builds an invalid-combination error carrying the mnemonic and both
 * operands, which is then thrown or reported depending on the flag fixed at construction.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public class ValueRelationEquals: ValueRelation
    {
        /// <summary>
        /// Operator name placed in the invalid-combination error; the constructors that take no
        /// mnemonic use "eq".
        /// </summary>
        private readonly string m_mnemonic;
        /// <summary>
        /// When true, an unsupported operand pair throws; when false, it is reported through the
        /// context and relate returns null, so callers must handle a null result.
        /// </summary>
        private readonly bool m_throwing;

        internal ValueRelationEquals() : this(false) {}

        public ValueRelationEquals(bool isThrowing) : this("eq", isThrowing) {}

        protected internal ValueRelationEquals(string mnemonic) : this(mnemonic, false) {}

        protected internal ValueRelationEquals(String mnemonic, bool isThrowing) {
            m_mnemonic = mnemonic;
            m_throwing = isThrowing;
        }

        /// <summary>
        /// Returns the shared TRUE or FALSE instances, and null only in the non-throwing error
        /// path.
        /// </summary>
        public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context) {
            //
            // Check standard XML base types
            //
            int typeId1 = v1.XPathPrimTypeId;
            int typeId2 = v2.XPathPrimTypeId;

            // A numeric first operand with a non-numeric second skips the switch entirely and ends
            // in the error.
            if (v1.IsNumeric()) {
                if (v2.IsNumeric()) {
                    if(AtomicNumericValue.numericEqual((AtomicNumericValue) v1, (AtomicNumericValue) v2))
                        return AtomicBooleanValue.TRUE;
                    return AtomicBooleanValue.FALSE;
                }
                // else runon to the generic exception
            } else { switch(typeId1) {
                case 3:
                    if(typeId2 == 3) {
                        if(((AtomicBooleanValue) v1).compareTo((AtomicBooleanValue) v2)==0)
                            return AtomicBooleanValue.TRUE;
                        return AtomicBooleanValue.FALSE;
                    }
                    break;
                case 2:
                    if(typeId2 == 18) {
                        // After promotion the call re-dispatches, so the pair is compared by
                        // whichever branch handles the promoted value's type id.
                        v2 = ((AtomicAnyURIValue) v2).promoteToString();
                        return relate(v1, v2, context);
                    }
                    if (typeId2 == 2) {
                        if(((AtomicStringValue) v1).compareTo((AtomicStringValue) v2)==0)
                            return AtomicBooleanValue.TRUE;
                        return AtomicBooleanValue.FALSE;
                    }
                    break;
                case 8:
                case 9:
                case 10:
                    // Each of these three ids matches only itself, and the comparison passes the
                    // context's fallback time zone to compareTo.
                    if(typeId2 == typeId1) {
                        if(((AtomicDateTimeValue) v1).compareTo((AtomicDateTimeValue) v2, context.FallbackTimeZone)==0)
                            return AtomicBooleanValue.TRUE;
                        return AtomicBooleanValue.FALSE;
                    }
                    break;
                case 7:
                case 47:
                case 48:
                    if((typeId2 == 7)
                     ||(typeId2 == 47)
                     ||(typeId2 == 48)) {
                        // Any mix of the three duration ids is accepted, and a data model error
                        // from vEquals counts as not equal rather than as an invalid combination.
                        try {
                            if(((AtomicDurationValue)v1).vEquals((AtomicDurationValue)v2))
                                return AtomicBooleanValue.TRUE;
                            return AtomicBooleanValue.FALSE;
                        } catch (XPathDataModelException) {
                            return AtomicBooleanValue.FALSE;
                        }
                    }
                    // else runon to the generic exception
                    break;
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    if(typeId2 == typeId1) {
                        // no comparison at this level, just win/fail
                        AtomicDateTimeValue tstv1 = ((AtomicDateTimeValue) v1).StartingInstantForValueCompare;
                        AtomicDateTimeValue tstv2 = ((AtomicDateTimeValue) v2).StartingInstantForValueCompare;
                        if(tstv1.compareTo(tstv2, context.FallbackTimeZone)!=0)
                            return AtomicBooleanValue.FALSE;
                        return AtomicBooleanValue.TRUE;
                    }
                    break;
                case 16:
                    if(typeId2 == 16) {
                        // Ids 16 and 17 each match only themselves, so a 16 and a 17 never reach
                        // Equals even though both cast to AtomicBinaryValue.
                        if(!((AtomicBinaryValue) v1).Equals(v2))
                            return AtomicBooleanValue.FALSE;
                        return AtomicBooleanValue.TRUE;
                    }
                    break;
                case 17:
                    if(typeId2 == 17) {
                        if(!((AtomicBinaryValue) v1).Equals(v2))
                            return AtomicBooleanValue.FALSE;
                        return AtomicBooleanValue.TRUE;
                    }
                    break;
                case 18:
                    if(typeId2 == 2) {
                        // Mirrors the string-and-anyURI case: the first operand is promoted and
                        // the pair is dispatched again.
                        v1 = ((AtomicAnyURIValue) v1).promoteToString();
                        return relate(v1, v2, context);
                    }
                    if(typeId2 == 18) {
                        if(((AtomicAnyURIValue) v1).compareTo((AtomicAnyURIValue) v2)!=0)
                            return AtomicBooleanValue.FALSE;
                        return AtomicBooleanValue.TRUE;
                    }
                    break;
                case 19:
                case 20:
                    if(typeId2 == typeId1) {
                        if(!((AtomicQNameValue) v1).Equals((object) v2))
                            return AtomicBooleanValue.FALSE;
                        return AtomicBooleanValue.TRUE;
                    }
                    break;
            } }
            // Reached by every unmatched pair, including any first id not listed in the switch.
            XPathExprException ex = new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS,
                new string[]{m_mnemonic}, new ArrayItemIterator(new Item[] {v1, v2}), null);
            if (m_throwing)
                throw ex;
            // In non-throwing mode the error goes to the context and the caller receives null
            // instead of a boolean.
            ex.report(context);
            return null;
        }
    }
}
