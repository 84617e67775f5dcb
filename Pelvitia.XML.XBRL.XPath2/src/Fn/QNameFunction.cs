/*
 * Implements fn:QName. The first argument, read as an item sequence, supplies an optional
 * namespace URI, and the second, read as a string, supplies the lexical name. With a URI, the name
 * is created in the name table from both values. Without a URI, any prefix is reported and
 * stripped before the name is created. Error code 36 is reported through the context for an empty
 * name and for a prefix without a URI.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Example "fn:QName($paramURI as xs:string?, $paramQName as xs:string)
    /// as xs:QName"
    /// </summary>
    internal sealed class QNameFunction : XPathFunction
    {
        private class QNameFunctionExpr : ConvertibleItemIteratorExpr
        {
            private readonly ItemIteratorExpr m_itemSequenceExpr;
            
            private readonly StringExpr m_stringExpr;

            /// <summary>
            /// This is the name table that creates every Name this function returns, and
            /// makeCallExpr supplies it from the function's namespace prefix map.
            /// </summary>
            private readonly ExprNameTable m_nameTable;

            internal QNameFunctionExpr(
                ItemIteratorExpr ise, StringExpr se, ExprNameTable nameTable)
            {
                this.m_itemSequenceExpr = ise;
                this.m_stringExpr = se;
                this.m_nameTable = nameTable;
            }

            public override ItemIterator eval(Item item, ExprContext context)
            {
                String uri;
                String qname;
                AtomicStringValue asv;
                int code;
                String[] buf;
                XPathFuncException ex;

                ItemIterator iter = m_itemSequenceExpr.eval(item, context);
                uri = null;
                // The first item is cast to AtomicStringValue, so a non-string item throws. An
                // empty sequence leaves uri null.
                asv = (AtomicStringValue)iter.next();
                if (asv != null)
                {
                    uri = asv.StringValue;
                    // A zero-length URI is treated the same as no URI at all, so it takes the
                    // no-namespace branch below.
                    if (uri.Length == 0)
                    {
                        uri = null;
                    }
                }

                // A null second argument returns the empty sequence before any name is built.
                if ((asv = m_stringExpr.eval(item, context)) != null)
                {
                    qname = asv.StringValue;
                    // An empty lexical name reports code 36 with the name as its parameter, and
                    // the empty sequence is returned.
                    if (qname.Length == 0)
                    {
                        code = 36;
                        buf = new String[1];
                        buf[0] = qname;
                        ex = new XPathFuncException(
                            code, buf,
                            AtomicStringValue.getEmpty(
                                XPathPrimitiveType.STRING).toItemIterator(), null);
                        ex.report(context);
                        return NullItemIterator.Instance;
                    }
                }
                else
                {
                    return NullItemIterator.Instance;
                }

                Name name;
                // When a URI is present, the whole lexical name, including any prefix, goes to
                // createName along with the URI.
                if (uri != null)
                {
                    name = m_nameTable.createName(
                            qname,
                            uri);
                }
                else
                {
                    // When there is no URI, a colon marks a prefix. For example, "p:local" gives t
                    // = 1, code 36 is reported, and qname becomes "local". The call then continues
                    // and returns a QName, not an error result.
                    int t = qname.IndexOf(':');
                    if (t >= 0)
                    {
                        // Report prefix signification if exists.
                        code = 36;
                        buf = new String[1];
                        buf[0] = qname;
                        ex = new XPathFuncException(
                            code,
                            buf,
                            AtomicStringValue.stringValueOf(qname)
                                .toItemIterator(), null);
                        ex.report(context);

                        // Discard prefix.
                        qname = qname.Substring(t + 1);
                    }
                    name = m_nameTable.createName(qname);
                }

                return new AtomicQNameValue(name).toItemIterator();
            }
        }

        internal QNameFunction(
            ExprNamespacePrefixMap baseNamespacePrefixMap,
            SchemaCorpus corpus)
            : base(
                "QName",
                baseNamespacePrefixMap,
                m_callSpec,
                2,
                2,
                corpus)
        {
        }

        protected internal override ConvertibleExpr makeCallExpr(
                    ConvertibleExpr[] args, Item item)
        {
            // The name table comes from the function's own namespace prefix map, so the created
            // names share that table.
            return new QNameFunctionExpr(args[0].makeItemIteratorExpr(),
                args[1].makeStringExpr(), m_namespacePrefixMap.NameTable);
        }

        private static string[] m_callSpec =
        {
            "xs:string?", "xs:string"
        };
    }
}
