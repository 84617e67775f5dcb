/*
 * Implements the XPath name function with zero or one node argument. makeCallExpr passes the
 * argument as an item iterator expression, or null when there is none, and eval then falls back to
 * the context item. The first node obtained is asked for its Name, and its QName is returned as a
 * string. The result is the zero-length string when the node is missing or unnamed.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>NameFunction クラスは入力の名前を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  NameFunction クラスを新規作成。
    //----------------------------</summary>
    internal class NameFunction : XPathFunction
    {
        // func-name-speargs
        private static readonly String[] m_callSpec = { "node()?" };

        /// <summary>
        /// NameFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
		/// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  NameFunction() 新規作成。
        //----------------------------</summary>
        internal NameFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("name", baseNamespacePrefixMap, m_callSpec, 0, 1, corpus) {}

        /// <summary>
        /// 関数式オブジェクトを生成します.
        /// </summary>
        /// <param name="args">args</param>
        /// <param name="item">item</param>
        /// <returns>new NamespaceUriFunctionExpr(args.Length > 0 ? args[0].makeItemIteratorExpr() : null)を返します。</returns>
        //----------------------------<summary>
        // 20050530  makeCallExpr() を新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
        {
            // A null expression is how eval knows the call had no argument and should use the
            // context item.
            return new NamespaceUriFunctionExpr(args.Length > 0 ? args[0].makeItemIteratorExpr() : null);
        }

        private class NamespaceUriFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr ise;

            //----------------------------<summary>
            // 20050530  NamespaceUriFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal NamespaceUriFunctionExpr(ItemIteratorExpr ise) 
            { this.ise = ise; }

            //----------------------------<summary>
            // 20050530  NamespaceUriFunctionExpr.eval() 新規作成。
            //----------------------------</summary>
            public override ItemIterator eval(Item item, ExprContext context)
            {  
           // Sources are tried in order: first the argument, then the context item wrapped in a
           // NodeIterator. With neither, the result is the empty sequence rather than a string.
           ItemIterator iter; 

                if (ise != null)
                     iter = ise.eval(item, context);
                else if (item != null)
                    iter = new NodeIterator(item.toItemIterator(), context);
                else
                    return NullItemIterator.Instance;

                // Only the first item is read, and it is cast to Node.
                Node node = (Node)iter.next();

                if (node!=null)
                {   Name name = node.Name;
                    
                    if (name!=null)
                        return AtomicStringValue.stringValueOf(name.QName).toItemIterator();
                }

                // An empty argument sequence or a node without a Name gives the zero-length
                // string. The no-argument, no-context-item case above gives the empty sequence
                // instead.
                return AtomicStringValue.getEmpty(XPathPrimitiveType.STRING).toItemIterator();
            }
        } //  class NamespaceUriFunctionExpr
    }
}
