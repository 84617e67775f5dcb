/*
 * Base for unit wrappers: keeps the unit id given at construction, leaves the underlying Unit
 * object and the unit type to subclasses, and offers a helper that sets standard namespace
 * prefixes for a measure in an instance.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;
using log4net;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Metadata.Impl {
	abstract class DRADATIXUnitImpl : DRADATIXUnit {
		private static readonly string CLASS_NAME = typeof(DRADATIXUnitImpl).ToString();
		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXUnitImpl));

		/// <summary>
		/// Prefixes forced by registerMeasureNamespacePrefix for the ISO 4217 and XBRL instance
		/// namespaces.
		/// </summary>
		private static readonly string ISO4217_NAMESPACE_PREFIX = "iso4217";
		private static readonly string XBRLI_NAMESPACE_PREFIX = "xbrli";

		private string id;

		internal DRADATIXUnitImpl(string id) {
			string METHOD_NAME = "DRADATIXUnitImpl";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, new object[]{"id = " + id});

			this.id = id;
			
			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		public string Id {
			get {
				string METHOD_NAME = "Id(get)";
				if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);

				if (logger.IsDebugEnabled)
					ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, id);
				return id;
			}
		}

		public abstract Unit GetUnit();

		/// <summary>
		/// Only the two namespaces named below are touched; any other URI, a null URI or a null
		/// instance leaves the instance unchanged. Example: if the ISO 4217 URI is currently mapped
		/// to ns1, it is remapped to iso4217; if it already maps to iso4217, nothing is written.
		/// </summary>
		protected void registerMeasureNamespacePrefix(Instance instance, DRADATIXMeasure measure) {
			string METHOD_NAME = "registerMeasureNamespacePrefix";
			if (logger.IsDebugEnabled) ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, new object[]{"instance = " + instance, "measure = " + measure});

			if (instance != null) {
				string namespaceURI =  measure.NamespaceURI;

				if (namespaceURI != null) {
					string namespacePrefix = instance.getNamespacePrefix(namespaceURI);
					if (namespaceURI.Equals("http://www.xbrl.org/2003/iso4217")) {
						if (namespacePrefix == null || !namespacePrefix.Equals(ISO4217_NAMESPACE_PREFIX)) {
							instance.putNamespacePrefix(namespaceURI, ISO4217_NAMESPACE_PREFIX);
						}
					} else if (namespaceURI.Equals("http://www.xbrl.org/2003/instance")) {
						if (namespacePrefix == null || !namespacePrefix.Equals(XBRLI_NAMESPACE_PREFIX)) {
							instance.putNamespacePrefix(namespaceURI, XBRLI_NAMESPACE_PREFIX);
						}
					}
				}
			}

			if (logger.IsDebugEnabled)
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
		}

		public abstract DRADATIXUnit_Type Type { get; }
	}
}
