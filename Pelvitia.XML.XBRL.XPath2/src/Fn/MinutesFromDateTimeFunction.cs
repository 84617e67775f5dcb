using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    // 以下、"nn.nn..." という文番号は XPath 2.0 の関数の定義 
    // (XPath 2.0 Functions And Operators None Editor's Draft 23 May 2005) の記述。

    /// <summary>
    /// <para>MinutesFromDateTimeFunction クラスは入力する dateTime から分を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MinutesFromDateTimeFunction クラスを新規作成。
    //----------------------------</summary>
    internal class MinutesFromDateTimeFunction : XPathFunction
    {
        // func-minutes-from-dateTime-speargs // 6.3.7
        private static readonly String[] m_callSpec = { "xs:dateTime?" };

        /// <summary>
        /// MinutesFromDateTimeFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MinutesFromDateTimeFunction() 新規作成。
        //----------------------------</summary>
        internal MinutesFromDateTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("minutes-from-dateTime", baseNamespacePrefixMap, m_callSpec, 1, 1, corpus) {}

        /// <summary>
        /// MinutesFromDateTimeFunction の新規インスタンスを初期化します。
        /// パラメータが変数処理です。
        /// </summary>
        /// <param name="nameOfFunction">nameOfFunction</param>
        /// <param name="callSpec">callSpec</param>
        /// <param name="minArity">minArity</param>
        /// <param name="maxArity">maxArity</param>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MinutesFromDateTimeFunction() 新規作成。
        //----------------------------</summary>
        protected internal MinutesFromDateTimeFunction(
            String nameOfFunction, String[] callSpec, int minArity, int maxArity,
            ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base(nameOfFunction, baseNamespacePrefixMap, callSpec, minArity, maxArity, corpus) {}

        /// <summary>式オブジェクトを生成します.</summary>
        //----------------------------<summary>
        // 20050530  makeCallExpr() を新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
        {
            // The argument is read as an item sequence so an empty value can be seen and an empty
            // result returned.
            return new MinutesFromDateTimeFunctionExpr(args[0].makeItemIteratorExpr());
        }

        /// <summary>
        /// Also serves minutes-from-time through the protected constructor, so the cast below must
        /// accept time values too.
        /// </summary>
        private class MinutesFromDateTimeFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  MinutesFromDateTimeFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal MinutesFromDateTimeFunctionExpr(ItemIteratorExpr ise)
            { this.ise = ise; }

            //----------------------------<summary>
            // 20050530  MinutesFromDateTimeFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item theItem, ExprContext context)
            {
                ItemIterator iter = ise.eval(theItem, context);

                // The cast assumes the call-spec check already typed the item; time and dateTime
                // share this class.
                AtomicDateTimeValue item = (AtomicDateTimeValue)iter.next();

                if (item != null)
                {   // check that there is no more than one item
                    // The second item is fetched only to advance the iterator; its value is
                    // discarded.
                    iter.next();

                    // Returns the minute field only, e.g. 10:45:00 gives 45.
                    return AtomicIntegerValue.valueOf(item.Minute).toItemIterator();
                }

                // An empty argument yields an empty sequence.
                return NullItemIterator.Instance;
            }
        }
    }
}
