/*
 * Loads a small XML document once per test instance and binds prefixes for the built-in function
 * namespace, the XML Schema namespace and urn:p. Each expression is then parsed against those
 * bindings and evaluated with the document node as context. The result sequence is flattened to
 * the string value of each item, joined with "|". The theory compares that joined string for
 * paths, arithmetic, comparisons and functions. The two facts check that a type error escapes as
 * an XPathException carrying its QName, and that a malformed expression fails in the parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.XPath2.Fn;
using Pelvitia.XML.XBRL.XPath2.Sax;
using Pelvitia.XML.XBRL.Xsc;
using Xunit;

namespace Pelvitia.XML.XBRL.XPath2.Tests
{
    public class XPathTests
    {
        /// <summary>
        /// Two item elements come before the urn:p note, so document order gives results such as
        /// "apple|pear" for the items and "pear|x" for the siblings that follow the first item.
        /// </summary>
        private const string Doc =
            "<order xmlns:p='urn:p' id='o1'>" +
            "<item qty='2' price='1.5'>apple</item>" +
            "<item qty='3' price='2'>pear</item>" +
            "<p:note>x</p:note>" +
            "</order>";

        /// <summary>
        /// The same URI serves as the xs prefix binding in the constructor and as the namespace for
        /// which the context returns the XSFunctions library.
        /// </summary>
        private const string XsdUri = "http://www.w3.org/2001/XMLSchema";

        /// <summary>The built-in function library; it carries the name table of the expressions.</summary>
        private sealed class Functions : XPathFunctions
        {
            internal Functions(SchemaCorpus corpus) : base(corpus) { }
            /// <summary>
            /// Exposes the inherited m_nameTable so that the constructor can start its prefix
            /// bindings from that table's empty prefix map.
            /// </summary>
            internal ExprNameTable Names => m_nameTable;
        }

        /// <summary>A context whose error handler throws the reported error.</summary>
        private sealed class Context : ExprContext, ExprErrorHandler
        {
            /// <summary>
            /// Returned for the built-in function namespace, which is also bound as the default, so
            /// unprefixed calls such as concat or count resolve here.
            /// </summary>
            private readonly ExtensionContext fn;
            /// <summary>
            /// Returned for the XML Schema namespace, so constructor calls such as xs:integer('12')
            /// or xs:date(...) resolve here.
            /// </summary>
            private readonly ExtensionContext xs;
            internal Context(ExtensionContext fn, ExtensionContext xs) { this.fn = fn; this.xs = xs; }
            /// <summary>
            /// Position and LastPosition are both fixed at 1, so the document is evaluated as a
            /// single context item.
            /// </summary>
            public int Position => 1;
            public int LastPosition => 1;
            public AtomicDateTimeValue CurrentDateTime => null;
            public int FallbackTimeZone => 0;
            public ExprErrorHandler ErrorHandler => this;
            public TraceSink TraceSink => null;
            public Uri URI => null;
            public NodeResolver NodeResolver => null;
            public Variant getVariableValue(Name name, Item item) => null;
            /// <summary>
            /// Any namespace other than these two yields null.
            /// </summary>
            public ExtensionContext getExtensionContext(string ns) =>
                ns == NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI ? fn : ns == XsdUri ? xs : null;
            /// <summary>
            /// Rethrowing turns every reported error into an exception that leaves Eval, which is
            /// what the two facts at the end rely on.
            /// </summary>
            public void error(XPathExprException e) => throw e;
        }

        private readonly Node document;
        private readonly ExprNamespacePrefixMap prefixes;
        private readonly Context context;

        public XPathTests()
        {
            // The same corpus feeds both the built-in and the XML Schema function libraries.
            SchemaCorpus corpus = VanillaSchema.SchemaCorpus;
            XMLProcessor processor = new XMLProcessor(new XmlSAXDocumentManager());
            // The constant is encoded as UTF-8 bytes and loaded through the SAX document manager.
            // The returned node is the context for every expression.
            document = processor.load(new XmlInputSource(new MemoryStream(Encoding.UTF8.GetBytes(Doc))));
            Functions functions = new Functions(corpus);
            // Each bind call returns a map, and only the final result is kept. The default
            // function namespace lets built-in names be written without a prefix.
            prefixes = functions.Names.EmptyExprNamespacePrefixMap
                .bindFunctionDefault(NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI)
                .bind("xs", XsdUri)
                .bind("p", "urn:p");
            context = new Context(functions, new XSFunctions(corpus));
        }

        private string Eval(string expr)
        {
            // The expression is parsed again on every call and evaluated from the document node.
            ItemIterator iter = ExprParser.parseExpr(expr, prefixes).eval(document, context);
            List<string> values = new List<string>();
            // The iterator signals the end of the sequence by returning null from next.
            for (Item item = iter.next(); item != null; item = iter.next())
                values.Add(item.StringValue);
            // An empty sequence gives an empty string. For example, "7 idiv 2, 7 mod 2, 10 div 4"
            // yields 3, 1 and 2.5, which join to "3|1|2.5".
            return string.Join("|", values);
        }

        /// <summary>
        /// Worked cases. "(10, 20, 30)[1.5]" selects nothing because 1.5 never equals a position,
        /// so only [2.0] contributes 20. intersect and except bind left to right, so all items
        /// minus the first leaves "pear". subsequence from 0 with length 3 keeps positions 1 and 2.
        /// round(2.5) gives 3. Rounding -0.3 as a float gives negative zero, written "-0".
        /// </summary>
        [Theory]
        // paths
        [InlineData("/order/item", "apple|pear")]
        [InlineData("/order/item[2]/@qty", "3")]
        [InlineData("//item[@qty > 2]", "pear")]
        [InlineData("/order/p:note", "x")]
        [InlineData("/order/item[1]/following-sibling::*", "pear|x")]
        [InlineData("/order/@id/following::*", "apple|pear|x")]
        [InlineData("//item[2] | //item", "apple|pear")]
        [InlineData("/order/element(item)", "apple|pear")]
        [InlineData("//item intersect //item except //item[1]", "pear")]
        [InlineData("(10, 20, 30)[1.5], (10, 20, 30)[2.0]", "20")]
        // arithmetic
        [InlineData("1 + 2 * 3", "7")]
        [InlineData("7 idiv 2, 7 mod 2, 10 div 4", "3|1|2.5")]
        [InlineData("sum((1, 2.5))", "3.5")]
        [InlineData("(for $i in 1 to 100, $j in 1 to 100 return $j)[last()]", "100")]
        [InlineData("xs:integer('12') - 2", "10")]
        [InlineData("123456789012345678 idiv 1, 1.5 * 2", "123456789012345678|3")]
        // comparisons
        [InlineData("2 = (1, 2), 'a' lt 'b', //item[1]/@qty eq '2', 3 < 2", "true|true|true|false")]
        // functions: string, numeric, boolean, sequence, node, date and duration
        [InlineData("concat('a', 'b'), substring('hello', 2, 3), upper-case('ab'), string-length('abc')", "ab|ell|AB|3")]
        [InlineData("abs(-2), round(2.5), floor(2.7)", "2|3|2")]
        [InlineData("floor(12345678901234567.5), ceiling(12345678901234567.5)", "12345678901234567|12345678901234568")]
        [InlineData("round(xs:float('-0.3')), round-half-to-even(2.5e0) instance of xs:double", "-0|true")]
        [InlineData("not(false()), contains('abc', 'b'), exists(//p:note)", "true|true|true")]
        [InlineData("count((1, 2, 3)), reverse((1, 2)), distinct-values((1, 1, 2))", "3|2|1|1|2")]
        [InlineData("subsequence((1, 2, 3, 4), 0, 3), substring-after('abc', '')", "1|2|abc")]
        [InlineData("name(/order/p:note), local-name(/order/p:note)", "p:note|note")]
        [InlineData("year-from-date(xs:date('2020-05-01')), xs:dayTimeDuration('PT1H') * 2", "2020|PT2H")]
        [InlineData("xs:yearMonthDuration('P1Y') * -2", "-P2Y")]
        public void EvaluatesExpressionsAgainstALoadedDocument(string expr, string expected)
        {
            // Comparing one joined string also checks the order and the number of items, not just
            // their values.
            Assert.Equal(expected, Eval(expr));
        }

        [Fact]
        public void ReportsATypeErrorAsAnXPathException()
        {
            // ThrowsAny also accepts subclasses of XPathException. The exception arrives through
            // Context.error, which rethrows it.
            XPathException e = Assert.ThrowsAny<XPathException>(() => Eval("'a' + 1"));
            Assert.Equal(XPathErrors.QNAME_XPTY0004, e.QNameValue);
        }

        [Fact]
        public void RejectsASyntaxErrorWithItsPosition()
        {
            // Throws requires exactly XPathParseException, not a subclass. Only its code is
            // compared.
            XPathParseException e = Assert.Throws<XPathParseException>(() => Eval("1 + )"));
            Assert.Equal(XPathParseException.UNEXPECTED_TOKEN, e.Code);
        }
    }
}
