using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    // 以下、"nn.nn..." という文番号は XPath 2.0 の関数の定義 
    // (XPath 2.0 Functions And Operators None Editor's Draft 23 May 2005) の記述。

    /// <summary>
    /// <para>MonthFromDateTimeFunction クラスは入力する dateTime から月を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MonthFromDateTimeFunction クラスを新規作成。
    //----------------------------</summary>
    internal class MonthFromDateTimeFunction : XPathFunction
    {
        // func-month-from-dateTime-speargs // 6.3.7
        private static readonly String[] m_callSpec = { "xs:dateTime?" };

        /// <summary>
        /// MonthFromDateTimeFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MonthFromDateTimeFunction() 新規作成。
        //----------------------------</summary>
        internal MonthFromDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("month-from-dateTime", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) {}

        /// <summary>
        /// MonthFromDateTimeFunction の新規インスタンスを初期化します。
        /// 可変引数スタイルです。
        /// </summary>
        /// <param name="nameOfFunction">nameOfFunction</param>
        /// <param name="callSpec">callSpec</param>
        /// <param name="minArity">minArity</param>
        /// <param name="maxArity">maxArity</param>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MonthFromDateTimeFunction() 新規作成。
        //----------------------------</summary>
        protected internal MonthFromDateTimeFunction(
            String nameOfFunction, String[] callSpec, int minArity, int maxArity,
            ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base(nameOfFunction, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus) {}

        /// <summary>
        /// 式オブジェクトを生成します.
        /// </summary>
        /// <param name="args">args</param>
        /// <param name="exprItem">exprItem</param>
        /// <returns>new MonthFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr())を返します。</returns> 
        //----------------------------<summary>
        // 20050530  makeCallExpr() を新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            // Also used by month-from-date through the protected constructor with an xs:date
            // signature.
            return new MonthFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// Evaluates to the month of a date or dateTime, or to an empty sequence.
        /// </summary>
        private class MonthFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  MonthFromDateTimeFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal MonthFromDateTimeFunctionExpr(ItemIteratorExpr ise)
            {
                this.ise = ise;
            }

            //----------------------------<summary>
            // 20050530  MonthFromDateTimeFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                ItemIterator iter = ise.eval(theItem, context);

                // The cast assumes the call-spec already typed the item; date and dateTime share
                // this class.
                AtomicDateTimeValue item = (AtomicDateTimeValue)iter.next();

                if (item != null)
                {   // check that there is no more than one item
                    // The second item is fetched only to advance the iterator; its value is
                    // discarded.
                    iter.next();

                    // Gives the month number, e.g. 2005-06-03 yields 6.
                    return AtomicIntegerValue.valueOf(item.Month).toItemIterator();
                }

                // An empty argument yields an empty sequence.
                return NullItemIterator.Instance;
            }
        } //MonthFromDateTimeFunctionExpr
    }
}
