using System;
using System.Collections;
using System.Xml;
using Pelvitia.XML.XBase;
using Pelvitia.XML.XBase.Resolver;
using Pelvitia.XML.XBase.Resolver.Helper;
using Pelvitia.XML.XLink;
using Pelvitia.XML.XLink.Util;
using Pelvitia.XML.XLink.Datamodel;
using Pelvitia.XML.XLink.Processor;
using Pelvitia.XML.XPointer;
using Pelvitia.XML.XPointer.Processor;
using System.Text;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// <para><b>The XLinkBuilder class to build a XLinkDataSet.</b></para>
	/// <para>XLinkNodeFinderHandler to detect XLink explicit locator, simple link and extended link.</para>
	/// </summary>
	public sealed class XLinkBuilder : XLinkNodeFinderHandler
	{
		// for optimization
		private const string STR_EMPTY= "";
		private const int HREF= 0;
		private const int LABEL= 1;
		private const int ARCROLE= 2;
		private const int ROLE= 3;
		private const int TITLE= 4;
		private const int SHOW= 5;
		private const int ACTUATE= 6;
		private const int FROM= 7;
		private const int TO= 8;

		private XLinkMessageReporter messageReporter;
		private DomBuilderForXLink xlinkDOMBuilder;
		private XPointerProcessor xpp;
		private XLinkDataSetImpl xLinkDataSet;
		private XLinkNodeFinder finder;
		private XLinkDeclarationImpl testDecl;
		private Hashtable xlinkAttrPosMap;

		/// <summary>
		/// Sets all XLink error messages are reported to XLinkMessageReporter.
		/// </summary>
		public XLinkMessageReporter MessageReporter
		{
			set
			{
				// A null reporter is ignored, so messageReporter is never null after construction.
				if (value != null)
				{
					messageReporter= value;
				}
			}
		}

	    private XMLBaseResolver xBaseResolver = null;
	    private HashSetSupport ncnameSet = null;

		/// <summary>
		/// Sets XLink(and XPointer) Processor Properties.
		/// </summary>
		public XLinkProperties Properties 
		{ 
			set
			{
				xlinkDOMBuilder.Properties= value;
			}
		}

		/// <summary>
		/// Private Constructor which is a dummy constructor.
		/// Never used.
		/// </summary>
		private XLinkBuilder()
		{
		}

		/// <summary>
		/// The Constructor for XLinkBiulder.
		/// </summary>
		/// <param name="messageReporter">Message Reporter.</param>
		/// <param name="xlinkDOMBuilder">Xlink-Enabled DOMBuilder.</param>
		public XLinkBuilder(XLinkMessageReporter messageReporter, 
			DomBuilderForXLink xlinkDOMBuilder)
		{
			if (null == messageReporter)
			{
				throw new XLinkException(3, 12289);
			}
			if (null == xlinkDOMBuilder)
			{
				throw new XLinkException(3, 12291);
			}

			this.messageReporter= messageReporter;
			
			this.xlinkDOMBuilder= xlinkDOMBuilder;
			this.xpp= new XPointerProcessor();
			// The XPointer processor shares its properties with the DOM builder.
			xpp.Properties= xlinkDOMBuilder.Properties;

			//  internal used variables
			xLinkDataSet= null;
			finder= new XLinkNodeFinder(this);
			// This is the probe for contains checks in processSimpleLink and processExtendedLink.
			testDecl= new XLinkDeclarationImpl(null, null, 0, STR_EMPTY, STR_EMPTY);
			// These keys are XLink attribute local names mapped to slots in the getXLinkAttrs
			// array.
			xlinkAttrPosMap= Hashtable.Synchronized(new Hashtable(9));
			xlinkAttrPosMap["href"]= HREF;
			xlinkAttrPosMap["label"]= LABEL;
			xlinkAttrPosMap["arcrole"]= ARCROLE;
			xlinkAttrPosMap["role"]= ROLE;
			xlinkAttrPosMap["title"]= TITLE;
			xlinkAttrPosMap["show"]= SHOW;
			xlinkAttrPosMap["actuate"]= ACTUATE;
			xlinkAttrPosMap["from"]= FROM;
			xlinkAttrPosMap["to"]= TO;
		}

		/// <summary>
		/// Method build builds XLink data from the XmlDocument with the systemid.
		/// </summary>
		/// <param name="doc">
		/// An XmlDocument to expose XLink. Set the DOM object which is parsed
		/// with XBRL DOMBuilder. If XMLBase-enabled, also parse with XMLBase parser.
		/// </param>
		/// <param name="systemid">
		/// A systemid which corresponds with doc.
		/// </param>
		/// <returns>An XLinkDataSet.</returns>
		public XLinkDataSet build(XmlDocument doc, string systemid)
		{
			if (doc == null)
			{
				throw new XLinkException(2, 8194);
			}
			
			string uri= systemID2URI(systemid);
			uri= removeFragment(uri);
			if (null == uri)
			{
				throw new XLinkException(2, 8195);
			}

			// create a XLinkDataSet Object
			xLinkDataSet= new XLinkDataSetImpl(doc);
			// create a XLink Linkbase data
			ncnameSet = new HashSetSupport();
			createXLinkDataInOneDom(doc, uri);
			// The label cache covers exactly one build call.
			ncnameSet = null;
			return xLinkDataSet;
		}

		/// <summary>
		/// Method build builds XLink data from the XmlDocument with the systemid
		/// and appends to an appendTarget dataset.
		/// </summary>
		/// <param name="doc">
		/// An XmlDocument to expose XLink. Set the DOM object which is parsed
		/// with XBRL DOMBuilder. If XMLBase-enabled, also parse with XMLBase parser.
		/// </param>
		/// <param name="systemid">
		/// A systemid which corresponds with doc.
		/// </param>
		/// <param name="appendTarget">
		/// A target dataset where build result to be appended.
		/// When appendTarget is null, this method builds and returns a new XLinkDataSet.
		/// </param>
		/// <returns>An XLinkDataSet.</returns>
		public XLinkDataSet appendBuild(XmlDocument doc, string systemid, XLinkDataSet appendTarget)
		{
			if (doc == null)
			{
				throw new XLinkException(2, 8194);
			}
			
			string uri= systemID2URI(systemid);
			uri= removeFragment(uri);
			if (null == uri)
			{
				throw new XLinkException(2, 8195);
			}

			if (appendTarget == null)
			{
				xLinkDataSet= new XLinkDataSetImpl(doc);
				// create a XLink Linkbase data
				ncnameSet = new HashSetSupport();
				createXLinkDataInOneDom(doc, uri);
				ncnameSet = null;
			}
			else
			{
				// The target passed in must be an XLinkDataSetImpl; another implementation fails
				// at this cast.
				xLinkDataSet= (XLinkDataSetImpl)appendTarget;
				string uriwithoutfragment = removeFragment(uri);
				// A document whose URI is already in scope adds nothing. The existing set is
				// returned unchanged.
				if (xLinkDataSet.DocumentsOnScope.containsKey(uriwithoutfragment)){
					// documents on scope contains DOM or Doc or both.
					return xLinkDataSet;
				}
				else if (xLinkDataSet.DocumentsOnScope.containsKey(uri)){
					return xLinkDataSet;
				}
				else{
					// create a XLink Linkbase data
					ncnameSet = new HashSetSupport();
					createXLinkDataInOneDom(doc, uri);
					ncnameSet = null;
				}
			}
			return xLinkDataSet;
		}

		/// <summary>
		/// Method build builds XLink data from the multiple XmlDocument e ach 
		/// with the systemids and appeds to an appendTarget dataset.
		/// </summary>
		/// <param name="docs">
		/// An XmlDocument to expose XLink. Set the DOM object which is parsed
		/// with XBRL DOMBuilder. If XMLBase-enabled, also parse with XMLBase parser.
		/// </param>
		/// <param name="systemids">
		/// A systemid which corresponds with doc.
		/// </param>
		/// <param name="appendTarget">
		/// A target dataset where build result to be appended.
		/// When appendTarget is null, this method builds and returns a new XLinkDataSet.
		/// </param>
		/// <returns>An XLinkDataSet.</returns>
		public XLinkDataSet appendBuild(XmlDocument[] docs, string[] systemids, XLinkDataSet appendTarget)
		{
			
			if (docs == null || docs.Length == 0)
			{
				throw new XLinkException(2, 8194);
			}
			if (systemids == null || systemids.Length == 0)
			{
				throw new XLinkException(2, 8195);
			}
			if (docs.Length != systemids.Length){
				throw new ArgumentException();
			}
			// Every pair is validated before anything is built, so a bad entry further on leaves
			// the data set untouched.
			for (int i= 0; i < docs.Length; i++)
			{
				XmlDocument doc= docs[i];
				string systemid= systemids[i];
				if (doc == null)
				{
					throw new XLinkException(2, 8194);
				}
			
				string uri= systemID2URI(systemid);
				uri= removeFragment(uri);
				if (null == uri)
				{
					throw new XLinkException(2, 8195);
				}
			}

			if (appendTarget == null)
			{
				// create a XLink Dataset Object
				xLinkDataSet= new XLinkDataSetImpl(docs[0]);
			}
			else
			{
				xLinkDataSet= (XLinkDataSetImpl)appendTarget;
			}

			ArrayList newDocsToParse = new ArrayList();
			ArrayList uris = new ArrayList();
			for (int i= 0; i < docs.Length; i++){
				XmlDocument doc= docs[i];
				string systemid= systemids[i];
				string uri= systemID2URI(systemid);
				uri= removeFragment(uri);
				string uriwithoutfragment = removeFragment(uri);
				if (xLinkDataSet.DocumentsOnScope.containsKey(uriwithoutfragment)){
					// documents on scope contains DOM or Doc or both.
					continue;
				}
				else if (xLinkDataSet.DocumentsOnScope.containsKey(uri)){
					// documents on scope contains DOM or Doc or both.
					continue;
				}
				else{
					newDocsToParse.Add(doc);
					uris.Add(uri);
				}
			}
			// Only documents not yet in scope are processed, and their order is kept.
			docs= new XmlDocument[newDocsToParse.Count];
			string[] uris2 = new string[uris.Count];
			newDocsToParse.CopyTo(docs);
			uris.CopyTo(uris2);
			
			// create a XLink Linkbase data
			ncnameSet = new HashSetSupport();
			createXLinkDataInEachDom(docs, uris2);
			ncnameSet = null;
			return xLinkDataSet;
		}

		//------------------------------------------------------------------------------+
		//                      Internal Methods   for XLink                              |
		//------------------------------------------------------------------------------+
		/// <summary>
		/// Converts the systemid to the URI string.
		/// </summary>
		/// <param name="systemid"></param>
		/// <returns>
		/// Systemid-converted URI string without fragment.
		/// In the event of conversion failure, return null.
		/// </returns>
		internal static string systemID2URI(string systemid)
		{
			return PathFormConvert.systemidToURI(systemid);
		}

		/// <summary>
		/// Removes the fragment from URI.
		/// </summary>
		/// <param name="uri">URI</param>
		/// <returns>URI without fragment.</returns>
		internal static string removeFragment(string uri)
		{
			if (null == uri)
			{
				return null;
			}

			int posQuestionmark= uri.IndexOf('?');
			// The '#' is searched for only after a '?', so a '#' inside the query part is still
			// cut. For example, "a.xml?x=1#p" becomes "a.xml?x=1", and "a.xml#p" becomes "a.xml".
			int posSharp= (posQuestionmark == -1) ? uri.IndexOf('#') : uri.IndexOf('#', posQuestionmark);
			if (-1 != posSharp)
			{
				uri= uri.Substring(0, posSharp);
			}
			return uri;
		}

		/// <summary>
		/// Process the Element which is discriminated Extended type link.<br />
		/// Register Extended link declaration data and link detail data,
		/// in internal xlink dataset variable.
		/// </summary>
		/// <param name="elm">Element which is discriminated  Extended type link.</param>
		public void foundExtendedLink(XmlElement elm)
		{
			processExtendedLink(elm, xBaseResolver);
		}

		/// <summary>
		/// Process the Element which is discriminated Simple type link.
		/// Register Simple link declaration data and link detail data,
		/// in internal xlink dataset variable.
		/// </summary>
		/// <param name="elm">Element which is discriminated  Simple type link.</param>
		public void foundSimpleLink(XmlElement elm)
		{
			processSimpleLink(elm, xBaseResolver);
		}

		/// <summary>
		/// Accumulates the Linkbase data from the ancestor.
		/// </summary>
		/// <remarks>
		/// This method is based on "Domexpander.generateDataSet"
		/// ,but it is slightly changed to meet the
		/// development environment of the above.
		/// Using the information of the called document,
		/// the data of the called document(Linkbase)
		/// were accumulated, and filtering was applied.
		/// </remarks>
		/// <param name="doc">Parsed XLink document.</param>
		/// <param name="uri">Systemid of doc.</param>
		private void createXLinkDataInOneDom(XmlDocument doc, string uri)
		{
			//Register the calling document.
			xLinkDataSet.documentsOnScope.put(uri, doc);

			// XML Base management
			xBaseResolver = new XMLBaseResolver(uri);

			// in each document, Find the general founds.
			this.finder.start(doc);

			// Processes the link base(that makes the end point resource to be xlink data)
			addressLocators();
		}

		/// <summary>
		/// Accumulates the Linkbase data from the ancestor.
		/// same as createXLinkDataInOneDom(docs[0], uris[0]);
		/// createXLinkDataInOneDom(docs[1], uris[1]);
		/// createXLinkDataInOneDom(docs[2], uris[2]);
		/// </summary>
		/// <remarks>
		/// This method is based on "Domexpander.generateDataSet"
		/// ,but it is slightly changed to meet the
		/// development environment of the above.
		/// Using the information of the called document,
		/// the data of the called document(Linkbase)
		/// were accumulated, and filtering was applied.
		/// </remarks>
		/// <param name="docs">Parsed XLink document.</param>
		/// <param name="uris">Systemid of doc.</param>
		private void createXLinkDataInEachDom(XmlDocument[] docs, string[] uris)
		{
			for (int i= 0; i < docs.Length; i++){
				XmlDocument doc= docs[i];
				string uri = uris[i];
                xLinkDataSet.documentsOnScope.put(uri, doc);
				
				// XML Base management
				xBaseResolver = new XMLBaseResolver(uri);

				// in each document, Find the general founds.
				this.finder.start(doc);
			}
			// Processes the link base(that makes the end point resource to be xlink data)
			addressLocators();
		}

		/// <summary>
		/// Process the Element which is discriminated Simple type link.
		/// Register Simple link declaration data and link detail data,
		/// in internal xlink dataset variable.
		/// </summary>
		/// <param name="simpleElm">Element which is discriminated  Simple type link.</param>
		/// <param name="xBaseResolver">XMLBase resolver. For base-correct.</param>
		private void processSimpleLink(XmlElement simpleElm, XMLBaseResolver xBaseResolver)
		{
			XLinkDeclarationListImpl linkDeclList= (XLinkDeclarationListImpl)xLinkDataSet.XLinkDeclarations.get(simpleElm.OwnerDocument);
			if (linkDeclList != null)
			{
				// testDecl is one reused probe object. Only its Definition is set before contains,
				// which is how an element already declared, for example on a second pass over the
				// same document, is skipped.
				testDecl.Definition= simpleElm;
				if (linkDeclList.contains(testDecl))
				{
					// not process these
					return;
				}
			}

			XLinkDeclarationImpl linkDecl= new XLinkDeclarationImpl(
				xLinkDataSet,
				simpleElm,
				1,
				STR_EMPTY,
				STR_EMPTY
				);
			insertXLinkDeclaration(linkDecl);
			
			// The simple link acts as an extended link with two locators. "start" (type 2) is the
			// element itself, and "end" (type 1) holds the href.
			LocatorImpl loc;
			loc= new LocatorImpl(
				linkDecl,
				simpleElm,
				2,
				"start",
				STR_EMPTY,
				STR_EMPTY,
				null
				);
			// The starting resource of Simple link is own element.
			loc.resources.add(simpleElm);
			linkDecl.locators.add(loc);

			// Locator for Ending Resources
			string[] xlinkAttrs= getXLinkAttrs(simpleElm);

			LocatorImpl ending= null;
			//
			string hrefAttr= xlinkAttrs[HREF];
			AddressImpl address= (hrefAttr != null) ? createAddress(xBaseResolver, hrefAttr, simpleElm, simpleElm) : null;
			//
			string roleAttr= xlinkAttrs[ROLE];
			string titleAttr= xlinkAttrs[TITLE];
			ending= new LocatorImpl(
				linkDecl,
				simpleElm,
				1,
				// StatndardData for Simple link end xlink:label
				"end",
				roleAttr,
				titleAttr,
				address
				);

			// Detail of Ending Resources
			linkDecl.locators.add(ending);

			string arcroleAttr= xlinkAttrs[ARCROLE];

			string showAttr= xlinkAttrs[SHOW];
			string actuateAttr= xlinkAttrs[ACTUATE];

			// An unknown show or actuate value is reported and falls back to 0, the same value as
			// an absent attribute.
			short show, actuate;
			try
			{
				show= whichValueOfShow(showAttr);
			}
			catch (XLinkException ex)
			{
				messageReporter.pushMessage(ex.Message, simpleElm);
				show= 0;
			}

			try
			{
				actuate= whichValueOfActuate(actuateAttr);
			}
			catch (XLinkException ex)
			{
				messageReporter.pushMessage(ex.Message, simpleElm);
				actuate= 0;
			}

			ArcImpl arc= new ArcImpl(
				linkDecl,
				simpleElm,
				arcroleAttr,
				// StatndardData for Simple link end arc:title
				STR_EMPTY,
				show,
				actuate,
				loc.label, 
				ending.label
				);
			arc.appendEndingLocator(ending);

			ArcListImpl arcList= new ArcListImpl();
			arcList.add(arc);
			// The single arc is keyed by the start label "start", matching the lookup in
			// analyzeLocators.
			linkDecl.arcs.put(arc.from, arcList);
		}

		/// <summary>
		/// Process the Element which is discriminated Extended type link.
		/// Register Extended link declaration data and link detail data,
		/// in internal xlink dataset variable.
		/// </summary>
		/// <param name="extendedElm">Element which is discriminated  Extended type link.</param>
		/// <param name="xBaseResolver">XMLBase resolver. For base-correct.</param>
		private void processExtendedLink(XmlElement extendedElm, XMLBaseResolver xBaseResolver)
		{
			XLinkDeclarationListImpl linklist= (XLinkDeclarationListImpl)xLinkDataSet.XLinkDeclarations.get(extendedElm.OwnerDocument);
			if (linklist != null)
			{
				testDecl.Definition= extendedElm;
				if (linklist.contains(testDecl))
				{
					// not process this
					return;
				}
			}

			string[] xlinkAttrs= getXLinkAttrs(extendedElm);
			string role= xlinkAttrs[ROLE];
			string title= xlinkAttrs[TITLE];
			XLinkDeclarationImpl linkDecl= new XLinkDeclarationImpl(
				xLinkDataSet,
				extendedElm, 
				2,
				role,
				title
				);
			insertXLinkDeclaration(linkDecl);

			// For Solution for Duplicated High Speed Locator
			Hashtable labelLocatorsMap= Hashtable.Synchronized(new Hashtable());
			
			// Memory of to be create arc(xlink link node child)
			ArrayList toBeCreateArcList = new ArrayList();

			// Memory for search the same append point(resorce/locator href)
			Hashtable relativeAndAbsolutePathHash = Hashtable.Synchronized(new Hashtable());

			// create Locator for Resource/Locator/Arc Locator for Ending Resources
			XmlNode node= extendedElm.FirstChild;
			// Pass one collects locators and resources by label. Arcs are only queued, because an
			// arc may name a label that appears later in the element.
			while (node != null)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					string typeAttrValue= getXLinkNamespaceAttributeValue((XmlElement)node, "type");
					try
					{
						if ("locator".Equals(typeAttrValue))
						{
							Locator loc= processLocator((XmlElement)node, linkDecl, xBaseResolver, relativeAndAbsolutePathHash);
							string labelAttrValue= loc.Label;

							// Several locators can share a label, so each label maps to a list.
							ArrayList locators= (ArrayList)labelLocatorsMap[labelAttrValue];
							if (locators == null)
							{
								locators= new ArrayList();
								labelLocatorsMap[labelAttrValue]= locators;
							}
							locators.Add(loc);
						}
						else 
							if ("arc".Equals(typeAttrValue))
						{
							Arc arc= processArc((XmlElement)node, linkDecl);
							if (arc != null)
							{
								toBeCreateArcList.Add(arc);
							}
						}
						else 
							if ("resource".Equals(typeAttrValue))
						{
							Locator loc= processResource((XmlElement)node, linkDecl);
							string labelAttrValue= loc.Label;
							ArrayList locators= (ArrayList)labelLocatorsMap[labelAttrValue];
							if (locators == null)
							{
								locators= new ArrayList();
								labelLocatorsMap[labelAttrValue]= locators;
							}
							locators.Add(loc);
						}
						else 
							if ("title".Equals(typeAttrValue))
						{
							TitleImpl titleimpl= new TitleImpl(node);
							linkDecl.titleList.add(titleimpl);
						}
					}
					catch (XLinkException ex)
					{
						messageReporter.pushMessage(ex.Message, node);
					}
				}
				
				node= node.NextSibling;
			}

			// Setup the ending Locator/Resource of the all arc.
			int len= toBeCreateArcList.Count;
			for (int i= 0; i < len; i++)
			{
				Arc arc= (Arc)toBeCreateArcList[i];
				// check the arc from-to existance:Resource Error at xlink:from
				{
					String labelNameAttrValue= arc.From;
					// An empty from or to is not checked, since it means "all" rather than a label
					// that must exist.
					if (labelNameAttrValue.Length > 0)
					{
						if (null == labelLocatorsMap[labelNameAttrValue])
						{
							XLinkException xlinkEx= new XLinkException(1, 4102);
							messageReporter.pushMessage(xlinkEx.Message, arc.Definition);
						}
					}
				}
				// check the arc from-to existance:Resource Error at xlink:to
				string toAttrValue= arc.To;
				// An unknown to label is only reported, and the arc gets no ending locators.
				if (toAttrValue.Length > 0 && null == labelLocatorsMap[toAttrValue])
				{
					XLinkException xlinkEx= new XLinkException(1, 4103);
					messageReporter.pushMessage(xlinkEx.Message, arc.Definition);
				}
				else if (toAttrValue.Length == 0)
				{
					// xlink:to is empty string. add All Resouces
					IEnumerator it= labelLocatorsMap.Values.GetEnumerator();
					while (it.MoveNext())
					{
						ArrayList elements= (ArrayList)it.Current;
						int len2= elements.Count;
						for (int j= 0; j < len2; j++)
						{
							((ArcImpl)arc).appendEndingLocator((Locator)elements[j]);
						}
					}
				}
				else
				{
					// xlink:to is not empty string
					ArrayList elements= (ArrayList)labelLocatorsMap[toAttrValue];
					int len2= elements.Count;
					for (int j= 0; j < len2; j++)
					{
						((ArcImpl)arc).appendEndingLocator((Locator)elements[j]);
					}
				}
			}
		}

		/// <summary>
		/// Detail analysis(Locator) of Extended type link
		/// </summary>
		/// <param name="locElm">Locator element</param>
		/// <param name="governingLinkDecl">The linkdecl which contains Locator element.</param>
		/// <param name="xBaseResolver">XMLBase resolver. For base-correct.</param>
		/// <param name="relativeAndAbsolutePathHash">Relative and Absolute Path Hash</param>
		/// <returns></returns> 
		/// <exception cref="XLinkException">Throws the error with the locator element description error.</exception>
		private Locator processLocator(XmlElement locElm, XLinkDeclarationImpl governingLinkDecl, XMLBaseResolver xBaseResolver, Hashtable relativeAndAbsolutePathHash)
		{
			string[] xlinkAttrs= getXLinkAttrs(locElm);
			string hrefAttr= xlinkAttrs[HREF];
			AddressImpl address= null;

			// href attribute must be exist.
			if (null == hrefAttr)
			{
				XLinkException xlinkEx= new XLinkException(1, 4097);
				messageReporter.pushMessage(xlinkEx.Message, locElm);
			}
			else
			{
				// Create href
				address= createAddressWithHash(xBaseResolver, hrefAttr, locElm, locElm, relativeAndAbsolutePathHash);
			}

			string labelAttrValue= xlinkAttrs[LABEL];
			if (null == labelAttrValue)
			{
				labelAttrValue= STR_EMPTY;
			}
			// Duplicated?
			if (!ncnameSet.Contains(labelAttrValue))
			{
				// Error at locator label (train is NCName?)
				if (labelAttrValue.Length > 0 && !Utils.isNCName(labelAttrValue))
				{
					XLinkException xlinkEx= new XLinkException(1, 4098);
					messageReporter.pushMessage(xlinkEx.Message, locElm);
					labelAttrValue= STR_EMPTY;
				}
				else
				{
                    ncnameSet.Add(labelAttrValue);
				}
			}

			string roleAttrValue= xlinkAttrs[ROLE];
			string titleAttrValue= xlinkAttrs[TITLE];
			// Locator Instance Create
			LocatorImpl locImpl= new LocatorImpl(
				governingLinkDecl,
				locElm,
				1,
				labelAttrValue,
				roleAttrValue,
				titleAttrValue,
				address
				);
			//Add Locator Instance contains in governingLinkDecl.
			governingLinkDecl.locators.add(locImpl);

			// Search the starting point in xlink:locator
			XmlNode node= locElm.FirstChild;
			while (node != null)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					string typeAttrValue= getXLinkNamespaceAttributeValue((XmlElement)node, "type");
					if ("title".Equals(typeAttrValue))
					{
						TitleImpl title= new TitleImpl(node);
						locImpl.titleList.add(title);
					}
				}
				
				node= node.NextSibling;
			}
			return locImpl;
		}
		
		/// <summary>
		/// Detail analysis(Arc) of Extended type link
		/// </summary>
		/// <param name="arcElm">Arc element</param>
		/// <param name="governingLinkDecl">The linkdecl which contains Arc element.</param>
		/// <returns></returns> 
		/// <exception cref="XLinkException">Throws the error with the locator element description error.</exception>
		private Arc processArc(XmlElement arcElm, XLinkDeclarationImpl governingLinkDecl)
		{
			string[] xlinkAttrs= getXLinkAttrs(arcElm);

			string arcroleAttrValue= xlinkAttrs[ARCROLE];
			string titleAttrValue= xlinkAttrs[TITLE];
			string showAttrValue= xlinkAttrs[SHOW];
			short show;
			try
			{
				show= whichValueOfShow(showAttrValue);
			}
			catch (XLinkException ex)
			{
				messageReporter.pushMessage(ex.Message, arcElm);
				show= 0;
			}
			string actuateAttrValue= xlinkAttrs[ACTUATE];
			short actuate;
			try
			{
				actuate= whichValueOfActuate(actuateAttrValue);
			}
			catch (XLinkException ex)
			{
				messageReporter.pushMessage(ex.Message, arcElm);
				actuate= 0;
			}

			string fromAttrValue= xlinkAttrs[FROM];
			if (null == fromAttrValue)
			{
				fromAttrValue= STR_EMPTY;
			}

			// Duplicated?
			if (!ncnameSet.Contains(fromAttrValue))
			{
				//Error at locator label (train is NCName?)
				if (fromAttrValue.Length > 0 && !Utils.isNCName(fromAttrValue))
				{
					XLinkException xlinkEx= new XLinkException(1, 4099);
					messageReporter.pushMessage(xlinkEx.Message, arcElm);
					fromAttrValue= STR_EMPTY;
				}
				else
				{
                    ncnameSet.Add(fromAttrValue);
				}
			}

			string toAttrValue= xlinkAttrs[TO];
			if (null == toAttrValue)
			{
				toAttrValue= STR_EMPTY;
			}

			// Duplicated?
			if (!ncnameSet.Contains(toAttrValue))
			{
				//Error at locator label (train is NCName?)
				if (toAttrValue.Length > 0 && !Utils.isNCName(toAttrValue))
				{
					XLinkException xlinkEx= new XLinkException(1, 4100);
					messageReporter.pushMessage(xlinkEx.Message, arcElm);
					toAttrValue= STR_EMPTY;
				}
				else
				{
                    ncnameSet.Add(toAttrValue);
				}
			}

			// Arc Instance Create
			ArcImpl arc= new ArcImpl(
				governingLinkDecl,
				arcElm,
				arcroleAttrValue,
				titleAttrValue,
				show,
				actuate,
				fromAttrValue,
				toAttrValue
				);
			// Add Arc Instance contains in governingLinkDecl.
			ArcListImpl arcList= (ArcListImpl)governingLinkDecl.arcs.get(arc.from);
			if (arcList == null)
			{
				arcList= new ArcListImpl();
				governingLinkDecl.arcs.put(arc.from, arcList);
			}
			// Duplicated?
			bool canAdd= true;
			int arcListLength= arcList.Length;
			for (int i= 0; i < arcListLength; i++)
			{
				// Only one arc may exist per from/to pair. A second one is reported and returns
				// null, so it gets no ending locators.
				if (arcList.item(i).To.Equals(arc.to))
				{
					canAdd= false;
					XLinkException xlinkEx= new XLinkException(1, 4101);
					messageReporter.pushMessage(xlinkEx.Message, arcElm);
					break;
				}
			}
			if (canAdd)
			{
				arcList.add(arc);
			}

			// Search the starting point in xlink:Arc
			XmlNode node= arcElm.FirstChild;
			while (node != null)
			{
				if (node.NodeType == XmlNodeType.Element)
				{
					string typeAttrValue= getXLinkNamespaceAttributeValue((XmlElement)node, "type");
					if ("title".Equals(typeAttrValue))
					{
						TitleImpl title= new TitleImpl(node);
						arc.titleList.add(title);
					}
				}

				node= node.NextSibling;
			}
			if (canAdd)
			{
				return arc;
			}
			return null;
		}

		/// <summary>
		/// Detail analysis(Resource) of Extended type link.
		/// </summary>
		/// <param name="resElm">Resource element</param>
		/// <param name="governingLinkDecl">linkdecl which contains Resource element.</param>
		/// <returns></returns> 
		/// <exception cref="XLinkException">Throws the error with the locator element description error.</exception>
		private Locator processResource(XmlElement resElm, XLinkDeclarationImpl governingLinkDecl)
		{
			string[] xlinkAttrs= getXLinkAttrs(resElm);

			string labelAttrValue= xlinkAttrs[LABEL];
			if (null == labelAttrValue)
			{
				labelAttrValue= STR_EMPTY;
			}
			// Duplicated?
			if (!ncnameSet.Contains(labelAttrValue))
			{
				//Error at locator label (train is NCName?)
				if (labelAttrValue.Length > 0 && !Utils.isNCName(labelAttrValue))
				{
					XLinkException xlinkEx= new XLinkException(1, 4098);
					messageReporter.pushMessage(xlinkEx.Message, resElm);
					labelAttrValue= STR_EMPTY;
				}
				else
				{
                    ncnameSet.Add(labelAttrValue);
				}
			}

			string roleAttrValue= xlinkAttrs[ROLE];
			string titleAttrValue= xlinkAttrs[TITLE];
			LocatorImpl locImpl= new LocatorImpl(
				governingLinkDecl,
				resElm,
				2,
				labelAttrValue,
				roleAttrValue,
				titleAttrValue,
				null
				);
			governingLinkDecl.locators.add(locImpl);
			// A resource's own element is its resource, so it never needs addressing.
			locImpl.resources.add(resElm);
			return locImpl;
		}

		//------------------------------------------------------------------------------+
		//                      Internal Methods for XLink                              |
		//------------------------------------------------------------------------------+
		/// <summary>
		/// Execute Locator Address Method.
		/// Do not parse(Build).
		/// </summary>
		private void addressLocators()
		{
			processLinkbases(analyzeLocators());
		}

		/// <summary>
		/// Process the Link Ending Resource.
		/// Parse(Build) the XBRL Document using DOMBuilder.
		/// Accumulate the Linkbase data from the ancestor.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method is based on "Domexpander.generateDataSet" and
		/// "Domexpander.addressLocators",
		/// but it is slightly changed to meet the
		/// development environment of the above.
		/// Using the information of the called document,
		/// the data of the called document(Linkbase)
		/// were accumulated, and filtering was applied.
		/// </para>
		/// <para>
		/// The processing described in the "Domexpander.addressLocators"
		/// has been moved to this method.
		/// ,And there is a part that is got from "Domexpander.generateDataSet"
		/// and made it common.
		/// </para>
		/// </remarks>
		/// <param name="endingResource">Ending Resource.</param>
		private void processLinkBase(LocatorImpl endingResource)
		{
			AddressImpl href= endingResource.href;
			if (null == href)
			{
				// A locator with no usable href is reported and not loaded.
				XLinkException ex= new XLinkException(2, 8193);
				messageReporter.pushMessage(ex.Message, endingResource.definition);
				return;
			}
			
			// Process only the ending resource of type "locator",
			//parse and create the target document if the same document is not in the scope.
			string uri= href.EncodedAbsoluteURI;
			// A document already in scope is never loaded again. This check is what stops
			// linkbases that refer to each other from recursing without end.
			if (xLinkDataSet.DocumentsOnScope.get(uri) != null)
			{
				//error that there is an ancester called, is already completed
				return;
			}
			
			try
			{
				XmlDocument anothrDOM= xlinkDOMBuilder.build(uri);
				// This re-enters the whole build for the new document. It replaces the
				// xBaseResolver field and runs addressLocators again over every declaration
				// collected so far.
				createXLinkDataInOneDom(anothrDOM, uri);
			}
			catch (XLinkException ex)
			{
				messageReporter.pushMessage(ex.Message, endingResource.definition);
			}
		}

		/// <summary>
		/// Tests whether the element has the attribute localName in the XLink Namespace.
		/// </summary>
		/// <param name="element">Element</param>
		/// <param name="localName">localName</param>
		/// <returns>
		/// true if the attribute localName in the XLink Namespace exists, false otherwise.
		/// </returns>
		private bool hasXLinkNamespaceAttributeValue(XmlElement element, string localName)
		{
			return element.HasAttribute(localName,
				"http://www.w3.org/1999/xlink");
		}

		/// <summary>
		/// Gets the value of the attribute localName in the XLink Namespace.<br />
		/// However, the namespace of xml: is excluded from XLink Namespace.
		/// </summary>
		/// <param name="element">Element</param>
		/// <param name="localName">localName</param>
		/// <returns>
		/// the value of the attribute localName in the XLink Namespace, if the localName is not exist
		/// the default value is empty string.("")
		/// </returns>
		private string getXLinkNamespaceAttributeValue(XmlElement element, string localName)
		{
			string value= element.GetAttribute(localName,
				"http://www.w3.org/1999/xlink");
			return value;
		}

		/// <summary>
		/// Registers the XLinkDeclarationImpl in XLinkDataSet instance.
		/// </summary>
		/// <param name="linkDecl">XLinkDeclarationImpl instance.</param>
		private void insertXLinkDeclaration(XLinkDeclarationImpl linkDecl)
		{
			// Declarations are grouped per owning document. The list is created on first use.
			XmlDocument doc= linkDecl.Definition.OwnerDocument;
			XLinkDeclarationListImpl linkDeclList= (XLinkDeclarationListImpl)xLinkDataSet.XLinkDeclarations.get(doc);
			if (linkDeclList == null)
			{
				linkDeclList= new XLinkDeclarationListImpl();
				xLinkDataSet.xlinkDeclarations.put(doc, linkDeclList);
			}
			linkDeclList.add(linkDecl);
		}

		/// <summary>
		/// Gets a value corresponding to the character of show attribute of XLink.
		/// </summary>
		/// <remarks>
		/// If there is no show attribute, null is stored.
		/// Because the default value is 0,
		/// do not process the default process or the error process when null is detected.
		/// </remarks>
		/// <param name="showAttr">The character of show attribute.</param>
		/// <returns>Short value of the show attribute.</returns>
		private short whichValueOfShow(string showAttr)
		{
			// Codes: absent 0, embed 1, replace 2, new 3, other 4, none 5. The comparison is
			// case-sensitive, and any other text throws.
			if (null == showAttr)
			{
				// Because null is assumed as the none, the default value are done.
				return 0;
			}
			else 
				if ("new".Equals(showAttr))
			{
				return 3;
			}
			else 
				if ("replace".Equals(showAttr))
			{
				return 2;
			}
			else 
				if ("embed".Equals(showAttr))
			{
				return 1;
			}
			else 
				if ("other".Equals(showAttr))
			{
				return 4;
			}
			else 
				if ("none".Equals(showAttr))
			{
				return 5;
			}

			// The character of an unsupported show attribute
			throw new XLinkException(4, 16386);
		}

		/// <summary>
		/// Gets a value corresponding to the character of actuate attribute of XLink.
		/// </summary>
		/// <remarks>
		/// If there is no actuate attribute, null is stored.
		/// Because the default value is 0,
		/// do not process the default process or the error process when null is detected.
		/// </remarks>
		/// <param name="actuateAttr">The character of actuate attribute.</param>
		/// <returns>Short value of the actuate attribute.</returns>
		private short whichValueOfActuate(string actuateAttr)
		{
			// Codes: absent 0, onLoad 1, onRequest 2, other 3, none 4. The comparison is
			// case-sensitive, and any other text throws.
			if (null == actuateAttr)
			{
				// Because null is assumed as the none, the default value are done.
				return 0;
			}
			else 
				if ("onLoad".Equals(actuateAttr))
			{
				return 1;
			}
			else 
				if ("onRequest".Equals(actuateAttr))
			{
				return 2;
			}
			else 
				if ("other".Equals(actuateAttr))
			{
				return 3;
			}
			else 
				if ("none".Equals(actuateAttr))
			{
				return 4;
			}

			// The character of an unsupported actuate attribute
			throw new XLinkException(4, 16385);
		}

		/// <summary>
		/// Creates the AddressImpl instance from the uri.
		/// </summary>
		/// <param name="uri">URI</param>
		/// <returns>
		/// AddressImpl instance.<br />
		/// Returns null, if occur at any problem in the process of creatingoccurs.
		/// </returns>
		private AddressImpl createAddress(XMLBaseResolver xBaseResolver, string uri, XmlNode refNode, XmlNode currentNode)
		{
			string uriWithoutFragment= STR_EMPTY;
			string fragment= STR_EMPTY;
			int posFragment= uri.IndexOf('#');
			// The href is split at the first '#'. For example, "b.xml#id5" gives uri "b.xml" and
			// fragment "id5". "#id5" gives an empty uri, which resolves against the base. A
			// trailing "b.xml#" gives an empty fragment.
			switch (posFragment)
			{
				case -1:
					uriWithoutFragment= uri;
					break;
				case 0:
					if (1 < uri.Length)
					{
						fragment= uri.Substring(posFragment + 1);
					}
					break;
				default:
					if (posFragment + 1 < uri.Length)
					{// "http://host.example/foo#frag"
						fragment= uri.Substring(posFragment + 1);
					}
					uriWithoutFragment= uri.Substring(0, posFragment);
					break;
			}


			string originalURI= STR_EMPTY;
			string encodedAbsoluteURI= STR_EMPTY;
			try
			{
				originalURI= xBaseResolver.DocumentBaseURI;
				encodedAbsoluteURI= xBaseResolver.resolveAbsoluteURI(refNode, uriWithoutFragment);

				// since the XML Base resolver returns empty string in failure case,
				// re-framing the error.
				if (encodedAbsoluteURI.Length == 0)
				{
					XLinkException xlinkEx= new XLinkException(2, 8196);
					messageReporter.pushMessage(xlinkEx.Message, currentNode);
					return null;
				}
			}
			catch (XBaseException)
			{
				// re-framing from XBaseException to XLinkException.
				XLinkException xlinkEx= new XLinkException(2, 8196);
				messageReporter.pushMessage(xlinkEx.Message, currentNode);
				return null;
			}
			return new AddressImpl(originalURI, uriWithoutFragment, fragment, encodedAbsoluteURI);
		}

		private AddressImpl createAddressWithHash(XMLBaseResolver xBaseResolver, string uri, XmlElement refNode, XmlNode currentNode, Hashtable relativeAndAbsolutePathHash)
		{
			string uriWithoutFragment= STR_EMPTY;
			string fragment= STR_EMPTY;
			int posFragment= uri.IndexOf('#');
			switch (posFragment)
			{
				case -1:
					uriWithoutFragment= uri;
					break;
				case 0:
					if (1 < uri.Length)
					{
						fragment= uri.Substring(posFragment + 1);
					}
					break;
				default:
					if (posFragment + 1 < uri.Length)
					{
						// "http://host.example/foo#frag"
						fragment= uri.Substring(posFragment + 1);
					}
					uriWithoutFragment= uri.Substring(0, posFragment);
					break;
			}


			string originalURI= STR_EMPTY;
			string encodedAbsoluteURI= STR_EMPTY;
			try
			{
				originalURI= xBaseResolver.DocumentBaseURI;
				// An element with its own xml:base can resolve the same relative text to a
				// different absolute URI. So the per-link cache is used only when that attribute
				// is absent.
				if (!refNode.HasAttribute("xml:base"))
				{
					encodedAbsoluteURI= (string)relativeAndAbsolutePathHash[uriWithoutFragment];
					if (encodedAbsoluteURI == null)
					{
						// Resolution happens once per distinct relative URI within a link. Many
						// locators pointing at the same file share the result.
						encodedAbsoluteURI= xBaseResolver.resolveAbsoluteURI(refNode, uriWithoutFragment);
						// The cache key is the relative text without its fragment. Its lifetime is
						// one extended link, because processExtendedLink creates a fresh table for
						// each link.
						relativeAndAbsolutePathHash[uriWithoutFragment]= encodedAbsoluteURI;
					}
				}
				else
				{
					encodedAbsoluteURI= xBaseResolver.resolveAbsoluteURI(refNode, uriWithoutFragment);
				}

				// since the XML Base resolver returns empty string in failure case,
				// re-framing the error.
				if (encodedAbsoluteURI.Length == 0)
				{
					XLinkException xlinkEx= new XLinkException(2, 8196);
					messageReporter.pushMessage(xlinkEx.Message, currentNode);
					return null;
				}
			}
			catch (XBaseException)
			{
				// re-framing from XBaseException to XLinkException.
				XLinkException xlinkEx= new XLinkException(2, 8196);
				messageReporter.pushMessage(xlinkEx.Message, currentNode);
				return null;
			}
			return new AddressImpl(originalURI, uriWithoutFragment, fragment, encodedAbsoluteURI);
		}

		/// <summary>
		/// Make the unescaped chars to escaped(utf-8) string.<br />
		/// Convert from Unicode to Unicode(UTF-8) string.
		/// </summary>
		/// <param name="escapedURI">URI containing the unescaped character</param>
		/// <returns>
		/// The unescaped character
		/// </returns>
		public static string fromEscapedURI(string escapedURI){
			int len= escapedURI.Length;
			// Each input char adds at most three bytes. A char above 0xFF needs at most three
			// UTF-8 bytes, and every other char or escape adds one. So len * 3 cannot overflow the
			// buffer.
			sbyte[] byteArray= new sbyte[len * 3];
			int i= 0;
			int j= 0;
			while (i < len)
			{
				char ch= escapedURI[i];

				if ('%' == ch)
				{
					// A '%' without two following characters is copied as it is instead of being
					// decoded.
					if (i + 2 >= len)
					{
						// Nothing we can do, so at least avoid an exception.
						byteArray[j++]= (sbyte)ch;
					}
					else
					{
						char ch1= escapedURI[i + 1];
						char ch2= escapedURI[i + 2];

						if (isHexadecimalChar(ch1) && isHexadecimalChar(ch2))
						{
							// This consumes a two-digit escape. For example, "%41" adds byte 0x41,
							// and i advances past both digits.
							byteArray[j++]= (sbyte)System.Convert.ToInt32(escapedURI.Substring(i + 1, i + 3 - (i + 1)), 16);
							i += 2;
						}
						else
						{
							// Nothing we can do, so at least avoid an exception.
							byteArray[j++]= (sbyte)ch;
						}
					}
				}
				else
				{
					if (ch > 0x00ff)
					{
						char[] chars= new char[1];
						chars[0]= ch;
						sbyte[] bytes= Pelvitia.XML.XBRL.Support.Support.ToSByteArray(Encoding.GetEncoding("UTF-8").GetBytes(chars[0].ToString()));
						for (int k= 0; k < bytes.Length; k++)
						{
							byteArray[j++]= bytes[k];
						}
					}
					else
					{
						byteArray[j++]= (sbyte)ch;
					}
				}
				i++;
			}

			// Only the first j bytes were written. Decoding the rest would add NUL chars.
			return Encoding.GetEncoding("UTF-8").GetString(Pelvitia.XML.XBRL.Support.Support.ToByteArray(byteArray), 0, j);
		}

		/// <summary>
		/// Tests the testChar is Hexadecimal character.
		/// </summary>
		/// <param name="testChar">Test character.</param>
		/// <returns>
		/// true if the testChar is Hexadecimal character.
		/// false otherwise.
		/// </returns>
		private static bool isHexadecimalChar(char testChar){
			if (('0' <= testChar && testChar <= '9')
				|| ('a' <= testChar && testChar <= 'f')
				|| ('A' <= testChar && testChar <= 'F')
				){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the value of the XLink array consisting of href, label, role, 
		/// title, show, actuate, from, and to attributes.
		/// </summary>
		/// <param name="elem">XLink element</param>
		/// <returns>
		/// The value of the XLink array consisting of href, label, role, 
		/// title, show, actuate, from, and to attributes.
		/// </returns>
		private string[] getXLinkAttrs(XmlElement elem)
		{
			// For optimization
			XmlNamedNodeMap attrs= elem.Attributes;
			// Slots follow the HREF..TO indices. Href, show and actuate start as null so callers
			// can tell "absent" (no address, default show/actuate of 0) from "present but empty".
			// The other slots default to the empty string.
			string[] xlinkAttrs= {null, "", "", "", "", null, null, "", ""};

			int len= attrs.Count;
			for (int i= 0; i < len; i++)
			{
				XmlAttribute attr= (XmlAttribute)attrs.Item(i);
				if (XLinkStringChecker.isXLinkNamespace(attr.NamespaceURI))
				{
					// Only the nine local names registered in the constructor are stored. Any
					// other attribute in the XLink namespace is ignored.
					object pos= xlinkAttrPosMap[attr.LocalName];
					if (pos != null)
					{
						int ipos= (int)pos;
						xlinkAttrs[ipos]= attr.Value;
					}
				}
			}
			return xlinkAttrs;
		}

		/// <summary>
		/// Detail analysis of all locators, starting to the ending one.
		/// </summary>
		/// <returns>All extracted locators(ending point).</returns>
		private LocatorList analyzeLocators()
		{
			LocatorListImpl resultLocators= new LocatorListImpl();
			// Look at the each XLink declaration.
			IEnumerator linkDeclListIter= xLinkDataSet.XLinkDeclarations.elements();
			while (linkDeclListIter.MoveNext())
			{
				XLinkDeclarationList linkDeclList= (XLinkDeclarationList)linkDeclListIter.Current;
				int linkDeclListLength= linkDeclList.Length;
				for (int i= 0; i < linkDeclListLength; i++)
				{
					LocatorList locatorList= linkDeclList.item(i).Locators;
					// Examine the type of the locator from the top of locators.
					int locatorListLength= locatorList.Length;
					for (int j= 0; j < locatorListLength; j++)
					{
						Locator targetLocator= locatorList.item(j);
						// Examine the type of the locator.
						if (targetLocator.Type == 1)
						{
							// Type is "locator".
							if (0 == targetLocator.Resources.Length)
							{
								// This locator means ending resource, so add it.
								addressHref((LocatorImpl)targetLocator);
							}

							// Execute the following when it is detected that it is a starting resource.
							ArcList arcs= targetLocator.Parent.Arcs.get(targetLocator.Label);
							if (arcs != null)
							{// starting resource
								updateStartingResource(targetLocator);
							}
							else
							{
								if (targetLocator.Label.Length > 0)
								{
									// Arcs stored under the empty label have no xlink:from, so
									// they start from every labelled locator.
									arcs= targetLocator.Parent.Arcs.get(STR_EMPTY);
									if (arcs != null)
									{// starting resource
										updateStartingResource(targetLocator);
									}
								}
							}

							// If it is an ending resource.
							if (targetLocator.Resources.Length == 0)
							{
								string labelName= targetLocator.Label;
								if (null == labelName)
								{
									labelName= STR_EMPTY;
								}
								ArcList starterArcs= targetLocator.Parent.Arcs.get(labelName);
								if (starterArcs != null)
								{
									// Because this xlink:locator is connected as arc, continue it.
									int starterArcsLength= starterArcs.Length;
									for (int k= 0; k < starterArcsLength; k++)
									{
										Arc arc= starterArcs.item(k);
										// "show"="new" is also included in "loadOnLoad" of the processing decision.
										if (1 == arc.Actuate)
										{
											if (XLinkStringChecker.isLinkbaseArcrole(arc.Arcrole))
											{
												// "onLoad" is Arcrole of Linkbase.
												// The processing part which comes out by this example is the tail contained Locator connected to this Arc.
												XLinkDeclaration governingLinkDecl= arc.Parent;
												LocatorList linkLocatorList= governingLinkDecl.Locators;
												int linkLocatorListLength= linkLocatorList.Length;
												for (int l= 0; l < linkLocatorListLength; l++)
												{
													Locator endingResLocator= linkLocatorList.item(l);
													// If contained, add it.
													int posEndingLabel= (arc.To.Length == 0 || arc.To.Equals(endingResLocator.Label)) ? 0 : -1;
													if (-1 != posEndingLabel)
													{
														resultLocators.add(endingResLocator);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return resultLocators;
		}

		/// <summary>
		/// Resolve the href of the loc locator.
		/// </summary>
		/// <param name="loc">Locator</param>
		private void addressHref(LocatorImpl loc)
		{
			// Ending Resource is only "locator", so temporary definition of the ending resource.
			Address href= loc.Href;
			if (null == href)
			{
				return;
			}
			
			// Resolve the top document of loc
			string docUriWithoutFragment= href.URI;
			XmlNode definitionNode= loc.Definition;
			// An empty URI part (href "#frag") points into the locator's own document. Otherwise
			// the target must already be in scope; if it is not, the locator is left without
			// resources here.
			XmlDocument targetDoc= (docUriWithoutFragment.Length > 0) ? (XmlDocument)xLinkDataSet.DocumentsOnScope.get(href.EncodedAbsoluteURI) :
				definitionNode.OwnerDocument;
			if (targetDoc == null)
			{
				return;
			}

			string xpointerStr= href.FragmentIdentifier;
			if (0 == xpointerStr.Length)
			{
				// Register the whole document if the number of bytes of the fragment is 0
				loc.resources.add(targetDoc);
			}
			else
			{
				// Register some nodes of the document according to the description.
				// Draw a node by doing an analysis of xpointer.
				NodeSet nodeSet= xpp.retrieveNodesWithShorthand(xpointerStr, targetDoc, null, definitionNode);
				if (nodeSet != null)
				{
					loc.resources.add(nodeSet);
				}
				else
				{
					try
					{
						// An unescape failure is ignored and the original text is tried again.
						xpointerStr= fromEscapedURI(xpointerStr);
					}
					catch (Exception)
					{
					}
					try
					{
						nodeSet= xpp.retrieveNodesWithShorthand(xpointerStr, targetDoc, null, definitionNode);
						if (nodeSet == null)
						{
							// An exception will be thrown without being
							// being able to resolve as xpointer
							nodeSet= xpp.retrieveNodes(xpointerStr, targetDoc, null, definitionNode);
						}
						loc.resources.add(nodeSet);
					}
					catch (XPointerException pe)
					{
						XLinkException ex= new XLinkException(4, 16387);
						messageReporter.pushMessage(pe.Message + "\n" + ex.Message, definitionNode);
						// If the pointer cannot be resolved, the whole document is used as the
						// resource, so the locator is never left empty.
						loc.resources.add(targetDoc);
					}
				}
			}
		}

		/// <summary>
		/// Register the loc locator in the occupant XLink Declaration of the resource.
		/// </summary>
		/// <param name="loc">Locator</param>
		private void updateStartingResource(Locator loc)
		{
			int length= loc.Resources.Length;
			// Each resource node maps to the locators that start from it. The same locator can be
			// listed under several nodes.
			if (0 == length)
			{
				return;
			}
			for (int i= 0; i < length; i++)
			{
				XmlNode resource= loc.Resources.item(i);
				LocatorListImpl locatorList= (LocatorListImpl)xLinkDataSet.startingResources.get(resource);
				if (null == locatorList)
				{
					locatorList= new LocatorListImpl();
					xLinkDataSet.startingResources.put(resource, locatorList);
				}
				locatorList.add(loc);
			}
		}
		
		/// <summary>
		/// The preparing process to addressing to Linkbase.
		/// </summary>
		/// <remarks>
		/// Because of addressLocators in Domexpander,
		/// a onLoadDestLocatorList(list that analyzed each Locators) is substituted as an argument.
		/// Therefore, because glance roughly, even if it is processed like Domexpander,
		/// there is nothing wrong.(Because the content may be the same though the processing method different.)
		/// </remarks>
		/// <param name="onLoadDestLocatorList">The list of locators.</param>
		private void processLinkbases(LocatorList onLoadDestLocatorList)
		{
			// Process to each Locator.
			LocatorList locList= onLoadDestLocatorList;
			int locListLength= locList.Length;
			for (int i= 0; i < locListLength; i++)
			{
				LocatorImpl loc= (LocatorImpl)locList.item(i);
				// Locators that already have resources are skipped. Their target is already
				// in scope or is the locator's own element.
				if (0 != loc.Resources.Length)
				{
					//Skip if the locator already has resources
					continue;// is required "continue".
				}
			
				// Locator for Ending Resources
				processLinkBase(loc);
			}
		}
	}	
}
