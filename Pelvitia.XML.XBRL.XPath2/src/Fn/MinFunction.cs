using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.XPath2.DM;
using XPathPrimitiveType = Pelvitia.XML.XBRL.XPath2.DM.XPathPrimitiveType;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    // 以下、"nn.nn..." という文番号は XPath 2.0 の関数の定義 
    // (XPath 2.0 Functions And Operators None Editor's Draft 23 May 2005) の記述。

    /// <summary>
    /// MinFunction は minクラスです.
    /// </summary>
    //----------------------------<summary>
    // 20050603  MinFunction クラスを新規作成。
    //----------------------------</summary>
    internal class MinFunction : MaxMinFunctionBase
    {
        /// <summary>
        /// MinFunction の新規インスタンスを初期化します可.
        /// </summary>
        /// <param name="baseNamespacePrefixMap">
        /// 出力テーブルのコピー元となる Static Context.
        /// </param>
		/// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050603  MinFunction() 新規作成。
        //----------------------------</summary>
        internal MinFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,SchemaCorpus corpus )
            : base("min", baseNamespacePrefixMap, corpus)
        {}  // コンストラクタ

        /// <summary>
        /// 関数式オブジェクトを生成します。
        /// </summary>
        /// <param name="args">最小値･最大値を求めたい相対パス式または述語式.</param>
        /// <param name="item">項目.</param>
        /// <returns>new MaxMinFunctionExpr(
        /// 		args[0].makeItemIteratorExpr(),
        /// 		args.Length > 1 ? args[1].makeStringExpr() : m_defaultCollation,
        /// 		this)</returns>
        //----------------------------<summary>
        // 20050603  makeCallExpr() 新規作成。
        // 20090320  makeCallExpr() 修正。返却値を先に作成していたのを直した。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
        {
            // Identical to max apart from the name "min", which turns the base class's comparison
            // direction around.
            return new MaxMinFunctionExpr(
                args[0].makeItemIteratorExpr(),
                args.Length > 1 ? args[1].makeStringExpr() : m_defaultCollation, this);
        }
    }   // MinFunction
} // Pelvitia.XML.XBRL.XPath2.Fn
