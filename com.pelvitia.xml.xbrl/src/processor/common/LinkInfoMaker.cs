/*
 * Builds XBRL link objects (extended-link declarations, locators and arcs) from XLink dataset
 * objects, and caches each result by its source object so that repeated calls return the object
 * built the first time. A declaration comes from a DocumentInformation, and locators and arcs are
 * then created through that declaration, so callers fetch the declaration before its children.
 * getArc chooses the arc kind from a numeric link type and reads the order, weight, priority and
 * use attributes from the arc's XML element. Missing order or weight attributes go to the error
 * handler, while malformed values raise fatal errors through the helper.
 */
using System;
using System.Collections;
using Pelvitia.XML.XLink.Dataset;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.util;
using System.Xml;
using System.Globalization;
using com.pelvitia.xml.xbrl.math;

namespace com.pelvitia.xml.xbrl.processor.common
{
	/// <summary>
	/// A helper class for generating XBRL link (document) information (e.g. XLink declaration, locator, and arc).
	/// Instances of TaxonomyInformation and InstanceDocumentInformation can share the same LinkInfoMaker object.
	/// </summary>
	/// <remarks>This LinkInfoMaker is not safe for multi-threading!</remarks>
	public sealed class LinkInfoMaker 
	{
		/// <summary>
		/// Fills the shared set of accepted use values; getArc only looks up the keys.
		/// </summary>
		static LinkInfoMaker() 
		{
			useSet = new Hashtable();
			useSet.Add("optional"  , "optional"  );
			useSet.Add("prohibited", "prohibited");
			useSet.Add("required"  , "required"  );
		}

		/// <summary>
		/// Shared by every instance and filled once by the static constructor.
		/// </summary>
		private static Hashtable useSet;
		/// <summary>
		/// Each cache maps a dataset object to the object built for it. No entries are removed, so
		/// a given dataset object yields one built object for the life of this maker.
		/// </summary>
		private Hashtable locMap;
		private Hashtable arcMap;
		private Hashtable xlDeclMap;
		private XBRLErrorHandler errHandler;
		private XBRLHelper xbrlHelper;

		/// <summary>
		/// Sets XBRLErrorHandler.
		/// </summary>
		/// <seealso cref="XBRLErrorHandler"/>
		public XBRLErrorHandler ErrorHandler
		{
			set
			{
				errHandler = value;
				// Passes the same handler on so that fatal errors raised through xbrlHelper reach
				// it along with the errors reported directly here.
				xbrlHelper.ErrorHandler = value;
			}
		}

		public LinkInfoMaker()
		{
			locMap   = new Hashtable();
			arcMap   = new Hashtable();
			xlDeclMap= new Hashtable();
			xbrlHelper = new XBRLHelper();
		}

		/// <summary>
		/// Returns a XBRLXLinkDecl object that holds a specified instance of XLinkDeclaration dataset
		/// and document information.
		/// </summary>
		/// <param name="xlDecl">an instance of XLinkDeclaration dataset</param>
		/// <param name="ldInfo">DocumentInformation</param>
		public XBRLXLinkDecl getXBRLXLinkDecl(XLinkDeclaration xlDecl, DocumentInformation ldInfo)
		{
			// On a cache hit, ldInfo is ignored, so a later call with a different
			// DocumentInformation still returns the first declaration.
			XBRLXLinkDecl info = (XBRLXLinkDecl)xlDeclMap[xlDecl];
			if (info == null)
			{
				info = ldInfo.createXLinkDecl();
				// Role is whitespace-normalized, but Title is kept exactly as given.
				info.Role  = DOMUtils.normalizeSpace(xlDecl.Role);
				info.Title = xlDecl.Title;
				xlDeclMap[xlDecl] = info;
			}
			return info;
		}

		/// <summary>
		/// Returns a XBRLLocator object that holds a specified instance of Locator dataset
		/// and document information.
		/// </summary>
		/// <param name="loc">an instance of Locator dataset</param>
		/// <param name="xlDeclInfo">DocumentInformation</param>
		public XBRLLocator getLocator(Locator loc, XBRLXLinkDecl xlDeclInfo)
		{
			// xlDeclInfo is used only on a cache miss, so the first declaration passed in owns the
			// locator.
			XBRLLocator info = (XBRLLocator)locMap[loc];
			if (info == null)
			{
				info   = xlDeclInfo.createLocator();
				info.Label = DOMUtils.normalizeSpace(loc.Label);
				info.Role  = DOMUtils.normalizeSpace(loc.Role);
				info.Title = loc.Title;
				locMap[ loc] = info;
			}
			return info;
		}

		/// <summary>
		/// Returns a XBRLArc object that holds a specified instance of Arc dataset
		/// and document information.
		/// </summary>
		/// <param name="arc">an instance of Arc dataset</param>
		/// <param name="xlDeclInfo">DocumentInformation</param>
		public XBRLArc getArc(Arc arc, short linkType, XBRLXLinkDecl xlDeclInfo)
		{
			XBRLArc info = (XBRLArc)arcMap[arc];
			if (info == null)
			{
				// The arc's attributes are read from its definition node, which the cast requires
				// to be an element.
				XmlElement def = (XmlElement)arc.Definition;
				
				// Link type codes map to arc kinds: 1 presentation, 2 calculation, 3 definition, 4
				// label, 5 reference and 100 footnote. Any other value raises a fatal error.
				if (linkType == 1)
				{
					PresentationArc pArc  = (PresentationArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_PRESENTATION);
					string order = DOMUtils.normalizeSpace(def.GetAttribute("order"));
					// A missing order attribute is reported, and processing goes on with the
					// default order of 1.
					if (order.Length == 0)
						com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error( errHandler, new XBRLProcessorException( XBRLProcessorException.ERROR_ORDER_ATTRIBUTE_NOT_FOUND,
																					new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
																					new object[]{ def })
															);
					try
					{
						// For example, an empty order gives 1 and "2.5" gives 2.5. "-1" and "INF"
						// hit the range check, while "abc" throws FormatException and ends in the
						// same fatal error below.
						double orderValue = order.Length > 0 ? Double.Parse( order, NumberFormatInfo.InvariantInfo ) : 1;
						if( orderValue < 0 || Double.IsInfinity( orderValue ) || Double.IsNaN( orderValue ) )
						{
							xbrlHelper.throwFatalError( XBRLProcessorException.FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL,
							                            new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
							                            new object[]{ def } 
							                          );
						}
						pArc.Order  = orderValue;
					}
					catch( System.FormatException )
					{
						xbrlHelper.throwFatalError( XBRLProcessorException.FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL,
						                            new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
						                            new object[]{ def }
						                          );
					}
					info = pArc; 
				}
				else if (linkType == 2)
				{
					CalculationArc cArc = (CalculationArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_CALCULATION);
					string weight = DOMUtils.normalizeSpace(def.GetAttribute("weight"));
					// A missing weight is reported, but no Weight is assigned.
					if (weight.Length == 0)
						com.pelvitia.xml.xbrl.util.XBRLErrorHandlerUtil.error( errHandler, new XBRLProcessorException( XBRLProcessorException.ERROR_WEIGHT_ATTRIBUTE_NOT_FOUND,
																					new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
																					new object[]{ def })
															);
					try
					{		
						if( weight.Length > 0 )
						{
							// double.Parse only checks the format, so a bad weight reaches the
							// FormatException handler. The stored value is a BigDecimal built from
							// the same string, and the parsed double is discarded.
							double.Parse( weight, NumberFormatInfo.InvariantInfo );
							cArc.Weight = new BigDecimal( weight );
						}
					}
					catch ( System.FormatException )
					{
						xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_WEIGHT_MUST_BE_DECIMAL, 
												   new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
												   new Object[]{ def });
					}
					info = cArc;
				}
				else if (linkType == 3)
				{
					DefinitionArc dArc = (DefinitionArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_DEFINITION);
					info = dArc;
				}
				else if (linkType == 4)
				{
					LabelArc dArc = (LabelArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_LABEL);
					info = dArc;
				}
				else if (linkType == 5)
				{
					ReferenceArc dArc = (ReferenceArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_REFERENCE);
					info = dArc;
				}	
				else if (linkType == 100)
				{
					FootnoteArc dArc = (FootnoteArc)xlDeclInfo.createArc(XBRLArcType.ARC_TYPE_FOOTNOTE);
					info = dArc;
				}
				else
				{
					// The unknown code is formatted with the invariant culture for the error
					// message.
					xbrlHelper.throwFatalError( XBRLProcessorException.FATAL_ERROR_UNKNOWN_LINK_TYPE,
					                            new string[]{ linkType.ToString(NumberFormatInfo.InvariantInfo), xlDeclInfo.OwnerDocumentInformation.SystemId },
					                            new object[]{ arc.Definition }
					                          );
				}
				// These attributes apply to every arc kind, so they are read after the
				// kind-specific branch.
				string use = DOMUtils.normalizeSpace(def.GetAttribute("use"));
				string priority  = DOMUtils.normalizeSpace(def.GetAttribute("priority"));
				try
				{
					// An absent priority defaults to 0. A value such as "1.5" or "high" throws
					// FormatException and becomes a fatal error.
					info.Priority = priority.Length > 0 ? Int32.Parse( priority, NumberFormatInfo.InvariantInfo ) : 0;
				}
				catch (System.FormatException)
				{
					xbrlHelper.throwFatalError(XBRLProcessorException.FATAL_ERROR_PRIORITY_MUST_BE_INTEGER, 
							                   new string[]{ xlDeclInfo.OwnerDocumentInformation.SystemId },
											   new object[]{ def });
				}
				info.ArcRole = DOMUtils.normalizeSpace(arc.Arcrole);
				info.Title   = arc.Title;
				
				// An absent use leaves Use unset. A present value must match one of the three keys
				// after whitespace normalization, and the match is case-sensitive, so "Optional"
				// is rejected.
				if ( use.Length > 0 ) 
				{
					if ( !useSet.ContainsKey( use ) )
					{
						xbrlHelper.throwFatalError( XBRLProcessorException.FATAL_ERROR_UNKNOWN_USE,
						                            new string[]{ use, xlDeclInfo.OwnerDocumentInformation.SystemId },
						                            new object[]{ def }
						                          );
					}
					info.Use = use;
				}
				
				// The arc is cached only after all its attributes have been applied.
				arcMap[arc] = info;
			}
			return info;
		}
	}
}
