/*
 * Wraps each schema body in a fixed header and closing tag and loads it through a fresh
 * XMLSchemaPool under a fixed file URI. The schema is then fetched back by that same URI. Errors
 * reported while loading are unwrapped to their inner FjParseException and collected, so tests can
 * check their code, line and system id. The tests look up named types and element declarations in
 * the target namespace. They read facets and call the validation and conversion methods, comparing
 * the numeric ErrorCode of each XMLSchemaException. One test writes an imported schema to a
 * temporary file and deletes it in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Xunit;

namespace Pelvitia.XML.XBRL.Xmlschema.Component.Tests
{
	public class SchemaPoolTests
	{
		/// <summary>
		/// Matches the targetNamespace and the t prefix declared in HEAD, so every lookup by NS
		/// finds the components of the loaded body.
		/// </summary>
		private const string NS = "http://example.com/t";

		/// <summary>
		/// The header leaves xs:schema open, and load appends the closing tag after the body.
		/// elementFormDefault='qualified' puts local elements in the target namespace.
		/// </summary>
		private const string HEAD =
			"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:t='http://example.com/t'" +
			" targetNamespace='http://example.com/t' elementFormDefault='qualified'>";

		private sealed class Errors : ErrorHandler
		{
			internal readonly List<FjParseException> Reported = new List<FjParseException>();
			/// <summary>
			/// Warnings are dropped, so an Assert.Empty on Reported ignores them.
			/// </summary>
			public void warning(XmlException exception) { }
			/// <summary>
			/// Errors and fatal errors are both recorded by casting the XmlException's
			/// InnerException to FjParseException, which carries the Code, LineNumber and SystemId
			/// asserted later.
			/// </summary>
			public void error(XmlException exception) { Reported.Add((FjParseException) exception.InnerException); }
			public void fatalError(XmlException exception) { Reported.Add((FjParseException) exception.InnerException); }
		}

		private static XSCSchema load(string body, Errors errors)
		{
			// A new pool per call means no schema loaded by one test is visible to another.
			XMLSchemaPool pool = new XMLSchemaPool();
			// This system id is both the key passed to getSchemaByURI and the SystemId that
			// appears on reported errors.
			InputSource source = new InputSource("file:///schemas/t.xsd");
			source.setByteStream(new MemoryStream(Encoding.UTF8.GetBytes(HEAD + body + "</xs:schema>")));
			pool.loadSchema(source, errors);
			return pool.getSchemaByURI("file:///schemas/t.xsd");
		}

		private static T facet<T>(XSCSimpleTypeDefinition type) where T : class
		{
			// Returns the first facet of type T in getFacets order, or null when there is none.
			// Callers dereference the result directly.
			foreach (object facet in type.getFacets())
			{
				if (facet is T)
				{
					return (T) facet;
				}
			}
			return null;
		}

		[Fact]
		public void LoadsDeclaredElementWithItsRestrictedTypeAndFacets()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:simpleType name='Code'><xs:restriction base='xs:string'>" +
				"<xs:maxLength value='5'/><xs:pattern value='[A-Z]+'/></xs:restriction></xs:simpleType>" +
				"<xs:element name='code' type='t:Code'/>", errors);

			Assert.Empty(errors.Reported);
			XSCElementDeclaration code = schema.getElementDeclaration(NS, "code");
			XSCSimpleTypeDefinition type = Assert.IsAssignableFrom<XSCSimpleTypeDefinition>(code.getTypeDefinition());
			Assert.Equal("Code", type.getName());
			Assert.Equal(5, facet<XSCMaxLength>(type).getValue());
			Assert.Equal("[A-Z]+", facet<XSCPattern>(type).getValue());

			// A valid value comes back unchanged. "ABCDEF" breaks maxLength (6 > 5) and "abc"
			// breaks the [A-Z]+ pattern, yet both failures carry the same code.
			Assert.Equal("ABC", type.toString("ABC"));
			Assert.Equal(6187, Assert.Throws<XMLSchemaException>(() => type.toString("ABCDEF")).ErrorCode);
			Assert.Equal(6187, Assert.Throws<XMLSchemaException>(() => type.toString("abc")).ErrorCode);
		}

		[Fact]
		public void RestrictsBuiltInNumbersAndDurations()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:simpleType name='Small'><xs:restriction base='xs:int'>" +
				"<xs:minInclusive value='1'/><xs:maxInclusive value='10'/></xs:restriction></xs:simpleType>" +
				"<xs:simpleType name='Long'><xs:restriction base='xs:duration'>" +
				"<xs:minExclusive value='PT1H'/></xs:restriction></xs:simpleType>", errors);

			Assert.Empty(errors.Reported);
			XSCSimpleTypeDefinition small = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Small");
			// Surrounding whitespace is trimmed, so " 3 " converts to 3, which lies inside the
			// inclusive range 1 to 10.
			Assert.Equal(3, small.toInt(" 3 "));
			// The returned value's QualifiedName shows the canonical form: "+07" loses its sign
			// and leading zero to become "7".
			Assert.Equal("7", small.validateSimpleTypeXMLRepresentation("+07", null).QualifiedName);
			// 11 is above maxInclusive 10. The "1.5" case fails separately because it is not a
			// lexical int.
			Assert.Throws<XMLSchemaException>(() => small.toInt("11"));
			Assert.Throws<XMLSchemaException>(() => small.toInt("1.5"));

			XSCSimpleTypeDefinition duration = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Long");
			// PT2H is above the exclusive bound and converts back unchanged. PT1H equals the
			// bound, which minExclusive does not allow.
			Assert.Equal("PT2H", duration.toTimeDuration("PT2H").ToString());
			Assert.Throws<XMLSchemaException>(() => duration.toTimeDuration("PT1H"));
		}

		[Fact]
		public void ARestrictionOfIntegerKeepsDecimalAsItsPrimitiveType()
		{
			Errors errors = new Errors();
			XSCSchema schema = load("<xs:simpleType name='Count'><xs:restriction base='xs:integer'/></xs:simpleType>", errors);

			Assert.Empty(errors.Reported);
			XSCSimpleTypeDefinition count = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Count");
			// Restricting xs:integer keeps the primitive type of its base, which is decimal.
			Assert.Equal("decimal", count.getPrimitiveTypeDefinition().getName());
		}

		[Fact]
		public void RefusesNumbersWithGroupingSignsOrTheRuntimesInfinityWord()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:simpleType name='Amount'><xs:restriction base='xs:decimal'/></xs:simpleType>" +
				"<xs:simpleType name='Rate'><xs:restriction base='xs:float'/></xs:simpleType>" +
				"<xs:element name='f' type='xs:float'/><xs:element name='d' type='xs:double'/>", errors);

			Assert.Empty(errors.Reported);
			XSCSimpleTypeDefinition amount = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Amount");
			XSCSimpleTypeDefinition rate = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Rate");
			XSCSimpleTypeDefinition f = (XSCSimpleTypeDefinition) schema.getElementDeclaration(NS, "f").getTypeDefinition();
			XSCSimpleTypeDefinition d = (XSCSimpleTypeDefinition) schema.getElementDeclaration(NS, "d").getTypeDefinition();
			// The grouping comma, the bracketed negative and the word "Infinity" are all refused
			// with the same code, for decimal, float and double alike. XML Schema spells infinity
			// INF.
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => amount.validateSimpleTypeXMLRepresentation("1,000", null)).ErrorCode);
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => rate.validateSimpleTypeXMLRepresentation("(5)", null)).ErrorCode);
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => f.validateSimpleTypeXMLRepresentation("1,000", null)).ErrorCode);
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => d.validateSimpleTypeXMLRepresentation("1,000", null)).ErrorCode);
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => f.validateSimpleTypeXMLRepresentation("Infinity", null)).ErrorCode);
			Assert.Equal(6174, Assert.Throws<XMLSchemaException>(() => d.validateSimpleTypeXMLRepresentation("Infinity", null)).ErrorCode);
			// 1e39 is beyond the largest float (about 3.4e38), so it is accepted and mapped to INF
			// rather than refused.
			Assert.Equal("INF", f.validateSimpleTypeXMLRepresentation("1e39", null).QualifiedName);
		}

		[Fact]
		public void CountsTotalDigitsBelowOneFromTheFirstSignificantDigit()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:simpleType name='Share'><xs:restriction base='xs:decimal'><xs:totalDigits value='1'/></xs:restriction></xs:simpleType>", errors);

			Assert.Empty(errors.Reported);
			XSCSimpleTypeDefinition share = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Share");
			// With totalDigits 1, leading zeros after the point are not counted. Both 0.5 and 0.05
			// therefore have one digit, while 0.15 has two and is refused.
			Assert.Equal(0.5m, share.toDecimal("0.5"));
			Assert.Equal(0.05m, share.toDecimal("0.05"));
			Assert.Throws<XMLSchemaException>(() => share.toDecimal("0.15"));
		}

		[Fact]
		public void RefusesDurationsWithRepeatedOrMisplacedParts()
		{
			Errors errors = new Errors();
			XSCSchema schema = load("<xs:simpleType name='Term'><xs:restriction base='xs:duration'/></xs:simpleType>", errors);

			XSCSimpleTypeDefinition term = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Term");
			// No check on errors.Reported is made in this test; only the conversions are asserted.
			Assert.Equal("P1Y2M", term.toTimeDuration("P1Y2M").ToString());
			// The three refused forms are a repeated Y, an H without the T that starts the time
			// part, and a trailing number with no designator.
			Assert.Throws<XMLSchemaException>(() => term.toTimeDuration("P1Y2Y"));
			Assert.Throws<XMLSchemaException>(() => term.toTimeDuration("P1H"));
			Assert.Throws<XMLSchemaException>(() => term.toTimeDuration("P1Y5"));
		}

		[Fact]
		public void KeepsTheZoneOfMidnightWrittenAs24AndTheBoundAsWritten()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:simpleType name='Until'><xs:restriction base='xs:dateTime'>" +
				"<xs:maxInclusive value='2001-04-01T10:00:00+05:00'/></xs:restriction></xs:simpleType>", errors);

			Assert.Empty(errors.Reported);
			XSCSimpleTypeDefinition until = (XSCSimpleTypeDefinition) schema.getTypeDefinition(NS, "Until");
			// An hour of 24 means midnight at the end of the day. The canonical value rolls over
			// to 00:00:00 of the following day and keeps the Z zone.
			Assert.Equal("2001-04-01T00:00:00Z", until.validateSimpleTypeXMLRepresentation("2001-03-31T24:00:00Z", null).QualifiedName);
			// The bound keeps its +05:00 offset as written instead of being normalised to UTC.
			Assert.Equal("2001-04-01T10:00:00+05:00", facet<XSCDateTimeMaxInclusive>(until).getValue().ToString());
		}

		[Fact]
		public void ReportsUndeclaredTypeWithItsPlace()
		{
			Errors errors = new Errors();
			XSCSchema schema = load("\n<xs:element name='bad' type='t:Missing'/>", errors);

			FjParseException reported = Assert.Single(errors.Reported);
			Assert.Equal(6171, reported.Code);
			Assert.Equal(2, reported.LineNumber);
			Assert.Equal("file:///schemas/t.xsd", reported.SystemId);
			Assert.NotNull(schema.getElementDeclaration(NS, "bad"));
		}

		[Fact]
		public void CompletesLocalComplexTypesAfterTheirBase()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:element name='amount'><xs:complexType><xs:simpleContent><xs:extension base='xs:decimal'>" +
				"<xs:attribute name='unit' type='xs:token' use='required'/></xs:extension></xs:simpleContent></xs:complexType></xs:element>", errors);

			Assert.Empty(errors.Reported);
			XSCComplexTypeDefinition type = (XSCComplexTypeDefinition) schema.getElementDeclaration(NS, "amount").getTypeDefinition();
			// An anonymous complex type whose simple content extends xs:decimal reports
			// TYPE_SIMPLE, and its content model is the simple type itself.
			Assert.Equal(XSCComplexTypeDefinition.TYPE_SIMPLE, type.getContentType());
			XSCSimpleTypeDefinition content = Assert.IsAssignableFrom<XSCSimpleTypeDefinition>(type.getContentModel());
			// Decimal equality ignores scale, so 12.50 parsed from text equals 12.5m.
			Assert.Equal(12.5m, content.toDecimal("12.50"));
			// Exactly one attribute use exists, for unit, which is required and typed xs:token.
			XSCAttributeUse unit = (XSCAttributeUse) Assert.Single(type.getAttributeUse());
			Assert.True(unit.isRequired());
			Assert.Equal("token", unit.getAttributeDeclaration().getTypeDefinition().getName());
		}

		[Fact]
		public void ReportsASimpleTypeAfterAFacetInSimpleContentRestriction()
		{
			Errors errors = new Errors();
			XSCSchema schema = load(
				"<xs:complexType name='Amount'><xs:simpleContent><xs:extension base='xs:decimal'/></xs:simpleContent></xs:complexType>" +
				"<xs:complexType name='Small'><xs:simpleContent><xs:restriction base='t:Amount'><xs:maxInclusive value='5'/>" +
				"<xs:simpleType><xs:restriction base='xs:decimal'/></xs:simpleType></xs:restriction></xs:simpleContent></xs:complexType>", errors);

			// Inside a simple-content restriction, a simpleType placed after the maxInclusive
			// facet yields exactly one error. The complex type is still registered.
			Assert.Equal(6132, Assert.Single(errors.Reported).Code);
			Assert.NotNull(schema.getTypeDefinition(NS, "Small"));
		}

		[Fact]
		public void ResolvesComponentsOfAnImportedSchema()
		{
			// The GUID gives a fresh file name on each run. Its absolute file URI becomes the
			// schemaLocation of the import.
			string imported = Path.Combine(Path.GetTempPath(), "xsc-import-" + System.Guid.NewGuid().ToString("N") + ".xsd");
			File.WriteAllText(imported,
				"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://example.com/i'>" +
				"<xs:element name='flag' type='xs:boolean'/>" +
				"<xs:attributeGroup name='ag'><xs:attribute name='x' type='xs:string'/></xs:attributeGroup></xs:schema>");
			// The finally block deletes the imported file whether or not the assertions pass.
			try
			{
				Errors errors = new Errors();
				XSCSchema schema = load(
					"<xs:import namespace='http://example.com/i' schemaLocation='" + new System.Uri(imported).AbsoluteUri + "'/>" +
					"<xs:element name='c'><xs:complexType><xs:sequence><xs:element ref='i:flag' xmlns:i='http://example.com/i'/></xs:sequence>" +
					"<xs:attributeGroup ref='i:ag' xmlns:i='http://example.com/i'/></xs:complexType></xs:element>", errors);

				Assert.Empty(errors.Reported);
				XSCComplexTypeDefinition type = (XSCComplexTypeDefinition) schema.getElementDeclaration(NS, "c").getTypeDefinition();
				// The complex type's content model is a particle whose term is the sequence. The
				// sequence's single particle holds the referenced flag declaration.
				XSCModelGroup sequence = (XSCModelGroup) ((XSCParticle) type.getContentModel()).getTerm();
				XSCElementDeclaration flag = (XSCElementDeclaration) Assert.Single(sequence.getParticles()).getTerm();
				Assert.Equal("http://example.com/i", flag.getTargetNamespace());
				// "1" is a valid lexical form of xs:boolean and converts to true.
				Assert.True(((XSCSimpleTypeDefinition) flag.getTypeDefinition()).toBoolean("1"));
				Assert.Equal("x", ((XSCAttributeUse) Assert.Single(type.getAttributeUse())).getAttributeDeclaration().getName());
			}
			finally
			{
				File.Delete(imported);
			}
		}
	}
}
