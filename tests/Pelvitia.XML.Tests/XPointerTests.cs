/*
 * Exercises XPointerProcessor on one small document and a few inline ones: shorthand pointers, the
 * element(), xmlns() and xpointer() schemes, XPath functions and axes, ranges and string-range,
 * and the error codes of bad pointers. retrieveNodes returns a node set and retrieveLocations a
 * set of locations that may be ranges; the tests expect both to throw XPointerException with a
 * numeric Code when a pointer is malformed or finds nothing. The id-mode property, passed in an
 * XLinkProperties object, decides whether plain id attributes count as IDs.
 */
using System.Xml;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer.Processor;
using Xunit;

namespace Pelvitia.XML.Tests
{
	public class XPointerTests
	{
		/// <summary>
		/// Element a has id a1, and b has id b1 and three children: two item elements told apart by
		/// n, and one element in namespace urn:p.
		/// </summary>
		private const string Doc =
			"<root xmlns:p='urn:p'><a id='a1'>one</a>" +
			"<b id='b1'><item n='1'>x</item><item n='2'>y</item><p:c>z</p:c></b></root>";

		private static XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Doc);
			return doc;
		}

		private static XPointerProcessor Processor(string idMode)
		{
			XLinkProperties props = new XLinkProperties();
			props.put("http://www.pelvitia.com/xml/xlink/id-mode", idMode);
			XPointerProcessor xpp = new XPointerProcessor();
			xpp.Properties = props;
			return xpp;
		}

		/// <summary>
		/// Lists the set's nodes in its own order as space-separated element names, adding the
		/// value of any n attribute (item2); any other node prints as its XmlNodeType name, or as a
		/// bare number when the enum has no name for that value.
		/// </summary>
		private static string Names(NodeSet nodes)
		{
			string s = "";
			for (int i = 0; i < nodes.Length; i++)
			{
				XmlElement e = nodes.item(i) as XmlElement;
				s += (i > 0 ? " " : "") + (e == null ? nodes.item(i).NodeType.ToString() : e.Name + (e.HasAttribute("n") ? e.GetAttribute("n") : ""));
			}
			return s;
		}

		// Job: resolve a locator's XPointer (shorthand, element() and xpointer() schemes).
		[Theory]
		[InlineData("b1", "b")]
		[InlineData("element(/1/2)", "b")]
		[InlineData("element(b1/2)", "item2")]
		[InlineData("xpointer(//item[2])", "item2")]
		[InlineData("xmlns(q=urn:p) xpointer(/root/b/q:c)", "p:c")]
		public void ResolvesEachScheme(string pointer, string expected)
		{
			// The third argument is the here() node, which none of these pointers use.
			Assert.Equal(expected, Names(Processor("loose").retrieveNodes(pointer, Load(), null, null)));
		}

		/// <summary>
		/// Traced through Doc: for n=2, 2*2-1 = 3 exceeds 2.5-0.5 = 2, while n=1 gives only 1; id()
		/// and unions return nodes in document order; the namespace axis gives two nodes, the p
		/// binding and the built-in xml one; in the last case element(/1/9) finds nothing, the
		/// unknown foo scheme is skipped, and element(/1/1) gives a.
		/// </summary>
		[Theory]
		[InlineData("xpointer(/root/*[count(item)=2])", "b")]
		[InlineData("xpointer(//item[@n='1' or @n='2'][last()])", "item2")]
		[InlineData("xpointer(id('b1 a1'))", "a b")]
		[InlineData("xpointer(//a | //item[1])", "a item1")]
		[InlineData("xpointer(//item[1]/following-sibling::*)", "item2 p:c")]
		[InlineData("xpointer(//item[2]/ancestor::*)", "root b")]
		[InlineData("xpointer(//item[string-length(.) = 1 and position() = 2])", "item2")]
		[InlineData("xpointer(//*[normalize-space(concat(' ', ., ' ')) = 'xyz'])", "b")]
		[InlineData("xpointer(//item[number(@n) * 2 - 1 > 2.5 - 1 div 2])", "item2")]
		[InlineData("xpointer(//item[not(@n = '1')]/..)", "b")]
		[InlineData("xpointer(//item/@n)", "Attribute Attribute")]
		[InlineData("xpointer(/root/namespace::*)", "18 18")]
		[InlineData("xpointer(//item[1] | //item[1]/@n)", "item1 Attribute")]
		[InlineData("element(/1/9) foo(bar) element(/1/1)", "a")]
		public void EvaluatesXPathRulesAndFallsBackAcrossParts(string pointer, string expected)
		{
			Assert.Equal(expected, Names(Processor("loose").retrieveNodes(pointer, Load(), null, null)));
		}

		[Fact]
		public void StringRangeGivesARangeInTheText()
		{
			var set = Processor("loose").retrieveLocations("xpointer(string-range(//a, 'ne'))", Load(), null, null);
			Assert.Equal(1, set.size());
			// The match 'ne' is the tail of a's text 'one'.
			Assert.Equal("ne", set.getLocation(0).StringValue);
		}

		[Fact]
		public void RangeToRunsFromTheContextToTheArgument()
		{
			var set = Processor("loose").retrieveLocations("xpointer(id('a1')/range-to(id('b1')))", Load(), null, null);
			Assert.Equal(1, set.size());
			Assert.Equal("a", set.getLocation(0).StartingPoint.Container.Name);
			Assert.Equal("b", set.getLocation(0).EndingPoint.Container.Name);
			// The end point of a range to an element lies after that element's last child, so its
			// index is the child count of b, which is 3.
			Assert.Equal(3, set.getLocation(0).EndingPoint.Index);
		}

		[Theory]
		[InlineData("eo")]
		[InlineData("f")]
		public void StringRangeSearchesOnlyTheTextOfTheRange(string text)
		{
			// The range runs from the start of "one" to the end of <b>: its text is "onetwothree".
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<r><p><a id='a'>one</a>two<b id='b'>three</b></p>four</r>");
			string range = "start-point(range(id('a')/text()))/range-to(end-point(range(id('b'))))";
			// Neither 'eo' nor 'f' occurs in "onetwothree", since 'f' only appears in "four" after
			// the range, so each search fails with the same code an unresolved pointer gives.
			XPointerException e = Assert.Throws<XPointerException>(() => Processor("loose").retrieveLocations("xpointer(string-range(" + range + ", '" + text + "'))", doc, null, null));
			Assert.Equal(8231, e.Code);
		}

		[Theory]
		[InlineData("xpointer(range(id('p')))", "midend")]
		[InlineData("xpointer(id('a')/range-to(id('b')))", "mid")]
		public void RangeStringValueIsTheTextInsideTheRange(string pointer, string expected)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<r>head<p id='p'><a id='a'/>mid<b id='b'/>end</p>tail</r>");
			// The empty elements a and b add no text, so the range over p reads 'mid' + 'end' and
			// the range from a to b reads 'mid'; head and tail lie outside both.
			Assert.Equal(expected, Processor("loose").retrieveLocations(pointer, doc, null, null).getLocation(0).StringValue);
		}

		[Fact]
		public void NumbersReadTheSameInEveryCulture()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<r><v>2.5</v></r>");
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// German culture writes 2.5 as 2,5, so reading the document value or the literals by
			// the current culture would break both comparisons; the culture is put back in
			// finally.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				Assert.Equal("v", Names(Processor("loose").retrieveNodes("xpointer(//v[. < 3])", doc, null, null)));
				Assert.Equal("v", Names(Processor("loose").retrieveNodes("xpointer(//v[. > 2.4])", doc, null, null)));
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void EntityReferencesAreLookedThrough()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<!DOCTYPE r [<!ENTITY e '<z/>'><!ENTITY t 'tx'>]><r><p>&e;</p><q>a&t;<y/></q></r>");
			// z sits inside an entity reference within p, yet its parent reads as p; in q, the
			// text 'a' and the entity text 'tx' together stand before y as text.
			Assert.Equal("p", Names(Processor("loose").retrieveNodes("xpointer(//z/..)", doc, null, null)));
			Assert.Equal("y", Names(Processor("loose").retrieveNodes("xpointer(//q/text()/following-sibling::*)", doc, null, null)));
		}

		[Fact]
		public void HereIsTheElementHoldingThePointer()
		{
			XmlDocument doc = Load();
			XmlNode here = doc.DocumentElement.FirstChild;
			// The here node passed in is a, so its following sibling is b.
			Assert.Equal("b", Names(Processor("loose").retrieveNodes("xpointer(here()/following-sibling::*)", doc, here, null)));
		}

		[Theory]
		[InlineData("xpointer(//item[)", 8206)]
		[InlineData("element(/1", 4102)]
		[InlineData("element(/1/9)", 8231)]
		[InlineData("zz", 8231)]
		[InlineData("xpointer(//q:c)", 4110)]
		[InlineData("xpointer(1 + 1)", 8205)]
		public void BadOrUnresolvedPointersThrow(string pointer, int code)
		{
			// The cases are an unclosed predicate, an unclosed element() part, a child step beyond
			// the last child, a shorthand id that no element has, an undeclared prefix, and an
			// expression that yields a number instead of locations.
			XPointerException e = Assert.Throws<XPointerException>(() => Processor("loose").retrieveNodes(pointer, Load(), null, null));
			Assert.Equal(code, e.Code);
		}

		[Fact]
		public void PlainIdAttributesAreIdsOnlyInLooseMode()
		{
			// With no DTD, strict mode does not treat the plain id attribute as an ID, and the
			// shorthand lookup returns null instead of throwing.
			Assert.Null(Processor("strict").retrieveNodesWithShorthand("a1", Load(), null, null));
			Assert.Equal("a", Names(Processor("loose").retrieveNodesWithShorthand("a1", Load(), null, null)));
			// A pointer using a scheme is not a shorthand, so this method returns null for it too.
			Assert.Null(Processor("loose").retrieveNodesWithShorthand("element(/1)", Load(), null, null));
		}
	}
}
