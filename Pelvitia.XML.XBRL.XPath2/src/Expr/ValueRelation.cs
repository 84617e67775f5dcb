/*
 * Implements the value comparisons lt, gt, le, ge and the equality variants over atomic values.
 * The iterator form of relate atomizes both operands, takes the first item of each, casts items
 * whose type id is -1 to string, and passes the pair to the atomic relate that each subclass
 * overrides. le and ge run the strict comparison in the opposite direction and negate it, and the
 * not-equal classes negate an equality result. A null result means an operand was empty or an
 * error was reported to the context.
 */
using System;
using XPathException = Pelvitia.XML.XBRL.XPath2.DM.XPathException;
using XPathDataModelException = Pelvitia.XML.XBRL.XPath2.DM.XPathDataModelException;
using AtomicValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicValue;
using AtomicBooleanValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicBooleanValue;
using AtomicNumericValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicNumericValue;
using AtomicStringValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicStringValue;
using AtomicAnyURIValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicAnyURIValue;
using AtomicDateTimeValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicDateTimeValue;
using AtomicYearMonthDurationValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicYearMonthDurationValue;
using AtomicDayTimeDurationValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicDayTimeDurationValue;
using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// 2つの値の関係を処理するためのクラス。
/// </summary>
public abstract class ValueRelation
{
    /// <exception cref="XPathDataModelException">送出していない。</exception>
    public abstract AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context);

    /// <exception cref="XPathExprException">送出していない。</exception>
    internal AtomicBooleanValue relate(ItemIterator iter1, ItemIterator iter2, ExprContext context)
    {
        // Both operands are atomized and then wrapped in a CheckedItemIterator with
        // ItemSequenceType(2), so the items arrive here atomic; the body runs at most once,
        // because its first pass either breaks or returns.
        for (iter1 = new AtomizedItemIterator(iter1, context), iter2 = new AtomizedItemIterator(iter2, context), iter1 = new CheckedItemIterator(iter1,  new ItemSequenceType(2), context, false), iter2 = new CheckedItemIterator(iter2,  new ItemSequenceType(2), context, false); ; )
        {
            AtomicValue v1, v2;
            // If the left side is empty the right side is never read; either side empty gives
            // null, which ValueRelationalExpr turns into an empty sequence.
            if ((v1 = (AtomicValue)iter1.next()) == null || (v2 = (AtomicValue)iter2.next()) == null)
            {
                break;
            }

            // A value with type id -1 is cast to VanillaSchema.STRING_TYPE first, so it is then
            // compared by the string rules in the subclasses.
            if (v1.XPathPrimTypeId == -1)
            {
                v1 = v1.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
            }

            if (v2.XPathPrimTypeId == -1)
            {
                v2 = v2.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
            }

            // Only the first item of each operand is compared; any further items are left unread.
            return relate(v1, v2, context);
        }

        return null;
    }


    /// <summary> Mnemonic for value relation check query &lt; (less than).</summary>
    protected internal const System.String MNEMONIC_LT = "lt";

    /// <summary> Mnemonic for value relation check query &gt; (greater than).</summary>
    protected internal const System.String MNEMONIC_GT = "gt";

    /// <summary> Mnemonic for value relation check query &lt;= (less than or equal).</summary>
    protected internal const System.String MNEMONIC_LE = "le";

    /// <summary> Mnemonic for value relation check query &gt;= (greater than or 
    ///             equal).
    ///           </summary>
    protected internal const System.String MNEMONIC_GE = "ge";

    /// <summary> Mnemonic for value relation check query = (equal).</summary>
    protected internal const System.String MNEMONIC_EQ = "eq";

    /// <summary> Mnemonic for value relation check query != (not equal).</summary>
    protected internal const System.String MNEMONIC_NE = "ne";
}

/// <summary>
/// <code>lt</code>、<code>gt</code>を表すクラス。
/// </summary>
internal class ValueRelationCompareExclusive : ValueRelation
{
    /// <summary> If ascending, the left hand side is the first items and if
    ///           descending, the left hand side is the second items.
    ///           </summary>
    /// <param name="ascending">true to check the value relation with lt or le. false if gt or ge.</param>
    internal ValueRelationCompareExclusive(bool ascending): this(ascending, ascending?MNEMONIC_LT:MNEMONIC_GT)
    {
    }

    /// <summary>
    /// <p>比較の向きとエラー時に使用する演算子の名前を指定して初期化する。</p>
    /// </summary>
    /// <param name="mnemonic">エラー時に使用する演算子の名前。</param>
    /// <param name="ascending">true to check the value relation with lt or le. false if gt or ge.</param>
    protected internal ValueRelationCompareExclusive(bool ascending, System.String mnemonic)
    {
        m_ascending = ascending;
        m_mnemonic = mnemonic;
    }

    /// <exception cref="XPathDataModelException">送出していない。</exception>
    public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        System.Int32 xptid1 = v1.XPathPrimTypeId;
        System.Int32 xptid2 = v2.XPathPrimTypeId;
        // Two numerics go through numericCompare in the chosen direction; a numeric paired with a
        // non-numeric, on either side, matches no case below and ends in the error report.
        if (v1.IsNumeric())
        {
            if (v2.IsNumeric())
            {
                return AtomicNumericValue.numericCompare((AtomicNumericValue)v1, (AtomicNumericValue)v2, m_ascending)?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
            }
        }
        else
        {
            System.Int32 c;
            // Non-numeric values dispatch on the left type id, and each case takes only certain
            // right ids: 3 with 3 as booleans, 2 with 2 as strings, each of 8, 9 and 10 with the
            // same id as date-times, 47 and 48 each with the same id as durations, 18 with 18 as
            // AnyURI values, and mixed 2 and 18 through promotion.
            switch (xptid1)
            {
                case 3:
                    if (xptid2 == 3)
                    {
                        c = ((AtomicBooleanValue)v1).compareTo((AtomicBooleanValue)v2);
                        return (m_ascending?(c < 0): (c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                    }

                    break;

                case 2:
                    if (xptid2 == 18)
                    {
                        // An AnyURI right operand is promoted to a string and the call recurses
                        // into the string-with-string case; case 18 does the same for an AnyURI
                        // left operand.
                        v2 = ((AtomicAnyURIValue)v2).promoteToString();
                        return relate(v1, v2, context);
                    }

                    if (xptid2 == 2)
                    {
                        c = ((AtomicStringValue)v1).compareTo((AtomicStringValue)v2);
                        return (m_ascending?(c < 0):(c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                    }

                    break;

                case 8:
                case 9:
                case 10:
                    if (xptid1 == xptid2)
                    {
                        // The context's FallbackTimeZone is passed to compareTo, so the result can
                        // depend on that context setting.
                        c = ((AtomicDateTimeValue)v1).compareTo((AtomicDateTimeValue)v2, context.FallbackTimeZone);
                        return (m_ascending?(c < 0):(c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                    }

                    break;

                case 47:
                    if (xptid1 == xptid2)
                    {
                        // If the duration comparison throws XPathDataModelException, the relation
                        // answers FALSE instead of reporting an error.
                        try
                        {
                            c = ((AtomicYearMonthDurationValue)v1).compareTo((AtomicYearMonthDurationValue)v2);
                            return (m_ascending?(c < 0):(c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                        }
                        catch (XPathDataModelException)
                        {
                            return AtomicBooleanValue.FALSE;
                        }
                    }

                    break;

                case 48:
                    if (xptid1 == xptid2)
                    {
                        try
                        {
                            c = ((AtomicDayTimeDurationValue)v1).compareTo((AtomicDayTimeDurationValue)v2);
                            return (m_ascending?(c < 0):(c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                        }
                        catch (XPathDataModelException)
                        {
                            return AtomicBooleanValue.FALSE;
                        }
                    }

                    break;

                case 18:
                    if (xptid2 == 2)
                    {
                        v1 = ((AtomicAnyURIValue)v1).promoteToString();
                        return relate(v1, v2, context);
                    }
                    if (xptid2 == 18)
                    {
                        c = ((AtomicAnyURIValue)v1).compareTo((AtomicAnyURIValue)v2);
                        return (m_ascending?(c < 0):(c > 0))?AtomicBooleanValue.TRUE:AtomicBooleanValue.FALSE;
                    }

                    break;
            }
        }

        // Any pairing not handled above is reported as an invalid combination that carries both
        // values, and null is returned so the caller yields an empty sequence.
        XPathExprException ex = new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new System.String[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), null);
        ex.report(context);
        return null;
    }

    /// <summary>
    /// true makes relate answer whether v1 is less than v2 (c &lt; 0), false whether v1 is greater
    /// (c &gt; 0); equal values give false either way.
    /// </summary>
    private readonly bool m_ascending;
    /// <summary>
    /// Operator name put into the error report, so le and ge report their own names while running
    /// this class's comparison.
    /// </summary>
    private readonly System.String m_mnemonic;
}

/// <summary>
///  <code>le</code>、<code>ge</code>を表すクラス。
///  <p>逆向きの比較の結果に否定処理を行う。</p>
 /// <p>エラー発生時には結果を
/// <code>null</code>とする。</p>
/// </summary>
internal class ValueRelationCompareInclusive : ValueRelationCompareExclusive
{
    /// <summary> If ascending, the left hand side is the first items and if
    ///           descending, the left hand side is the second items.
    ///           </summary>
    /// <param name="ascending">true to check the value relation with lt or le. false if gt or ge.</param>
    internal ValueRelationCompareInclusive(bool ascending): base(!ascending, ascending?MNEMONIC_LE:MNEMONIC_GE)
    {
    }

    /// <exception cref="XPathExprException">送出しない。</exception>
    public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        // The base was built with the direction flipped, so it computes the opposite strict
        // relation and this negates it: for le with 3 and 5 the base asks 3 > 5, gets false and
        // returns true, and 5 and 5 also give true. A null from a reported error stays null.
        AtomicBooleanValue pred;
        if ((pred = base.relate(v1, v2, context)) != null)
        {
            return pred.negate();
        }

        return null;
    }
}

/// <summary>
/// <p><code>relexp_eq</code>を互換モードで処理するためのクラス。</p>
/// </summary>
internal class ValueRelationEquals2 : ValueRelationEquals
{
    internal ValueRelationEquals2(): base(true)
    {
    }

    public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        // Any XPathException thrown by the base equality test is caught, and the pair counts as
        // unequal (FALSE).
        try
        {
            return base.relate(v1, v2, context);
        }
        catch (XPathException)
        {
            return AtomicBooleanValue.FALSE;
        }
    }
}

/// <summary>
/// <code>relexp_ne</code>を表すクラス。
/// </summary>
internal sealed class ValueRelationNotEquals : ValueRelationEquals
{
    internal ValueRelationNotEquals(): base(MNEMONIC_NE)
    {
    }

    public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        // Negates the equality result that the base class computes under the ne mnemonic, so an
        // equal pair gives FALSE; a null from a reported error stays null.
        AtomicBooleanValue pred;
        if ((pred = base.relate(v1, v2, context)) != null)
        {
            return pred.negate();
        }

        return null;
    }
}

/// <summary>
/// <p><code>relexp_ne</code>を互換モードで処理するためのクラス。</p>
/// </summary>
internal class ValueRelationNotEquals2 : ValueRelationEquals
{
    internal ValueRelationNotEquals2(): base(MNEMONIC_NE, true)
    {
    }

    public override AtomicBooleanValue relate(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        // Counterpart of ValueRelationEquals2: the equality result is negated, and an
        // XPathException from the base test makes the pair count as not equal (TRUE).
        try
        {
            return base.relate(v1, v2, context).negate();
        }
        catch (XPathException)
        {
            return AtomicBooleanValue.TRUE;
        }
    }
}
}
