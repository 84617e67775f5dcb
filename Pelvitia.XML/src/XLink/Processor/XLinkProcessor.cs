using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XLink.Datamodel;
using Pelvitia.XML.XLink.Dataset;
using Pelvitia.XML.XLink.Dataset.Helper;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XLink.Processor
{
	/// <summary>
	/// Builds an XLink data set from documents and answers questions on it. Documents are added
	/// with their escaped system identifiers; linkbases that their links load (arcrole
	/// linkbase, actuate onLoad) are read with the "parser" property. Errors in the links go to
	/// the message reporter, which writes them to standard error unless another is set.
	/// </summary>
	public class XLinkProcessor
	{
		private XLinkProperties properties = new XLinkProperties();
		private XLinkMessageReporter messageReporter = new XLinkMessageReporterBase();
		private XLinkDataSet dataSet;

		public XLinkProcessor()
		{
		}

		/// <summary>
		/// Sets a property: "http://www.pelvitia.com/xml/xlink/id-mode" ("loose" or "strict") or
		/// "http://www.pelvitia.com/xml/xlink/parser" (a Jaxp DocumentBuilder).
		/// </summary>
		public virtual void setProperty(String name, Object value_Renamed)
		{
			properties.put(name, value_Renamed);
		}

		public virtual XLinkMessageReporter MessageReporter
		{
			get { return messageReporter; }
			set { messageReporter = value; }
		}

		/// <summary>
		/// The data set; null until a document is added.
		/// </summary>
		public virtual XLinkDataSet DataSet
		{
			get { return dataSet; }
		}

		/// <summary>
		/// Starts a new data set from the document.
		/// </summary>
		public virtual void createXLinkDataSet(XmlDocument doc, String systemId)
		{
			dataSet = createBuilder().build(doc, systemId);
		}

		/// <summary>
		/// Adds the document; one already in scope adds nothing.
		/// </summary>
		public virtual void appendToXLinkDataSet(XmlDocument doc, String systemId)
		{
			dataSet = createBuilder().appendBuild(doc, systemId, dataSet);
		}

		/// <summary>
		/// Adds the documents together, so links in each may point into the others.
		/// </summary>
		public virtual void appendToXLinkDataSet(XmlDocument[] docs, String[] systemIds)
		{
			dataSet = createBuilder().appendBuild(docs, systemIds, dataSet);
		}

		/// <summary>
		/// Reads the document at the URI with the parser property and adds it.
		/// </summary>
		public virtual void appendToXLinkDataSet(String systemId)
		{
			appendToXLinkDataSet(new DomBuilderForXLink(properties).build(systemId), systemId);
		}

		/// <summary>
		/// The documents in scope of the data set; empty before one is added.
		/// </summary>
		public virtual XmlNodeList Documents
		{
			get
			{
				ArrayList docs = new ArrayList();
				if (dataSet != null)
				{
					IEnumerator e = dataSet.DocumentsOnScope.elements();
					while (e.MoveNext())
					{
						docs.Add(e.Current);
					}
				}
				return new NodeList(docs);
			}
		}

		/// <summary>
		/// Whether an arc starts from the locator: one from its label, or one without xlink:from
		/// when it has a label.
		/// </summary>
		public virtual bool isStartingResourceLocator(Locator loc)
		{
			ArcHashtable arcs = loc.Parent.Arcs;
			return arcs.get(loc.Label) != null || (loc.Label.Length > 0 && arcs.get("") != null);
		}

		/// <summary>
		/// The arcs that start from the locator (see isStartingResourceLocator); null when none.
		/// </summary>
		public virtual ArcList getArcsByStartingResourceLocator(Locator loc)
		{
			ArcHashtable arcs = loc.Parent.Arcs;
			ArcList byLabel = arcs.get(loc.Label);
			ArcList fromAll = (loc.Label.Length > 0) ? arcs.get("") : null;
			if (byLabel == null || fromAll == null)
			{
				return (byLabel != null) ? byLabel : fromAll;
			}
			ArcListImpl both = new ArcListImpl();
			for (int i = 0; i < byLabel.Length; i++)
			{
				both.add(byLabel.item(i));
			}
			for (int i = 0; i < fromAll.Length; i++)
			{
				both.add(fromAll.item(i));
			}
			return both;
		}

		/// <summary>
		/// The locators and resources the arc ends at.
		/// </summary>
		public virtual LocatorList getEndingResourceLocators(Arc arc)
		{
			return ((ArcImpl)arc).EndingLocators;
		}

		/// <summary>
		/// The nodes of the document a fragment identifier (an XPointer) points at. One that
		/// cannot be resolved throws an XPointerException.
		/// </summary>
		public virtual NodeSet getFragments(XmlDocument doc, String fragmentId)
		{
			XPointerProcessor xpp = new XPointerProcessor();
			xpp.Properties = properties;
			NodeSet nodes = xpp.retrieveNodesWithShorthand(fragmentId, doc, null, null);
			return (nodes != null) ? nodes : xpp.retrieveNodes(fragmentId, doc, null, null);
		}

		private XLinkBuilder createBuilder()
		{
			return new XLinkBuilder(messageReporter, new DomBuilderForXLink(properties));
		}

		/// <summary>
		/// A fixed list of nodes.
		/// </summary>
		private sealed class NodeList : XmlNodeList
		{
			private ArrayList nodes;

			internal NodeList(ArrayList nodes)
			{
				this.nodes = nodes;
			}

			public override int Count
			{
				get { return nodes.Count; }
			}

			public override XmlNode Item(int index)
			{
				return (index >= 0 && index < nodes.Count) ? (XmlNode)nodes[index] : null;
			}

			public override IEnumerator GetEnumerator()
			{
				return nodes.GetEnumerator();
			}
		}
	}
}
