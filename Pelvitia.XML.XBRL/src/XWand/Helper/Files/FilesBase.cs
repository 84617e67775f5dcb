/*
 * Loads schema files that are embedded as resources in the executing assembly, and serves them to
 * parsers by namespace URI or system ID. createMaps must run first: it fills the
 * namespace-to-system-ID map and, for each spec version, a namespace-to-bytes map and a
 * system-ID-to-bytes map. The getBytes lookups then pick the bytes for one spec version,
 * preferring a namespace match. createSchemaSource and createSchemaInputSource wrap those bytes in
 * a memory stream and set its system ID.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper.Files {
	using System;
	using System.IO;
	using System.Collections;
	using System.Reflection;
	using Pelvitia.XML.XBRL.Jaxp.Transform;
	using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
    using Pelvitia.XML.XBRL.Sax;
	using Pelvitia.XML.XBRL.XWand.Processor.Common;
	using Pelvitia.XML.XBRL.XWand.Util;

    /**
	 * Description of FilesBase.
	 */
    public abstract class FilesBase {
		protected internal static void createMaps(string[] NAMESPACE_URIS,string[] SYSTEM_IDS,IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP,IDictionary SV_TO_NAMESPACE_URI_TO_BYTES_MAP,IDictionary SV_TO_SYSTEM_ID_TO_BYTES_MAP) {
			for(int i = 0;i < SYSTEM_IDS.Length;i++) {
				// The two arrays are paired by index, so NAMESPACE_URIS must be at least as long
				// as SYSTEM_IDS.
				NAMESPACE_URI_TO_SYSTEM_ID_MAP[NAMESPACE_URIS[i]] = SYSTEM_IDS[i];
			}
			for(int j = 0;j < XBRLPropertiesImpl.ALL_SPEC_VERSIONS.Length;j++) {
				string specVersion = XBRLPropertiesImpl.ALL_SPEC_VERSIONS[j];
				for(int i = 0;i < SYSTEM_IDS.Length;i++) {
					// The resource suffix is an underscore, the spec version with hyphens turned
					// into underscores, a dot, and the file name; a version "1-0" gives the prefix
					// "_1_0.".
					string path = "_" + specVersion.Replace('-', '_') + "." + Utils.getFileName(SYSTEM_IDS[i]);
					// A resource that is not found yields null, and the null is still stored, so
					// lookups for that entry later return no source.
					byte[] bytes = getBytes(path);
					IDictionary nsToBytes = (IDictionary) SV_TO_NAMESPACE_URI_TO_BYTES_MAP[specVersion];
					if(nsToBytes == null){
						nsToBytes = new Hashtable();
						SV_TO_NAMESPACE_URI_TO_BYTES_MAP[specVersion] = nsToBytes;
					}
					nsToBytes[NAMESPACE_URIS[i]] = bytes;
					IDictionary sidToBytes = (IDictionary) SV_TO_SYSTEM_ID_TO_BYTES_MAP[specVersion];
					if(sidToBytes == null){
						sidToBytes = new Hashtable();
						SV_TO_SYSTEM_ID_TO_BYTES_MAP[specVersion] = sidToBytes;
					}
					sidToBytes[SYSTEM_IDS[i]] = bytes;
				}
			}
		}

		protected internal static Source createSchemaSource(string namespace_Renamed,string sysId,byte[] bytes,IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP) {
			Source source = null;
			if(bytes != null) {
				source = new StreamSource(new MemoryStream(bytes));
			}
			if(source != null) {
				// With no system ID given, the system ID that createMaps recorded for the
				// namespace is used; it stays null if the namespace is unknown.
				if((sysId == null) && (namespace_Renamed != null)) {
					sysId = (string) NAMESPACE_URI_TO_SYSTEM_ID_MAP[namespace_Renamed];
				}
				source.SystemId = sysId;
			}
			return source;
		}

		protected internal static InputSource createSchemaInputSource(string namespace_Renamed,string sysId,byte[] bytes,IDictionary NAMESPACE_URI_TO_SYSTEM_ID_MAP) {
			InputSource inputSource = null;
			if(bytes != null) {
				inputSource = new InputSource(new MemoryStream(bytes));
			}
			if(inputSource != null) {
                if ((sysId == null) && (namespace_Renamed != null)) {
                    sysId = (string)NAMESPACE_URI_TO_SYSTEM_ID_MAP[namespace_Renamed];
				}
                inputSource.setSystemId(sysId);
			}
			return inputSource;
		}

		protected internal static byte[] getBytes(string namespace_Renamed,string sysId,string specVersion,IDictionary SV_TO_NAMESPACE_URI_TO_BYTES_MAP,IDictionary SV_TO_SYSTEM_ID_TO_BYTES_MAP) {
            IDictionary nsToBytes = (IDictionary)SV_TO_NAMESPACE_URI_TO_BYTES_MAP[specVersion];
            IDictionary sidToBytes = (IDictionary)SV_TO_SYSTEM_ID_TO_BYTES_MAP[specVersion];
			return getBytes(namespace_Renamed, sysId, nsToBytes, sidToBytes);
		}

		protected internal static byte[] getBytes(string namespace_Renamed,string sysId,IDictionary NAMESPACE_URI_TO_BYTES_MAP,IDictionary SYSTEM_ID_TO_BYTES_MAP) {
			byte[] bytes = null;
			// The namespace match wins, and the system ID is tried only when that finds nothing; a
			// null map, as for an unknown spec version, simply yields null.
			if((namespace_Renamed != null) && (NAMESPACE_URI_TO_BYTES_MAP != null)) {
				bytes = (byte[]) NAMESPACE_URI_TO_BYTES_MAP[namespace_Renamed];
			}
			if((bytes == null) && (sysId != null) && (SYSTEM_ID_TO_BYTES_MAP != null)) {
				bytes = (byte[]) SYSTEM_ID_TO_BYTES_MAP[sysId];
			}
			return bytes;
		}

		protected internal static byte[] getBytes(string path) {
			try {
				System.IO.Stream input = getStream(path);
				// Not every schema is bundled for every spec version.
				if (input == null)
					return null;
				MemoryStream output = new MemoryStream();
				byte[] buffer = new byte[1024];
				int length = 0;
				// Copies in 1 KB chunks until Read returns 0 at the end of the stream.
				while ((length = input.Read(buffer, 0, buffer.Length)) > 0){
					output.Write(buffer, 0, length);
				}
				output.Close();
				input.Close();
				return output.ToArray();
			} catch (Exception t) {
				Pelvitia.XML.XBRL.Support.Support.WriteStackTrace(t, Console.Error);
			}
			return null;
		}

		private static System.IO.Stream getStream(string path) {
			Assembly assembly = Assembly.GetExecutingAssembly();
			string fullName = getFullName(path);
			return assembly.GetManifestResourceStream(fullName);
		}

		private static string getFullName(string path) {
			Assembly assembly = Assembly.GetExecutingAssembly();
			string[] names = assembly.GetManifestResourceNames();
			for(int i = 0;i < names.Length;i++) {
				string name = names[i];
				// The first resource whose full name ends with path is used; if none match, path
				// itself is returned, and GetManifestResourceStream gives null for an unknown
				// name.
				if(name.EndsWith(path)) {
					return name;
				}
			}
			return path;
		}
	}

}
