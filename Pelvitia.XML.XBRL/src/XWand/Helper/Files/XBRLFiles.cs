/*
 * Serves the XBRL 2003 instance, linkbase, xl and xlink schemas from resources embedded in the
 * assembly, keeping one copy per spec version. The static constructor passes the paired arrays and
 * three empty maps to createMaps, which reads one resource per schema for each version in
 * ALL_SPEC_VERSIONS. A lookup picks the inner maps for the requested version, tries the namespace
 * and then the system id, and wraps the bytes in a new stream. Calls without a version use
 * SPEC_VERSION_LATEST, and any miss or error comes back as null.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper.Files {
	using System;
	using System.Collections;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
    using Pelvitia.XML.XBRL.Sax;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Util;

	/**
	 * Description of XBRLFiles.
	 */
	public abstract class XBRLFiles : FilesBase {
		/// <summary>
		/// For a version written x-y, createMaps looks for a resource ending in
		/// _x_y.xbrl-instance-2003-12-31.xsd, if getFileName returns the last path segment.
		/// </summary>
		public const string XBRL_INSTANCE_SYSTEM_ID = "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd";
		public const string XBRL_LINKBASE_SYSTEM_ID = "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd";
		public const string XBRL_XLINK_SYSTEM_ID = "http://www.xbrl.org/2003/xl-2003-12-31.xsd";
		public const string XLINK_SYSTEM_ID = "http://www.xbrl.org/2003/xlink-2003-12-31.xsd";
		/// <summary>
		/// Order must match SYSTEM_IDS, since createMaps pairs the arrays by index.
		/// </summary>
		public static readonly string[] NAMESPACE_URIS = new string[]{
			XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_XLINK_NS_URI,
			XBRLNamespaceURIs_Fields.XLINK_NS_URI,
		};
		public static readonly string[] SYSTEM_IDS = new string[]{
			XBRL_INSTANCE_SYSTEM_ID,
			XBRL_LINKBASE_SYSTEM_ID,
			XBRL_XLINK_SYSTEM_ID,
			XLINK_SYSTEM_ID,
		};
		/// <summary>
		/// Supplies the system id when a caller passes only a namespace.
		/// </summary>
		private static readonly IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP = new Hashtable();
		/// <summary>
		/// The outer key is the spec version; each inner Hashtable maps a namespace URI to bytes,
		/// and the next map does the same by system id, with both sharing the same arrays.
		/// </summary>
		private static readonly IDictionary SV_TO_NAMESPACE_URI_TO_BYTES_MAP = new Hashtable();
		private static readonly IDictionary SV_TO_SYSTEM_ID_TO_BYTES_MAP = new Hashtable();

		/// <summary>
		/// Runs once on first use and reads every bundled schema for every spec version.
		/// </summary>
		static XBRLFiles() {
			// The runtime runs this before any member is first used, so lookups never see the maps
			// unfilled.
			createMaps(NAMESPACE_URIS,SYSTEM_IDS,NAMESPACE_URI_TO_SYSTEM_ID_MAP,SV_TO_NAMESPACE_URI_TO_BYTES_MAP,SV_TO_SYSTEM_ID_TO_BYTES_MAP);
		}

		public static Source getSchemaSource(string namespace_Renamed,string sysId) {
			return getSchemaSource(namespace_Renamed, sysId, XBRLPropertiesImpl.SPEC_VERSION_LATEST);
		}

		/// <summary>
		/// Returns null for an unknown namespace, system id or version; errors are swallowed.
		/// </summary>
		public static Source getSchemaSource(string namespace_Renamed,string sysId,string specVersion) {
			Source source = null;
			try {
				// A version missing from ALL_SPEC_VERSIONS finds no inner maps and gives null,
				// with no fallback to another version.
				byte[] bytes = getBytes(namespace_Renamed, sysId, specVersion);
				source = createSchemaSource(namespace_Renamed, sysId, bytes, NAMESPACE_URI_TO_SYSTEM_ID_MAP);
			} catch (Exception) {
			}
			return source;
		}

        public static InputSource getSchemaInputSource(string namespace_Renamed,string sysId) {
            return getSchemaInputSource(namespace_Renamed, sysId, XBRLPropertiesImpl.SPEC_VERSION_LATEST);
		}

        public static InputSource getSchemaInputSource(string namespace_Renamed,string sysId,string specVersion) {
            InputSource inputSource = null;
			try {
				byte[] bytes = getBytes(namespace_Renamed, sysId, specVersion);
                inputSource = createSchemaInputSource(namespace_Renamed, sysId, bytes, NAMESPACE_URI_TO_SYSTEM_ID_MAP);
			} catch (Exception) {
			}
            return inputSource;
		}

		private static byte[] getBytes(string namespace_Renamed,string sysId,string specVersion) {
            return getBytes(namespace_Renamed, sysId, specVersion, SV_TO_NAMESPACE_URI_TO_BYTES_MAP, SV_TO_SYSTEM_ID_TO_BYTES_MAP);
		}
	}

}
