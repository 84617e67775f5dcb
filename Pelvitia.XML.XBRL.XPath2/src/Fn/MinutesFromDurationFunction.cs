using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>MinutesFromDurationFunction クラスは入力する duration から分を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MinutesFromDurationFunction クラスを新規作成。
    //----------------------------</summary>
    internal class MinutesFromDurationFunction : XPathFunction
    {
        // func-minutes-from-duration-speargs // 6.3.12
        private static readonly String[] m_callSpec = { "xs:dayTimeDuration?" };

        /// <summary>
        /// MinutesFromDurationFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MinutesFromDurationFunction() を新規作成。
        //----------------------------</summary>
        internal MinutesFromDurationFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
            base("minutes-from-duration", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) {}

        /// <summary>
        /// 関数式オブジェクトを生成します.
        /// </summary>
        /// <param name="args">args</param>
        /// <param name="exprItem">exprItem</param>
        /// <returns>new MinutesFromDurationFunctionExpr(args[0].makeItemIteratorExpr())を返します。</returns>
        //----------------------------<summary>
        // 20050530  makeCallExpr() を新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            // Wraps the single argument; there is no optional second argument.
            return new MinutesFromDurationFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// Evaluates to the minutes field of a dayTimeDuration, or to an empty sequence.
        /// </summary>
        private class MinutesFromDurationFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  MinutesFromDurationFunctionExpr() を新規作成。
            //----------------------------</summary>
            internal MinutesFromDurationFunctionExpr(ItemIteratorExpr ise)
            { this.ise = ise; }

            //----------------------------<summary>
            // 20050530  MinutesFromDurationFunctionExpr.eval() を新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                // The iterator is read once; any later items are left unread.
                ItemIterator iter = ise.eval(theItem, context);

                // the checking that there is no more than one item is done
                // when processing the Substitution List
                AtomicDayTimeDurationValue item =
                    (AtomicDayTimeDurationValue)iter.next();

                // Minutes is the minute part of the duration, not its total length, e.g. PT2H30M
                // gives 30.
                if (item != null)
                    return
                        AtomicIntegerValue.valueOf(item.Minutes).
                        toItemIterator();

                // An empty argument yields an empty sequence.
                return NullItemIterator.Instance;
            }
        } //MinutesFromDurationFunctionExpr
    }
}
