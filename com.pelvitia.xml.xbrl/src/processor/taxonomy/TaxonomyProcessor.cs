/*
 * Loads XBRL taxonomy schemas, and the linkbases they reference, into an in-memory XBRLDocument,
 * and writes a taxonomy or linkbase from that model back out as XML. The public loadTaxonomy turns
 * each Source into a DOM resource. The private overload then sets up an XLinkProcessor and runs
 * processTaxonomy on each schema. processTaxonomy registers element declarations, follows
 * linkbaseRef links through loadLinkbase and recurses into xs:import targets through
 * embedSchemaImports. After that, processLinks runs every enabled linkbase processor over the
 * distinct schemas. During one load, xlProc, the docSet parse cache and two per-call checker
 * tables stop repeat work, and the finally block resets the shared state. The property setters
 * pass their settings on to the five built-in linkbase processors and the helper, which the
 * constructor must already have created.
 */
using System;
using System.Collections;

using System.Xml;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.processor.common;
using com.pelvitia.xml.xbrl.util;

using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Jaxp;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Sax;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;

using Pelvitia.XML.XLink.Dataset;
using Locator = Pelvitia.XML.XLink.Dataset.Locator;
using Pelvitia.XML.XLink.Processor;

using SAXException = org.xml.sax.SAXException;
using Tuple = com.pelvitia.xml.xbrl.datamodel.core.Tuple;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
    /// <summary>
    ///
    /// タクソノミ作業を行うクラスです。
    /// 
    /// </summary>
    public sealed class TaxonomyProcessor : XLinkMessageReporter {

        /// <summary>
        ///
        /// リソースバンドルを示します。
        /// 
        /// </summary>
        internal static ResourceBundle res;

        /// <summary>
        ///
        /// balanceAttributeの値の集合を示します。
        /// 
        /// </summary>
        static private Hashtable balanceSet;

        /// <summary>
        ///
        /// リンク名と文字列の集合を示します。
        /// 
        /// </summary>
        static private Hashtable linkNameSet;

        /// <summary>
        ///
        /// XLinkプロセッサについて説明します。
        /// 
        /// </summary>
        private XLinkProcessor xlProc;

        /// <summary>
        ///
        /// パーサについて説明します。
        /// 
        /// </summary>
        private DocumentBuilder parser;

        /// <summary>
        ///
        /// トランスフォーマについて説明します。
        /// 
        /// </summary>
        private Transformer transformer;

        /// <summary>
        ///
        /// リンクベースプロセッサの集合を示します。
        /// 
        /// </summary>
        private ArrayList lbProcList;

        /// <summary>
        ///
        /// 文書の集合を示します。
        /// 
        /// </summary>
        private Hashtable docSet;

        /// <summary>
        ///
        /// インスタンスDOM資源を示します。
        /// 
        /// </summary>
        private DOMResource insDomRes;

        /// <summary>
        ///
        /// プレゼンテーションリンクベースプロセッサを示します。
        /// 
        /// </summary>
        private PresentationLinkbaseProcessor plProc;

        /// <summary>
        ///
        /// 計算リンクベースプロセッサを示します。
        /// 
        /// </summary>
        private CalculationLinkbaseProcessor clProc;

        /// <summary>
        ///
        /// 定義リンクベースプロセッサを示します。
        /// 
        /// </summary>
        private DefinitionLinkbaseProcessor dlProc;

        /// <summary>
        ///
        /// ラベルリンクベースプロセッサを示します。
        /// 
        /// </summary>
        private LabelLinkbaseProcessor llProc;

        /// <summary>
        ///
        /// 参照リンクベースプロセッサを示します。
        /// 
        /// </summary>
        private ReferenceLinkbaseProcessor rlProc;

        /// <summary>
        ///
        /// XBRLヘルパを示します。
        /// 
        /// </summary>
        private XBRLHelper xbrlHelper;
        
        /// <summary>
        ///
        /// エラーハンドラを示します。
        /// 
        /// </summary>
        private XBRLErrorHandler errHandler;

        /// <summary>
        ///
        /// locator要素の代わりにcomplexarc要素からスキーマを捕捉する処理であることを示します。
        /// デフォルトはfalseです。
        /// 
        /// </summary>
        private bool compCArc;

        /// <summary>
        ///
        /// Looseモードであるかどうかを示します。
        /// デフォルトはfalseです。
        /// 
        /// </summary>
        private bool looseMode;

        /// <summary>
        ///
        /// スキップするタクソノミファイルの集合を示します。
        /// 
        /// </summary>
        private ArrayList skipFileList;

        /// <summary>
        ///
        /// ドキュメンテーションを示します。
        /// 
        /// </summary>
        private System.Text.StringBuilder documentation;

        /// <summary>
        ///
        /// 新しく作成された<code>TaxonomyProcessor</code>を初期化します。
        /// 
        /// </summary>
        static TaxonomyProcessor() {
            // The bundle is loaded once for the class, and its strings label the built-in linkbase
            // kinds in progress messages and in saveTaxonomy.
            res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.processor.mes.Res");
            // Used only as a membership test for the balance attribute: "credit" and "debit" pass,
            // and any other non-empty value is fatal.
            balanceSet = new Hashtable();
            balanceSet["credit"] = "credit";
            balanceSet["debit"] = "debit";
            // Maps a processor's Name to a localized display label for messages; names not in this
            // table are shown as they are.
            linkNameSet = new Hashtable();
            linkNameSet["presentation"] = res.getString("presentation");
            linkNameSet["calculation"] = res.getString("calculation");
            linkNameSet["definition"] = res.getString("definition");
            linkNameSet["label"] = res.getString("label");
            linkNameSet["reference"] = res.getString("reference");
        }

        /// <summary>
        ///  エラーハンドラを設定します。
        /// </summary>
        ///
        /// <value>  新しいエラーハンドラです。 
        /// </value>
        public XBRLErrorHandler XBRLErrorHandler {
            // The handler goes only to the five built-in processors and the helper; processors
            // added through addLinkbaseProcessor keep their own. This class also reports its own
            // progress and errors through errHandler.
            set {
                errHandler = value;
                plProc.ErrorHandler = errHandler;
                clProc.ErrorHandler = errHandler;
                dlProc.ErrorHandler = errHandler;
                llProc.ErrorHandler = errHandler;
                rlProc.ErrorHandler = errHandler;
                xbrlHelper.ErrorHandler = errHandler;
            }
        }

        /// <summary>
        ///  プレゼンテーションリンクベース処理の挙動を示すフラグを設定します。
        /// プレゼンテーションリンクベースを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はtaxonomyにあるプレゼンテーションリンクベースを解析します。デフォルトはfalseです。
        /// </value>
        public bool PresentationLinkEnabled {
            set {
                // Enabling puts the built-in processor into lbProcList and disabling takes it out.
                // The list order is the order in which loadLinkbase offers documents and
                // processLinks runs processors, so the order of enabling matters.
                setLinkEnabled(plProc, value);
            }
        }

        /// <summary>
        ///  計算リンクベース処理の挙動を示すフラグを設定します。
        /// 計算リンクベースを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はtaxonomyにある標準計算リンクベースを解析します。デフォルトはfalseです。
        /// </value>
        public bool CalculationLinkEnabled {
            set {
                // Same add-or-remove behaviour as the other flags, applied to the calculation
                // processor.
                setLinkEnabled(clProc, value);
            }
        }

        /// <summary>
        ///  定義リンクベース処理の挙動を示すフラグを設定します。
        /// 定義リンクベースを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はtaxonomyにある定義リンクベースを解析します。デフォルトはfalseです。
        /// </value>
        public bool DefinitionLinkEnabled {
            set {
                // Same add-or-remove behaviour, applied to the definition processor.
                setLinkEnabled(dlProc, value);
            }
        }

        /// <summary>
        ///  ラベルリンクベース処理の挙動を示すフラグを設定します。
        /// ラベルリンクベースを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はtaxonomyにあるラベルリンクベースを解析します。デフォルトはfalseです。
        /// </value>
        public bool LabelLinkEnabled {
            set {
                // Same add-or-remove behaviour, applied to the label processor.
                setLinkEnabled(llProc, value);
            }
        }

        /// <summary>
        ///  参照リンクベース処理の挙動を示すフラグを設定します。
        /// 参照リンクベースを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はtaxonomyにある参照リンクベースを解析します。デフォルトはfalseです。
        /// </value>
        public bool ReferenceLinkEnabled {
            set {
                // Same add-or-remove behaviour, applied to the reference processor.
                setLinkEnabled(rlProc, value);
            }
        }

        /// <summary>
        ///  Looseモードの挙動を示すフラグを設定します。
        /// Looseモードを扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合は解析対象のXBRLインスタンスをIDに対して正当性を緩くした状態で挙動させます。
        /// デフォルトはfalseです。
        /// </value>
        public bool LooseMode {
            set {
                // The stored flag later chooses the XLink id-mode property ("loose" or "strict")
                // in loadTaxonomy; the five built-in processors receive it directly here.
                looseMode = value;
                plProc.LooseMode = looseMode;
                clProc.LooseMode = looseMode;
                dlProc.LooseMode = looseMode;
                llProc.LooseMode = looseMode;
                rlProc.LooseMode = looseMode;
            }
        }

        /// <summary>
        ///  compCArc有効化の設定を行います。
        /// compCArcとして取扱う場合はtrueを設定します。
        /// </summary>
        ///
        /// <value>  trueの場合はlocator要素の代わりにcomplexarc要素からスキーマを捕捉する処理となります。デフォルトはfalseです。
        /// </value>
        public bool CompCArc {
            set {
                // Stored and pushed to the five built-in processors only; this class does not read
                // compCArc anywhere else.
                compCArc = value;
                plProc.CompCArc = compCArc;
                clProc.CompCArc = compCArc;
                dlProc.CompCArc = compCArc;
                llProc.CompCArc = compCArc;
                rlProc.CompCArc = compCArc;
            }
        }

        /// <summary>
        ///  DocumentBuilder処理系を設定します。
        /// </summary>
        ///
        /// <value>  新しいDocumentBuilder処理系です。 
        /// </value>
        public DocumentBuilder Parser {
            set {
                // A parser must be set before loading, because loadLinkbase calls
                // parser.newDocument, getDocument calls parser.parse, and loadTaxonomy hands it to
                // the XLink processor as a property.
                parser = value;
                plProc.Parser = value;
                clProc.Parser = value;
                dlProc.Parser = value;
                llProc.Parser = value;
                rlProc.Parser = value;
                xbrlHelper.Parser = value;
            }
        }

        /// <summary>
        ///  Transformer処理系を設定します。
        /// </summary>
        ///
        /// <value>  新しいTransformer処理系です。 
        /// </value>
        public Transformer Transformer {
            set {
                // This class keeps the field but uses the transformer only by handing it to the
                // helper.
                transformer = value;
                xbrlHelper.Transformer = value;
            }
        }

        /// <summary>
        ///
        /// スキップするタクソノミファイルの集合を設定します。
        /// 
        /// </summary>
        /// <value>  新しいスキップするタクソノミファイルの集合です。 
        /// </value>
        public ArrayList SkipFileList {
            set {
                // The list reference is stored as given, not copied. embedSchemaImports checks it
                // with Contains against the file-name part of each import's schemaLocation.
                skipFileList = value;
            }
        }

        /// <summary>
        ///
        /// インスタンスDOMリソースを設定します。
        /// 
        /// </summary>
        /// <value>  新しいインスタンスDOMリソースです。 
        /// </value>
        public DOMResource Instance {
            set {
                // When non-null, loadTaxonomy also follows this instance's linkbaseRefs and
                // records them under a new InstanceInformation. The value stays set for later
                // loads until it is replaced.
                insDomRes = value;
            }
        }

        /// <summary>
        ///
        /// このインスタンスが保持するリンクベースプロセッサ数を返します。
        /// 
        /// </summary>
        /// <value>  リンクベースプロセッサ数。
        /// </value>
        public int LinkbaseProcessorCount {
            get {
                // Counts every processor in lbProcList: enabled built-in ones and ones added
                // through addLinkbaseProcessor.
                return lbProcList.Count;
            }
        }

        /// <summary>
        ///
        /// 新規にTaxonomyProcessorインスタンスを生成します。
        /// 
        /// </summary>
        public TaxonomyProcessor() {
            // The built-in processors are created here but not enabled. lbProcList starts empty,
            // so no linkbase is processed until a flag is set or a processor is added. errHandler,
            // parser and transformer stay null until their setters run.
            documentation = new System.Text.StringBuilder();
            skipFileList = new ArrayList();
            lbProcList = new ArrayList();
            plProc = new PresentationLinkbaseProcessor();
            clProc = new CalculationLinkbaseProcessor();
            dlProc = new DefinitionLinkbaseProcessor();
            llProc = new LabelLinkbaseProcessor();
            rlProc = new ReferenceLinkbaseProcessor();
            docSet = new Hashtable();
            xbrlHelper = new XBRLHelper();
        }

        /// <summary>
        ///
        /// プレゼンテーションリンクベース処理が有効であるかどうかを返します。
        /// 
        /// </summary>
        ///
        /// <returns> true がある場合
        /// </returns>
        public bool isPresentationLinkEnabled() {
            // "Enabled" means the processor is currently in lbProcList, so removeLinkbaseProcessor
            // on this instance also makes the result false.
            return lbProcList.Contains(plProc);
        }

        /// <summary>
        ///
        /// 計算リンクベース処理が有効であるかどうかを返します。
        /// 
        /// </summary>
        ///
        /// <returns> true がある場合
        /// </returns>
        public bool isCalculationLinkEnabled() {
            return lbProcList.Contains(clProc);
        }

        /// <summary>
        ///
        /// 定義リンクベース処理が有効であるかどうかを返します。
        /// 
        /// </summary>
        ///
        /// <returns> true がある場合
        /// </returns>
        public bool isDefinitionLinkEnabled() {
            return lbProcList.Contains(dlProc);
        }

        /// <summary>
        ///
        /// ラベルリンクベース処理が有効であるかどうかを返します。
        /// 
        /// </summary>
        ///
        /// <returns> true がある場合
        /// </returns>
        public bool isLabelLinkEnabled() {
            return lbProcList.Contains(llProc);
        }

        /// <summary>
        ///
        /// 参照リンクベース処理が有効であるかどうかを返します。
        /// 
        /// </summary>
        ///
        /// <returns> true がある場合
        /// </returns>
        public bool isReferenceLinkEnabled() {
            return lbProcList.Contains(rlProc);
        }

        /// <summary>
        ///
        /// リンクベース処理を有効または解除します。
        /// 
        /// </summary>
        private void setLinkEnabled(LinkbaseProcessor lbProc, bool flg) {
            // true（有効）を指定された場合
            if (flg) {
                // 新しい場合追加する
                if (!lbProcList.Contains(lbProc)) {
                    // The Contains check keeps each processor in the list at most once, so it is
                    // never offered a linkbase or run twice.
                    lbProcList.Add(lbProc);
                }
                // false（無効）の場合
            } else {
                // Remove on a processor that is not in the list leaves the list unchanged.
                lbProcList.Remove(lbProc);
            }
        }

        /// <summary>
        ///
        /// タクソノミをロードします。
        /// 
        /// </summary>
        ///
        /// <param name="taxDomRess"> ロードするタクソノミのDOM資源
        /// </param>
        ///
        /// <returns> XBRL文書（メモリ上のXBRL文書モデル）
        /// </returns>
        private XBRLDocument loadTaxonomy(DOMResource[] taxDomRess) {
            // Stays null only if a failure occurs before the model is created; otherwise the
            // filled model is returned.
            XBRLDocument xbrlDoc = null;
            try {
                // A fresh XLinkProcessor for each load keeps the XLink data set from one load out
                // of the next. The id-mode property follows looseMode.
                xlProc = new XLinkProcessor();
                if(looseMode)
                    xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "loose");
                else
                    xlProc.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "strict");
            	
                xlProc.setProperty("http://www.pelvitia.com/xml/xlink/parser", parser);
                // With this object as reporter, XLink problems come back through pushMessage and
                // go to errHandler.
                xlProc.MessageReporter = this;

                xbrlDoc = new XBRLDocumentImpl();
                // taxChecker maps targetNamespace to the schema's DOMResource, and lbChecker maps
                // "systemId^role" to the system id. Both are local, so each load starts with
                // nothing marked as seen.
                Hashtable taxChecker = new Hashtable();
                Hashtable lbChecker = new Hashtable();

                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_01, null, null));

                // Each given schema is processed in input order; schemas reached through xs:import
                // are processed inside these calls by recursion.
                for (int i = 0; i < taxDomRess.Length; i++) {
                    DOMResource domRes = taxDomRess[i];
                    XmlDocument doc = domRes.Document;
                    string sysId = domRes.SystemId;
                    processTaxonomy(xbrlDoc, taxChecker, lbChecker, doc, sysId);
                }
                // The instance's linkbaseRefs are followed after all schemas, and lbChecker still
                // holds their entries, so a linkbase a schema already loaded under the same role
                // is not loaded again here.
                if (insDomRes != null) {
                    XmlDocument doc = insDomRes.Document;
                    string sysId = insDomRes.SystemId;
                    InstanceInformation insInfo = xbrlDoc.createInstanceInformation();
                    insInfo.SystemId = sysId;
                    xbrlDoc.InstanceInformation = insInfo;
                    loadLinkbase(lbChecker, insInfo, doc, sysId);
                }
                // The array is rebuilt from taxChecker so that processLinks sees one resource per
                // target namespace, including imported schemas. When two inputs share a namespace,
                // only the first one kept appears. The order follows Hashtable enumeration, not
                // input order.
                taxDomRess = new DOMResource[taxChecker.Count];
                int j = 0;
                foreach (DictionaryEntry entry in taxChecker) {
                    taxDomRess[j++] = (DOMResource)entry.Value;
                }
                processLinks(xbrlDoc, taxDomRess);

                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_02, null, null));
            } catch (XBRLDataException e) {
                String[] parm1 = { e.Message };
                Object[] parm2 = { e };
                // A data-model failure becomes a fatal load error through the helper, with the
                // exception passed along as the related object.
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X00_INSTANCE_LOAD_FAILED, parm1, parm2);
            } finally {
                // This cleanup runs on success and on failure. Dropping xlProc and clearing the
                // docSet cache means the next load parses again. Each processor still in
                // lbProcList is cleared of the linkbases it was given during this load.
                xlProc = null;
                docSet.Clear();
                for (int i = 0; i < lbProcList.Count; i++) {
                    LinkbaseProcessor lbProc = (LinkbaseProcessor)lbProcList[i];
                    lbProc.clear();
                }
            }
            return xbrlDoc;
        }

        /// <summary>
        ///
        /// タクソノミをロードします。
        /// 
        /// </summary>
        ///
        /// <param name="taxSources"> ロードするタクソノミのソース資源
        /// </param>
        ///
        /// <returns> XBRL文書（メモリ上のXBRL文書モデル）
        /// </returns>
        public XBRLDocument loadTaxonomy(Source[] taxSources) {
            // Each Source becomes a DOMResource through the helper, keeping the array order,
            // before the shared load runs.
            DOMResource[] taxDomRess = new DOMResource[taxSources.Length];
            for (int i = 0; i < taxSources.Length; i++) {
                Source src = taxSources[i];
                taxDomRess[i] = xbrlHelper.getDOMResource(src);
            }
            return loadTaxonomy(taxDomRess);
        }

        /// <summary>
        ///
        /// タクソノミを保存します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc">  タクソノミのXBRL文書（メモリ上のXBRL文書モデル） 
        /// </param>
        ///
        /// <param name="taxInfo">  保存対象のタクソノミの文書情報 
        /// </param>
        ///
        /// <param name="result">  結果 
        /// </param>
        public void saveTaxonomy(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo, Result result) {
            Object[] parm;
            // A system id is required both to identify the schema and as the default output target
            // when result is null; an empty id is fatal.
            if ((taxInfo.SystemId == null) || (taxInfo.SystemId.Length == 0)) {
                Object[] parm1 = { taxInfo };
                parm = parm1;
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X03_XBRLDOCUMENT_HAS_NO_SCHEMAFILE, null, parm);
            }

            // The taxonomy information must belong to this model; otherwise the call is fatal
            // before any output begins.
            if (!xbrlDoc.containsTaxonomyInformation(taxInfo)) {
                String[] parm2 = { taxInfo.SystemId };
                String[] parmStr = parm2;
                Object[] parm1 = { taxInfo };
                parm = parm1;
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X05_XBRLDOCUMENT_DOES_NOT_CONTAIN_SCHEMA, parmStr, parm);
            }

            try {
                String[] parm2 = { taxInfo.SystemId };
                String[] parm3 = parm2;
                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_05, parm3, null));
                // The reader produces the schema from the model as SAX events. Wrapping it in a
                // SAXSource lets the helper's outputXML serialize it to the result.
                TaxonomyReaderBase reader = new XMLSchemaReader(xbrlDoc, taxInfo);
                Source src = new SAXSource(reader);
                reader.XBRLErrorHandler = errHandler;
                // With no result given, output goes to a stream at the taxonomy's own system id.
                if (result == null) {
                    result = new StreamResult(taxInfo.SystemId);
                }
                xbrlHelper.outputXML(src, result);
            } catch (Exception e) {
                // The XBRLProcessorException behind a failure is found either in a SAXException
                // thrown directly or in one nested one level inside the thrown exception.
                SAXException se = null;
                if (e is SAXException) {
                    se = (SAXException) e;
                } else if ((e.InnerException != null) && 
                (e.InnerException is SAXException)) {
                    se = (SAXException) e.InnerException;
                }
                // If an XBRLProcessorException is found, it is reported as fatal and rethrown in
                // place of the wrapper; any other failure is rethrown unchanged.
                if (se != null && se.InnerException != null &&
                    se.InnerException is XBRLProcessorException) {
                    XBRLProcessorException pe = (XBRLProcessorException) se.InnerException;
                    XBRLErrorHandlerUtil.fatalError(errHandler, pe);
                    throw pe;
                }
                throw e;
            }
        }

        /// <summary>
        ///
        /// リンクベースを保存します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc">  リンクベースのXBRL文書（メモリ上のXBRL文書モデル） 
        /// </param>
        ///
        /// <param name="lbInfo">  保存対象のリンクベースの文書情報 
        /// </param>
        ///
        /// <param name="result">  結果 
        /// </param>
        public void saveTaxonomy(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo, Result result) {
            // The linkbase's kind is not stored on lbInfo itself; it comes from which of the owner
            // document's lists holds it.
            DocumentInformation docInfo = lbInfo.OwnerDocumentInformation;
            Object[] parm;
            // An empty system id is fatal, for the same reason as for taxonomies: it is also the
            // default output target.
            if ((lbInfo.SystemId == null) || (lbInfo.SystemId.Length == 0)) {
                Object[] parm1 = { lbInfo };
                parm = parm1;
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X04_XBRLDOCUMENT_HAS_NO_LINKBASEFILE, null, parm);
            }
            try {
                TaxonomyReaderBase reader = null;
                // The lists are checked in this order: presentation, calculation, definition,
                // label, reference. The first list that holds lbInfo chooses both the progress
                // label and the reader type.
                if (docInfo.containsPresentationLinkbaseInformation(lbInfo)) {
                    String[] parm3 = { res.getString("presentation"), lbInfo.SystemId };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_04, parm3, null));
                    reader = new PresentationLinkbaseReader(xbrlDoc, lbInfo);
                } else if (docInfo.containsCalculationLinkbaseInformation(lbInfo)) {
                    String[] parm3 = { res.getString("calculation"), lbInfo.SystemId };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_04, parm3, null));
                    reader = new CalculationLinkbaseReader(xbrlDoc, lbInfo);
                } else if (docInfo.containsDefinitionLinkbaseInformation(lbInfo)) {
                    String[] parm3 = { res.getString("definition"), lbInfo.SystemId };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_04, parm3, null));
                    reader = new DefinitionLinkbaseReader(xbrlDoc, lbInfo);
                } else if (docInfo.containsLabelLinkbaseInformation(lbInfo)) {
                    String[] parm3 = { res.getString("label"), lbInfo.SystemId };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_04, parm3, null));
                    reader = new LabelLinkbaseReader(xbrlDoc, lbInfo);
                } else if (docInfo.containsReferenceLinkbaseInformation(lbInfo)) {
                    String[] parm3 = { res.getString("reference"), lbInfo.SystemId };
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_04, parm3, null));
                    reader = new ReferenceLinkbaseReader(xbrlDoc, lbInfo);
                } else {
                    // lbInfo is in none of the owner's five lists, so there is no reader for it
                    // and the save cannot continue.
                    String[] parm2 = { lbInfo.SystemId, docInfo.SystemId };
                    String[] parmStr = parm2;
                    Object[] parm1 = { lbInfo };
                    parm = parm1;
                    xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X18_XBRLDOCUMENT_DOES_NOT_CONTAIN_LINKBASE, parmStr, parm);
                }
                reader.XBRLErrorHandler = errHandler;
                Source src = new SAXSource(reader);
                // With no result given, the linkbase is written to a stream at its own system id.
                if (result == null) {
                    result = new StreamResult(lbInfo.SystemId);
                }
                xbrlHelper.outputXML(src, result);
            } catch (Exception e) {
                // Failures are unwrapped the same way as in the taxonomy overload, so an
                // XBRLProcessorException carried inside a SAXException reaches the caller
                // directly.
                SAXException se = null;
                if (e is SAXException) {
                    se = (SAXException) e;
                } else if ((e.InnerException != null) && 
                (e.InnerException is SAXException)) {
                    se = (SAXException) e.InnerException;
                }
                if (se != null && se.InnerException != null &&
                    se.InnerException is XBRLProcessorException) {
                    XBRLProcessorException pe =
                    (XBRLProcessorException) se.InnerException;
                    XBRLErrorHandlerUtil.fatalError(errHandler, pe);
                    throw pe;
                }
                throw e;
            }
        }

        /// <summary>
        ///
        /// タクソノミを処理します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc"> XBRL文書（メモリ上のXBRL文書モデル）
        /// </param>
        ///
        /// <param name="taxChecker"> タクソノミチェッカー
        /// </param>
        ///
        /// <param name="lbChecker"> リンクベースチェッカー
        /// </param>
        ///
        /// <param name="taxDoc"> タクソノミのXMLドキュメント
        /// </param>
        ///
        /// <param name="sysId"> XMLドキュメントのシステム識別子
        /// </param>
        private void processTaxonomy(XBRLDocument xbrlDoc, Hashtable taxChecker, Hashtable lbChecker, XmlDocument taxDoc, String sysId) {
            // Only a document whose root is xs:schema in the XML Schema namespace is accepted as a
            // taxonomy; anything else is fatal.
            XmlElement schemaElem = taxDoc.DocumentElement;
            if ((schemaElem.NamespaceURI == null) || (schemaElem.LocalName == null) || schemaElem.NamespaceURI != "http://www.w3.org/2001/XMLSchema" || schemaElem.LocalName != "schema") {
                String[] parm1 = { sysId };
                String[] parm2 = parm1;
                Object[] parm3 = { taxDoc };
                Object[] parm = parm3;
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X0F_TAXONOMY_IS_NOT_SCHEMA, parm2, parm);
            }
            // targetNamespace is required and is the key for duplicate detection.
            // xsi:schemaLocation is optional and is recorded only when present.
            String targetNamespace = DOMUtils.normalizeSpace(schemaElem.GetAttribute("targetNamespace"));
            String schemaLocation = DOMUtils.normalizeSpace(schemaElem.GetAttribute("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance"));
            if (targetNamespace.Length == 0) {
                String[] parm1 = { sysId };
                String[] parm2 = parm1;
                Object[] parm3 = { schemaElem };
                Object[] parm = parm3;
                xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X06_TARGETNAMESPACE_NAMESPACE_IS_NULL, parm2, parm);
            }
            // A schema whose targetNamespace was already seen is skipped entirely, including its
            // elements, linkbases and imports. This check also ends import cycles.
            if (taxChecker.ContainsKey(targetNamespace)) {
                return;
            }
            // The namespace is registered before any recursion, so a schema that imports itself,
            // directly or indirectly, returns at the check above.
            taxChecker[targetNamespace] = new DOMResource(taxDoc, null, sysId);
            TaxonomyInformation taxInfo = xbrlDoc.createTaxonomyInformation();
            taxInfo.SystemId = sysId;
            taxInfo.TargetNamespace = targetNamespace;
            if (schemaLocation.Length > 0) {
                taxInfo.SchemaLocation = schemaLocation;
            }
            // The order is: element declarations, then this schema's linkbases, then its imports.
            // So imported schemas' linkbases are collected after this schema's.
            xbrlDoc.addTaxonomyInformation(taxInfo);
            embedElementDefinitions(xbrlDoc, taxInfo, taxDoc);
            loadLinkbase(lbChecker, taxInfo, taxDoc, sysId);
            embedSchemaImports(xbrlDoc, taxInfo, taxChecker, lbChecker, taxDoc, sysId);
        }

        /// <summary>
        ///
        /// XBRLのelement要素を定義します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc"> XBRL文書（メモリ上のXBRL文書モデル）
        /// </param>
        ///
        /// <param name="taxInfo"> タクソノミの文書情報
        /// </param>
        ///
        /// <param name="taxDoc"> タクソノミのXMLドキュメント
        /// </param>
        private void embedElementDefinitions(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo, XmlDocument taxDoc) {
            XmlElement root = taxDoc.DocumentElement;
            // Only the xs:element nodes that DOMUtils.getChildElementsByTagNameNS returns for the
            // schema root are registered, each one separately.
            XmlNodeList taxElemNodeList = DOMUtils.getChildElementsByTagNameNS(root, "http://www.w3.org/2001/XMLSchema", "element");
            foreach (XmlNode node in taxElemNodeList) {
                XmlElement elemElem = (XmlElement) node;
                embedElementDefinitions_sub(xbrlDoc, taxInfo, elemElem);
            }
        }

        /// <summary>
        ///
        /// element要素（definition）を定義します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc"> XBRL文書（メモリ上のXBRL文書モデル）
        /// </param>
        ///
        /// <param name="taxInfo"> タクソノミの文書情報
        /// </param>
        ///
        /// <param name="elemElem"> タクソノミのelement要素
        /// </param>
        private void embedElementDefinitions_sub(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo, XmlElement elemElem) {
            // type and substitutionGroup are QNames. Each is split into prefix and local part, and
            // the prefix is resolved against the namespace declarations in scope on the element.
            // For example, "xbrli:monetaryItemType" gives prefix xbrli and local part
            // monetaryItemType.
            String name = DOMUtils.normalizeSpace(elemElem.GetAttribute("name"));
            String id = DOMUtils.normalizeSpace(elemElem.GetAttribute("id"));
            String type = DOMUtils.normalizeSpace(elemElem.GetAttribute("type"));
            String typeLocal = DOMUtils.getLocalName(type);
            String typePrefix = DOMUtils.getNamespacePrefix(type);
            String typeNS = DOMUtils.getNamespaceURI(elemElem, typePrefix);
            String substitutionGroup = DOMUtils.normalizeSpace(elemElem.GetAttribute("substitutionGroup"));
            String sgLocal = DOMUtils.getLocalName(substitutionGroup);
            String sgPrefix = DOMUtils.getNamespacePrefix(substitutionGroup);
            String sgNS = DOMUtils.getNamespaceURI(elemElem, sgPrefix);
            String anAbstract = DOMUtils.normalizeSpace(elemElem.GetAttribute("abstract"));
            // Documentation is collected for every declaration, including ones later rejected.
            String documentation = getDocumentation(elemElem);

            Object[] parm;
            // A declaration without a name is only a warning; it is not added to the model.
            if (name.Length == 0) {
                String[] parm1 = { taxInfo.SystemId };
                String[] parmStr = parm1;
                Object[] parm2 = { elemElem };
                parm = parm2;
                XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(XBRLProcessorException.WarnMessageId.MES12W01_ELEMENT_NAME_ATT_IS_NULL, parmStr, parm));
            } else {
                // An unresolvable prefix is fatal only when a local part exists, so an absent type
                // attribute is allowed.
                if ((typeNS == null) && (typeLocal.Length > 0)) {
                    String[] parm1 = { typePrefix, taxInfo.SystemId };
                    String[] parmStr = parm1;
                    Object[] parm2 = { elemElem };
                    parm = parm2;
                    xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X17_UNRECONIZED_NAMESPACE_PREFIX, parmStr, parm);
                }
                if ((sgNS == null) && (sgLocal.Length > 0)) {
                    String[] parm1 = { sgPrefix, taxInfo.SystemId };
                    String[] parmStr = parm1;
                    Object[] parm2 = { elemElem };
                    parm = parm2;
                    xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X17_UNRECONIZED_NAMESPACE_PREFIX, parmStr, parm);
                }
                XBRLElement xbrlElement;
                // Classification uses only the substitutionGroup's local part. An item gets
                // balance and stockFlow, the exact name "tuple" makes a tuple, and anything else
                // becomes an OtherElement that keeps the full group QName.
                if (XBRLStringManager.isNameItem(sgLocal)) {
                    // balance and stockFlow are read from the XBRL 2001 instance namespace, not as
                    // unqualified attributes.
                    String balance = DOMUtils.normalizeSpace(
                            elemElem.GetAttribute("balance",
                            "http://www.xbrl.org/2001/instance"));
                    String stockFlow = DOMUtils.normalizeSpace(
                            elemElem.GetAttribute("stockFlow",
                            "http://www.xbrl.org/2001/instance"));
                    Item item = (Item) xbrlDoc.createElement(taxInfo,
                            XBRLElementType.ELEMENT_TYPE_ITEM);
                    // The balance check is case-sensitive against the two keys, so "Debit" is
                    // fatal while "debit" passes. stockFlow is stored without any check.
                    if (balance.Length > 0) {
                        if (!balanceSet.ContainsKey(balance)) {
                            String[] parm1 = { balance, taxInfo.SystemId };
                            String[] parmStr = parm1;
                            Object[] parm2 = { elemElem };
                            parm = parm2;
                            xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X0E_INVALID_VALUE_FOR_BALANCEATTRIBUTE, parmStr, parm);
                        }
                        item.Balance = balance;
                    }
                    if (stockFlow.Length > 0) {
                        item.StockFlow = stockFlow;
                    }
                    xbrlElement = item;
                    // if TUPLE
                } else if (sgLocal.Equals("tuple")) {
                    Tuple tuple = (Tuple) xbrlDoc.createElement(taxInfo, XBRLElementType.ELEMENT_TYPE_TUPLE);
                    xbrlElement = tuple;
                    // other
                } else {
                    OtherElement other = (OtherElement) xbrlDoc.createElement(taxInfo, XBRLElementType.ELEMENT_TYPE_OTHER);
                    if (sgLocal.Length > 0) {
                        other.setSubstitutionGroup(sgNS, sgLocal);
                    }
                    xbrlElement = other;
                }
                xbrlElement.Name = name;
                // An empty id leaves the element's Id property untouched.
                if (id.Length > 0) {
                    xbrlElement.Id = id;
                }
                if (typeLocal.Length > 0) {
                    xbrlElement.setType(typeNS, typeLocal);
                }
                // Accepts the xs:boolean forms "true", "1", "false" and "0" after space
                // normalization. Any other value, such as "TRUE", is fatal.
                if (anAbstract.Length > 0) {
                    if (anAbstract.Equals("true") || anAbstract.Equals("1")) {
                        xbrlElement.Abstract = true;
                    } else if (anAbstract.Equals("false") || anAbstract.Equals("0")) {
                        xbrlElement.Abstract = false;
                    } else {
                        String[] parm1 = { name, taxInfo.SystemId };
                        String[] parmStr = parm1;
                        Object[] parm2 = { elemElem };
                        parm = parm2;
                        xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X0D_INVALID_VALUE_FOR_ABSTRACTATTRIBUTE, parmStr, parm);
                    }
                }
                // Null when the declaration has no documentation elements.
                xbrlElement.Documentation = documentation;
                xbrlDoc.addElement(xbrlElement);
            }
        }

        /// <summary>
        ///
        /// element要素のドキュメンテーション（documentation要素）を取得します。
        /// 
        /// </summary>
        ///
        /// <param name="elem"> 要素 
        /// </param>
        ///
        /// <returns> element要素のdocumentation要素 
        /// </returns>
        private String getDocumentation(XmlElement elem) {
            // GetElementsByTagName searches all descendants, so documentation inside nested
            // declarations is included too. The texts are joined with no separator.
            XmlNodeList comList = elem.GetElementsByTagName("documentation", "http://www.w3.org/2001/XMLSchema");
            int i = comList.Count;
            if (i > 0) {
                foreach (XmlNode node in comList) {
                    documentation.Append(DOMUtils.getString(node));
                }
                // The shared builder is emptied after each use, so it must not be used by
                // overlapping calls.
                String ret = documentation.ToString();
                documentation.Length = 0;
                return ret;
            }
            // Null rather than an empty string marks "no documentation".
            return null;
        }

        /// <summary>
        ///
        /// リンクベースをロードします。
        /// 
        /// </summary>
        ///
        /// <param name="lbChecker"> リンクベースチェッカー
        /// </param>
        ///
        /// <param name="docInfo"> 文書情報
        /// </param>
        ///
        /// <param name="doc"> XBRL文書のXMLドキュメント
        /// </param>
        ///
        /// <param name="sysId"> XMLドキュメントのシステム識別子
        /// </param>
        private void loadLinkbase(Hashtable lbChecker, DocumentInformation docInfo, XmlDocument doc, String sysId) {
            // The linkbaseRef elements are copied into a new wrapper document, so the XLink
            // processor reads only those links from this document.
            String[] parm1 = { sysId };
            String[] parm = parm1;
            XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_08, parm, null));
            // XLinkDdta
            XmlDocument xlinkDoc = parser.newDocument();
            XmlElement xlinkElem = xlinkDoc.CreateElement("doc");
            xlinkDoc.AppendChild(xlinkElem);

            XmlElement root = doc.DocumentElement;
            // Descendants anywhere in the document are gathered, not just children of the root,
            // using the XBRL 2001 linkbase namespace.
            XmlNodeList linkRefList = root.GetElementsByTagName("linkbaseRef", "http://www.xbrl.org/2001/XLink/xbrllinkbase");
            foreach (XmlNode node in linkRefList) {
                xlinkElem.AppendChild(xlinkDoc.ImportNode(node, true));
            }
            
            try {
                // The wrapper is added to the data set under the real document's escaped system
                // id, so hrefs resolve against that document. An XBRLRuntimeException (for example
                // one built by pushMessage) is unwrapped, reported as fatal and rethrown.
                xlProc.appendToXLinkDataSet(xlinkDoc, Utils.toEscapedURI(sysId));
            } catch (XBRLRuntimeException re) {
                XBRLProcessorException e = re.Exception;
                XBRLErrorHandlerUtil.fatalError(errHandler, e);
                throw e;
            }

            // With no data set, or no declarations for this wrapper, there are no links to follow.
            XLinkDataSet xlDataSet = xlProc.DataSet;
            if (xlDataSet == null) {
                return;
            }
            XLinkDeclarationHashtable xlDecList = xlDataSet.XLinkDeclarations;
            // Declarations are looked up by the wrapper document, so each call walks only its own
            // links even though the data set grows through the whole load.
            XLinkDeclarationList decList = xlDecList.get(xlinkDoc);
            if (decList == null) {
                return;
            }
            for (int i = 0; i < decList.Length; i++) {
                XLinkDeclaration dec = decList.item(i);
                ArcHashtable arcs = dec.Arcs;
                IEnumerator arcsEle = arcs.elements();
                while (arcsEle.MoveNext()) {
                    ArcList arcList = (ArcList) arcsEle.Current;
                    for (int j = 0; j < arcList.Length; j++) {
                        Arc arc = arcList.item(j);
                        String arcrole = DOMUtils.normalizeSpace(arc.Arcrole);
                        // Only arcs whose arcrole is the XLink linkbase property are followed;
                        // other arcs are ignored.
                        if ((arcrole != null) && (arcrole.Equals("http://www.w3.org/1999/xlink/properties/linkbase"))) {
                            
                            LocatorList locs = xlProc.getEndingResourceLocators(arc);
                            for (int k = 0; k < locs.Length; k++) {
                                Locator erLocator = locs.item(k);
                                String erRole = DOMUtils.normalizeSpace(erLocator.Role);
                                Address erHref = erLocator.Href;
                                // Locators without an href are skipped.
                                if (erHref != null) {
                                    String erSysId = Utils.fromEscapedURI(erHref.EncodedAbsoluteURI);
                                    String encodedURI = erHref.URI;
                                    String fragment = erHref.FragmentIdentifier;
                                    // The locator's URI with "#fragment" appended only when the
                                    // fragment is non-empty, so URI "a.xml" with no fragment stays
                                    // "a.xml". This string, not the absolute id, is what
                                    // canProcess sees.
                                    encodedURI = encodedURI + ((fragment.Length > 0) ? "#" + fragment : "");
                                    // The identity pairs the absolute system id with the role. The
                                    // same file under two roles counts as two linkbases, while a
                                    // repeat of the same pair is skipped, which also ends cycles
                                    // between linkbases.
                                    String linkbaseIdentity = erSysId + "^" + erRole;
                                    if (lbChecker.ContainsKey(linkbaseIdentity)) {
                                        continue;
                                    }
                                    lbChecker[linkbaseIdentity] = erSysId;
                                    // The linkbase is recorded under the referencing document by
                                    // role whether or not any processor accepts it. An unknown
                                    // role is reported by embedLinkbaseInformation, and the loop
                                    // then goes on.
                                    LinkbaseInformation erLbInfo = docInfo.createLinkbaseInformation();
                                    erLbInfo.SystemId = erSysId;
                                    embedLinkbaseInformation(docInfo, erLbInfo, erLocator);
                                    // Every processor whose canProcess accepts the role and URI
                                    // receives the document. A linkbase that no processor accepts
                                    // is never parsed, so its own linkbaseRefs are not followed.
                                    for (int l = 0; l < lbProcList.Count; l++) {
                                        LinkbaseProcessor lbProc = (LinkbaseProcessor)lbProcList[l];
                                        if (lbProc.canProcess(erRole, encodedURI, "")) {
                                            String linkName = linkNameSet.ContainsKey(lbProc.Name) ? (String)linkNameSet[lbProc.Name] : lbProc.Name;
                                            String[] parm2 = { linkName, erSysId };
                                            String[] parm3 = parm2;
                                            XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_06, parm3, null));
                                            // getDocument caches by system id, so a document
                                            // handed to several processors is parsed once per
                                            // load.
                                            XmlDocument erDoc = getDocument(erSysId);
                                            DOMResource erDomRes = new DOMResource(erDoc, null, erSysId);
                                            lbProc.addLinkbase(erDomRes);
                                            // Recursing from the linkbase document attaches its
                                            // own linkbaseRefs under erLbInfo. lbChecker stops a
                                            // second accepting processor from adding the same
                                            // nested entries again.
                                            loadLinkbase(lbChecker, erLbInfo, erDoc, erSysId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///
        /// リンクベース情報を作成します。
        /// 
        /// </summary>
        ///
        /// <param name="docInfo"> 文書情報
        /// </param>
        ///
        /// <param name="lbInfo"> リンクベース情報
        /// </param>
        ///
        /// <param name="erLocator"> locatior要素
        /// </param>
        private void embedLinkbaseInformation(DocumentInformation docInfo, LinkbaseInformation lbInfo, Locator erLocator) {
            // The role is matched exactly after space normalization; each of the five XBRL linkRef
            // roles chooses one list on the owner document.
            String erRole = DOMUtils.normalizeSpace(erLocator.Role);
            if (erRole.Equals("http://www.xbrl.org/linkprops/linkRef/presentation")) {
                docInfo.addPresentationLinkbaseInformation(lbInfo);
            } else if (erRole.Equals("http://www.xbrl.org/linkprops/linkRef/calculation")) {
                docInfo.addCalculationLinkbaseInformation(lbInfo);
            } else if (erRole.Equals("http://www.xbrl.org/linkprops/linkRef/definition")) {
                docInfo.addDefinitionLinkbaseInformation(lbInfo);
            } else if (erRole.Equals("http://www.xbrl.org/linkprops/linkRef/label")) {
                docInfo.addLabelLinkbaseInformation(lbInfo);
            } else if (erRole.Equals("http://www.xbrl.org/linkprops/linkRef/reference")) {
                docInfo.addReferenceLinkbaseInformation(lbInfo);
            } else {
                String[] parm1 = { erRole, docInfo.SystemId };
                String[] parm = parm1;
                Object[] parm2 = { erLocator.Definition };
                Object[] obj = parm2;
                // Reported through error rather than as fatal, so loading continues unless the
                // handler ends it.
                XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.WarnMessageId.MES12X13_UNRECOGNIZED_LINKBASE_LINKROLE, parm, obj));
            }
        }

        /// <summary>
        ///
        /// スキーマインポートを作成します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc"> XBRL文書
        /// </param>
        ///
        /// <param name="taxInfo"> タクソノミ情報
        /// </param>
        ///
        /// <param name="taxChecker"> タクソノミチェッカー
        /// </param>
        ///
        /// <param name="lbChecker"> リンクベースチェッカー
        /// </param>
        ///
        /// <param name="taxDoc"> タクソノミのXMLドキュメント
        /// </param>
        ///
        /// <param name="sysId"> XMLドキュメントのシステム識別子
        /// </param>
        private void embedSchemaImports(XBRLDocument xbrlDoc, TaxonomyInformation taxInfo, Hashtable taxChecker, Hashtable lbChecker, XmlDocument taxDoc, String sysId) {
            // Each xs:import is recorded on the importing taxonomy and, unless skipped, loaded as
            // a further taxonomy.
            XmlElement schemaElem = taxDoc.DocumentElement;
            XmlNodeList taxImportList = 
                DOMUtils.getChildElementsByTagNameNS(schemaElem, "http://www.w3.org/2001/XMLSchema", "import");
            foreach (XmlNode node in taxImportList) {
                XmlElement impElem = (XmlElement)node;
                String impNamespace = DOMUtils.normalizeSpace(impElem.GetAttribute("namespace"));
                String impSchemaLocation = DOMUtils.normalizeSpace(impElem.GetAttribute("schemaLocation"));
                // Both namespace and schemaLocation are required; a missing one is fatal.
                if (impNamespace.Length == 0 || impSchemaLocation.Length == 0) {
                    String[] parm1 = { taxInfo.SystemId };
                    String[] parm = parm1;
                    Object[] parm2 = { impElem };
                    Object[] obj = parm2;
                    xbrlHelper.throwFatalError(XBRLProcessorException.WarnMessageId.MES12X07_NAMESPACE_OR_SCHEMALOCATION_ATT_IS_NULL, parm, obj);
                }
                // The import is recorded on taxInfo even when its file is skipped below, so saved
                // schemas still carry it.
                SchemaImport schemaImport = taxInfo.createSchemaImport();
                schemaImport.Namespace = impNamespace;
                schemaImport.SchemaLocation = impSchemaLocation;
                taxInfo.addSchemaImport(schemaImport);
                
                // is skipped ?
                String fn = Utils.getFileName(impSchemaLocation);
                if (!skipFileList.Contains(fn)) {
                    TaxonomyInformation impTaxInfo = xbrlDoc.createTaxonomyInformation();
                    // The location is resolved against the importing schema's system id before
                    // parsing, so relative imports load from the importer's location.
                    String impSysId = Utils.toAbsoluteURLString(Utils.toURL(sysId, impSchemaLocation));
                    String[] parm1 = { impSysId };
                    String[] parm = parm1;
                    XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_03, parm, null));
                    XmlDocument impDoc = getDocument(impSysId);
                    // The imported document is parsed, or taken from the cache, before
                    // processTaxonomy checks its namespace, so a repeated namespace is still
                    // fetched once.
                    processTaxonomy(xbrlDoc, taxChecker, lbChecker, impDoc, impSysId);
                }
            }
        }

        /// <summary>
        ///
        /// XBRLのlink要素を定義します。
        /// 
        /// </summary>
        ///
        /// <param name="xbrlDoc"> XBRL文書（メモリ上のXBRL文書モデル）
        /// </param>
        ///
        /// <param name="taxDomRess"> タクソノミのDOM資源
        /// </param>
        private void processLinks(XBRLDocument xbrlDoc, DOMResource[] taxDomRess) {
            // Runs only after every schema and linkbase is collected. Each processor, in list
            // order, gets the whole model and the distinct schema resources.
            XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_07, null, null));
            for (int i = 0; i < lbProcList.Count; i++) {
                LinkbaseProcessor lbProc = (LinkbaseProcessor)lbProcList[i];
                // Built-in names get their localized label; names of added processors appear as
                // they are.
                String linkName = linkNameSet.ContainsKey(lbProc.Name) ? (String)linkNameSet[lbProc.Name] : lbProc.Name;
                String[] parm1 = { linkName };
                String[] parm = parm1;
                XBRLErrorHandlerUtil.message(errHandler, new XBRLProcessorException(XBRLProcessorException.InfoMessageId.INFO_ID_XBRLTAXONOMYPROCESSOR_09, parm, null));
                lbProc.process(xbrlDoc, taxDomRess);
            }
        }

        /// <summary>
        ///
        /// エラーメッセージを処理のためスタックします。
        /// 
        /// </summary>
        ///
        /// <param name="parm1">  エラーメッセージ 
        /// </param>
        ///
        /// <param name="parm2"> error位置 
        /// </param>
        public void pushMessage(String parm1, XmlNode parm2) {
            // This is the XLink processor's reporting callback. Every message goes out as a
            // taxonomy-loader error, with the node passed as the related object.
            try {
                Object[] obj = { parm2 };
                Object[] parm;
                if ((parm2 == null) ||
                    (parm2.NodeType != XmlNodeType.Element)) {
                    String[] parmStr = { parm1 };
                    parm = obj;
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.WarnMessageId.MES12W10_TAXONOMY_LOADER_ERROR, parmStr, parm));
                } else {
                    // For an element, its xlink:href is appended to help locate the problem; for
                    // example message "X" with href "a.xml" becomes X (xlink:href="a.xml").
                    XmlElement linkbaseRefElem = (XmlElement)parm2;
                    String href = DOMUtils.normalizeSpace(linkbaseRefElem.GetAttribute("href", "http://www.w3.org/1999/xlink"));
                    if (href.Length > 0) {
                        String[] parmStr = { parm1 + " (xlink:href=\"" + href + "\")" };
                        parm = obj;
                        XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.WarnMessageId.MES12W10_TAXONOMY_LOADER_ERROR, parmStr, parm));
                    } else {
                        String[] parmStr = { parm1 };
                        parm = obj;
                        XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(XBRLProcessorException.WarnMessageId.MES12W10_TAXONOMY_LOADER_ERROR, parmStr, parm));
                    }
                }
            } catch (XBRLProcessorException e) {
                // The handler may throw to stop processing. Wrapping the exception lets it pass
                // through the XLink processor, and loadLinkbase unwraps it again.
                throw new XBRLRuntimeException(e);
            }
        }

        /// <summary>
        ///
        /// リンクベースプロセッサを追加します。
        /// 
        /// </summary>
        ///
        /// <param name="lbProc"> リンクベースプロセッサ
        /// </param>
        ///
        /// <returns>  追加に成功した場合は true、このインスタンスが変化しなかった場合は false 
        /// </returns>
        public bool addLinkbaseProcessor(LinkbaseProcessor lbProc) {
            if (lbProc == null) {
                // Null is rejected at once instead of being stored in the list.
                throw new NullReferenceException();
            }
            // A processor already in the list is refused, so the same instance is never run twice.
            if (lbProcList.Contains(lbProc)) {
                return false;
            }
            lbProcList.Add(lbProc);
            return true;
        }

        /// <summary>
        ///
        /// リンクベースプロセッサを削除します。
        /// 
        /// </summary>
        ///
        /// <param name="lbProc"> リンクベースプロセッサ
        /// </param>
        ///
        /// <returns>  削除に成功した場合は true、このインスタンスが変化しなかった場合は false 
        /// </returns>
        public bool removeLinkbaseProcessor(LinkbaseProcessor lbProc) {
            // Removes the first match by Equals. The add paths keep duplicates out, so there is at
            // most one match.
            int idx = lbProcList.IndexOf(lbProc);
            if (idx < 0) {
                return false;
            }
            lbProcList.RemoveAt(idx);
            return true;
        }

        /// <summary>
        ///
        /// リンクベースプロセッサ存在を調べます。
        /// 
        /// </summary>
        ///
        /// <param name="lbProc"> リンクベースプロセッサ
        /// </param>
        ///
        /// <returns>  あるなら true、ないなら false 
        /// </returns>
        public bool containsLinkbaseProcessor(LinkbaseProcessor lbProc) {
            return lbProcList.Contains(lbProc);
        }

        /// <summary>
        ///
        /// リンクベースプロセッサを取得します。
        /// 
        /// </summary>
        ///
        /// <param name="index"> インデックス
        /// </param>
        ///
        /// <returns>  リンクベースプロセッサ 
        /// </returns>
        public LinkbaseProcessor getLinkbaseProcessor(int index) {
            // The index runs from 0 to LinkbaseProcessorCount - 1; ArrayList throws for anything
            // outside that range.
            return (LinkbaseProcessor)lbProcList[index];
        }

        /// <summary>
        ///
        /// XMLドキュメントを取得します。
        /// 
        /// </summary>
        ///
        /// <param name="sysId"> システム識別子
        /// </param>
        ///
        /// <returns>  ドキュメント 
        /// </returns>
        private XmlDocument getDocument(String sysId) {
            // The cache is keyed by the exact system-id string and emptied at the end of each
            // load, so two spellings of one address are parsed separately.
            if (docSet.ContainsKey(sysId)) {
                return (XmlDocument)docSet[sysId];
            }
            // Parse failures are not caught here; they go on to the calling method.
            XmlDocument doc = parser.parse(sysId);
            docSet[sysId] = doc;
            return doc;
        }
    }
}
