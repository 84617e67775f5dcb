/*
 * Each test instance copies the Data folder beside the test assembly into a fresh temporary
 * directory and deletes it on Dispose. Every test instance also gets its own processor, whose
 * handler records only the errors reported as non-fatal. Helpers reduce documents to short
 * strings: an item from the first taxonomy, the first value under an item's first context and
 * path, a relation node's child names, and an item's labels sorted. The tests then compare those
 * strings after loading, saving, serialising and importing, and after small text edits that break
 * a copy of the instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor;
using com.pelvitia.xml.xbrl.util;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Xunit;

namespace com.pelvitia.xml.xbrl.Tests
{
	/// <summary>
	/// The jobs of XBRLProcessor on a small XBRL 2001 taxonomy (five items and a tuple, with one
	/// linkbase of each kind) and a valid instance of it.
	/// </summary>
	public class XBRLProcessorTests : IDisposable
	{
		/// <summary>
		/// The target namespace of the test taxonomy, used to build the expected XPath of the tuple
		/// member.
		/// </summary>
		private const string NS = "http://example.com/t";
		private readonly string dir;
		private readonly Recorder recorder = new Recorder();
		private readonly XBRLProcessor proc;

		public XBRLProcessorTests()
		{
			// Each test works on its own copy, because saving writes next to the loaded files.
			dir = Path.Combine(Path.GetTempPath(), "xbrl010-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Only the top-level files of Data are copied, since GetFiles is not recursive.
			foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
				File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			proc = new XBRLProcessor();
			// The recorder is attached before any load, so every error reported by this processor
			// reaches it.
			proc.ErrorHandler = recorder;
		}

		public void Dispose()
		{
			// The recursive delete also removes files the tests write, such as saved.xml, bad.xml
			// and the out folder.
			Directory.Delete(dir, true);
		}

		private string file(string name)
		{
			return Path.Combine(dir, name);
		}

		private static Item item(XBRLDocument doc, string name)
		{
			// Always searches taxonomy information 0. The cast to Item throws for an element that
			// is not an item.
			return (Item) doc.getElementByName(doc.getTaxonomyInformation(0), name);
		}

		private static string value(XBRLDocument doc, string name)
		{
			Item it = item(doc, name);
			IEnumerator contexts = it.Contexts;
			// Each step asserts that something exists before reading it, so a fact missing at any
			// level fails the test here instead of returning null.
			Assert.True(contexts.MoveNext());
			Context context = (Context) contexts.Current;
			IEnumerator xpaths = it.getXPaths(context);
			Assert.True(xpaths.MoveNext());
			IEnumerator values = it.getValues(context, (string) xpaths.Current);
			Assert.True(values.MoveNext());
			return ((Value) values.Current).Specified;
		}

		private static string childNames(RelationLinkData parent)
		{
			// Children are read by index from 0 to ChildCount - 1, so the string keeps the order
			// in which the processor stores them.
			return string.Join(",", Enumerable.Range(0, parent.ChildCount).Select(i => parent.getChild(i).Element.Name));
		}

		private static string labels(XBRLDocument doc, string name)
		{
			IEnumerator it = doc.LabelLinkData.getLabels(item(doc, name));
			var texts = new System.Collections.Generic.List<string>();
			while (it.MoveNext())
				texts.Add(((Label) it.Current).Language + ":" + ((Label) it.Current).Value);
			// Ordinal sorting makes the result independent of label order in the linkbase. For
			// example, "en:..." always sorts before "ja:...".
			texts.Sort(StringComparer.Ordinal);
			return string.Join("|", texts);
		}

		[Fact]
		public void LoadTaxonomy_WalksElementsLabelsReferencesAndRelations()
		{
			XBRLDocument doc = proc.loadTaxonomy(new StreamSource(file("test.xsd")));

			Assert.Equal(1, doc.TaxonomyInformationCount);
			Assert.Equal(NS, doc.getTaxonomyInformation(0).TargetNamespace);
			Assert.Equal(5, doc.ElementCount);
			Item revenue = item(doc, "Revenue");
			Assert.Equal(XBRLElementType.ELEMENT_TYPE_ITEM, revenue.ElementType);
			Assert.Equal("credit", revenue.Balance);
			Assert.Equal("monetaryItemType", revenue.TypeLocalName);
			XBRLElement staff = doc.getElementByName(doc.getTaxonomyInformation(0), "Staff");
			Assert.Equal(XBRLElementType.ELEMENT_TYPE_TUPLE, staff.ElementType);
			Assert.Equal("A staff member", staff.Documentation);

			Assert.Equal("en:Sales revenue|ja:売上高", labels(doc, "Revenue"));

			IEnumerator refs = doc.ReferenceLinkData.getReferences(revenue);
			Assert.True(refs.MoveNext());
			Reference reference = (Reference) refs.Current;
			Assert.Equal(2, reference.PartCount);
			Assert.Equal("Standard", reference.getPart(0).LocalName);
			Assert.Equal("IAS 18", reference.getPart(0).Value);

			Assert.Equal(1, doc.RootPresentationLinkDataCount);
			PresentationLinkData pre = doc.getRootPresentationLinkData(0);
			Assert.Equal("Profit", pre.Element.Name);
			// Profit is the presentation root, with Revenue before Cost beneath it.
			Assert.Equal("Revenue,Cost", childNames(pre));

			Assert.Equal(1, doc.RootCalculationLinkDataCount);
			CalculationLinkData cal = doc.getRootCalculationLinkData(0);
			// Child 1 is Cost. Its calculation arc weight of -1 means Cost is subtracted from
			// Profit.
			CalculationArc costArc = (CalculationArc) cal.getResolvedLinkInformation(cal.getChild(1)).Arc;
			Assert.Equal("-1", costArc.Weight.ToString());

			Assert.Equal(1, doc.RootDefinitionLinkDataCount);
			Assert.Equal("Name", childNames(doc.getRootDefinitionLinkData(0)));
			// Loading a valid taxonomy reports no non-fatal errors.
			Assert.Empty(recorder.Errors);
		}

		[Fact]
		public void LoadInstance_WalksContextsUnitsItemsTuplesAndFootnotes()
		{
			XBRLDocument doc = proc.loadInstance(new StreamSource(file("valid.xml")));

			Assert.Equal(2, doc.ContextCount);
			NumericContext c1 = (NumericContext) doc.getContext(0);
			Assert.Equal("c1", c1.Id);
			// The first context is numeric, with precision 18, a start-and-end period and a single
			// measure as its unit.
			Assert.Equal(18, c1.Precision);
			Assert.Equal("ACME", c1.Entity.Identifier);
			Assert.Equal(XBRLPeriodType.PERIOD_TYPE_START_END, c1.Period.PeriodType);
			Assert.Equal("iso4217:AUD", ((Measure) c1.Unit).Value);
			// The second context is non-numeric, with an instant period and a segment on its
			// entity.
			Context n1 = doc.getContext(1);
			Assert.Equal(XBRLPeriodType.PERIOD_TYPE_INSTANT, n1.Period.PeriodType);
			Assert.NotNull(n1.Entity.Segment);

			Assert.Equal("100", value(doc, "Revenue"));
			Assert.Equal("40", value(doc, "Profit"));
			// The tuple member is keyed by its path from the document element.
			Item name = item(doc, "Name");
			IEnumerator xpaths = name.getXPaths(n1);
			Assert.True(xpaths.MoveNext());
			// Each step of the path is written as {namespace}:local[position], starting from the
			// instance's group element.
			Assert.Equal("/{http://www.xbrl.org/2001/instance}:group[1]/{" + NS + "}:Staff[1]", xpaths.Current);
			Assert.Equal("Bob", value(doc, "Name"));

			FootnoteLinkData fl = doc.FootnoteLinkData;
			IEnumerator values = fl.Values;
			Assert.True(values.MoveNext());
			Assert.Equal("100", ((Value) values.Current).Specified);
			// The footnote link ties the note to the fact whose value is "100".
			IEnumerator notes = fl.getFootnotes((Value) values.Current);
			Assert.True(notes.MoveNext());
			Footnote note = (Footnote) notes.Current;
			Assert.Equal("en", note.Language);
			Assert.Equal("Audited", note.Nodes[0].Value);
			Assert.Empty(recorder.Errors);
		}

		[Fact]
		public void SaveInstance_WritesAnInstanceThatLoadsBackWithTheSameFacts()
		{
			XBRLDocument doc = proc.loadInstance(new StreamSource(file("valid.xml")));
			string outFile = file("saved.xml");

			proc.saveInstance(doc, new StreamResult(outFile));
			// A new processor reads the saved file back, so no state kept by proc can affect what
			// is read.
			XBRLDocument back = new XBRLProcessor().loadInstance(new StreamSource(outFile));

			Assert.Equal(2, back.ContextCount);
			Assert.Equal("100", value(back, "Revenue"));
			Assert.Equal("60", value(back, "Cost"));
			Assert.Equal("Bob", value(back, "Name"));
			Assert.Equal("iso4217:AUD", ((Measure) back.getContext(0).Unit).Value);
		}

		[Fact]
		public void SaveTaxonomy_WritesSchemaAndLinkbasesThatLoadBack()
		{
			XBRLDocument doc = proc.loadTaxonomy(new StreamSource(file("test.xsd")));
			string outDir = Path.Combine(dir, "out");
			Directory.CreateDirectory(outDir);
			TaxonomyInformation taxInfo = doc.getTaxonomyInformation(0);
			// Point the taxonomy and its linkbases at the new folder, then save them all.
			taxInfo.SystemId = Path.Combine(outDir, "test.xsd");
			// Each kind of linkbase gets its own file name under the out folder before
			// saveTaxonomy writes to the SystemId values set here.
			for (int i = 0; i < taxInfo.LabelLinkbaseInformationCount; i++)
				taxInfo.getLabelLinkbaseInformation(i).SystemId = Path.Combine(outDir, "lab.xml");
			for (int i = 0; i < taxInfo.PresentationLinkbaseInformationCount; i++)
				taxInfo.getPresentationLinkbaseInformation(i).SystemId = Path.Combine(outDir, "pre.xml");
			for (int i = 0; i < taxInfo.CalculationLinkbaseInformationCount; i++)
				taxInfo.getCalculationLinkbaseInformation(i).SystemId = Path.Combine(outDir, "cal.xml");
			for (int i = 0; i < taxInfo.DefinitionLinkbaseInformationCount; i++)
				taxInfo.getDefinitionLinkbaseInformation(i).SystemId = Path.Combine(outDir, "def.xml");
			for (int i = 0; i < taxInfo.ReferenceLinkbaseInformationCount; i++)
				taxInfo.getReferenceLinkbaseInformation(i).SystemId = Path.Combine(outDir, "ref.xml");

			proc.saveTaxonomy(doc, taxInfo);
			// Reading back from out checks that the written schema finds its linkbases at the new
			// paths.
			XBRLDocument back = new XBRLProcessor().loadTaxonomy(new StreamSource(Path.Combine(outDir, "test.xsd")));

			Assert.Equal(5, back.ElementCount);
			Assert.Equal("credit", item(back, "Revenue").Balance);
			Assert.Equal("en:Sales revenue|ja:売上高", labels(back, "Revenue"));
			Assert.Equal("Revenue,Cost", childNames(back.getRootPresentationLinkData(0)));
			Assert.Equal("Revenue,Cost", childNames(back.getRootCalculationLinkData(0)));
			Assert.Equal("Name", childNames(back.getRootDefinitionLinkData(0)));
		}

		[Fact]
		public void SerializeDocument_ReadsBackTheSameModel()
		{
			XBRLDocument doc = proc.loadInstance(new StreamSource(file("valid.xml")));
			MemoryStream buffer = new MemoryStream();

			proc.serializeDocument(doc, buffer);
			// ToArray copies the written bytes into a new stream positioned at 0 for reading. The
			// instance comes back with its taxonomy elements, labels and calculation links.
			XBRLDocument back = proc.deserializeDocument(new MemoryStream(buffer.ToArray()));

			Assert.Equal(5, back.ElementCount);
			Assert.Equal(2, back.ContextCount);
			Assert.Equal("100", value(back, "Revenue"));
			Assert.Equal("en:Sales revenue|ja:売上高", labels(back, "Revenue"));
			Assert.Equal("Revenue,Cost", childNames(back.getRootCalculationLinkData(0)));
		}

		[Fact]
		public void DeserializeDocument_MakesNoObjectOfATypeOutsideTheDocument()
		{
			MemoryStream buffer = new MemoryStream();
			// A Note, a type outside the document model, is written with the same serializer.
			SupportClass.Serialize(new BinaryWriter(buffer), new Note());

			XBRLProcessorException e = Assert.Throws<XBRLProcessorException>(() => proc.deserializeDocument(new MemoryStream(buffer.ToArray())));
			Assert.Equal(XBRLProcessorException.FATAL_ERROR_SERIALIZED_DATA_IS_NOT_XBRL_DOCUMENT, e.Code);
			// Made stays false, showing that the OnDeserialized callback never ran and no Note was
			// built.
			Assert.False(Note.Made);
		}

		[Serializable]
		private sealed class Note
		{
			/// <summary>
			/// Set only by the callback below. The flag is static, and only this test reads it.
			/// </summary>
			public static bool Made;

			[System.Runtime.Serialization.OnDeserialized]
			private void made(System.Runtime.Serialization.StreamingContext context) { Made = true; }
		}

		[Fact]
		public void ImportDocument_CopiesTaxonomyAndLinksIntoAnotherDocument()
		{
			// Links loaded with their counter arcs are copied with them.
			proc.setProperty("http://www.pelvitia.com/xml/xbrl/complement-counter-arc", "yes");
			// The property is set before loading, so the source links carry their counter arcs
			// when they are copied.
			XBRLDocument source = proc.loadTaxonomy(new StreamSource(file("test.xsd")));
			XBRLDocument target = proc.createNewDocument();

			proc.importDocument(target, source);

			Assert.Equal(1, target.TaxonomyInformationCount);
			Assert.Equal(5, target.ElementCount);
			// Import creates new element objects in the target rather than sharing those of the
			// source.
			Assert.NotSame(item(source, "Revenue"), item(target, "Revenue"));
			Assert.Equal("en:Sales revenue|ja:売上高", labels(target, "Revenue"));
			Assert.Equal("Revenue,Cost", childNames(target.getRootPresentationLinkData(0)));
		}

		[Fact]
		public void ImportDocument_WithoutCounterArcsCopiesTheLinks()
		{
			XBRLDocument source = proc.loadTaxonomy(new StreamSource(file("test.xsd")));
			XBRLDocument target = proc.createNewDocument();

			proc.importDocument(target, source);

			Assert.Equal("en:Sales revenue|ja:売上高", labels(target, "Revenue"));
			Assert.Equal("Revenue,Cost", childNames(target.getRootCalculationLinkData(0)));
		}

		[Fact]
		public void ImportDocument_CopiesAnInstanceWithItsFootnotes()
		{
			proc.setProperty("http://www.pelvitia.com/xml/xbrl/complement-counter-arc", "yes");
			XBRLDocument source = proc.loadInstance(new StreamSource(file("valid.xml")));
			XBRLDocument target = proc.createNewDocument();
			// The target needs instance information before the instance is imported. The assertion
			// at the end checks that the copied footnote arc belongs to it.
			target.InstanceInformation = target.createInstanceInformation();

			proc.importDocument(target, source);

			Assert.Equal("100", value(target, "Revenue"));
			IEnumerator values = target.FootnoteLinkData.Values;
			Assert.True(values.MoveNext());
			IEnumerator notes = target.FootnoteLinkData.getFootnotes((Value) values.Current);
			Assert.True(notes.MoveNext());
			Assert.Same(target.InstanceInformation, target.FootnoteLinkData.getLinkInformation((Value) values.Current, (Footnote) notes.Current).Arc.OwnerXLinkDecl.OwnerDocumentInformation);
		}

		[Fact]
		public void ImportDocument_RefusesATaxonomyWhoseNamespaceIsAlreadyThere()
		{
			XBRLDocument doc = proc.loadTaxonomy(new StreamSource(file("test.xsd")));
			XBRLDocument again = proc.loadTaxonomy(new StreamSource(file("test.xsd")));

			// Importing a second taxonomy with the same target namespace is fatal.
			XBRLProcessorException e = Assert.Throws<XBRLProcessorException>(() => proc.importDocument(doc, again));
			Assert.Equal(XBRLProcessorException.FATAL_ERROR_TAXONOMY_ALREADY_IMPORTED, e.Code);
		}

		[Fact]
		public void LoadInstance_FlowItemInAnInstantContextIsAFatalDataModelError()
		{
			// The fact with value 60 moves to a new numeric context c2, whose period is an
			// instant, inserted before n1. The load then fails, and the message quotes 'flow'.
			string text = File.ReadAllText(file("valid.xml")).Replace("numericContext=\"c1\">60", "numericContext=\"c2\">60")
				.Replace("<nonNumericContext id=\"n1\">",
					"<numericContext id=\"c2\" precision=\"18\" cwa=\"false\"><entity><identifier scheme=\"http://example.com/id\">ACME</identifier></entity>"
					+ "<period><instant>2020-12-31</instant></period><unit><measure>iso4217:AUD</measure></unit></numericContext><nonNumericContext id=\"n1\">");
			File.WriteAllText(file("bad.xml"), text);

			XBRLProcessorException e = Assert.Throws<XBRLProcessorException>(() => proc.loadInstance(new StreamSource(file("bad.xml"))));
			Assert.Equal(XBRLProcessorException.FATAL_ERROR_DATAMODEL_CREATION_ERROR, e.Code);
			Assert.Contains("'flow'", e.Message);
		}

		[Fact]
		public void LoadInstance_ADecimalInExponentFormIsAFatalDataModelError()
		{
			// The decimal is written as 6E1, and the message quotes that text.
			File.WriteAllText(file("bad.xml"), File.ReadAllText(file("valid.xml")).Replace("numericContext=\"c1\">60", "numericContext=\"c1\">6E1"));

			XBRLProcessorException e = Assert.Throws<XBRLProcessorException>(() => proc.loadInstance(new StreamSource(file("bad.xml"))));
			Assert.Equal(XBRLProcessorException.FATAL_ERROR_DATAMODEL_CREATION_ERROR, e.Code);
			Assert.Contains("'6E1'", e.Message);
		}

		[Fact]
		public void LoadInstance_ReportsAFactWithAnUnknownContextAndGoesOn()
		{
			// The fact with value 60 now names context cX, which does not exist.
			File.WriteAllText(file("bad.xml"), File.ReadAllText(file("valid.xml")).Replace("numericContext=\"c1\">60", "numericContext=\"cX\">60"));

			XBRLDocument doc = proc.loadInstance(new StreamSource(file("bad.xml")));

			// The unknown context is reported once through error, and loading continues: Revenue
			// keeps its value while Cost ends up with no contexts.
			Assert.Equal(new[] { XBRLProcessorException.ERROR_CONTEXT_ID_NOT_FOUND }, recorder.Errors.Select(x => x.Code));
			Assert.Equal("100", value(doc, "Revenue"));
			Assert.False(item(doc, "Cost").Contexts.MoveNext());
		}

		private sealed class Recorder : XBRLErrorHandler
		{
			public readonly System.Collections.Generic.List<IXBRLProcessorException> Errors = new System.Collections.Generic.List<IXBRLProcessorException>();

			/// <summary>
			/// Only error records the exception. None of the four methods changes throwFlag.
			/// </summary>
			public void error(IXBRLProcessorException exception, ref bool throwFlag) { Errors.Add(exception); }
			public void fatalError(IXBRLProcessorException exception, ref bool throwFlag) { }
			public void warning(IXBRLProcessorException exception, ref bool throwFlag) { }
			public void message(IXBRLProcessorException exception, ref bool throwFlag) { }
		}
	}
}
