/*
 * Implements namespace-uri-for-prefix: it looks the given prefix up in the given element's
 * namespace prefix map and returns the bound URI as a string. eval reads the element first and
 * evaluates the prefix only when an element is present. An absent or zero-length prefix resolves
 * to the default namespace, or to the zero-length string when none is declared. A non-empty prefix
 * with no binding yields the empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
using NamespacePrefixMap = Pelvitia.XML.XBRL.XPath2.DM.NamespacePrefixMap;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>NamespaceUriForPrefixFunction クラスは要素に対する名前空間の URI を返す処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  NamespaceUriForPrefixFunction クラスを新規作成。
    //----------------------------</summary>
    internal class NamespaceUriForPrefixFunction : XPathFunction
    {
        // func-namespace-uri-for-prefix-speargs
        private static readonly String[] m_callSpec = { "xs:string?", "element()" };

        /// <summary>
        /// NamespaceUriForPrefixFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  NamespaceUriForPrefixFunction() 新規作成。
        //----------------------------</summary>
        internal NamespaceUriForPrefixFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("namespace-uri-for-prefix", baseNamespacePrefixMap, m_callSpec, 2, 2, corpus)
        {}

        /// <summary>
        /// 関数式オブジェクトを生成します。
        /// </summary>
        /// <param name="args">args</param>
        /// <param name="item">item</param>
        /// <returns>new NamespaceUriForPrefixFunctionExpr(
        /// args[0].makeStringExpr(), args[1].makeItemIteratorExpr())</returns>
        //----------------------------<summary>
        // 20050530  makeCallExpr() 新規作成。
        // 20090320  makeCallExpr() 修正。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
        {
            // The constructor declares arity two to two, and both arguments are indexed here
            // without a length check.
            return new NamespaceUriForPrefixFunctionExpr(args[0].makeStringExpr(), args[1].makeItemIteratorExpr());
        }

        private class NamespaceUriForPrefixFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly StringExpr se;
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  NamespaceUriForPrefixFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal NamespaceUriForPrefixFunctionExpr(StringExpr se,
                ItemIteratorExpr ise) 
            {   this.se = se; 
                this.ise = ise;
            }

            //----------------------------<summary>
            // 20050530  NamespaceUriForPrefixFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item item, ExprContext context)
            {   ItemIterator iter = ise.eval(item,context);  

                // Only the first item is read and cast to Node. An empty element argument returns
                // the empty sequence before the prefix expression is ever evaluated.
                Node node = (Node)iter.next();

                if (node==null)
                    return NullItemIterator.Instance;

                NamespacePrefixMap nsmap = node.NamespacePrefixMap;
                AtomicStringValue asv = se.eval(item, context);
                String namespaceUri;

                // namespaceUri first holds the prefix text and is then overwritten with the lookup
                // result. Example: prefix "" on an element with no default namespace gives "".
                if (asv == null || (namespaceUri = asv.StringValue).Length==0)
                {   if ((namespaceUri = nsmap.DefaultNamespace)==null)
                        namespaceUri = "";
                }
                else
                {   namespaceUri = nsmap.getNamespace(namespaceUri);

                    // A prefix with no binding in the element's map gives the empty sequence
                    // rather than the zero-length string.
                    if (namespaceUri==null)
                        return NullItemIterator.Instance;
                }

                return AtomicStringValue.stringValueOf(namespaceUri).toItemIterator();
            }
        } // NamespaceUriForPrefixFunctionExpr
    }
}
