using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>MonthFromDateFunction クラスは入力する date から月を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MonthFromDateFunction クラスを新規作成。
    //----------------------------</summary>
    internal sealed class MonthFromDateFunction : MonthFromDateTimeFunction
    {
        // func-month-from-date-speargs // 6.3.7
        private static readonly String[] m_callSpec = { "xs:date?" };

        /// <summary>
        /// MonthFromDateFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        /// <param name="corpus">corpus</param> 
        //----------------------------<summary>
        // 20050530  MonthFromDateFunction() 新規作成。
        //----------------------------</summary>
        internal MonthFromDateFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("month-from-date", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus) {}
    }
}
