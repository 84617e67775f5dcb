using System;
using System.Collections;
using System.IO;
using System.Text;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// String and URL helpers of the processor: splitting and joining token lists, turning paths
	/// into absolute URLs, making relative references, and escaping URIs.
	/// </summary>
	public sealed class Utils
	{
		private Utils()
		{
		}

		/// <summary> Splits a string at white space; runs of white space give no empty tokens.
		/// A null string gives an empty array.
		/// </summary>
		public static string[] split(string str)
		{
			if (str == null)
				return new string[0];
			return str.Split(new char[] { ' ', '\t', '\n', '\r', '\f' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary> Joins the strings with the delimiter between them (the inverse of split).
		/// </summary>
		public static string join(string[] strs, string delim)
		{
			if (strs == null)
				return null;
			return string.Join(delim, strs);
		}

		/// <summary> Returns the URL of a path or URL string. A string without a scheme is a file
		/// path, made absolute against the current directory.
		/// </summary>
		/// <exception cref="UriFormatException">When the string is not a valid URL.</exception>
		public static Uri toURL(string path)
		{
			if (path == null)
				throw new UriFormatException("null URL");
			// A colon after the first two characters marks a scheme; "C:\x" is a drive letter.
			if (path.IndexOf(':') > 1)
				return new Uri(path, UriKind.Absolute);
			return new Uri(Path.GetFullPath(path));
		}

		/// <summary> Resolves spec against the URL of baseURL. An absolute spec is returned as is.
		/// </summary>
		public static Uri toURL(string baseURL, string spec)
		{
			if (baseURL == null || baseURL.Length == 0)
				return toURL(spec);
			return new Uri(toURL(baseURL), spec);
		}

		/// <summary> Returns the absolute, escaped string form of the URL.
		/// </summary>
		public static string toAbsoluteURLString(Uri url)
		{
			return url == null ? null : url.AbsoluteUri;
		}

		/// <summary> Returns the reference to target relative to baseURL, or target's absolute URL
		/// when the two share no scheme and host. The result is unescaped.
		/// </summary>
		public static string toRelativeURL(string baseURL, string target)
		{
			Uri t = toURL(target);
			if (baseURL == null || baseURL.Length == 0)
				return fromEscapedURI(t.AbsoluteUri);
			Uri rel = toURL(baseURL).MakeRelativeUri(t);
			return fromEscapedURI(rel.IsAbsoluteUri ? rel.AbsoluteUri : rel.OriginalString);
		}

		/// <summary> Escapes the characters that may not stand in a URI (spaces, non-ASCII
		/// characters and the delimiters &lt; &gt; " { } | \ ^ `) as %XX of their UTF-8 bytes.
		/// An escape already present is kept.
		/// </summary>
		public static string toEscapedURI(string uri)
		{
			if (uri == null)
				return null;
			StringBuilder buf = new StringBuilder();
			foreach (char c in uri)
			{
				if (c > 0x20 && c < 0x7f && "<>\"{}|\\^`".IndexOf(c) < 0)
				{
					buf.Append(c);
				}
				else
				{
					foreach (byte b in Encoding.UTF8.GetBytes(c.ToString()))
						buf.Append('%').Append(b.ToString("X2"));
				}
			}
			return buf.ToString();
		}

		/// <summary> Decodes the %XX escapes of a URI.
		/// </summary>
		public static string fromEscapedURI(string uri)
		{
			return uri == null ? null : Uri.UnescapeDataString(uri);
		}

		/// <summary> Returns the last segment of a path or URL.
		/// </summary>
		public static string getFileName(string path)
		{
			if (path == null)
				return null;
			int idx = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
			return path.Substring(idx + 1);
		}
	}
}
