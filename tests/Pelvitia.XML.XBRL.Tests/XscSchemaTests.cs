/*
 * Compiles order.xsd from the test data into a schema corpus, then checks simple values against
 * its facets, a translated XSD regular expression, whole documents through the validator, a
 * missing schema file, and a union type built from an in-memory schema. Compile, Type and Valid
 * work in a chain: Type finds a type's integer handle by name in the target namespace across the
 * corpus's schemas. Valid passes that handle to the simple type validator, which reports an
 * invalid value by throwing SchemaValidatorException.
 */
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Helper;
using Xunit;

namespace Pelvitia.XML.XBRL.Tests
{
    /// <summary>Compile an XML Schema with Xsc and validate values and documents.</summary>
    public class XscSchemaTests
    {
        private const string O_NS = "http://example.com/o";

        /// <summary>
        /// Each call compiles afresh into a new pool, so no test shares a corpus with another.
        /// </summary>
        private static SchemaCorpus Compile()
        {
            SchemaCompiler compiler = new SchemaCompiler();
            return compiler.compile(new InputSource(TestData.Uri("order.xsd")), new XMLSchemaPool());
        }

        /// <summary>
        /// Scans the schemas in order and returns the first handle found for the name in O_NS. It
        /// returns -1 when no schema has the namespace or declares the type.
        /// </summary>
        private static int Type(SchemaCorpus corpus, string name)
        {
            for (int i = 0; i < corpus.getSchemaCount(); i++)
            {
                int ns = corpus.getNamespaceOfSchema(corpus.getSchema(i), O_NS);
                if (ns != -1)
                {
                    int type = corpus.getTypeOfNamespace(ns, name);
                    if (type != -1)
                        return type;
                }
            }
            return -1;
        }

        /// <summary>
        /// Only SchemaValidatorException becomes false; any other exception escapes to the test.
        /// </summary>
        private static bool Valid(SchemaCorpus corpus, string value, string typeName)
        {
            try
            {
                corpus.SimpleTypeValidator.validate(value, Type(corpus, typeName));
                return true;
            }
            catch (SchemaValidatorException)
            {
                return false;
            }
        }

        [Fact]
        public void CompiledSchemaChecksValuesAgainstFacets()
        {
            SchemaCorpus corpus = Compile();

            // The type has to resolve first, so that each false result below comes from the facet
            // named beside it and not from a failed lookup.
            Assert.NotEqual(-1, Type(corpus, "code"));
            Assert.True(Valid(corpus, "AB12", "code"));
            Assert.False(Valid(corpus, "ab12", "code"));      // pattern
            Assert.False(Valid(corpus, "AB12345", "code"));   // maxLength
            Assert.True(Valid(corpus, "99.5", "percent"));
            Assert.False(Valid(corpus, "150", "percent"));    // maxInclusive
            Assert.False(Valid(corpus, "-1", "percent"));     // minInclusive
            Assert.False(Valid(corpus, "x", "percent"));      // not a decimal
            Assert.True(Valid(corpus, " red ", "color"));     // token collapses
            Assert.False(Valid(corpus, "blue", "color"));     // enumeration
        }

        [Fact]
        public void XsdRegularExpressionsAreTranslated()
        {
            RegexEngine engine = Compile().SimpleTypeValidator.RegexEngine;
            // Two capitals, one or more digits, then optionally a hyphen and one letter of the
            // Unicode uppercase category. "A12" fails the {2}, and "AB12-x" fails because x is
            // lowercase. matchesAsWhole needs the whole string to match, not a substring.
            Regex regex = engine.compile(@"[A-Z]{2}\d+(-\p{Lu})?", RegexEngine.COMPILE_XSD, new RegexOptions(""));

            Assert.True(regex.matchesAsWhole("AB12"));
            Assert.True(regex.matchesAsWhole("AB12-X"));
            Assert.False(regex.matchesAsWhole("A12"));
            Assert.False(regex.matchesAsWhole("AB12-x"));
        }

        [Fact]
        public void DocumentsAreValidatedAgainstTheCompiledSchema()
        {
            // The corpus must be set before validate is called, since the constructor is given no
            // schema.
            XSCValidator validator = new XSCValidator(null);
            validator.SchemaCorpus = Compile();

            XmlDocument valid = new XmlDocument();
            valid.Load(TestData.Path("order-valid.xml"));
            IList none = validator.validate(valid, TestData.Uri("order-valid.xml"));
            Assert.Empty(none);

            XmlDocument invalid = new XmlDocument();
            invalid.Load(TestData.Path("order-invalid.xml"));
            IList errors = validator.validate(invalid, TestData.Uri("order-invalid.xml"));
            // the missing id, the pattern of code, share after color, share out of range
            Assert.Equal(4, errors.Count);
            var codes = new System.Collections.Generic.List<int>();
            // Every error is expected to wrap a SchemaValidatorException, whose code is collected,
            // and to point at the offending XmlElement.
            foreach (XSCValidationException e in errors)
            {
                codes.Add(Assert.IsType<SchemaValidatorException>(e.InnerException).Code);
                Assert.IsAssignableFrom<XmlElement>(e.SourceObj);
            }
            Assert.Contains(114, codes);   // required attribute missing
            Assert.Contains(111, codes);   // element not expected here
        }

        [Fact]
        public void AMissingSchemaFileIsReported()
        {
            SchemaCompiler compiler = new SchemaCompiler();
            // ThrowsAny accepts any exception type or subclass, so the test holds whichever
            // exception the compiler raises for the missing file.
            Assert.ThrowsAny<System.Exception>(() =>
                compiler.compile(new InputSource(TestData.Uri("no-such.xsd")), new XMLSchemaPool()));
        }

        [Fact]
        public void AUnionReportsOnlyTheValueOfTheMemberThatMatched()
        {
            // The byte stream supplies the schema text, and the URI names the source.
            InputSource source = new InputSource("file:///schemas/u.xsd");
            source.setByteStream(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://example.com/o'>" +
                "<xs:simpleType name='small'><xs:union><xs:simpleType><xs:restriction base='xs:int'><xs:maxInclusive value='10'/></xs:restriction></xs:simpleType>" +
                "<xs:simpleType><xs:restriction><xs:simpleType><xs:list itemType='xs:int'/></xs:simpleType><xs:minLength value='2'/></xs:restriction></xs:simpleType>" +
                "<xs:simpleType><xs:restriction base='xs:string'/></xs:simpleType></xs:union></xs:simpleType></xs:schema>")));
            SchemaCorpus corpus = new SchemaCompiler().compile(source, new XMLSchemaPool());
            SimpleTypeValidationInfo info = new SimpleTypeValidationInfo();
            // "50" fails the first member (an int, but above 10) and the second (a list of one
            // item, under minLength 2). It matches the plain string member, so the typed value is
            // that member's single atomic "50" and not a list.
            corpus.SimpleTypeValidator.validate("50", Type(corpus, "small"), info);
            Assert.Equal("50", ((AtomicTypedValue) info.TypedValue).Value);
        }
    }
}
