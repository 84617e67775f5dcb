using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>MonthsFromDurationFunction クラスは入力する duration から月を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MonthsFromDurationFunction クラスを新規作成。
    //----------------------------</summary>
    internal class MonthsFromDurationFunction : XPathFunction
    {
        // func-months-from-duration-speargs // 
        private static readonly String[] m_callSpec = { "xs:yearMonthDuration?" };

        /// <summary>
        /// MonthsFromDurationFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
		/// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MonthsFromDurationFunction() 新規作成。
        //----------------------------</summary>
        internal MonthsFromDurationFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("months-from-duration", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) {}

        //----------------------------<summary>
        // 20050530  makeCallExpr() を新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            // Wraps the single yearMonthDuration argument.
            return new MonthsFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// Evaluates to the months component of a yearMonthDuration.
        /// </summary>
        private class MonthsFromDurationFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  MonthsFromDurationFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal MonthsFromDurationFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            //----------------------------<summary>
            // 20050530  MonthsFromDurationFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                // Only the first item is read.
                ItemIterator iter = ise.eval(theItem, context);

                // the checking that there is no more than one item is done
                // when processing the Substitution List
                AtomicYearMonthDurationValue item = (AtomicYearMonthDurationValue)iter.next();

                // Months is the remainder after whole years, e.g. P1Y3M gives 3, not 15.
                if (item != null)
                    return AtomicIntegerValue.valueOf(item.Months).toItemIterator();

                // An empty argument yields an empty sequence.
                return NullItemIterator.Instance;
            }
        }  // MonthsFromDurationFunctionExpr
    }
}
