using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>MinutesFromTimeFunction クラスは入力する time から分を抜き出し返却する処理を行います。</para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MinutesFromTimeFunction クラスを新規作成。
    //----------------------------</summary>
    internal sealed class MinutesFromTimeFunction : MinutesFromDateTimeFunction
    {
        // func-minutes-from-time-speargs // 
        private static readonly String[] m_callSpec = { "xs:time?" };

        /// <summary>
        /// MinutesFromTimeFunction の新規インスタンスを初期化します。
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
		/// <param name="corpus">corpus</param>
        //----------------------------<summary>
        // 20050530  MinutesFromTimeFunction() 新規作成。
        //----------------------------</summary>
        internal MinutesFromTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("minutes-from-time", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus) {}
    }
}
