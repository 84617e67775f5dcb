/*
 * Opens registry files that are embedded as manifest resources in the executing assembly, chosen
 * by a version date and a relative path. Every public entry point passes to
 * getResourceAsStream(versionDate, path), which gets the resource name from getFullName and then
 * opens it. Calls with no date use the single latest date, 2005-07-30, and LRRAsStream always asks
 * for lrr.xml.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;

namespace Pelvitia.XML.XBRL.LRR.Impl.Files
{
	public abstract class LRRFiles
	{
		private const System.String VERSION_DATE_2005_07_30 = "2005-07-30";
		private static readonly System.String VERSION_DATE_LATEST = VERSION_DATE_2005_07_30;
		
		private const System.String LRR_PATH = "lrr.xml";
		
		public static System.String VersionDate
		{
			get
			{
				return (VERSION_DATE_LATEST);
			}
		}
		
		public static Stream LRRAsStream
		{
			get
			{
				return getLRRAsStream(VERSION_DATE_LATEST);
			}
		}
		
		public static Stream getLRRAsStream(System.String versionDate)
		{
			return (getResourceAsStream(versionDate, LRR_PATH));
		}
		
		public static Stream getResourceAsStream(System.String path)
		{
			return (getResourceAsStream(VERSION_DATE_LATEST, path));
		}
		
		public static Stream getResourceAsStream(System.String versionDate, System.String path)
		{
			Assembly assem = Assembly.GetExecutingAssembly();
			System.String fullName = getFullName(versionDate, path);
			Stream stream = assem.GetManifestResourceStream(fullName);
			return (stream);
		}
		
		private static System.String getFullName(System.String versionDate, System.String path)
		{
			Assembly assem = Assembly.GetExecutingAssembly();
            // For "2005-07-30" and "lrr.xml" this builds "_2005_07_30.lrr.xml", and a path
            // "a/b.xsd" becomes "_2005_07_30.a.b.xsd", so it can match resource names that use
            // dots for folders.
            System.String endName = "_" + versionDate.Replace('-', '_') + "." + path.Replace(
                '/', '.');
			System.String[] resourceNames = assem.GetManifestResourceNames();
			for (int i = 0; i < resourceNames.Length; i++)
			{
				System.String currResource = resourceNames[i];
				if (currResource.EndsWith(endName))
				{
					// The first resource whose name ends with the suffix wins, whatever namespace
					// prefix it carries.
					return (currResource);
				}
			}
			// With no match the bare suffix is returned, and GetManifestResourceStream then yields
			// null for it.
			return (endName);
		}
	}
}
