/*
 * Turns a system identifier into an absolute URI string, or null if every attempt fails. It first
 * tries Utils.toAbsoluteURLString. If that throws, it treats the identifier as a file path, builds
 * a file: URI, escapes it and returns the result only when URI reports it Valid.
 */
namespace Pelvitia.XML.XLink.Dataset.Helper
{
	using System;
	using System.IO;
	using Pelvitia.XML.XBase.Resolver;
	using Pelvitia.XML.XBase.Resolver.Helper;


	/// <summary>
	/// This class is utility class. 
	/// It converts form systemid to URI format. 
	/// </summary>
	public sealed class PathFormConvert
	{
		/// <summary> Convert from systemid to URI.</summary>
		/// <param name="systemid">systemid</param>
		public static String systemidToURI(String systemid)
		{
			// Null or empty input returns null before any conversion is tried.
			if ((null == systemid) || (systemid.Length == 0))
				return null;
			try
			{
				return Utils.toAbsoluteURLString(systemid);
			}
			catch (Exception)
			{
			}
			FileInfo file = new FileInfo(systemid);
			String absolutePath = file.FullName;
			if ('\\' == Path.DirectorySeparatorChar)
			{
				URI uri;
				String prefix = hasDriveLetter(absolutePath) ? "file:///" : "file:";
				String path = prefix + absolutePath.Replace(Path.DirectorySeparatorChar, '/');
				try
				{
					String etext = XMLBaseResolver.toEscapedUri(path);
					uri = new URI(etext);
					if (uri.Valid)
						return uri.ToString();
				}
				catch (Exception)
				{
				}
			}
			else
			{
				try
				{
					// For example, "/home/a.xml" becomes "file:/home/a.xml" before escaping.
					String etext = XMLBaseResolver.toEscapedUri("file:" + absolutePath);
					URI uri = new URI(etext);
					if (uri.Valid)
						return uri.ToString();
				}
				catch (Exception)
				{
				}
			}

			return null;
		}

		private static bool hasDriveLetter(String absolutePath)
		{
			// This needs at least three characters, such as "C:\", before testing for a letter
			// followed by a colon.
			if (absolutePath.Length >= 3)
			{
				char c = absolutePath[0];
				if (((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')) && (':' == absolutePath[1]))
				{
					return true;
				}
			}
			return false;
		}
	}
}
