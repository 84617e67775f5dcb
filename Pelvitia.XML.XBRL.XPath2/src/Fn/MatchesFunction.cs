/*
 * Implements the two- or three-argument XPath matches function. makeCallExpr wraps the input,
 * pattern and optional flags as string expressions in a MatchesFunctionExpr. Its eval evaluates
 * them in that order, substitutes defaults for empty values, compiles the pattern with the shared
 * regex engine and reports whether the input matches. Flag parsing comes from the inherited
 * parseOptions. A pattern the engine rejects is reported through the context as an invalid regular
 * expression.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// <para>MatchesFunction クラスは matches 関数クラスです. </para>
    /// </summary>
    //----------------------------<summary>
    // 20050530  MatchesFunction クラスを新規作成。
    //----------------------------</summary>
    internal sealed class MatchesFunction : RegexFunction
    {
        /// <summary>
        /// Parameter types in argument order; the base constructor's 2 and 3 make the flags
        /// argument optional.
        /// </summary>
        private static readonly String[] m_callSpec = {"xs:string?", "xs:string", "xs:string"};

        /// <summary>
        /// MatchesFunction の新規インスタンスを初期化します可.<para>
        /// </para>
        /// </summary>
        /// <param name="baseNamespacePrefixMap">出力テーブルのコピー元となる Static Context.</param>
        //----------------------------<summary>
        // 20050530  MatchesFunction を新規作成。
        //----------------------------</summary>
        internal MatchesFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus)
            : base("matches", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus) {}

        /// <summary>関数式オブジェクトを生成します.</summary>
        //----------------------------<summary>
        // 20050530  MatchesFunction 新規作成。
        //----------------------------</summary>
        protected internal override ConvertibleExpr makeCallExpr(
            ConvertibleExpr[] args, Item item)
        {
            // With only two arguments the flags slot gets LiteralExpr.EMPTY, so eval always has
            // three expressions to evaluate.
            return new MatchesFunctionExpr(
                args[0].makeStringExpr(), args[1].makeStringExpr(),
                args.Length>2 ? args[2].makeStringExpr() : LiteralExpr.EMPTY
            );
        }

        private class MatchesFunctionExpr : ConvertibleBooleanExpr
        {
            private readonly StringExpr inputStringExpr;
            private readonly StringExpr patternStringExpr;
            private readonly StringExpr flagsStringExpr;
            /// <summary>
            /// Static, so every MatchesFunctionExpr shares the one engine taken from the schema
            /// corpus's simple type validator.
            /// </summary>
            private static RegexEngine regexEngine =
                VanillaSchema.SchemaCorpus.SimpleTypeValidator.RegexEngine;

            //----------------------------<summary>
            // 20050530  MatchesFunctionExpr() 新規作成。
            //----------------------------</summary>
            internal MatchesFunctionExpr(StringExpr se1,StringExpr se2,StringExpr se3)
            {   inputStringExpr = se1;
                patternStringExpr = se2;
                flagsStringExpr =se3;
            }

            //----------------------------<summary>
            // 20050530  MatchesFunctionExpr.eval() 新規作成.
            //----------------------------</summary>
            public override AtomicBooleanValue eval(Item item, ExprContext context)
            {
                AtomicStringValue inputValue = inputStringExpr.eval(item, context);

                // An empty input sequence is treated as the zero-length string, so matches((),
                // "^$") is tested against "".
                if (inputValue==null)
                    inputValue = AtomicStringValue.getEmpty(XPathPrimitiveType.STRING);

                AtomicStringValue patternValue = patternStringExpr.eval(item, context);

                // An empty pattern sequence returns true at once, before the flags are evaluated
                // or anything is compiled.
                if (patternValue==null)
                    return AtomicBooleanValue.TRUE;            

                AtomicStringValue flagsValue = flagsStringExpr.eval(item, context);

                if (flagsValue==null)
                    flagsValue = AtomicStringValue.getEmpty(XPathPrimitiveType.STRING);

                // Flags are parsed before the pattern is compiled, because the compiled regex is
                // built with the resulting options.
                RegexOptions options = parseOptions(flagsValue, context);
                Regex regex;

                try
                {   regex = regexEngine.compile(patternValue.StringValue, 1,  options);
                }
                catch (SchemaValidatorException e)
                {   // フレーズ 'pattern' が、正規表現の文法に一致しません。

                   // The pattern text becomes the message argument and the pattern value the
                   // offending item, with the engine's exception kept as the cause.
                   XPathFuncException fe = new XPathFuncException(
                        XPathExprException.INVALID_REGEXP,
                        new string[] { patternValue.StringValue },
                        patternValue.toItemIterator(),
                        e);

                    fe.report(context);
                    // Reached only if report returns; this value carries no match result.
                    return AtomicBooleanValue.TRUE; // dummy
                }

                return (regex.matches(inputValue.StringValue)) ?
                    AtomicBooleanValue.TRUE : AtomicBooleanValue.FALSE; // 正規表現に合致した場合は true を返します。 
            }
        }
    }
}
