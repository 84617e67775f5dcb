/*
 * Builds XBRL data-model objects (link declarations, locators and arcs) from parsed XLink dataset
 * objects. Each result is created in the owning XBRLDocument and cached by its source object, so
 * repeated requests return the same instance. Call getXLinkDecl before getLocator or getArc for
 * the same link, because those methods use the declaration's OwnerDocument and, for unspecified
 * link types, cast it to UserXLinkDecl. Bad attribute values are reported to the error handler
 * instead of thrown, and exceptions from data-model setters become data-model-creation errors.
 * Title child elements are copied into fragments owned by a private XmlDocument.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XLink.Dataset;
using Arc = Pelvitia.XML.XBRL.XWand.Common.Arc;
using Arc_Fields = Pelvitia.XML.XBRL.XWand.Common.Arc_Fields;
using Locator = Pelvitia.XML.XBRL.XWand.Common.Locator;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using TitleList = Pelvitia.XML.XLink.Dataset.TitleList;
	public sealed class LinkInfoMaker : XBRLNamespaceURIs, XBRLWords
	{
		/// <summary>
		/// Cache of built locators, keyed by the XLink dataset locator; filled at the end of
		/// getLocator.
		/// </summary>
		private IDictionary locMap;
		/// <summary>
		/// Cache of built arcs, keyed by the XLink dataset arc; filled at the end of getArc.
		/// </summary>
		private IDictionary arcMap;
		/// <summary>
		/// Cache of built link declarations, keyed by the XLinkDeclaration passed to getXLinkDecl.
		/// </summary>
		private IDictionary xlDeclMap;
		private ProcessorBase linkProcessor;
		private XBRLValidator m_validator;
		private XBRLErrorHandler m_errHandler;
		private QNameResolver m_qNameResolver;
		/// <summary>
		/// Cache from a weight string to its BigDecimal, used by getBigDecimal so equal weight
		/// strings share one instance.
		/// </summary>
		private IDictionary m_strToBDMap = null;

		/// <summary>
		/// Owner document for the fragments that embedTitle builds from mixed-content titles.
		/// </summary>
		private XmlDocument doc;

		/// <summary>
		/// All caches start empty, so one instance returns the same objects only for the sources it
		/// has already seen.
		/// </summary>
		public LinkInfoMaker(ProcessorBase linkProcessor, XBRLValidator validator, XBRLErrorHandler errHandler, QNameResolver qNameResolver)
		{
			this.linkProcessor = linkProcessor;
			this.m_validator = validator;
			this.m_errHandler = errHandler;
			this.m_qNameResolver = qNameResolver;

			locMap = new Hashtable();
			arcMap = new Hashtable();
			xlDeclMap = new Hashtable();
			doc = XMLUtils.newDocument();
			m_strToBDMap = new Hashtable();
		}

		/// <summary>
		/// Returns the cached declaration for xlDecl, or builds it by setting role, id, language
		/// and title and then embedding title and documentation children. A declaration is cached
		/// even when errors were reported while building it.
		/// </summary>
		public XLinkDecl getXLinkDecl(
					XLinkDeclaration xlDecl,
					LinkType linkType,
					XBRLDocument xbrlDoc,
					RoleRefChecker roleRefChecker,
					SetSupport dupPrefixSet)

        {
			XLinkDecl xlDeclDM = (XLinkDecl)xlDeclMap[xlDecl];
			if (xlDeclDM == null)
			{
				XmlElement elem = (XmlElement)xlDecl.Definition;

				// For an unspecified link type this creates a user declaration named after the
				// element; getLocator and getArc depend on that when they cast to UserXLinkDecl.
				xlDeclDM = createXLinkDecl(linkType, xbrlDoc, elem);
				((XLinkDeclInt)xlDeclDM).LinkType = linkType;

				// role
				if (xlDecl.Role.Length > 0)
				{
					try
					{
						// RoleType is read only after Role has been set. When it is non-null and
						// the link is a standard type or isGNL holds, the processor checks that
						// the role is available through a roleRef.
						xlDeclDM.Role = Utils.trim(xlDecl.Role);
						RoleTypeInt roleDecl = ((XLinkDeclInt)xlDeclDM).RoleType;
						if (roleDecl != null)
						{
							if (linkType != LinkType.LINK_TYPE_UNSPECIFIED ||
								LinkbaseUtils.isGNL(xlDeclDM))
							{
								linkProcessor.checkRoleRefAvailability(
														roleDecl, elem, xbrlDoc, roleRefChecker);
							}
						}
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}
				else
				{
					// A missing role is an error only for standard link types; a declaration with
					// an unspecified link type may have no role.
					if (linkType != LinkType.LINK_TYPE_UNSPECIFIED)
					{
						String systemId = xbrlDoc.SystemId;
						String[] propList = new String[] { };
						Object[] args = new Object[] { elem };
						XBRLErrorHandlerUtil.error(
							m_errHandler,
							new XBRLProcessorException(
								XBRLMessages.GENERIC_ROLE_IS_MISSING,
								propList,
								args,
								null,
								systemId,
								XBRLProcessorException.LINE_NUM_UNKNOWN,
								XBRLProcessorException.COL_NUM_UNKNOWN));
					}
				}

				// element attributes
				if (elem != null)
				{
					String id = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_ID);
					String lang =
						XMLUtils.getAttributeNS(
							elem,
							XBRLNamespaceURIs_Fields.XML_NS_URI,
							XBRLWords_Fields.W_LANG);
					if (id != null)
					{
						try
						{
							xlDeclDM.Id = id;
						}
						catch (SystemException e)
						{
							dataModelCreationError(e, elem);
						}
					}
					if (lang != null)
					{
						try
						{
							// The language is interned, so equal language strings share one
							// instance.
							xlDeclDM.Language = String.Intern(lang);
						}
						catch (SystemException e)
						{
							dataModelCreationError(e, elem);
						}
					}
				}

				// Only a non-empty title attribute is copied; title child elements are handled
				// separately by embedTitles.
				if (xlDecl.Title.Length > 0)
				{
					xlDeclDM.Title = xlDecl.Title;
				}

				//title
				embedTitles(xbrlDoc, xlDeclDM, xlDecl.TitleList, dupPrefixSet);
				XBRLUtils.embedDocumentationsToDM(xbrlDoc, xlDeclDM, elem, dupPrefixSet, m_validator, m_errHandler, m_qNameResolver);
				xlDeclMap[xlDecl] = xlDeclDM;
			}
			return xlDeclDM;
		}



		private XLinkDecl createXLinkDecl(LinkType linkType, XBRLDocument xbrlDoc, XmlElement elem)
		{
			if (linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				String ns = elem.NamespaceURI;
				String name = elem.LocalName;
				return xbrlDoc.createUserXLinkDecl(ns, name);
			}
			else
			{
				return xbrlDoc.createXLinkDecl();
			}
		}

		/// <summary>
		/// Returns the cached locator or builds one from the element. Label and role are trimmed,
		/// and each setter failure is reported without stopping the remaining attributes.
		/// </summary>
		public Locator getLocator(XLink.Dataset.Locator loc, LinkType linkType, XLinkDecl xlDeclInfo, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet)
        {
			Locator locInfo = (Locator)locMap[loc];

			if (locInfo == null)
			{
				XBRLDocument xbrlDoc = xlDeclInfo.OwnerDocument;
				XmlElement elem = (XmlElement)loc.Definition;

				String id = null;
				// The id attribute is read only when the locator's Type is 2 or the link type is
				// unspecified; otherwise Id stays unset.
				if (loc.Type == 2 || linkType == LinkType.LINK_TYPE_UNSPECIFIED)
				{
					id = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_ID);
				}

				locInfo = createLocator(linkType, xlDeclInfo, elem, dupPrefixSet);



				// element attributes
				if (loc.Label.Length > 0)
				{
					try
					{
						locInfo.Label = Utils.trim(loc.Label);
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}

				// role
				if (loc.Role.Length > 0)
                {
					try
                    {
                        locInfo.Role = Utils.trim(loc.Role);
                        // RoleType is read after Role is set and triggers a roleRef check under
                        // the same conditions as in getXLinkDecl.
                        RoleTypeInt roleType = ((LocatorInt)locInfo).RoleType;
						if (roleType != null)
						{
							if (linkType != LinkType.LINK_TYPE_UNSPECIFIED || LinkbaseUtils.isGNL(xlDeclInfo))
							{
								linkProcessor.checkRoleRefAvailability(roleType, elem, xbrlDoc, roleRefChecker);
							}
						}
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}

				// title
				if (loc.Title.Length > 0)
				{
					try
					{
						locInfo.Title = loc.Title;
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}

				if (id != null)
				{
					try
					{
						locInfo.Id = id;
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}
				// User locators always take the element's extra attributes. Arcs, by contrast,
				// first ask needsToEmbedAttributesToDM.
				if (locInfo is UserLocator)
				{
					UserAttrList userAttrs = ((UserLocator)locInfo).UserAttrs;
					XBRLUtils.embedAttributesToDM(xbrlDoc, userAttrs, elem, dupPrefixSet, m_validator, m_errHandler, m_qNameResolver);
				}

				//title
				embedTitles(xbrlDoc, locInfo, loc.TitleList, dupPrefixSet);

				locMap[loc] = locInfo;
			}
			return locInfo;
		}

		/// <summary>
		/// For an unspecified link type, xlDecl must be a UserXLinkDecl or the cast throws. A
		/// non-empty dupPrefixSet gives the new user locator a namespace prefix map built for
		/// duplicated prefixes.
		/// </summary>
		private Locator createLocator(LinkType linkType, XLinkDecl xlDecl, XmlElement elem, SetSupport dupPrefixSet)
		{
			Locator ret = null;
			if (linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				String ns = elem.NamespaceURI;
				String name = elem.LocalName;
				ret = ((UserXLinkDecl)xlDecl).createUserLocator(ns, name);
				// 2010-11-21 added for duplicate prefixes in same namespace
				if (dupPrefixSet != null && dupPrefixSet.Count > 0)
				{
					NamespacePrefixMap npMap = XBRLUtils.getNamespacePrefixMapForDuplication(xlDecl.OwnerDocument, elem, dupPrefixSet);
					((UserLocatorImpl)ret).NamespacePrefixMap = npMap;
				}
			}
			else
				ret = xlDecl.createLocator(linkType);
			return ret;
		}

		/// <summary>
		/// Returns the cached arc or builds it. Order, weight (calculation only), preferredLabel
		/// (presentation only), priority, use, arcrole, title, actuate, show, user attributes and
		/// titles are applied in turn, and each has its own error handling, so one bad value does
		/// not stop the rest.
		/// </summary>
		public Arc getArc(XLink.Dataset.Arc arc, LinkType linkType, XLinkDecl xlDeclInfo, RoleRefChecker roleRefChecker, SetSupport dupPrefixSet)
        {

			Arc arcInfo = (Arc)arcMap[arc];

			if (arcInfo == null)
			{
				XBRLDocument xbrlDoc = xlDeclInfo.OwnerDocument;
				XmlElement elem = (XmlElement)arc.Definition;

				String order = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_ORDER);
				String use = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_USE);
				String priority = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_PRIORITY);
				String ns = elem.NamespaceURI;
				String name = elem.LocalName;

				arcInfo = createArc(linkType, xlDeclInfo, elem, dupPrefixSet);

				String systemId;
				String[] propList;
				Object[] argList;

				double d;
				try
				{
					if (order != null)
					{
						// The invariant culture makes "1.5" parse the same on every locale. When
						// order is absent, Order keeps whatever value createArc gave it.
						d = Double.Parse(order, NumberFormatInfo.InvariantInfo);
						arcInfo.Order = d;
					}
				}
				catch (FormatException)
				{
					systemId = xbrlDoc.SystemId;
					propList = new String[] { ns, name };
					argList = new Object[] { elem };
					XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_ARC_ORDER, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));
				}
				catch (ArgumentException)
				{
					systemId = xbrlDoc.SystemId;
					propList = new String[] { ns, name };
					argList = new Object[] { elem };
					XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_ARC_ORDER, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));
				}

				try
				{
					if (linkType == LinkType.LINK_TYPE_CALCULATION)
					{
						String weight = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_WEIGHT);
						if (weight != null)
						{
							// Double.Parse is used only to check the format, and its result is
							// discarded. A FormatException is reported as a weight error, while
							// the stored weight is the exact BigDecimal of the original string.
							Double.Parse(weight, NumberFormatInfo.InvariantInfo);
							((CalculationArc)arcInfo).Weight = getBigDecimal(weight);
						}
						else
						{
							// A calculation arc with no weight attribute is reported as an error
							// and keeps its default weight.
							systemId = xbrlDoc.SystemId;
							propList = new String[] { };
							argList = new Object[] { elem };
							XBRLErrorHandlerUtil.error(
								m_errHandler,
								new XBRLProcessorException(
									XBRLMessages.GENERIC_WEIGHT_IS_MISSING,
									propList,
									argList,
									null,
									systemId,
									XBRLProcessorException.LINE_NUM_UNKNOWN,
									XBRLProcessorException.COL_NUM_UNKNOWN));
						}
					}

				}
				catch (FormatException)
				{
					systemId = xbrlDoc.SystemId;
					propList = new String[] { ns, name };
					argList = new Object[] { elem };
					XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_WEIGHT, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elem);
				}

				if (linkType == LinkType.LINK_TYPE_PRESENTATION)
				{
					String prefLabel = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_PREFERRED_LABEL);
					if (prefLabel != null)
					{

						try
						{
							((PresentationArc)arcInfo).PreferredLabel = String.Intern(prefLabel);
						}
						catch (SystemException e)
						{
							dataModelCreationError(e, elem);
						}
					}
				}

				try
				{
					if (priority != null)
					{
						// Priority must be a whole number in Int32 range; a decimal such as "1.0"
						// fails here and is reported as a priority error. An overflowing value
						// raises OverflowException, which is reported as a priority error too.
						int i = Int32.Parse(priority, NumberFormatInfo.InvariantInfo);
						arcInfo.Priority = i;
					}
				}
				catch (FormatException)
				{
					systemId = xbrlDoc.SystemId;
					propList = new String[] { ns, name };
					argList = new Object[] { elem };
					XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_PRIORITY, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));
				}
				catch (OverflowException)
				{
					systemId = xbrlDoc.SystemId;
					propList = new String[] { ns, name };
					argList = new Object[] { elem };
					XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_PRIORITY, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));
				}

                if (use != null)
				{
					// A use value rejected by isUseAttr is reported as an error and not stored.
					if (XBRLStringManager.isUseAttr(use))
					{
						try
						{
							arcInfo.Use = String.Intern(use);
						}
						catch (SystemException e)
						{
							dataModelCreationError(e, elem);
						}
					}
					else
					{
						systemId = xbrlDoc.SystemId;
						propList = new String[] { ns, name };
						argList = new Object[] { elem };
						XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.ATTRVALUE_USE, propList, argList, null, systemId, XBRLProcessorException.LINE_NUM_UNKNOWN, XBRLProcessorException.COL_NUM_UNKNOWN));

					}
				}

				if (arc.Arcrole.Length > 0)
				{
					// The arcrole is trimmed before it is set. ArcroleType is then read, and when
					// it is non-null the arcroleRef check runs under the same link-type and isGNL
					// conditions as the role checks.
					String arcrole = Utils.trim(arc.Arcrole);
					try
					{
						arcInfo.Arcrole = arcrole;
						ArcroleTypeInt arcRole = ((ArcInt)arcInfo).ArcroleType;

						// arcroleRef
						if (arcRole != null)
						{
							if (linkType != LinkType.LINK_TYPE_UNSPECIFIED || LinkbaseUtils.isGNL(xlDeclInfo))
							{
								linkProcessor.checkArcroleRefAvailability(arcRole, (XmlElement)(arc.Definition), xbrlDoc, roleRefChecker);
							}
						}
					}
					catch (SystemException e)
					{
						dataModelCreationError(e, elem);
					}
				}

				// arc attributes
				if (arc.Title.Length > 0)
				{
					arcInfo.Title = arc.Title;
				}

				try
				{
					// Maps the dataset's actuate constant to the data-model constant. A value
					// matching no case leaves Actuate unchanged.
					switch (arc.Actuate)
					{
						case XLink.Dataset.Arc_Fields.ACTUATE_ON_LOAD :
							arcInfo.Actuate = Arc_Fields.ACTUATE_ON_LOAD;
							break;
						case XLink.Dataset.Arc_Fields.ACTUATE_ON_REQUEST :
							arcInfo.Actuate = Arc_Fields.ACTUATE_ON_REQUEST;
							break;
						case XLink.Dataset.Arc_Fields.ACTUATE_OTHER :
							arcInfo.Actuate = Arc_Fields.ACTUATE_OTHER;
							break;
						case XLink.Dataset.Arc_Fields.ACTUATE_NONE :
							arcInfo.Actuate = Arc_Fields.ACTUATE_NONE;
							break;
					}
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elem);
				}

				try
				{
					// The same mapping for show; unmatched values leave Show unchanged.
					switch (arc.Show)
					{
						case XLink.Dataset.Arc_Fields.SHOW_NEW :
							arcInfo.Show = Arc_Fields.SHOW_NEW;
							break;
						case XLink.Dataset.Arc_Fields.SHOW_REPLACE :
							arcInfo.Show = Arc_Fields.SHOW_REPLACE;
							break;
						case XLink.Dataset.Arc_Fields.SHOW_EMBED :
							arcInfo.Show = Arc_Fields.SHOW_EMBED;
							break;
						case XLink.Dataset.Arc_Fields.SHOW_OTHER :
							arcInfo.Show = Arc_Fields.SHOW_OTHER;
							break;
						case XLink.Dataset.Arc_Fields.SHOW_NONE :
							arcInfo.Show = Arc_Fields.SHOW_NONE;
							break;
					}
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elem);
				}

				// other attributes
				UserAttrList allowedUserAttr = null;
				// The arc's own ArcType selects which attribute list counts as allowed:
				// presentation and calculation arcs get their own lists, and every other arc gets
				// the general arc list.
				if (arcInfo.ArcType == LinkType.LINK_TYPE_PRESENTATION)
				{
					allowedUserAttr = XBRLUtils.USER_ATTR_LIST_PRESENTATION_ARC;
				}
				else if (arcInfo.ArcType == LinkType.LINK_TYPE_CALCULATION)
				{
					allowedUserAttr = XBRLUtils.USER_ATTR_LIST_CALCULATION_ARC;
				}
				else
				{
					allowedUserAttr = XBRLUtils.USER_ATTR_LIST_ARC;
				}
				if (XBRLUtils.needsToEmbedAttributesToDM(allowedUserAttr, elem))
				{
					UserAttrList userAttrs = arcInfo.UserAttrs;
					XBRLUtils.embedAttributesToDM(xbrlDoc, userAttrs, elem, dupPrefixSet, m_validator, m_errHandler, m_qNameResolver);
				}
				// title
				embedTitles(xbrlDoc, arcInfo, arc.TitleList, dupPrefixSet);

				arcMap[arc] = arcInfo;
			}
			return arcInfo;
		}

		/// <summary>
		/// Mirrors createLocator: user arcs need a UserXLinkDecl and get a prefix map when
		/// dupPrefixSet is non-empty, and other arcs come from createArc on the declaration.
		/// </summary>
		private Arc createArc(LinkType linkType, XLinkDecl xlDecl, XmlElement elem, SetSupport dupPrefixSet)
		{
			Arc ret = null;
			if (linkType == LinkType.LINK_TYPE_UNSPECIFIED)
			{
				String ns = elem.NamespaceURI;
				String name = elem.LocalName;
				ret = ((UserXLinkDecl)xlDecl).createUserArc(ns, name);
				// 2010-11-21 added for duplicate prefixes in same namespace
				if (dupPrefixSet != null && dupPrefixSet.Count > 0)
				{
					NamespacePrefixMap npMap = XBRLUtils.getNamespacePrefixMapForDuplication(xlDecl.OwnerDocument, elem, dupPrefixSet);
					((UserArcImpl)ret).NamespacePrefixMap = npMap;
				}
			}
			else
				ret = xlDecl.createArc(linkType);
			return ret;
		}

		/// <summary>
		/// Adds one data-model title per entry, in list order; an empty list adds nothing.
		/// </summary>
		private void embedTitles(XBRLDocument xbrlDoc, TitleHolder titleHolder, TitleList titleList, SetSupport dupPrefixSet)
		{
			int num = titleList.Length;
			for (int i = 0; i < num; i++)
			{
				XLink.Dataset.Title t = titleList.item(i);
				embedTitle(xbrlDoc, titleHolder, t, dupPrefixSet);
			}
		}

		/// <summary>
		/// Converts one title element into a data-model title and appends it to the holder. The
		/// title is added even when some of its setters failed.
		/// </summary>
		private void embedTitle(XBRLDocument xbrlDoc, TitleHolder titleHolder, XLink.Dataset.Title title, SetSupport dupPrefixSet)
		{
			XmlElement elem = (XmlElement)title.Definition;
			String nsPrefix = Utils.getNonNullString(elem.Prefix);
			String ns = elem.NamespaceURI;
			// An empty namespace URI is turned into null, so a title with no namespace is named
			// with null and never registers a prefix.
			if (ns != null && ns.Length == 0) ns = null;
			String name = elem.LocalName;
			String lang = XMLUtils.getAttributeNS(elem, XBRLNamespaceURIs_Fields.XML_NS_URI, XBRLWords_Fields.W_LANG);

			Pelvitia.XML.XBRL.XWand.Common.Title titleInfo = xbrlDoc.createTitle();

			try
			{
				if (ns != null) ns = String.Intern(ns);
				if (name != null) name = String.Intern(name);
				titleInfo.setName(ns, name);
				// The element's prefix is recorded only when the document has no prefix for this
				// namespace yet and isPhPrefix rejects it, so an existing mapping is never
				// overwritten.
				if (ns != null && xbrlDoc.getNamespacePrefix(ns) == null && !XBRLStringManager.isPhPrefix(nsPrefix))
				{
					xbrlDoc.putNamespacePrefix(ns, nsPrefix);
				}
			}
			catch (SystemException e)
			{
				dataModelCreationError(e, elem);
			}

			if (lang != null)
			{
				try
				{
					titleInfo.Language = String.Intern(lang);
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elem);
				}
			}

			// Text-only or childless titles are stored as a string; any child element means the
			// content is copied as a node fragment.
			if (XMLUtils.hasTextOnly(elem) || (!elem.HasChildNodes))
			{
				titleInfo.TitleElementsAsString = XMLUtils.getString(elem);
			}
			else
			{
				XmlDocumentFragment frag = doc.CreateDocumentFragment();
				// The element's namespace bindings are added to the document before the children
				// are copied, so prefixes in the copied content can be resolved.
				IDictionary map = XMLUtils.getNamespaceBindMap(elem, true);
				XBRLUtils.embedNamespaceBinds(xbrlDoc, map, m_errHandler);

				// Copy the children of $elem into the frag.
				XmlNode child = elem.FirstChild;
				while (child != null)
				{
					// Deep import into the private doc copies the subtree, so the fragment does
					// not depend on the source document.
					XmlNode newNode = doc.ImportNode(child, true);
					frag.AppendChild(newNode);
					child = child.NextSibling;
				}

				// The prefix change runs on the copied fragment with the binding map, before the
				// fragment is handed to the title.
				XBRLUtils.changePrefixIfNeeded(xbrlDoc, frag, dupPrefixSet, map, m_validator, m_errHandler, m_qNameResolver);
				try
				{
					titleInfo.TitleElements = frag;
				}
				catch (SystemException e)
				{
					dataModelCreationError(e, elem);
				}
			}

			// add the title info to the title holder
			titleHolder.addTitle(titleInfo);
		}

		/// <summary>
		/// Looks up the exact string, so "1" and "1.0" are separate entries even though they are
		/// numerically equal. The first call for a string constructs the BigDecimal, and later
		/// calls return the cached instance.
		/// </summary>
		private BigDecimal getBigDecimal(String str)
        {
			BigDecimal bd = (BigDecimal)m_strToBDMap[str];
			if (bd == null)
			{
				bd = new BigDecimal(str);
				m_strToBDMap[str] = bd;
			}
			return bd;
		}


        /// <summary>
        /// Reports with the exception message as the only property and the exception and node as
        /// arguments. Unlike the other errors here, no system id or position is passed.
        /// </summary>
        private void dataModelCreationError(Exception e, XmlNode node)
        {
            String[] propList;
            Object[] argList;
            propList = new String[] { e.Message };
            argList = new Object[] { e, node };
            XBRLErrorHandlerUtil.error(m_errHandler, new XBRLProcessorException(XBRLMessages.DATA_MODEL_CREATION, propList, argList));
        }

    }
}
