/*
 * Shared core of the XPath max and min functions. The constructor fixes the direction from the
 * function name. MaxMinFunctionExpr walks the argument sequence keeping the current winner, and
 * relate decides for each pair whether the newer item replaces it. relate compares only like
 * pairs: numbers, booleans, strings and anyURI (anyURI is promoted to string when mixed with a
 * string), matching date, dateTime or time types, and matching duration types. Any other pair is
 * reported as an invalid argument type. Subclasses supply makeCallExpr and pass themselves as the
 * func used for these comparisons.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    // 以下、"nn.nn..." という文番号は XPath 2.0 の関数の定義 (XPath 2.0
    // Functions And Operators None Editor's Draft 23 May 2005) の記述。

    /// <summary>
    /// <para>MaxMinFunctionBase クラスは関数型共通の動作を行うクラスです。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050603  MaxMinFunctionBase() 新規作成。
    //----------------------------</summary>
    internal abstract class MaxMinFunctionBase : CollationAwareFunction
    {
        // func-max-speargs、func-min-speargs
        private static readonly String[] m_callSpec = {"xs:anyAtomicType*","xs:string"};
        /// <summary>
        /// True for "max" and false for any other name; it flips every comparison in relate so the
        /// same loop finds either extreme.
        /// </summary>
        private readonly bool m_ascending;

        /// <summary>
        /// MaxMinFunctionBase の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="baseNamespacePrefixMap">baseNamespacePrefixMap</param>
		/// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050603  MaxMinFunctionBase() 新規作成。
        //----------------------------</summary>
        internal MaxMinFunctionBase(
			String name, ExprNamespacePrefixMap baseNamespacePrefixMap,SchemaCorpus corpus)
            : base(name, baseNamespacePrefixMap, m_callSpec,1,2, corpus )
        {
            // Exact, case-sensitive match, so only the name "max" selects ascending mode.
            m_ascending = "max".Equals(name);
        }

        /// <summary>
        /// atの値の比較を行います。
        /// </summary>
        /// <param name="v1">第一引数の要素アトム</param>
        /// <param name="v2">第二引数の要素アトム</param>
        /// <param name="context">コンテクスト情報</param>
        /// <returns>比較結果を返します。比較できない場合は null を返します。</returns>
        //----------------------------<summary>
        // 20050603  relate() 新規作成。
        //----------------------------</summary>
        protected internal virtual AtomicBooleanValue relate(
            AtomicValue v1,AtomicValue v2, ExprContext context )
        {
            // relate answers whether v2 should replace v1. It returns TRUE when v1 is below v2 in
            // max mode or above it in min mode, and FALSE otherwise, so a tie keeps v1.
            int v1tid = v1.XPathPrimTypeId;
            int v2tid = v2.XPathPrimTypeId;

            // A numeric v1 is compared only with a numeric v2, with the direction flag handed to
            // numericCompare; a numeric paired with any other type skips the switch and falls
            // through to the error report below.
            if (v1.IsNumeric())
            {   if (v2.IsNumeric())
                {   if (!AtomicNumericValue.numericCompare(
                        (AtomicNumericValue)v1, (AtomicNumericValue)v2, m_ascending))
                        return AtomicBooleanValue.FALSE;

                    return AtomicBooleanValue.TRUE;
                }
            }
            else
                switch (v1tid)
                {   case XPathPrimitiveType.BOOLEAN :
                        if (v2tid ==XPathPrimitiveType.BOOLEAN)
                        {   int booleanRelationship = ((AtomicBooleanValue)v1).compareTo((AtomicBooleanValue)v2);

                            // The direction flag picks which sign counts, so a zero result,
                            // meaning equal values, is FALSE in both modes and the earlier value
                            // stays.
                            if (!(m_ascending ?  booleanRelationship < 0	: booleanRelationship > 0))
                                return AtomicBooleanValue.FALSE;

                            return AtomicBooleanValue.TRUE;
                        }
                        break;
                    case XPathPrimitiveType.STRING :
                        switch (v2tid)
                        {   case XPathPrimitiveType.ANY_URI :
                                v2 = (((AtomicAnyURIValue)v2)).promoteToString();
                                // The promoted pair is re-dispatched through relate so it reaches
                                // the string-to-string case.
                                return relate(v1, v2, context);
                            case XPathPrimitiveType.STRING :
                                int stringRelationship = ((AtomicStringValue)v1).compareTo((AtomicStringValue)v2);

                                if (!(m_ascending ? stringRelationship < 0 : stringRelationship > 0 ))
                                    return AtomicBooleanValue.FALSE;

                                return AtomicBooleanValue.TRUE;
                        }
                        break;
                    case XPathPrimitiveType.DATE :
                    case XPathPrimitiveType.DATE_TIME :
                    case XPathPrimitiveType.TIME :
                        // Date, dateTime and time values compare only with the same type, so a
                        // date paired with a dateTime reaches the error report; the context's
                        // fallback time zone is passed to the comparison.
                        if (v2tid ==v1tid)
                        {   int comparison = ((AtomicDateTimeValue)v1).compareTo(
                                (AtomicDateTimeValue)v2,context.FallbackTimeZone );

                            // 条件  : (m_ascending && comparison < O )||(!m_ascending && comparison > O ).
                            if (!(m_ascending ? comparison < 0 : comparison > 0 ))
                                return AtomicBooleanValue.FALSE;

                            return AtomicBooleanValue.TRUE;
                        }
                        break;
                    // If comparing the two durations throws XPathDataModelException, the answer is
                    // FALSE: the current value is kept and no error is reported.
                    case XPathPrimitiveType.YEAR_MONTH_DURATION :
                        if (v2tid == v1tid)
                        {   try
                            {   int comparison = ((AtomicYearMonthDurationValue)v1).compareTo((AtomicYearMonthDurationValue)v2);

                                return  (m_ascending ? comparison < 0 : comparison > 0 ) ?
                                  AtomicBooleanValue.TRUE : AtomicBooleanValue.FALSE;
                            }
                            catch(XPathDataModelException)
                            {   return AtomicBooleanValue.FALSE;
                            }
                        }
                        break;
                    // Same handling as the year-month case: a failed comparison yields FALSE
                    // instead of an error.
                    case XPathPrimitiveType.DAY_TIME_DURATION :
                        if (v2tid == v1tid)
                        {   try
                            {   int comparison = ((AtomicDayTimeDurationValue)v1).compareTo((AtomicDayTimeDurationValue)v2);

                                return (m_ascending ? comparison < 0 : comparison > 0 ) ?
                                    AtomicBooleanValue.TRUE : AtomicBooleanValue.FALSE;
                            }
                            catch(XPathDataModelException)
                            {
                                return AtomicBooleanValue.FALSE;
                            }
                        }
                        break;
                    // An anyURI v1 is promoted to string and retried when v2 is a string, and
                    // compared directly against another anyURI.
                    case XPathPrimitiveType.ANY_URI :	// 17.1.3
                        if (v2tid == XPathPrimitiveType.STRING )
                        {   v1 = ((AtomicAnyURIValue)v1).promoteToString();
                            return relate(v1, v2, context);
                        }

                        if (v2tid == XPathPrimitiveType.ANY_URI )
                        {   int comparison = ((AtomicAnyURIValue)v1).compareTo((AtomicAnyURIValue)v2);

                            if (!(m_ascending ? comparison < 0 : comparison > 0 ))
                                return AtomicBooleanValue.FALSE;

                            return AtomicBooleanValue.TRUE;
                        }                        
                        break;
                }

            // ExceptionCode.FuncArgIncomparable : 24 : 
            // 関数 '{0}' の引数中の {1} の項目を比較することができません。
            // arg1 = m_name.LocalPart, arg2 = m_name.Namespace 
            XPathFuncException fe = new XPathFuncException(
                XPathExprException.INVALID_ARGUMENT_TYPE,
                new string[] { m_name.LocalPart,m_name.Namespace},
                new ArrayItemIterator(new Item[]{v1,v2}), null
            );
            // The message carries the function's local name and namespace, and the iterator holds
            // the two values that could not be compared.
            fe.report(context);

            // A null result tells MaxMinFunctionExpr.eval to stop and return the empty sequence.
            return null; // dummy
        }

        /// <summary>
        /// <para>MaxMinFunctionExpr クラスは関数の定義を行うクラスです。</para>
        /// </summary>
        //----------------------------<summary>
        // 20050603  MaxMinFunctionExpr() 新規作成。
        //----------------------------</summary>
        protected internal class MaxMinFunctionExpr : ConvertibleItemIteratorExpr
        {
            /// <summary>
            /// ise yields the sequence to search, se the collation argument, and func the max or
            /// min instance whose relate and direction are used.
            /// </summary>
            private readonly ItemIteratorExpr ise;
            private readonly StringExpr se;
            private readonly MaxMinFunctionBase func;

            /// <summary>
            /// MaxMinFunctionExpr の新規インスタンスを初期化します可.
            /// </summary>
            /// <param name="ise">第一引数</param>
            /// <param name="se">第二引数</param>
            /// <param name="func">func</param>
            //----------------------------<summary>
            // 20050603  MaxMinFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal MaxMinFunctionExpr(ItemIteratorExpr ise,StringExpr se,MaxMinFunctionBase func)
            {   this.ise = ise;
                this.se = se;
                this.func = func;
            }

            //----------------------------<summary>
            // 20050603  MaxMinFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item item, ExprContext context)
            {
                // The collation argument is evaluated and checked before the sequence is read.
                checkCollation(se.eval(item, context), context);

                ItemIterator origIter = ise.eval(item, context);

                AtomicValue val, curMax = null;

                // Each item is cast to AtomicValue. For max over (3, 7, 5): curMax starts at 3;
                // relate(3,7) is TRUE, so curMax becomes 7; relate(7,5) is FALSE, so 7 is
                // returned. In min mode the same input keeps 3.
                while ((val = (AtomicValue)origIter.next()) != null)
                    if (curMax == null)
                        curMax = val;
                    else
                    {   AtomicBooleanValue relationship = func.relate(curMax, val, context);

                        // The whole sequence is abandoned on the first incomparable pair.
                        if (relationship == null)
                            return NullItemIterator.Instance;

                        if (relationship.booleanValue())
                            curMax = val;
                    }

                // An empty input leaves curMax null and gives the empty sequence; a single item is
                // returned without any comparison.
                return curMax == null ? (ItemIterator) NullItemIterator.Instance : curMax.toItemIterator();
            }
        }  // class MaxMinFunctionExpr
    } // MaxMinFunctionBase   
} // Pelvitia.XML.XBRL.XPath2.Fn 
