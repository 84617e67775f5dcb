/*
 * Holds one pooled set of prepared XBRL objects for a report name: the taxonomy set, the
 * dimensional taxonomy, the instance and dimension processors with their error handlers, and the
 * element declarations. Everything except the free flag is fixed at construction. These values are
 * exposed through getters that do nothing but log and return the stored reference. The flag starts
 * true, is changed only through SetFree, and is read through IsFree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using log4net;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Cache
{
	internal class DRADATIXPoolItem
	{
		// logger
		private static readonly String CLASS_NAME = typeof(DRADATIXPoolItem).ToString();
		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXPoolItem));

		// attributes
		private String reportName;
		private TaxonomySet taxonomySet;
		private DimensionalTaxonomy dimensionalTaxonomy;
		private XBRLProcessor xbrlProcessor;
		private XBRLDimensionProcessor xbrlDimensionProcessor;
		private SBRXBRLErrorHandler errorHandler;
		private SBRXBRLDimensionErrorHandler dimensionErrorHandler;
		/// <summary>
		/// Read-only view over the declaration list given to the constructor.
		/// </summary>
		private IList<ElementDecl> elements;
		/// <summary>
		/// True while the item is available for use.
		/// </summary>
		private bool isFree;

		/// <summary>
		/// The error handler parameter comes before the dimension processor, which differs from the
		/// field order. Positional callers must follow this signature, not the field layout.
		/// </summary>
		internal DRADATIXPoolItem(String reportName, TaxonomySet taxonomySet, DimensionalTaxonomy dimensionalTaxonomy, 
			XBRLProcessor xbrlProcessor, SBRXBRLErrorHandler errorHandler, XBRLDimensionProcessor xbrlDimensionProcessor, 
			SBRXBRLDimensionErrorHandler dimensionErrorHandler, IList<ElementDecl> elements)
		{
			String method = "DRADATIXPoolItem";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method, new Object[] 
				{
					"reportName = " + reportName,
					"taxonomySet = " + taxonomySet,
					"dimensionalTaxonomy = " + dimensionalTaxonomy,
					"xbrlProcessor = " + xbrlProcessor,
					"errorHandler = " + errorHandler,
					"xbrlDimensionProcessor = " + xbrlDimensionProcessor,
					"dimensionErrorHandler = " + dimensionErrorHandler,
					"elements = " + elements
				});
			}
			this.reportName = reportName;
			this.taxonomySet = taxonomySet;
			this.dimensionalTaxonomy = dimensionalTaxonomy;
			this.xbrlProcessor = xbrlProcessor;
			this.xbrlDimensionProcessor = xbrlDimensionProcessor;
			this.errorHandler = errorHandler;
			this.dimensionErrorHandler = dimensionErrorHandler;
			// ReadOnlyCollection wraps the given list without copying it. Later changes to the
			// caller's list show through, writes attempted via GetElements throw
			// NotSupportedException, and a null list throws ArgumentNullException here.
			this.elements = new ReadOnlyCollection<ElementDecl>(elements);
			// A new item is available at once; nothing in this class marks it busy.
			this.isFree = true;
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method);
			}
		}

		/// <summary>
		/// Each getter below logs entry and exit only when debug logging is on and returns the
		/// stored reference unchanged.
		/// </summary>
		public String GetReportName()
		{
			String method = "GetReportName";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, reportName);
			}
			return reportName;
		}

		public TaxonomySet GetTaxonomySet()
		{
			String method = "GetTaxonomySet";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, taxonomySet);
			}
			return taxonomySet;
		}

		public DimensionalTaxonomy GetDimensionalTaxonomy()
		{
			String method = "GetDimensionalTaxonomy";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, dimensionalTaxonomy);
			}
			return dimensionalTaxonomy;
		}

		public XBRLProcessor GetXBRLProcessor()
		{
			String method = "GetXBRLProcessor";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, xbrlProcessor);
			}
			return xbrlProcessor;
		}

		public XBRLDimensionProcessor GetXBRLDimensionProcessor()
		{
			String method = "GetXBRLDimensionProcessor";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, xbrlDimensionProcessor);
			}
			return xbrlDimensionProcessor;
		}

		public SBRXBRLErrorHandler GetErrorHandler()
		{
			String method = "GetErrorHandler";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, errorHandler);
			}
			return errorHandler;
		}

		public SBRXBRLDimensionErrorHandler GetDimensionErrorHandler()
		{
			String method = "GetDimensionErrorHandler";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, dimensionErrorHandler);
			}
			return dimensionErrorHandler;
		}

		public IList<ElementDecl> GetElements()
		{
			String method = "GetElements";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, elements);
			}
			return elements;
		}

		/// <summary>
		/// Reports the flag as last written by the constructor or SetFree, without inspecting the
		/// held processors.
		/// </summary>
		public bool IsFree()
		{
			String method = "IsFree";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method);
			}
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method, isFree);
			}
			return isFree;
		}

		/// <summary>
		/// A plain assignment: setting the same value twice has no further effect, and the class
		/// keeps no record of which caller holds the item.
		/// </summary>
		public void SetFree(bool isFree)
		{
			String method = "SetFree";
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, method, new Object[] { "isFree = " + isFree });
			}
			this.isFree = isFree;
			if (logger.IsDebugEnabled)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, method);
			}
		}
	}
} // end of namespace valvovel.dradatix.xbrl.session.impl.cache
