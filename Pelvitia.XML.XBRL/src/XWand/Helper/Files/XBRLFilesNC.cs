/*
 * Serves the 2004 and 2006 ref schemas and the 2005 DT and 2006 DI schemas per spec version, in
 * the same way as XBRLFiles, with createMaps filling the maps in the static constructor. Unlike
 * XBRLFiles, a lookup that misses or throws here is retried through FormulaFiles with the same
 * namespace, system id and version, so one call covers both sets of schemas. Null is returned only
 * when both lookups miss, and a hit here is returned without trying FormulaFiles.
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
	 * Description of XBRLFilesNC.
	 */
	public abstract class XBRLFilesNC : FilesBase {
		/// <summary>
		/// Both ref versions are embedded; which one a lookup returns depends on the namespace or
		/// system id given, not on XBRL_REF_SYSTEM_ID.
		/// </summary>
		public const string XBRL_REF_2004_SYSTEM_ID = "http://www.xbrl.org/2004/ref-2004-08-10.xsd";
		public const string XBRL_REF_2006_SYSTEM_ID = "http://www.xbrl.org/2006/ref-2006-02-27.xsd";
		/// <summary>
		/// Defaults to the 2004 reference schema.
		/// </summary>
		public static readonly string XBRL_REF_SYSTEM_ID = XBRL_REF_2004_SYSTEM_ID;
		public const string XBRL_DT_2005_SYSTEM_ID = "http://www.xbrl.org/2005/xbrldt-2005.xsd";
		public const string XBRL_DI_2006_SYSTEM_ID = "http://www.xbrl.org/2006/xbrldi-2006.xsd";
		/// <summary>
		/// Order must match SYSTEM_IDS, since createMaps pairs the arrays by index.
		/// </summary>
		public static readonly string[] NAMESPACE_URIS = new string[]{
			XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI,
			XBRLNamespaceURIs_Fields.XBRL_DI_2006_NS_URI,
		};
		public static readonly string[] SYSTEM_IDS = new string[]{
			XBRL_REF_2004_SYSTEM_ID,
			XBRL_REF_2006_SYSTEM_ID,
			XBRL_DT_2005_SYSTEM_ID,
			XBRL_DI_2006_SYSTEM_ID,
		};
		/// <summary>
		/// These maps are separate from those in XBRLFiles; the two classes share only the
		/// FilesBase helpers.
		/// </summary>
		private static readonly IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP = new Hashtable();
		private static readonly IDictionary SV_TO_NAMESPACE_URI_TO_BYTES_MAP = new Hashtable();
		private static readonly IDictionary SV_TO_SYSTEM_ID_TO_BYTES_MAP = new Hashtable();

		/// <summary>
		/// Running this does not load FormulaFiles; that class's own static constructor runs only
		/// when the fallback first calls into it.
		/// </summary>
		static XBRLFilesNC() {
			createMaps(NAMESPACE_URIS,SYSTEM_IDS,NAMESPACE_URI_TO_SYSTEM_ID_MAP,SV_TO_NAMESPACE_URI_TO_BYTES_MAP,SV_TO_SYSTEM_ID_TO_BYTES_MAP);
		}

		public static Source getSchemaSource(string namespace_Renamed,string sysId) {
			return getSchemaSource(namespace_Renamed, sysId, XBRLPropertiesImpl.SPEC_VERSION_LATEST);
		}

		public static Source getSchemaSource(string namespace_Renamed,string sysId,string specVersion) {
			Source source = null;
			try {
				// Goes through the private overload below, so only this class's maps are read
				// here.
				byte[] bytes = getBytes(namespace_Renamed, sysId, specVersion);
				source = createSchemaSource(namespace_Renamed, sysId, bytes, NAMESPACE_URI_TO_SYSTEM_ID_MAP);
			} catch (Exception) {
			}
			// Schemas not bundled here are looked up among the formula schemas before giving up.
			if(source == null) {
				// FormulaFiles ignores specVersion, so a formula schema is found for any version,
				// even one this class does not know.
				source = FormulaFiles.getSchemaSource(namespace_Renamed, sysId, specVersion);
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
			// Same fallback to the formula schemas as getSchemaSource.
			if(inputSource == null) {
				// The first attempt's exceptions are already swallowed, so this fallback still
				// runs after an error.
				inputSource = FormulaFiles.getSchemaInputSource(namespace_Renamed, sysId, specVersion);
			}
            return inputSource;
		}

		private static byte[] getBytes(string namespace_Renamed,string sysId,string specVersion) {
            return getBytes(namespace_Renamed, sysId, specVersion, SV_TO_NAMESPACE_URI_TO_BYTES_MAP, SV_TO_SYSTEM_ID_TO_BYTES_MAP);
		}
	}

}
