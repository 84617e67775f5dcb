/*
 * Nested helper types and factory methods that XBRLProcessor uses while it processes taxonomies
 * and instances. LinkProcessorThread runs one link processor on its own thread and keeps any
 * exception it throws so the code that started the thread can read it afterwards. The default
 * error, entity and taxonomy-set handlers give the processor a fallback for each of these roles:
 * console output, delegation to an optional resolver, and a null taxonomy set. A COM wrapper
 * forwards schema and linkbase IDs to a COM resolver. DefaultCompilerErrorHandler drops schema
 * compiler errors whose codes are on the ignore lists and passes the rest to the processor's
 * errHandler.
 */
#region Header

    using System;
    using System.IO;

    using Jaxp=Pelvitia.XML.XBRL.Jaxp;
    using Helper=Pelvitia.XML.XBRL.XWand.Helper;
    using Util=Pelvitia.XML.XBRL.XWand.Util;
    using Processor=Pelvitia.XML.XBRL.XWand.Processor;
    using ProcCommon=Pelvitia.XML.XBRL.XWand.Processor.Common;
    using Common=Pelvitia.XML.XBRL.XWand.Common;
    using Taxonomy=Pelvitia.XML.XBRL.XWand.Taxonomy;
    using Xsc=Pelvitia.XML.XBRL.Xsc;

#endregion

namespace Pelvitia.XML.XBRL.XWand.Processor
{
    /// <summary>
    /// XBRLプロセッサクラスです。
    /// </summary>
    public partial class XBRLProcessor
    {
        /// <summary>
        /// Runs one LinkProcessor's process call on a separate thread, using the taxonomy set and
        /// process information fixed at construction, and keeps a failure as state rather than
        /// letting it escape the thread.
        /// </summary>
        private class LinkProcessorThread: Util.ThreadClass
        {
            private XBRLProcessor enclosingInstance;
            private ProcCommon.LinkProcessor lbProc;
            private XWand.Taxonomy.TaxonomySet taxonomySet;
            private ProcCommon.ProcessInformation procInfo;

            /// <summary>
            /// Sets the owning processor, whose m_reportMessage flag Run reads before it reports
            /// progress.
            /// </summary>
            private void InitBlock(XBRLProcessor enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }

            /// <summary>
            /// 発生した例外を返します。
            /// </summary>
            /// <returns>発生した例外</returns>
            public virtual System.Exception Exception
            {
                // Stays null until Run catches an exception, so a null value after the thread ends
                // means process returned normally; read it only once the thread has finished.
                get
                {
                    return exception;
                }
            }

            public XBRLProcessor Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }

            /// <summary>
            /// Written only by Run's catch block, which replaces any earlier value.
            /// </summary>
            private System.Exception exception = null;

            /// <param name="enclosingInstance">親オブジェクト</param>
            /// <param name="lbProc">LinkProcessor</param>
            /// <param name="taxonomySet">XWand.Taxonomy.TaxonomySet</param>
            /// <param name="procInfo">ProcessInformation</param>
            public LinkProcessorThread(XBRLProcessor enclosingInstance, ProcCommon.LinkProcessor lbProc, XWand.Taxonomy.TaxonomySet taxonomySet, ProcCommon.ProcessInformation procInfo)
            {
                // The owner has to be stored before Run starts, because Run reads
                // Enclosing_Instance.m_reportMessage.
                InitBlock(enclosingInstance);
                this.lbProc = lbProc;
                this.taxonomySet = taxonomySet;
                this.procInfo = procInfo;
            }

            /// <summary>
            /// Entry point on the worker thread; any exception from the message report or from
            /// process ends up in the exception field and is not rethrown.
            /// </summary>
            public override void Run()
            {
                try
                {
                    // 対象ロールタイプ、プロセスを報告
                    if (Enclosing_Instance.m_reportMessage)
                    {
                        // Reports the processor name and its link type, boxed as Int16, through
                        // the processor's own ErrorHandler, and only when the owning processor has
                        // message reporting turned on.
                        Helper.XBRLErrorHandlerUtil.message(lbProc.ErrorHandler,
                  new XBRLProcessorException(4128
                                             , new String[]{lbProc.Name}
                                             , new object[] {(System.Int16) lbProc.LinkType}));
                    }
                // The actual work; if the message report above throws, this call is skipped and
                // that exception is the one recorded.
                lbProc.process(taxonomySet, procInfo);
                }
                catch (System.Exception e)
                {
                    // Storing the exception lets the starting thread inspect the failure; an
                    // exception left uncaught on a worker thread would not reach that code.
                    exception = e;
                }
            }
        }

        /// <summary>
        /// XBRLDataExceptionを作成します。
        /// </summary>
        /// <param name="code">エラーコード</param>
        /// <param name="repStrs">エラーメッセージを作成するための文字列</param>
        /// <param name="supObjs">補足情報を表すクラスのインスタンス</param>
        public XWand.Common.XBRLDataException createXBRLDataExceptionForDetailedMessage(int code, string[] repStrs, object[] supObjs)
        {
            // Wraps the code, replacement strings and supplementary objects in a new
            // XBRLDataException without throwing it; the caller decides whether to throw.
            return new XWand.Common.XBRLDataException(code, repStrs, supObjs);
        }

        /// <summary>
        ///
        /// <code>StreamSource</code>をシステムidで作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定された文字列を
        /// システムidプロパティとして保持します。
        ///
        /// </summary>
        /// <param name="systemId">システムid</param>
        /// <returns>生成された<code>StreamSource</code>のインスタンス</returns>
        public Jaxp.Transform.Stream.StreamSource createStreamSourceFromSystemId(System.String systemId)
        {
            // Each of the following factory methods returns a new object on every call and passes
            // its arguments straight to the matching constructor.
            return new Jaxp.Transform.Stream.StreamSource(systemId);
        }

        /// <summary>
        ///
        /// <code>StreamSource</code>を<code>Stream</code>で作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定されたストリームを
        /// 入力ストリームとして保持します。
        ///
        /// </summary>
        /// <param name="inStream">入力ストリーム</param>
        /// <returns>生成された<code>StreamSource</code>のインスタンス</returns>
        public Jaxp.Transform.Stream.StreamSource createStreamSourceFromStream(System.IO.Stream inStream)
        {
            // The stream is handed to the StreamSource as given, and nothing is read from it here.
            return new Jaxp.Transform.Stream.StreamSource(inStream);
        }

        /// <summary>
        ///
        /// <code>StreamSource</code>を
        /// <code>Stream</code>とシステムidで作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定されたストリームを
        /// 入力ストリームとして保持し、
        /// 第二引数に指定された文字列をシステムidとして保持します。
        ///
        /// </summary>
        /// <param name="inStream">入力ストリーム</param>
        /// <param name="systemId">システムid</param>
        /// <returns>生成された<code>StreamSource</code>のインスタンス</returns>
        public Jaxp.Transform.Stream.StreamSource createStreamSourceFromStreamWithSystemId(System.IO.Stream inStream, System.String systemId)
        {
            return new Jaxp.Transform.Stream.StreamSource(inStream, systemId);
        }

        /// <summary>
        ///
        /// <code>StreamResult</code>をシステムidで作成します。
        ///
        /// 新規に作成したオブジェクトは与えられたシステムidを
        /// システムid文字列として保持します。
        ///
        /// </summary>
        /// <param name="id">出力先のシステムid</param>
        /// <returns>生成された<code>StreamResult</code>のインスタンス</returns>
        public Jaxp.Transform.Stream.StreamResult createStreamResultFromSystemId(System.String id)
        {
            return new Jaxp.Transform.Stream.StreamResult(id);
        }

        /// <summary>
        ///
        /// <code>SAXResult</code>をシステムidで作成します。
        ///
        /// 新規に作成したオブジェクトは与えられたシステムidを
        /// システムid文字列として保持します。
        ///
        /// </summary>
        /// <param name="id">出力先のシステムid</param>
        /// <returns>生成された<code>SAXResult</code>のインスタンス</returns>
        public Jaxp.Transform.Sax.SAXResult createSAXResultFromSystemId(System.String id)
        {
            // Builds a SAX result from a system ID only; no handler is attached here.
            return new Jaxp.Transform.Sax.SAXResult(id);
        }

        /// <summary>
        ///
        /// <code>decimal</code>型の値から<code>BigDecimal</code>を作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定された<code>decimal</code>型の値が
        /// <code>BigDecimal</code>として保持されます。
        ///
        /// </summary>
        /// <param name="value"><code>decimal</code>型の値</param>
        /// <returns>生成された<code>BigDecimal</code>のインスタンス</returns>
        public XWand.Math.BigDecimal createBigDecimalFromDecimal(System.Decimal value)
        {
            return new XWand.Math.BigDecimal(value);
        }

        /// <summary>
        ///
        /// <code>double</code>型の値から<code>BigDecimal</code>を作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定された<code>double</code>型の値が
        /// <code>BigDecimal</code>として保持されます。
        ///
        /// </summary>
        /// <param name="d"><code>double</code>型の値</param>
        /// <returns>生成された<code>BigDecimal</code>のインスタンス</returns>
        public XWand.Math.BigDecimal createBigDecimalFromDouble(System.Double d)
        {
            // The double goes straight to the BigDecimal constructor, so whatever that constructor
            // does with the binary value of the double applies here.
            return new XWand.Math.BigDecimal(d);
        }

        /// <summary>
        ///
        /// 文字列から<code>BigDecimal</code>を作成します。
        ///
        /// 新規に作成したオブジェクトは第一引数に指定された文字列が
        /// <code>BigDecimal</code>として保持されます。
        /// 第一引数に指定された文字列が有効でない場合は例外をスローします。
        ///
        /// </summary>
        /// <param name="str">文字列</param>
        /// <throws>InvalidNumberException文字列が有効でない</throws>
        /// <returns>生成された<code>BigDecimal</code>のインスタンス</returns>
        public XWand.Math.BigDecimal createBigDecimalFromString(System.String str)
        {
            // Parsing and validation of the text happen inside the BigDecimal constructor.
            return new XWand.Math.BigDecimal(str);
        }


        /// <summary>
        /// 標準のエラーハンドラです。
        /// </summary>
        private class DefaultErrorHandler:XBRLErrorHandler
        {
            /// <summary>
            /// エラー発生時に呼びだされます。
            /// </summary>
            /// <param name="exception">エラー内容を問い合わせるための <code>ProcessorException</code>
            /// </param>
            ///
            public virtual void  error(XBRLProcessorException exception, ref bool throwFlag)
            {
                // Writes the message to standard error with a severity prefix and leaves throwFlag
                // as the caller passed it, as the other three methods do.
                System.Console.Error.WriteLine("[ERROR] " + exception.Message);
            }

            /// <summary>
            /// 致命的なエラー発生時に呼びだされます。
            /// </summary>
            /// <param name="exception">エラー内容を問い合わせるための
            /// <code>ProcessorException</code></param>
            ///
            public virtual void  fatalError(XBRLProcessorException exception, ref bool throwFlag)
            {
                // Same pattern with a FATAL ERROR prefix.
                System.Console.Error.WriteLine("[FATAL ERROR] " + exception.Message);
            }

            /// <summary>
            /// 警告発生時に呼びだされます。
            /// </summary>
            /// <param name="exception">エラー内容を問い合わせるための
            /// <code>ProcessorException</code></param>
            ///
            public virtual void  warning(XBRLProcessorException exception, ref bool throwFlag)
            {
                // Same pattern with a WARNING prefix.
                System.Console.Error.WriteLine("[WARNING] " + exception.Message);
            }

            /// <summary>
            /// 呼び出し時に呼びだされます。
            /// </summary>
            /// <param name="exception">エラー内容を問い合わせるための
            /// <code>ProcessorException</code></param>
            ///
            public virtual void message(XBRLProcessorException exception, ref bool throwFlag)
            {
                // Also receives informational notices, such as the link processor start report
                // from LinkProcessorThread.Run.
                System.Console.Error.WriteLine("[MESSAGE] " + exception.Message);
            }
        }

        /// <summary>
        /// Entity resolver that delegates to an optional wrapped resolver and rewrites the system
        /// ID of any result through Util.Utils.fixFileURL.
        /// </summary>
        private class DefaultEntityResolver:XBRLEntityResolver
        {
            public XBRLEntityResolver EntityResolver
            {
                get
                {
                    return m_xbrlEntityResolver;
                }

                // Setting the resolver to itself stores null instead, because resolveInputEntity
                // and resolveOutputEntity would otherwise keep calling themselves and recurse
                // without end.
                set
                {
                    if ((object)value == (object)this)
                        m_xbrlEntityResolver = null;
                    else
                        m_xbrlEntityResolver = value;
                }
            }

            /// <summary>
            /// Null means no resolver is wrapped, and both resolve methods then return null.
            /// </summary>
            private XBRLEntityResolver m_xbrlEntityResolver = null;

            /// <summary>
            /// IEのlLocalPathSensitivity対応の為
            /// assistEntityに渡すパスをfixFileURLを使って変換する
            /// </summary>
            public virtual Jaxp.Transform.Source resolveInputEntity(System.String namespace_Renamed, System.String sysId)
            {
                // Stays null when no resolver is wrapped, or when the wrapped resolver cannot
                // resolve the entity.
                Jaxp.Transform.Source input = null;
                if (m_xbrlEntityResolver != null)
                {
                    input = m_xbrlEntityResolver.resolveInputEntity(namespace_Renamed, sysId);
                    // Only the system ID of a non-null result is rewritten, on the same object the
                    // wrapped resolver returned.
                    if (input != null)
                        input.SystemId = Util.Utils.fixFileURL(input.SystemId);
                }
                return input;
            }

            /// <summary>
            /// IEのlLocalPathSensitivity対応の為
            /// assistEntityに渡すパスをfixFileURLを使って変換する
            /// </summary>
            public virtual Jaxp.Transform.Result resolveOutputEntity(System.String namespace_Renamed, System.String sysId)
            {
                // Mirrors resolveInputEntity for output targets: null without a wrapped resolver
                // or result, otherwise the result with its SystemId passed through fixFileURL.
                Jaxp.Transform.Result output = null;
                if (m_xbrlEntityResolver != null)
                {
                    output = m_xbrlEntityResolver.resolveOutputEntity(namespace_Renamed, sysId);
                    if (output != null)
                        output.SystemId = Util.Utils.fixFileURL(output.SystemId);
                }

                return output;
            }
        }

        /// <summary>
        /// 標準のTaxonomy.TaxonomySet解決ツールです。
        /// </summary>
        private class DefaultTaxonomySetResolver:TaxonomySetResolver
        {
            //   常にnullを返します。
            //
            //  @param xsSysIds スキーマのシステムID配列
            //  @param lbSysIds リンクベースのシステムID配列
            public virtual XWand.Taxonomy.TaxonomySet resolve(System.String[] xsSysIds, System.String[] lbSysIds)
            {
                // Returns null whatever IDs are passed; the caller has to handle a null taxonomy
                // set.
                return null;
            }
        }

        /// <summary>
        /// COM用Taxonomy.TaxonomySetResolver ラッパークラスです。
        /// </summary>
        private class TaxonomySetResolverForCOMWrapper:XBRLProcessor.DefaultTaxonomySetResolver
        {
            /// <summary>
            /// The COM-side resolver that collects IDs and builds the taxonomy set.
            /// </summary>
            private TaxonomySetResolverForCOM resolver;

            public TaxonomySetResolverForCOMWrapper(TaxonomySetResolverForCOM resolver)
            {
                this.resolver = resolver;
            }

            public TaxonomySetResolverForCOM TaxonomySetResolverForCOM
            {
                get
                {
                    return resolver;
                }
            }

            //   Taxonomy.TaxonomySetインスタンスを返します。
            //
            //  @param xsSysIds スキーマのシステムID配列
            //  @param lbSysIds リンクベースのシステムID配列
            public override XWand.Taxonomy.TaxonomySet resolve(System.String[] xsSysIds, System.String[] lbSysIds)
            {
                // Both arrays must be non-null, since their Length is read directly; empty arrays
                // add nothing.
                int len = xsSysIds.Length;
                for (int i = 0; i < len; i++)
                {
                    // Schema IDs are all appended before any linkbase ID, each in array order; for
                    // example, two schema IDs and one linkbase ID lead to AppendSysId twice,
                    // AppendLbId once, then one resolve call.
                    resolver.AppendSysId(xsSysIds[i]);
                }
                len = lbSysIds.Length;
                for (int i = 0; i < len; i++)
                {
                    resolver.AppendLbId(lbSysIds[i]);
                }

                // The returned set, which may be null, comes from the COM resolver after it has
                // received every ID in this call.
                return resolver.resolve();
            }
        } // end of TaxonomySetResolverForCOMWrapper


        /// <summary>
        /// シェイマコンパイラエラーハンドラです。
        /// </summary>
        private class DefaultCompilerErrorHandler : Pelvitia.XML.XBRL.Xsc.SchemaCompilerErrorHandler
        {
            /// <summary>
            ///
            /// 警告
            ///
            /// </summary>
            private const short TYPE_WARNING = 2;

            /// <summary>
            ///
            /// エラー
            ///
            /// </summary>
            private const short TYPE_ERROR = 3;

            /// <summary>
            /// Owner whose errHandler receives the warnings and errors passed on by
            /// reportSchemaCompilerError.
            /// </summary>
            private XBRLProcessor enclosingInstance;

            /// <summary>
            /// コンストラクタです。
            /// 親のオブジェクトへの参照を取得します。
            /// </summary>
            /// <param name="enclosingInstance">親オブジェクト</param>
            public DefaultCompilerErrorHandler(XBRLProcessor enclosingInstance)
            {
                // Must run before any compiler callback, because reportSchemaCompilerError reaches
                // errHandler through Enclosing_Instance.
                InitBlock(enclosingInstance);
            }

            private void InitBlock(XBRLProcessor enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }

            public XBRLProcessor Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }

            /// <summary>
            /// 警告発生時のイベントです。
            /// </summary>
            /// <param name="exc">シェイマコンパイラで発生した
            /// 警告の情報を保持する<code>SchemaCompilerException</code>のインスタンス</param>
            public virtual void warning(Pelvitia.XML.XBRL.Xsc.SchemaCompilerException exc)
            {
                // Warnings are passed on without filtering, unlike error.
                reportSchemaCompilerError(exc, TYPE_WARNING);
            }

            /// <summary>
            /// エラー発生時のイベントです。
            /// </summary>
            /// <param name="exc">シェイマコンパイラで発生した
            /// エラーの情報を保持する<code>SchemaCompilerException</code>のインスタンス</param>
            public virtual void error(Pelvitia.XML.XBRL.Xsc.SchemaCompilerException exc)
            {

                // 無視対象コードをチェック
                for (int i = 0; i < IGNORE_XSC_ERROR_CODES.Length; i++)
                {
                    // Codes in IGNORE_XSC_ERROR_CODES are dropped without any report; one match is
                    // enough to return.
                    int code = IGNORE_XSC_ERROR_CODES[i];
                    if(exc.Code == code)
                    {
                        return;
                    }
                }

                // A second filter applies only when the compiler error wraps an XmlException whose
                // inner exception is an FjParseException; in that case the parser's own code is
                // checked against IGNORE_XML_ERROR_CODES.
                if(exc.Exception is System.Xml.XmlException)
                {
                     System.Xml.XmlException xe = (System.Xml.XmlException)exc.Exception;
                     if(xe.InnerException is Xmlschema.Parser.FjParseException)
                     {
                         Xmlschema.Parser.FjParseException fe = (Xmlschema.Parser.FjParseException)xe.InnerException;

                         // 無視対象コードをチェック
                         for (int i = 0; i < IGNORE_XML_ERROR_CODES.Length; i++)
                         {
                            // A parser code on the list ends the method silently, just as a listed
                            // compiler code does.
                            int code = IGNORE_XML_ERROR_CODES[i];
                            if(fe.Code == code)
                            {
                                return;
                            }
                         }
                     }
                }

                // Reached only when neither ignore list matched, for example an error whose
                // wrapped exception is not an XmlException and whose compiler code is not listed.
                reportSchemaCompilerError(exc, TYPE_ERROR);
            }

            /// <summary>
            /// 致命的なエラー発生時のイベントです。
            /// </summary>
            /// <param name="exc">シェイマコンパイラで発生した
            /// 致命的なエラーの情報を保持する<code>SchemaCompilerException</code>のインスタンス</param>
            public virtual void fatalError(Pelvitia.XML.XBRL.Xsc.SchemaCompilerException exc)
            {
            }

            /// <summary>
            /// スキーマコンパイルのエラーを報告します。
            /// </summary>
            /// <param name="sce">シェイマコンパイラで発生した
            /// エラーの情報を保持する<code>SchemaCompilerException</code>のインスタンス</param>
            ///	@throws XBRLProcessorException エラー発生時にthrowFlagがfalse
            /// （<code>XBRLErrorHandler</code>の<code>warning</code>および<code>error</code>呼出し時）
            private void reportSchemaCompilerError(Pelvitia.XML.XBRL.Xsc.SchemaCompilerException sce, short type)
            {
                // The locator is optional, and every position field keeps a default when it is
                // absent.
                Pelvitia.XML.XBRL.Xsc.Common.Locator loc = sce.Locator;
                System.String publicId = null;
                System.String systemId = null;
                // Minus one for the line and column, together with null public and system IDs,
                // means no position is known.
                int lineNumber = - 1;
                int columnNumber = - 1;
                if (loc != null)
                {
                    publicId = loc.PublicId;
                    systemId = loc.SystemId;
                    lineNumber = loc.LineNumber;
                    columnNumber = loc.ColumnNumber;
                }
                // Wraps the compiler message and the original exception, as a supplementary
                // object, into one processor exception that carries the source position.
                XBRLProcessorException pe = new XBRLProcessorException(12595, new String[]{sce.Message}, new Object[]{sce}, publicId, systemId, lineNumber, columnNumber);

                try
                {
                    // Only the warning and error types are routed; any other type value produces
                    // no report.
                    switch (type)
                    {

                        case TYPE_WARNING:
                            Helper.XBRLErrorHandlerUtil.warning(Enclosing_Instance.errHandler, pe);
                            break;

                        case TYPE_ERROR:
                            Helper.XBRLErrorHandlerUtil.error(Enclosing_Instance.errHandler, pe);
                            break;
                    }
                }
                catch (XBRLProcessorException)
                {
                    // When the error handler utility throws a processor exception, the original
                    // SchemaCompilerException is thrown in its place, so the schema compiler's
                    // caller sees the compiler's own exception type.
                    throw sce;
                }
            }
        }
    }
}
