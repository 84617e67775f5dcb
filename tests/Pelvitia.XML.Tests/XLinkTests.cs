/*
 * Drives XLinkProcessor over small linkbases and schemas in memory to check how it builds its data
 * set: extended links, locators resolved against the document URI and xml:base, arcs between
 * labels, and the messages a malformed link sends to the reporter. It also loads a document by URI
 * through a parser set as a property, and tests the base URI resolver on its own. Each test makes
 * a fresh processor in loose id mode whose Reporter only collects messages, so a test can assert
 * that none, or particular ones, were reported.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using Pelvitia.XML.XBase.Resolver;
using Pelvitia.XML.XBRL.Jaxp.Parsers;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Processor;
using Xunit;

namespace Pelvitia.XML.Tests
{
	public class XLinkTests
	{
		private const string XL = "xmlns:xlink='http://www.w3.org/1999/xlink'";

		/// <summary>
		/// One extended link holds locators c and d, resource l and a single arc from c to l;
		/// locator d carries xml:base 'sub/', so its href resolves into another directory.
		/// </summary>
		private const string Linkbase =
			"<linkbase xmlns='http://www.xbrl.org/2003/linkbase' " + XL + ">" +
			"<labelLink xlink:type='extended' xlink:role='http://www.xbrl.org/2003/role/link'>" +
			"<loc xlink:type='locator' xlink:href='s.xsd#Revenue' xlink:label='c'/>" +
			"<loc xlink:type='locator' xml:base='sub/' xlink:href='s.xsd#Cost' xlink:label='d'/>" +
			"<label xlink:type='resource' xlink:label='l'>Revenue</label>" +
			"<labelArc xlink:type='arc' xlink:arcrole='http://www.xbrl.org/2003/arcrole/concept-label' xlink:from='c' xlink:to='l'/>" +
			"</labelLink></linkbase>";

		private const string Schema =
			"<schema xmlns='http://www.w3.org/2001/XMLSchema'><element id='Revenue' name='Revenue'/></schema>";

		/// <summary>
		/// Keeps only the message text and drops the node it refers to, which is enough for
		/// substring checks.
		/// </summary>
		private class Reporter : XLinkMessageReporter
		{
			internal ArrayList messages = new ArrayList();

			public void pushMessage(string message, XmlNode position)
			{
				messages.Add(message);
			}
		}

		private static XmlDocument Parse(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}

		private static XLinkProcessor Processor(Reporter reporter)
		{
			XLinkProcessor xlp = new XLinkProcessor();
			// The schema's id attribute has no DTD behind it, so only loose mode lets it count as
			// an ID and lets the href fragment #Revenue find the element.
			xlp.setProperty("http://www.pelvitia.com/xml/xlink/id-mode", "loose");
			xlp.MessageReporter = reporter;
			return xlp;
		}

		/// <summary>
		/// A linear search by xlink:label that returns null when no locator has that label.
		/// </summary>
		private static Locator ByLabel(XLinkDeclaration decl, string label)
		{
			for (int i = 0; i < decl.Locators.Length; i++)
				if (decl.Locators.item(i).Label == label)
					return decl.Locators.item(i);
			return null;
		}

		// Job: build an XLink data set from a linkbase and the schema it points into, resolving
		// hrefs against xml:base.
		[Fact]
		public void BuildsTheDataSetOfALinkbase()
		{
			XmlDocument lb = Parse(Linkbase);
			XmlDocument xsd = Parse(Schema);
			Reporter reporter = new Reporter();
			XLinkProcessor xlp = Processor(reporter);
			// Documents and their base URIs are parallel arrays; the second URI is where the
			// relative href s.xsd resolves, so the schema is in scope.
			xlp.appendToXLinkDataSet(new XmlDocument[] { lb, xsd }, new string[] { "file:///t/lab.xml", "file:///t/s.xsd" });

			XLinkDataSet ds = xlp.DataSet;
			Assert.Equal(2, xlp.Documents.Count);
			XLinkDeclarationList decls = ds.XLinkDeclarations.get(lb);
			Assert.Equal(1, decls.Length);
			XLinkDeclaration decl = decls.item(0);
			Assert.Equal("http://www.xbrl.org/2003/role/link", decl.Role);
			Assert.Equal("file:///t/lab.xml", decl.EntityURI);

			Locator loc = ByLabel(decl, "c");
			Assert.Equal("file:///t/s.xsd", loc.Href.EncodedAbsoluteURI);
			Assert.Equal("Revenue", loc.Href.FragmentIdentifier);
			Assert.Equal(1, loc.Resources.Length);
			XmlNode concept = loc.Resources.item(0);
			// The resource the locator finds is the schema's own element node, not a copy of it.
			Assert.Same(xsd.DocumentElement.FirstChild, concept);
			Assert.True(xlp.isStartingResourceLocator(loc));
			Assert.True(ds.ResourceObjects.get(concept).contains(loc));

			// Following the single arc from locator c leads to resource l, whose text is the
			// label.
			ArcList arcs = xlp.getArcsByStartingResourceLocator(loc);
			Assert.Equal(1, arcs.Length);
			LocatorList ends = xlp.getEndingResourceLocators(arcs.item(0));
			Assert.Equal("Revenue", ends.item(0).Resources.item(0).InnerText);

			// xml:base on the locator moves its href into sub/, a document not in scope.
			Locator cost = ByLabel(decl, "d");
			Assert.Equal("file:///t/sub/s.xsd", cost.Href.EncodedAbsoluteURI);
			Assert.Equal(0, cost.Resources.Length);
			Assert.False(xlp.isStartingResourceLocator(cost));
			// An href outside the loaded documents leaves the locator with no resources, and
			// nothing is reported for it.
			Assert.Empty(reporter.messages);
		}

		[Fact]
		public void ReportsLinkErrorsAndKeepsGoing()
		{
			// The link has a locator with no href, an arc with an unsupported show value, two
			// identical arcs to a label that does not exist, and a locator whose fragment matches
			// nothing in the document.
			XmlDocument lb = Parse(
				"<l " + XL + "><x xlink:type='extended'>" +
				"<r xlink:type='resource' xlink:label='a'/>" +
				"<loc xlink:type='locator' xlink:label='b'/>" +
				"<arc xlink:type='arc' xlink:from='a' xlink:to='nowhere' xlink:show='sideways'/>" +
				"<arc xlink:type='arc' xlink:from='a' xlink:to='nowhere'/>" +
				"<loc xlink:type='locator' xlink:href='#missing' xlink:label='m'/>" +
				"<arc xlink:type='arc' xlink:from='m' xlink:to='a'/>" +
				"</x></l>");
			Reporter reporter = new Reporter();
			XLinkProcessor xlp = Processor(reporter);
			xlp.createXLinkDataSet(lb, "file:///t/l.xml");

			// Joining the messages lets each check look for a substring, whatever order the
			// messages came in.
			string all = string.Join("\n", reporter.messages.ToArray());
			Assert.Contains("has no xlink:href", all);                 // locator b
			Assert.Contains("xlink:show value is not supported", all);
			Assert.Contains("label named by xlink:to", all);
			Assert.Contains("same xlink:from and xlink:to", all);      // second arc a->nowhere
			// #missing resolves to nothing, so its locator stands for the whole document.
			Locator m = ByLabel(xlp.DataSet.XLinkDeclarations.get(lb).item(0), "m");
			Assert.Same(lb, m.Resources.item(0));
			Assert.Contains("cannot be resolved", all);
		}

		[Fact]
		public void LoadsADocumentByUriWithTheParserProperty()
		{
			string dir = Path.Combine(Path.GetTempPath(), "pxl" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				File.WriteAllText(Path.Combine(dir, "s.xsd"), Schema);
				string uri = new Uri(Path.Combine(dir, "s.xsd")).AbsoluteUri;
				XLinkProcessor xlp = Processor(new Reporter());
				xlp.setProperty("http://www.pelvitia.com/xml/xlink/parser", new DocumentBuilder(false, true, false));
				xlp.appendToXLinkDataSet(uri);
				// The loaded schema's element with an id is registered in scope under the document
				// URI plus #Revenue.
				Assert.True(xlp.DataSet.DocumentsOnScope.containsKey(uri + "#Revenue"));
				// A URI with no file behind it throws XLinkException instead of being passed to
				// the reporter.
				Assert.Throws<XLinkException>(() => xlp.appendToXLinkDataSet(new Uri(Path.Combine(dir, "none.xml")).AbsoluteUri));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ResolvesNestedXmlBase()
		{
			XmlDocument doc = Parse("<a xml:base='http://h.example/x/'><b xml:base='y/'><c xml:base='../z/'/></b></a>");
			XmlNode c = doc.DocumentElement.FirstChild.FirstChild;
			XMLBaseResolver resolver = new XMLBaseResolver("file:///t/doc.xml#frag");
			Assert.Equal("http://h.example/x/z/", resolver.resolveBaseURI(c));
			Assert.Equal("http://h.example/x/z/f.xml", resolver.resolveAbsoluteURI(c, "f.xml"));
			// An element with no xml:base in its ancestors takes the resolver's document URI, with
			// the fragment removed.
			Assert.Equal("file:///t/doc.xml", resolver.resolveBaseURI(Parse("<d/>").DocumentElement));
			// A relative document URI is rejected when the resolver is constructed.
			Assert.Throws<XBaseException>(() => new XMLBaseResolver("rel/doc.xml"));
		}

		[Fact]
		public void EscapesAUriByItsUtf8Bytes()
		{
			// The é becomes its two UTF-8 bytes, each written as lowercase %xx, and the space
			// becomes %20.
			Assert.Equal("file:///t/%c3%a9%20x.xsd", XMLBaseResolver.toEscapedUri("file:///t/\u00e9 x.xsd"));
		}
	}
}
