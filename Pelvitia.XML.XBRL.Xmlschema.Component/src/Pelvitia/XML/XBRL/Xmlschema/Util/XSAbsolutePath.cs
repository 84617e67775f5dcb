namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;
	using System.IO;

	/// <summary>
	/// Turns a system identifier into the escaped absolute URI under which schema documents are
	/// keyed; a plain file path is taken relative to the current directory.
	/// </summary>
	public sealed class XSAbsolutePath
	{
		private XSAbsolutePath()
		{
		}

		public static string toEscapedUri(string systemId)
		{
			if (systemId == null)
			{
				return null;
			}
			Uri uri;
			if (Uri.TryCreate(systemId, UriKind.Absolute, out uri) && (uri.Scheme != Uri.UriSchemeFile || Path.IsPathRooted(systemId) || systemId.StartsWith("file:", StringComparison.OrdinalIgnoreCase)))
			{
				return uri.AbsoluteUri;
			}
			try
			{
				return new Uri(Path.GetFullPath(systemId)).AbsoluteUri;
			}
			catch (Exception)
			{
				return systemId;
			}
		}
	}

	/// <summary>Resolves a schemaLocation against the URI of the document that names it.</summary>
	public sealed class FiXmlSystemId
	{
		private FiXmlSystemId()
		{
		}

		public static string GetAbsolutePath(string baseUri, string location)
		{
			if (location == null)
			{
				return null;
			}
			Uri absolute;
			if (Uri.TryCreate(location, UriKind.Absolute, out absolute) && (absolute.Scheme != Uri.UriSchemeFile || Path.IsPathRooted(location) || location.StartsWith("file:", StringComparison.OrdinalIgnoreCase)))
			{
				return absolute.AbsoluteUri;
			}
			Uri baseU;
			if (baseUri != null && Uri.TryCreate(baseUri, UriKind.Absolute, out baseU))
			{
				Uri resolved;
				if (Uri.TryCreate(baseU, location, out resolved))
				{
					return resolved.AbsoluteUri;
				}
			}
			return XSAbsolutePath.toEscapedUri(location);
		}
	}

	public sealed class XSUtility
	{
		private XSUtility()
		{
		}

		/// <summary>Unsigned right shift (Java's &gt;&gt;&gt;).</summary>
		public static int URShift(int number, int bits)
		{
			return (int) ((uint) number >> bits);
		}
	}
}
