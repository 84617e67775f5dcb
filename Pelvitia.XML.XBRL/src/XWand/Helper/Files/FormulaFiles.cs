/*
 * Serves the 2008 formula, variable, filter, assertion and generic schemas from bytes embedded in
 * the assembly, looked up by namespace URI or by system id. The static constructor reads each
 * schema once, under a resource path made from a "Formula." prefix and the system id's file name,
 * and fills the lookup tables. Each getSchemaSource or getSchemaInputSource call then wraps the
 * cached bytes in a new MemoryStream, so each caller gets its own stream. A schema that was not
 * embedded, or any error, comes back as null, and XBRLFilesNC calls into this class when its own
 * lookup misses.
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
	 * Description of FormulaFiles.
	 */
	public abstract class FormulaFiles : FilesBase {
		/// <summary>
		/// Must stay index-aligned with SYSTEM_IDS; entry i of each names the same schema.
		/// </summary>
		public static readonly string[] NAMESPACE_URIS = new string[]{
			"http://xbrl.org/2008/formula",
			"http://xbrl.org/2008/variable",
			"http://xbrl.org/2008/label",
			"http://xbrl.org/2008/reference",
			"http://xbrl.org/2008/filter/boolean",
			"http://xbrl.org/2008/filter/concept",
			"http://xbrl.org/2008/filter/dimension",
			"http://xbrl.org/2008/filter/entity",
			"http://xbrl.org/2008/filter/general",
			"http://xbrl.org/2008/filter/match",
			"http://xbrl.org/2008/filter/period",
			"http://xbrl.org/2008/filter/relative",
			"http://xbrl.org/2008/filter/segment-scenario",
			"http://xbrl.org/2008/filter/tuple",
			"http://xbrl.org/2008/filter/unit",
			"http://xbrl.org/2008/filter/value",
			"http://xbrl.org/2008/validation",
			"http://xbrl.org/2008/assertion/consistency",
			"http://xbrl.org/2008/assertion/existence",
			"http://xbrl.org/2008/assertion/value",
			"http://xbrl.org/2008/generic",
		};
		/// <summary>
		/// The file-name part of each entry also names the embedded resource. Pairs don't always
		/// share a stem: the label namespace pairs with generic-label.xsd and the generic namespace
		/// with generic-link.xsd.
		/// </summary>
		public static readonly string[] SYSTEM_IDS = new string[]{
			"http://www.xbrl.org/2008/formula.xsd",
			"http://www.xbrl.org/2008/variable.xsd",
			"http://www.xbrl.org/2008/generic-label.xsd",
			"http://www.xbrl.org/2008/generic-reference.xsd",
			"http://www.xbrl.org/2008/boolean-filter.xsd",
			"http://www.xbrl.org/2008/concept-filter.xsd",
			"http://www.xbrl.org/2008/dimension-filter.xsd",
			"http://www.xbrl.org/2008/entity-filter.xsd",
			"http://www.xbrl.org/2008/general-filter.xsd",
			"http://www.xbrl.org/2008/match-filter.xsd",
			"http://www.xbrl.org/2008/period-filter.xsd",
			"http://www.xbrl.org/2008/relative-filter.xsd",
			"http://www.xbrl.org/2008/segment-scenario-filter.xsd",
			"http://www.xbrl.org/2008/tuple-filter.xsd",
			"http://www.xbrl.org/2008/unit-filter.xsd",
			"http://www.xbrl.org/2008/value-filter.xsd",
			"http://www.xbrl.org/2008/validation.xsd",
			"http://www.xbrl.org/2008/consistency-assertion.xsd",
			"http://www.xbrl.org/2008/existence-assertion.xsd",
			"http://www.xbrl.org/2008/value-assertion.xsd",
			"http://www.xbrl.org/2008/generic-link.xsd",
		};
		private static readonly IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP = new Hashtable();
		private static readonly IDictionary NAMESPACE_URI_TO_PATH_MAP = new Hashtable();
		private static readonly IDictionary SYSTEM_ID_TO_PATH_MAP = new Hashtable();
		/// <summary>
		/// Both byte maps hold the same array for a pair. A missing resource is stored as a null
		/// value, which the Hashtable indexer returns just as it does for an absent key, so the two
		/// cases look alike to callers.
		/// </summary>
		private static readonly IDictionary NAMESPACE_URI_TO_BYTES_MAP = new Hashtable();
		private static readonly IDictionary SYSTEM_ID_TO_BYTES_MAP = new Hashtable();

		/// <summary>
		/// Unlike XBRLFiles, these schemas are loaded once under a "Formula." prefix and are not
		/// kept per spec version.
		/// </summary>
		static FormulaFiles() {
			// Loops over NAMESPACE_URIS while indexing SYSTEM_IDS, so a shorter SYSTEM_IDS throws
			// inside the static constructor and leaves the type unusable.
			for(int i = 0;i < NAMESPACE_URIS.Length;i++) {
				NAMESPACE_URI_TO_SYSTEM_ID_MAP[NAMESPACE_URIS[i]] = SYSTEM_IDS[i];
			}
			for(int i = 0;i < NAMESPACE_URIS.Length;i++) {
				// If getFileName gives generic-label.xsd for the third system id, the path is
				// Formula.generic-label.xsd, which is matched against manifest resource names by
				// suffix.
				string path = "Formula." + Utils.getFileName(SYSTEM_IDS[i]);
				NAMESPACE_URI_TO_PATH_MAP[NAMESPACE_URIS[i]] = path;
				SYSTEM_ID_TO_PATH_MAP[SYSTEM_IDS[i]] = path;
				byte[] bytes = getBytes(path);
				NAMESPACE_URI_TO_BYTES_MAP[NAMESPACE_URIS[i]] = bytes;
				SYSTEM_ID_TO_BYTES_MAP[SYSTEM_IDS[i]] = bytes;
			}
		}

		/// <summary>
		/// Uses the latest spec version, though this class ignores the version when looking up
		/// bytes.
		/// </summary>
		public static Source getSchemaSource(string namespace_Renamed,string sysId) {
			return getSchemaSource(namespace_Renamed, sysId, XBRLPropertiesImpl.SPEC_VERSION_LATEST);
		}

		/// <summary>
		/// Any exception is swallowed and null returned, letting callers fall back to another
		/// lookup.
		/// </summary>
		public static Source getSchemaSource(string namespace_Renamed,string sysId,string specVersion) {
			Source source = null;
			try {
				byte[] bytes = getBytes(namespace_Renamed, sysId, specVersion);
				// Null bytes give a null source, and the system-id map is then not read.
				source = createSchemaSource(namespace_Renamed, sysId, bytes, NAMESPACE_URI_TO_SYSTEM_ID_MAP);
			} catch (Exception) {
			}
			return source;
		}

        /// <summary>
        /// SAX counterpart of getSchemaSource: same lookup, but the bytes are wrapped in an
        /// InputSource.
        /// </summary>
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

		/// <summary>
		/// specVersion is accepted for a shared signature but not used in the lookup.
		/// </summary>
		private static byte[] getBytes(string namespace_Renamed,string sysId,string specVersion) {
            // When both keys are given, a namespace hit is returned even if sysId names a
            // different schema.
            return getBytes(namespace_Renamed, sysId, NAMESPACE_URI_TO_BYTES_MAP, SYSTEM_ID_TO_BYTES_MAP);
		}
	}

}
