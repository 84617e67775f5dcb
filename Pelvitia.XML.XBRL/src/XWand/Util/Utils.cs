using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.XPath;
using Pelvitia.XML.XBase.Resolver;
using Pelvitia.XML.XBase.Resolver.Helper;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.Jaxp.Parsers;

namespace Pelvitia.XML.XBRL.XWand.Util
{
	/// <summary> Some utility methods.
	/// 
	/// </summary>
	public abstract class Utils
	{
		// Here are strings used frequently.		
		private const String DATE_PATTERN = "yyyy-MM-dd";
		/// <summary>
		/// Adds a numeric UTC offset such as "+09:00" after the date; parsing with this pattern
		/// needs that same offset form.
		/// </summary>
		private const String DATE_Z_PATTERN1 = "yyyy-MM-ddzzz";
		private const String DATE_TIME_PATTERN = "yyyy-MM-dd'T'HH:mm:ss";
		private const String DATE_TIME_Z_PATTERN1 = "yyyy-MM-dd'T'HH:mm:sszzz";
		private const String W_EMPTY = "";
		
		/// <summary> Collapse sequences of one or more whitespace characters
		/// to a single blank, and strip leading and trailing blanks.
		/// </summary>
		/// <param name="str">
		/// </param>
		/// <returns> 
		/// </returns>
		public static String normalizeSpace(String str)
		{
			if (str == null)
			{
				return null;
			}
			// Fast path: when no character is at or below ' ', the same instance is returned and
			// no buffer is allocated.
			if (!mayContainWhiteSpace(str))
			{
				return str;
			}
			// Output never grows, because each whitespace run becomes at most one blank, so the
			// input length bounds the buffer.
			char[] chars = new char[str.Length];
			int index = 0;
			bool changed = false;
			for (int i = 0, size = str.Length; i < size; i ++)
			{
				char ch = str[i];
				if (System.Char.IsWhiteSpace(ch))
				{
					// add a blank
					if ((index != 0) && !System.Char.IsWhiteSpace(str[i - 1]))
					{
						chars[index ++] = ' ';
					}
					changed = true;
				}
				else
				{
					chars[index ++] = ch;
				}
			}
			// Drops the single trailing blank that a final whitespace run leaves behind.
			if ((index != 0) && System.Char.IsWhiteSpace(chars[index - 1]))
			{
				index --;
				changed = true;
			}
			// value changed.
			if (changed)
			{
				// Returns W_EMPTY when the input was only whitespace, so "   " becomes an empty
				// string and not null.
				str = ((index == 0)?W_EMPTY:new String(chars, 0, index));
			}
			return str;
		}
		
		/// <summary> equivalent to {@link String#trim()}.
		/// 
		/// </summary>
		/// <param name="str">
		/// </param>
		/// <returns>  if str is null, return null.
		/// </returns>
		public static String trim(String str)
		{
			if (str == null)
			{
				return null;
			}
			else
			{
				return str.Trim();
			}
		}
		
		/// <summary> Return true if str may contain white spaces.
		/// 
		/// </summary>
		private static bool mayContainWhiteSpace(String str)
		{
			for (int i = 0, size = str.Length; i < size; i ++)
			{
				char ch = str[i];
				// Treats every control character at or below ' ' as possible whitespace, so this
				// check may give a false positive but never misses ASCII whitespace.
				if (ch <= ' ')
				{
					//' ', '\\t', '\\n' etc.
					return true;
				}
			}
			return false;
		}
		
		/// <summary> equivalent to {@link StringTokenizer#StringTokenizer(String, String)}
		/// and {@link StringTokenizer#split()}.
		/// 
		/// </summary>
		/// <param name="str">the String to be split.
		/// </param>
		/// <param name="delim">the delimiters.
		/// </param>
		/// <returns>  array of strings of non-delimited strings.
		/// </returns>
		public static String[] split(String str, String delim)
		{
			try
			{
				if (str != null)
				{
					System.Collections.IList list = new System.Collections.ArrayList();
					// Each character of delim counts as a separator, and consecutive separators
					// yield no empty tokens, so "a//b" with "/" gives "a" and "b".
					Pelvitia.XML.XBRL.Support.Tokenizer stk = new Pelvitia.XML.XBRL.Support.Tokenizer(str, delim);
					while (stk.HasMoreTokens())
					{
						list.Add(stk.NextToken());
					}

					String[] ret = new String[list.Count];
					list.CopyTo(ret, 0);
					return ret;
				}
				else
				{
					// A null input gives an empty array, not null.
					return new String[0];
				}
				
			}
			finally
			{
			}
		}
		
		/// <summary> equivalent to {@link StringTokenizer#StringTokenizer(String)}
		/// and {@link StringTokenizer#split()}.
		/// 
		/// </summary>
		/// <param name="str">the String to be split.
		/// </param>
		/// <returns>  array of strings of non-delimited strings.
		/// </returns>
		public static String[] split(String str)
		{
			// Splits on blank, tab, newline, carriage return and form feed.
			return split(str, " \t\n\r\f");
		}
		
		/// <summary> Join the array of strings using the givin delimiter.
		/// This is the inverse method of {@link #split(String, String)}.
		/// 
		/// </summary>
		/// <param name="strs">array of strings to be joined.
		/// </param>
		/// <param name="delim">delimiters inserted into joined string.
		/// </param>
		/// <returns>  joined string.
		/// </returns>
		public static String join(String[] strs, System.String delim)
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			if (strs != null)
			{
				for (int i = 0; i < strs.Length; i ++)
				{
					if (i != 0)
					{
						buf.Append(delim);
					}
					buf.Append(strs[i]);
				}
				return buf.ToString();
			}
			else
			{
				return null;
			}
		}
		
		/// <summary> Replace the <code>oldWord</code> in the <code>str</code> to the
		/// <code>newWord</code>.
		/// <p>This differs from the {@link String#replaceAll(String, String)}:
		/// this replaces every substring, but
		/// {@link String#replaceAll(String, String)} does not replace the
		/// substring which occurs multiple times.
		/// Just same as
		/// {@link org.apache.regexp.RE#subst(String, String)} with
		/// SUBST_ALL option.
		/// 
		/// </summary>
		/// <param name="str">the string for which replace substring.
		/// </param>
		/// <param name="oldWord">old substring
		/// </param>
		/// <param name="newWord">new substring
		/// </param>
		/// <returns>replaced string
		/// </returns>
		public static String replace(String str, String oldWord, String newWord)
		{
			if (str == null)
			{
				return null;
			}
			else if (oldWord.Equals(newWord))
			{
				return str;
			}
			else if (str.Length == 0) //for optimization
			{
				return str;
			}
			
			int index = 0;
			// The scan restarts after the inserted newWord, so replacement text is never matched
			// again and "aa" to "aaa" still ends.
			while ((index = str.IndexOf(oldWord, index)) >= 0)
			{
				str = str.Substring(0, index) + newWord + str.Substring(index + oldWord.Length, str.Length - (index + oldWord.Length));
				// With an empty oldWord this step only moves past newWord, so the loop would keep
				// inserting at the same place.
				index += newWord.Length;
			}
			return str;
		}
		
		/// <summary> Generate absolute URL String, using specified <code>baseURL</code>
		/// as a base URL. Both <code>baseURL</code> and <code>relativeURL</code>
		/// should be already "normalized", which means their do not
		/// contain *<code>"./"</code>* or any *<code>"xx/../"</code>* sequences.
		/// 
		/// </summary>
		/// <param name="baseURL">URL string used as base.
		/// </param>
		/// <param name="relativeURL">relative URL string.
		/// </param>
		/// <returns>  absolute URL of the relativeURL.
		/// 
		/// </returns>
		/// <throws>  XBRLException any I/O error or URL format error occurs. </throws>
		public static System.String toAbsoluteURLString(System.String baseURL, System.String relativeURL)
		{
			System.Uri result = null;
			System.Diagnostics.Debug.Assert((baseURL == null) || (baseURL == System.String.Empty) || (baseURL.Length <= 1) || baseURL[1] != '#');
			if (relativeURL == null)
			{
				result = null;
			}
			else if ((baseURL == null) || ((relativeURL.Length > 1) && (relativeURL[1] == ':')))
			{
				result = toAbsoluteURL(relativeURL);
			}
			else
			{
				System.Uri baseUrl = toAbsoluteURL(baseURL);
				try
				{
					// If .NET rejects the combined form, the relative part is resolved alone
					// against the current directory.
					result = new System.Uri(baseUrl, relativeURL, true);
				}
				catch (System.UriFormatException)
				{
					//.NET does not recognize like "xxx.xsd#abc" as an URI.
					result = toAbsoluteURL(relativeURL);
				}
			}
			
			// Every result goes through fixFileURL, so drive-letter file URLs come back with an
			// upper-case drive letter.
			return (result != null)?fixFileURL(result.AbsoluteUri):null;
		}
		
		/// <summary> Generate absolute URI String, using specified <code>baseURI</code>
		/// as a base URI. Both <code>baseURI</code> and <code>relativeURI</code>
		/// should be already "normalized", which means their do not
		/// contain *<code>"./"</code>* or any *<code>"xx/../"</code>* sequences.
		/// 
		/// </summary>
		/// <param name="baseURI">URI string used as base.
		/// </param>
		/// <param name="relativeURI">relative URI string.
		/// </param>
		/// <returns>  absolute URI of the relativeURI.
		/// 
		/// </returns>
		/// <throws>  XBRLException any I/O error or URI format error occurs. </throws>
		public static String toAbsoluteURIString(String baseURI, String relativeURI)
		{
		    return toAbsoluteURLString(baseURI, relativeURI);
		}
		
		
		/// <summary> Convert path into absolute URL string.
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> path in URL, relative path is resolved as absolute path.
		/// </returns>
		/// <throws>  XBRLException if any I/O error or URL Format error occurs. </throws>
		public static String toAbsoluteURLString(String path)
		{
			System.Uri result = toAbsoluteURL(path);
			if (result == null)
			{
				return null;
			}
			else
			{
				return fixFileURL(result.AbsoluteUri);
			}
		}
		
		/// <summary> Convert path into absolute URI string.
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> path in URI, relative path is resolved as absolute path.
		/// </returns>
		/// <throws>  XBRLException if any I/O error or URI Format error occurs. </throws>
		public static String toAbsoluteURIString(String path)
		{
		    return toAbsoluteURLString(path);
		}
		
		/// <summary> Return absolute path of URL instance of path.
		/// The resolution of "./" and "../" prefix is also done.
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> normalized absolute URL.
		/// </returns>
		/// <throws>  XBRLException if URI format error occurs. </throws>
		public static System.Uri toAbsoluteURL(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			// A colon after index 2 marks a scheme such as "http:"; a colon at index 1 is a drive
			// letter, so "C:\x" goes to the file branch.
			if (path.IndexOf(':') > 2)
			{
			    //".x" is obviously no scheme...
				path = fixFileURL(path);
			}
			else
			{
				//resolve to file path first
				FileInfo file = new FileInfo(path);
				System.String str = path;
				try
				{
					// If the directory name holds '#', Uri construction fails and path stays as
					// given for the normalize step.
					path = fixFileURL(ToUri(file).AbsoluteUri);
				}
				catch (System.UriFormatException)
				{
					//may occur when the directory contains "#"
					//do nothing
				}
				
				// FileInfo drops the trailing separator, so it is added back when the caller gave
				// a directory or ".".
				if (!endsWidhSlash(path) && (endsWidhSlash(str) || ".".Equals(str)))
				{
					path += "/";
				}
			}
			
			// normalize
			try
			{
				path = normalizePath(path);
				// A path that still fails to parse gives null rather than an exception.
				return new System.Uri(path, true);
			}
			catch (System.UriFormatException)
			{
				return null;
			}
		}
		
		/// <summary> Convert local path to URI object.
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> URI of the path.
		/// </returns>
		private static System.Uri ToUri(FileInfo path)
		{
			System.String pathstr = path.FullName.Replace('\\', '/');
			System.Uri path1 = null;
			if (pathstr.StartsWith("//"))
			{
				path1 = new System.Uri("file:" + pathstr, true);
			}
			else if (pathstr.StartsWith("/"))
			{
				path1 = new System.Uri("file://" + pathstr, true);
			}
			else
			{
				path1 = new System.Uri("file:///" + pathstr, true);
			}
			return path1;
		}
		
		/// <summary> Resolve the weird file URL,
		/// which is caused by standard {@link File} class to URL conversion.
		/// "file:/DRIVE:/" or "file:/X:/" or "file:/A/" etc,
		/// but are not only allowed one but correct one.
		/// 
		/// </summary>
		/// <param name="url">
		/// </param>
		/// <returns> modified file URL.
		/// </returns>
		public static System.String fixFileURL(System.String url)
		{
			// Only URLs that start with "file:/" change; all other schemes come back unchanged.
			if (url != null && url.StartsWith("file:/"))
			{
				// .NET version
				if (url.Length >= 8 && url[6] == '/' && url[7] == '/')
				{
					// OK "file:///"
					if (url.Length > 9 && url.IndexOf(':', 9) == 9 && url[8] >= 'a')
					{
						// "file:///c:"
						url = "file:///" + System.String.Concat(url.Substring(8, 1).ToUpper(), url.Substring(9));
					}
					else
					{
						// "file:///C:" or others. nothing to do
					}
				}
				else if (url.Length >= 7 && url[6] == '/')
				{
					// familiar pattern "file:/A/" but incorrect
				}
				else if (url.Length > 7 && url.IndexOf(':', 7) == 7 && url[6] >= 'a')
				{
					// "file:/C:" pattern
					url = "file:///" + System.String.Concat(url.Substring(6, 1).ToUpper(), url.Substring(7));
				}
				else
				{
					// Otherwise, incorrect
					url = "file:///" + url.Substring(6);
				}
			}
			return url;
		}
		
		/// <summary> Resolve the weird file scheme,
		/// which is caused by standard {@link File} class to URI conversion.
		/// "file:/DRIVE:/" or "file:/X:/" or "file:/A/" etc,
		/// but are not only allowed one but correct one.
		/// 
		/// </summary>
		/// <param name="uri">
		/// </param>
		/// <returns> modified file URI.
		/// </returns>
		public static String fixFileURI(String uri)
		{
		    return fixFileURL(uri);
		}
		
		/// <summary> Return true if specified path ends with slash '/' or '\'.
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns>  true if path ends with '/' or '\'.
		/// </returns>
		private static bool endsWidhSlash(System.String path)
		{
			int len = path.Length;
			if (len > 0)
			{
				char ch = path[len - 1];
				return ch == '/' || ch == '\\';
			}
			return false;
		}
		
		/// <summary> Return relative path string of path2, viewed from path1.
		/// In case path1 = "C:/AAA/BBB/", path2 = "C:/AAA/CCC/"
		/// ,it returns "../CCC/".
		/// This method is similar to {@link java.net.URI#relativize(URI)}.
		/// 
		/// </summary>
		/// <param name="path1">a base path.
		/// </param>
		/// <param name="path2">a path to be relativized to path1.
		/// </param>
		/// <returns>  relative path string of path2 from path1.
		/// </returns>
		public static System.String toEscapedRelativeURLString(System.String path1, System.String path2)
		{
			if (path1 == null || path2 == null)
			{
				return null;
			}
			
			//java.net.URI#toString() sometimes causes "file://<DRIVE>:/.." (drive letter one) strings...
			//so need to remove this, working copy of path.
			//java.net.URI#toString() may return non-escaped string in some condition...
			path1 = toEscapedAbsoluteURIString(path1);
			path2 = toEscapedAbsoluteURIString(path2);
			
			if (!path1.EndsWith("/"))
			{
				path1 = path1.Substring(0, path1.LastIndexOf('/') + 1);
			}
			
			String[] p1 = split(path1, "/");
			String[] p2 = split(path2, "/");
			
			// An empty token list means there was no scheme to compare, which raises an
			// IOException.
			if (p1.Length == 0 || p2.Length == 0)
			{
				throw new System.IO.IOException("Scheme must be specified.");
			}
			
			//needs same schema. needs same server name. needs same root direcotry (2nd level).
			if (p2[0].Equals(p1[0]))
			{
				// schema
				if ((p1.Length <= 1) || (p2.Length <= 1) || p2[1].Equals(p1[1]) || (p1[1].IndexOf(':') != 1 && p2[1].IndexOf(':') != 1 && p1[0].Equals("file:"))
				)
				{
					//no server name or drive letter
					System.Collections.IList list1 = new System.Collections.ArrayList();
					System.Collections.IList list2 = new System.Collections.ArrayList();
					
					int s = 0;
					for (int i = 1; i < p1.Length; i ++)
					{
						// After the first differing token, every further base token also adds
						// "..", climbing out of the whole tail of the base.
						if (i >= p2.Length || s > 0)
						{
							list1.Add("..");
						}
						else if (!p2[i].Equals(p1[i]))
						{
							s = i;
							list1.Add("..");
						}
					}
					
					// With no difference inside p1, the target tail starts right after the base,
					// so "C:/a/" to "C:/a/b/c" gives "b/c".
					s = (s == 0?p1.Length:s);
					for (int i = s; i < p2.Length; i ++)
					{
						list2.Add(p2[i]);
					}
					//!! file order is IMPORTANT.
					AddAll(list1, list2);
					String[] ret = new String[list1.Count];
					list1.CopyTo(ret, 0);
					return join(ret, "/");
				}
				else
				{
					// treat as absolute path
					return path2;
				}
			}
			else
			{
				// treat as absolute path
				return path2;
			}
		}

        /// <summary>
        /// Add all item on c parameter to this collection if you can.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="c">
        /// Collection to add.
        /// </param>
        /// <returns>
        /// If you can add the item, return true.
        /// </returns>
        private static bool AddAll(ICollection target, ICollection c)
        {
            IEnumerator ie = new ArrayList(c).GetEnumerator();
            bool ret = false;
            try
            {
                // Uses an "addAll" method when the collection type has one; ArrayList falls back
                // to calling Add once per item.
                MethodInfo method = target.GetType().GetMethod("addAll");
                if (method != null)
                {
                    ret = (bool)(method.Invoke(target, new object[] { c }));
                }
                else
                {
                    method = target.GetType().GetMethod("Add");
                    while (ie.MoveNext())
                    {
                        // ArrayList.Add returns the new index, so any index of zero or more counts
                        // as added.
                        bool b = ((int)method.Invoke(target, new object[] { ie.Current })) >= 0;
                        ret = ret ? ret : b;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }
		
		/// <summary> Convert two paths into escaped relative URI.
		/// In case path1 = "C:/AAA/BBB/", path2 = "C:/AAA/CCC/"
		/// ,it returns "../CCC/".
		/// 
		/// </summary>
		/// <param name="path1">a base path.
			/// </param>
		/// <param name="path2">a path to be relativized to path1.
		/// </param>
		/// <returns>  relative path string of path2 from path1.
		/// </returns>
		public static String toEscapedRelativeURIString(String path1, String path2)
		{
			return toEscapedRelativeURLString(path1, path2);
		}
		
		/// <summary> Return normalized path string from path. This removes all
        /// "&lt;dir&gt;/../", returns clear form of path.
		/// (java.io.File#getCanonicalPath is not neccesary normalized)
		/// 
		/// </summary>
		/// <param name="path"> poor path
		/// </param>
		/// <returns> normalized path
		/// </returns>
		private static System.String normalizePath(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			// remove \ with /
			path = path.Replace('\\', '/');
			
			// remove "./" first

			int index = path.IndexOf("/./");
			while (index >= 0)
			{
				path = path.Substring(0, index) + path.Substring(index + 2, path.Length - (index + 2));
				index = path.IndexOf("/./");
			}
			if (path.StartsWith("./"))
			{
				path = path.Substring(2, path.Length - 2);
			}
			
			// remove parent path names
			index = path.IndexOf("/../");
			// Paths with no "/../" come back only with separators and "./" fixed.
			if (index >= 0)
			{
				String orgPath = path;
				
				String scheme = null;
				// check for URI style scheme
				int indexOfColonDoubleSlash = path.IndexOf("://");
				// Only scheme-prefixed paths, containing "://", have ".." resolved; plain relative
				// paths keep their ".." segments.
				if (indexOfColonDoubleSlash >= 0)
				{
					int indexOfFirstSlash = (path.Length > indexOfColonDoubleSlash + 3)?path.IndexOf("/", indexOfColonDoubleSlash + 3):- 1;
					if (path.Length > indexOfFirstSlash + 1)
					{
						if (path.Length > indexOfFirstSlash + 4 && path[indexOfFirstSlash + 2] == ':')
						{
							scheme = path.Substring(0, indexOfFirstSlash + 4);
							path = path.Substring(indexOfFirstSlash + 4);
						}
						else
						{
							scheme = path.Substring(0, indexOfFirstSlash + 1);
							path = path.Substring(indexOfFirstSlash + 1);
						}
					}
				
					// Tokens come from split, so empty segments from "//" are dropped.
					String[] aPath = split(path, "/");
					ArrayList s = new ArrayList(); // local stack

	                int uplevel = 0;
					for (int j = 0; j < aPath.Length; j ++)
					{
						System.String p = aPath[j];
						if (p.Equals(".."))
						{
							// logical up-level
							if (s.Count > 0)
							{
								s.RemoveAt(s.Count - 1);
							}
							else
							{
								// A ".." with nothing left to pop is kept as a leading ".." in the
								// result.
								uplevel ++; // physical up-level
							}
						}
						else
						{
							// uplevel is never negative, so every ordinary segment is pushed.
							if (uplevel >= 0)
							{
								s.Add(p);
							}
							else
							{
								uplevel --;
							}
						}
					}
					aPath = new System.String[s.Count + uplevel];
					for (int j = 0; j < uplevel; j ++)
					{
						aPath[j] = "..";
					}
					if (s.Count > 0)
					{
						s.CopyTo(aPath, uplevel);
					}
					path = join(aPath, "/");
				}
				
				if (scheme != null)
				{
					path = scheme + path;
				}
				
				// put slash at end if original path ends with slash.
				if (!endsWidhSlash(path) && endsWidhSlash(orgPath))
				{
					path += "/";
				}
			}
			return path;
		}
		
		/// <summary> Return file name of specified full path.
		/// equivalent to java.io.File#getName().
		/// 
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> file name
		/// </returns>
		public static System.String getFileName(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			int strlen = path.Length;
			// '\' is searched only when there is no '/' at all, so a mixed path splits at its last
			// '/'.
			int index = path.LastIndexOf('/');
			if (index < 0)
			{
				index = path.LastIndexOf('\\');
			}
			if (index >= 0)
			{
				return path.Substring(index + 1, strlen - (index + 1));
			}
			else
			{
				return path;
			}
		}
		
		/// <summary> Return file name of specified path. If the path is a directory,
		/// return the directory name, not a parent directory name.
		/// </summary>
		/// <param name="path">
		/// </param>
		/// <returns> the last part of the path
		/// </returns>
		public static System.String getLastPath(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			int strlen = path.Length;
			// A trailing separator is skipped, so "a/b/" gives "b"; a path of only "/" falls
			// through and gives "".
			if (endsWidhSlash(path) && strlen > 1)
			{
				int index = path.LastIndexOf('/', strlen - 2);
				if (index < 0)
				{
					index = path.LastIndexOf('\\', strlen - 2);
				}
				return path.Substring(index + 1, strlen - 1 - (index + 1));
			}
			else
			{
				int index = path.LastIndexOf('/');
				if (index < 0)
				{
					index = path.LastIndexOf('\\');
				}
				if (index >= 0)
				{
					return path.Substring(index + 1, strlen - (index + 1));
				}
				else
				{
					return path;
				}
			}
		}
		
		/// <summary> Convert specified path to directory path, if the path is not
		/// directory path, postfix '/' and return it.
		/// 
		/// </summary>
		/// <param name="path">an absolute path string.
		/// </param>
		/// <returns> directory name. and append '/' if the specified path doesn't
		/// end with '/' or '\'.
		/// if the path is directory, &lt;path&gt; is returned.
		/// </returns>
		public static System.String toLongDirectory(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			// remove parent path names.
			path = normalizePath(path);
			if (!path.EndsWith("/"))
			{
				path += "/";
			}
			return path;
		}
		
		/// <summary> Convert specified path to directory path, which means remove the
		/// last name if the path is not directory path.
		/// 
		/// </summary>
		/// <param name="path">an absolute path string.
		/// </param>
		/// <returns> directory name. all file name divided by "/" or "\" is removed.
		/// if the path is directory, &lt;path&gt; is returned.
		/// </returns>
		public static System.String toShortDirectory(System.String path)
		{
			if (path == null)
			{
				return null;
			}
			
			// remove parent path names.
			path = normalizePath(path);
			
			int idx;
			if ((idx = path.LastIndexOf('/')) >= 0)
			{
				// Keeps the trailing '/', so "C:/a/b.xsd" becomes "C:/a/"; a path with no '/'
				// comes back unchanged.
				path = path.Substring(0, idx + 1);
			}
			return path;
		}
		
		
		/// <summary> Convert xyz path string with escape sequences to more escaped string.
		/// White space or alphabet will be escaped so that xlink:href works in .NET.
		/// 
		/// </summary>
		/// <param name="uri">xyz path string
		/// </param>
		/// <returns> completely escaped URI string
		/// </returns>
		public static System.String toEscapedURIString(System.String uri)
		{
            if (uri == null) return null;
            return XMLBaseResolver.toEscapedUri(uri);
		}
		
		/// <summary> Convert xyz path string into absolutized escaped URI string.
		/// White space or alphabet will be escaped so that xlink:href works in .NET.
		/// 
		/// </summary>
		/// <param name="uri"> xyz path string, relative path will be resolved as absolute
		/// </param>
		/// <returns> completely escaped absolute URI string
		/// </returns>
		public static System.String toEscapedAbsoluteURIString(System.String uri)
		{
			if (uri == null)
			{
				return null;
			}
			return toEscapedURIString(toAbsoluteURLString(uri));
		}
		
		/// <summary> Convert xyz path string into absolutized escaped URI string by
		/// using data of the orgUri and escapedAbsoluteUri pair in Map.
		/// White space or alphabet will be escaped so that xlink:href works in .NET.
		/// 
		/// </summary>
		/// <param name="uri"> xyz path string, relative path will be resolved as absolute
		/// </param>
		/// <returns> completely escaped absolute URI string
		/// </returns>
		public static System.String toEscapedAbsoluteURIString(System.String uri, System.Collections.IDictionary orgUriToEscapedAbsoluteUriMap)
		{
			if (orgUriToEscapedAbsoluteUriMap == null)
			{
				return toEscapedAbsoluteURIString(uri);
			}
			
			if (uri == null)
			{
				return null;
			}
			
			// Results are cached per original string, and the caller owns the map; a cached null
			// is computed again each time.
			System.String escapedAbsoluteUri = (System.String) orgUriToEscapedAbsoluteUriMap[uri];
			if (escapedAbsoluteUri == null)
			{
				escapedAbsoluteUri = toEscapedAbsoluteURIString(uri);
				orgUriToEscapedAbsoluteUriMap[uri] = escapedAbsoluteUri;

			}
			
			return escapedAbsoluteUri;
		}
		
		/// <summary> Convert xyz path string with escape sequences to more unescaped string.
		/// UTF-8 string will be un-escaped.
		/// 
		/// </summary>
		/// <param name="escapedURI">xyz path string
		/// </param>
		/// <returns> completely unescaped URI string
		/// </returns>
		public static System.String toUnescapedURIString(System.String escapedURI)
		{
			if (escapedURI == null)
			{
				return null;
			}

            
			if (!containsEscapedString(escapedURI))
			{
				return escapedURI;
			}
			
			int uricharlen = escapedURI.Length;
			
            
			System.Text.StringBuilder buf = new System.Text.StringBuilder(uricharlen);
            // This buffer is larger than any octet run can be, since each "%xx" takes three
            // characters.
            sbyte[] byteList = new sbyte[uricharlen*3]; // octet list
			
			int bytelen = 0;
			for (int i = 0; i < uricharlen; i ++)
			{
				char ch = escapedURI[i];
				
				if ('%' == ch)
				{
					//%xx
					byteList[bytelen ++] = (sbyte) System.Convert.ToInt32(escapedURI.Substring(i + 1, (i + 3) - (i + 1)), 16);
					i += 2;
				}
				else
				{
					//char ch
					// 日本語 wo ascii 若しくは ucsXXX (XXX = 16/32) に
					if (bytelen > 0)
					{
						System.String s = System.Text.Encoding.GetEncoding("UTF8").GetString(Support.Support.ToByteArray(byteList), 0, bytelen);
						buf.Append(s);
					}
					buf.Append(ch);
					bytelen = 0;
				}
			}
			
			if (bytelen > 0)
			{
				System.String s = System.Text.Encoding.GetEncoding("UTF8").GetString(Support.Support.ToByteArray(byteList), 0, bytelen);
				buf.Append(s);
			}
			
			return buf.ToString();
		}

		
		/// <summary> Return true if the input string contains some escape sequences.
		/// 
		/// </summary>
		/// <param name="str">
		/// </param>
		/// <returns>  true if str contains ESCAPE sequence.
		/// </returns>
		private static bool containsEscapedString(System.String str)
		{
			//for optimize
			return (str.IndexOf('%') != - 1);
		}
		
		/// <summary> Just equivalent to {@link #isSameURL(String, String, Map) isSameURL(url1, url2, null)}.
		/// If url1 and url2 represent a same URL location, return true.
		/// </summary>
		/// <param name="url1">URL to be compared.
		/// </param>
		/// <param name="url2">URL to be compared.
		/// </param>
		/// <returns> true if url1 and url2 is a same URL location.
		/// 
		/// </returns>
		public static bool isSameURL(System.String url1, System.String url2)
		{
			return isSameURL(url1, url2, null);
		}
		
		/// <summary> If url1 and url2 represent a same URL location, return true.
		/// 
		/// </summary>
		/// <param name="url1"> URL to be compared.
		/// </param>
		/// <param name="url2"> URL to be compared.
		/// </param>
		/// <param name="orgUriToEscapedAbsoluteUriMap"> orgUri and EscapedAbsoluteUri pair Map
		/// </param>
		/// <returns> true if url1 and url2 is a same URL location.
		/// 
		/// </returns>
		public static bool isSameURL(String url1, String url2, System.Collections.IDictionary orgUriToEscapedAbsoluteUriMap)
		{
			if (url1 == url2)
			{
				// both are equal (or null)
				return true;
			}
			else if (url1 == null || url2 == null)
			{
				// one is null
				return false;
			}
			
			try
			{
				// Without a cache, file names are compared case-insensitively first, which is
				// cheaper than building both absolute URIs.
				if (orgUriToEscapedAbsoluteUriMap == null)
				{
					// avoid not escaped issue
					String filename1 = toEscapedURIString(getLastPath(url1));
					String filename2 = toEscapedURIString(getLastPath(url2));
					if (!filename1.ToLower().Equals(filename2.ToLower()))
					{
						return false; // file name differs
					}
				}
				
				// get escaped full URI
				String um1 = toEscapedAbsoluteURIString(url1, orgUriToEscapedAbsoluteUriMap);
				String um2 = toEscapedAbsoluteURIString(url2, orgUriToEscapedAbsoluteUriMap);
				// The full URI comparison is case-sensitive, so the file name check only rules
				// pairs out.
				return um1.Equals(um2); // if file names are same, check absolute URL
			}
			catch (System.Exception)
			{
				//no problem, some exceptions may be thrown at toAbsoluteURI()
				return false;
			}
		}
		
		/// <summary> Just equivalent to {@link #isSameURI(String, String, Map) isSameURI(uri1, uri2, null)}.
		/// If url1 and url2 represent a same URL location, return true.
		/// </summary>
		/// <param name="uri1">URL to be compared.
		/// </param>
		/// <param name="uri2">URL to be compared.
		/// </param>
		/// <returns> true if url1 and url2 is a same URL location.
		/// 
		/// </returns>
		public static bool isSameURI(String uri1, String uri2)
		{
		    return isSameURL(uri1, uri2, null);
		}
		
		/// <summary> If url1 and url2 represent a same URI location, return true.
		/// 
		/// </summary>
		/// <param name="uri1"> URL to be compared.
		/// </param>
		/// <param name="uri2"> URL to be compared.
		/// </param>
		/// <param name="orgUriToEscapedAbsoluteUriMap"> orgUri and EscapedAbsoluteUri pair Map
		/// </param>
		/// <returns> true if url1 and url2 is a same URI location.
		/// 
		/// </returns>
		public static bool isSameURI(String uri1, String uri2, IDictionary orgUriToEscapedAbsoluteUriMap)
		{
		    return isSameURL(uri1, uri2, orgUriToEscapedAbsoluteUriMap);
		}
		
		public static System.String formatToDateTime(DateTime date, bool tz)
		{
			// Zero?
			if (date == DateTime.MinValue)
			{
				return null;
			}
			
			// format
			System.String ret = null;

			if (tz)
			{
				// Midnight is written date-only, so 2020-01-01T00:00:00 formats as "2020-01-01".
				if (date.Hour > 0 || date.Minute > 0 || date.Second > 0)
				{
					ret = date.ToString(DATE_TIME_Z_PATTERN1, CultureInfo.InvariantCulture);
				}
				else
				{
					ret = date.ToString(DATE_Z_PATTERN1, CultureInfo.InvariantCulture);
				}
			}
			else
			{
				if (date.Hour > 0 || date.Minute > 0 || date.Second > 0)
				{
					ret = date.ToString(DATE_TIME_PATTERN, CultureInfo.InvariantCulture);
				}
				else
				{
					ret = date.ToString(DATE_PATTERN, CultureInfo.InvariantCulture);
				}
			}
			
			return ret;
		}
		
		/// <summary> Parse "yyyy-MM-dd" or "yyyy-MM-ddThh:mm:ss" expression into {@link Date} instance
		/// ORタグの場合、最大値求める時は1秒加算する、最小値求めるときは加算しない。
		/// ( BA-SSTD-CD-0230   [モデル]ORタグでNE_CONTXTに該当する項目を除外する動作に不備がある。)
		/// で暫定的に対策。WGリコメンドが出てからきちんと対応する予定。。。
		/// 
		/// </summary>
		/// <param name="dateTime">the String to be parsed. "yyyy-MM-dd" or "yyyy-MM-ddThh:mm:ss".
		/// </param>
		/// <returns>  {@link Date} instance.
		/// </returns>
		public static System.DateTime parseFromDateTime(System.String dateTime)
		{
			return parseFromDateTime(dateTime, false);
		}
		
		public static System.DateTime parseFromDateTime(System.String dateTime, bool instantOrEndDate)
		{
			
			// ORタグの場合、最大値求める時は1秒加算する、最小値求めるときは加算しない。
			// ( BA-SSTD-CD-0230   [モデル]ORタグでNE_CONTXTに該当する項目を除外する動作に不備がある。)
			// で暫定的に対策。WGリコメンドが出てからきちんと対応する予定。。。
			
			// null -> null
			System.DateTime dateTimeDT = System.DateTime.MinValue;
			if (dateTime == null)
			{
				return dateTimeDT;
			}
			
			// yyyy-MM-dd
			if (dateTime.Length == 10)
			{
				return parseFromDate(dateTime);
			}
			
			// BCE or Other Z (zero UTC1)
			bool bce = false;
			// A leading '-' is removed and bce is set, but the parsers below ignore bce, so the
			// year comes back positive.
			if (dateTime.StartsWith("-"))
			{
				dateTime = dateTime.Substring(1);
				bce = true;
			}
			// "Z" becomes "+00:00" so the pattern with the zzz offset can parse it.
			if (dateTime.EndsWith("Z"))
			{
				//.NET treats UTC time as corresponding timezone received time
				dateTime = dateTime.Substring(0, (dateTime.Length - 1) - 0) + "+00:00";
			}
			
			// yyyy-MM-ddThh:mm:ss
			int idxT = dateTime.LastIndexOf('T');
			if (idxT >= 0)
			{
				int idx2400M = dateTime.IndexOf("T24:00:00");
				if (idx2400M >= 0)
				{
					// .NET cannot parse hour 24, so "T24:00:00" is parsed as midnight and one day
					// is added below, making 2020-01-31T24:00:00 equal 2020-02-01.
					dateTime = dateTime.Substring(0, (idx2400M) - (0)) + "T00:00:00" + dateTime.Substring(idx2400M + 9);
				}
				
				try
				{
					// Patterns are tried in order, and MinValue means none matched yet; a value
					// that still fails comes back as MinValue.
					if (dateTimeDT == System.DateTime.MinValue)
					{
						dateTimeDT = System.DateTime.ParseExact(dateTime, DATE_TIME_Z_PATTERN1, CultureInfo.InvariantCulture);
					}
				}
				catch (FormatException)
				{
					//try next pattern
				}
				
				try
				{
					if (dateTimeDT == System.DateTime.MinValue)
					{
						dateTimeDT = System.DateTime.ParseExact(dateTime, DATE_TIME_PATTERN, CultureInfo.InvariantCulture);
					}
				}
				catch (FormatException)
				{
					//try next pattern
				}
				
				if ((dateTimeDT != System.DateTime.MinValue) && idx2400M >= 0)
				{
					dateTimeDT = dateTimeDT.AddDays(1);
				}
			}
			// yyyy-MM-ddz (yyyy-MM-dd also)
			else
			{
				try
				{
					if (dateTimeDT == System.DateTime.MinValue)
					{
						dateTimeDT = System.DateTime.ParseExact(dateTime, DATE_Z_PATTERN1, CultureInfo.InvariantCulture);
					}
				}
				catch (FormatException)
				{
					//try next pattern
				}
				
				try
				{
					if (dateTimeDT == System.DateTime.MinValue)
					{
						dateTimeDT = System.DateTime.ParseExact(dateTime, DATE_PATTERN, CultureInfo.InvariantCulture);
					}
				}
				catch (FormatException)
				{
					//try next pattern
				}
			}
			
			//ORタグの場合、最大値求める時は1秒加算する、最小値求めるときは加算しない。
			if ((dateTimeDT != System.DateTime.MinValue) && (idxT >= 0) && (instantOrEndDate == true))
			{
				// For an instant or end date, a midnight time moves back one day, so
				// 2020-02-01T00:00:00 gives 2020-01-31.
				if ((dateTimeDT.Hour == 0) && (dateTimeDT.Minute == 0) && (dateTimeDT.Second == 0))
				{
					dateTimeDT = dateTimeDT.AddDays(- 1);
				}
			}
			return dateTimeDT;
		}
		
		public static DateTime parseFromDate(String date)
		{
			try
			{
				// Fixed positions assume "yyyy-MM-dd"; any bad field or invalid date gives
				// MinValue.
				int year = System.Convert.ToInt32(date.Substring(0, 4));
				int month = System.Convert.ToInt32(date.Substring(5, 7 - 5));
				int day = System.Convert.ToInt32(date.Substring(8, 10 - 8));
				
				// create
				DateTime ret = new GregorianCalendar().ToDateTime(year, month, day, 0, 0, 0, 0);
				
				// store
				return ret;
			}
			catch (Exception)
			{
				return DateTime.MinValue;
			}
		}
		
		private static readonly Pelvitia.XML.XBRL.XWand.Math.BigDecimal TWO = new Pelvitia.XML.XBRL.XWand.Math.BigDecimal("2");
		
		/// <summary>
		/// Returns 10 raised to digitNumber - 1, so 3 gives 100.
		/// </summary>
		public static Pelvitia.XML.XBRL.XWand.Math.BigDecimal getMinimumPositiveInteger(int digitNumber)
		{
			Debug.Assert(digitNumber > 0, "Digit number must be positive integer.");
			if (!(digitNumber > 0))
				throw new System.ArgumentException("Digit number must be positive integer.");
			char[] cs = new char[digitNumber];
			cs[0] = '1';
            for (int count = 1; count < digitNumber; count++ )
                cs[count] = '0';
			return new Pelvitia.XML.XBRL.XWand.Math.BigDecimal(new String(cs));
		}
		
		/// <summary> Calcurate minimum disturbance value.
		/// e.g.:  getMaximumError(new BigDecimal(&quot;1234567890&quot;), 13) returns "500" (0.05) 
		/// 
		/// </summary>
		/// <param name="num">
		/// </param>
		/// <param name="significantDigit">
		/// </param>
		/// <returns> Maximum Error of the num which is bigger than 0.
		/// </returns>
		public static Pelvitia.XML.XBRL.XWand.Math.BigDecimal getMaximumError(Pelvitia.XML.XBRL.XWand.Math.BigDecimal num, int significantDigit)
		{
			Debug.Assert(significantDigit > 0, "Significant digit must be positive integer.");
			if (!(significantDigit > 0))
				throw new System.ArgumentException("Significant digit must be positive integer.");
			int scale = num.getScale(); // shifted digits count
			// The unscaled absolute value is used only for its digit count, so 12.34 with scale 2
			// gives 1234 and a length of 4.
			Pelvitia.XML.XBRL.XWand.Math.BigDecimal numInRight = (Pelvitia.XML.XBRL.XWand.Math.BigDecimal) System.Math.Abs(Pelvitia.XML.XBRL.XWand.Math.BigDecimal.movePointRight(num, scale).GetDecimal());
			int numLength = numInRight.ToString().Length;
			// Calcurating 
			Pelvitia.XML.XBRL.XWand.Math.BigDecimal minError = getMinimumPositiveInteger(numLength);
			Pelvitia.XML.XBRL.XWand.Math.BigDecimal error = Pelvitia.XML.XBRL.XWand.Math.BigDecimal.movePointLeft(minError, scale);
			// Halves the unit of the leading digit at one more decimal place, so 1000 becomes 500.
			error = error.divide(TWO, scale + 1, Pelvitia.XML.XBRL.XWand.Math.RoundingMode.ROUND_HALF_UP);
			// Each significant digit past the first shifts the error one place left.
			error = Pelvitia.XML.XBRL.XWand.Math.BigDecimal.movePointLeft(error, significantDigit - 1);
			return error;
		}
		
		/// <summary> return no exponent String value of this BigDecimal instance.
		/// 
		/// </summary>
		/// <param name="bg">
		/// </param>
		/// <returns> not exponential string of value.
		/// </returns>
		public static System.String ToString(Pelvitia.XML.XBRL.XWand.Math.BigDecimal bg)
		{
			int scale = bg.getScale();
			Pelvitia.XML.XBRL.XWand.Math.BigDecimal d = Pelvitia.XML.XBRL.XWand.Math.BigDecimal.movePointRight(bg, scale);
			if (scale == 0)
			{
				return d.ToString();
			}
			// non-exponential String 
			return getValueString(System.Math.Sign(bg.GetDecimal()), System.Math.Abs(d.GetDecimal()).ToString(System.Globalization.NumberFormatInfo.InvariantInfo), scale);
		}
		
		private static System.String getValueString(int signum, System.String intString, int scale)
		{
			// Insert decimal point 
			System.Text.StringBuilder buf;
			
			// The decimal point sits scale digits from the right, so "1234" with scale 2 gives
			// "12.34" and scale 6 gives "0.001234".
			int insertPoint = intString.Length - scale;
			if (insertPoint == 0)
			{
				return (signum < 0?"-0.":"0.") + intString;
			}
			else if (insertPoint > 0) // point goes within intLength
			{
				buf = new System.Text.StringBuilder(intString);
				if (insertPoint < intString.Length)
				{
					buf.Insert(insertPoint, '.');
				}
				else
				{
					// A negative scale pads zeros to the right, so "12" with scale -2 gives
					// "1200".
					for (int i = intString.Length; i < insertPoint; i++)
					{
						buf.Append('0');
					}
				}

                if (signum < 0) buf.Insert(0, '-');
			}
			else // point is less than int
			{
                buf = new System.Text.StringBuilder(3 - insertPoint + intString.Length);
				buf.Append(signum < 0?"-0.":"0.");
				for (int i = 0; i < - insertPoint; i ++)
					buf.Append('0');
				buf.Append(intString);
			}
			
			// put the String together & return
			return buf.ToString();
		}
		
		
		/// <summary> ".000" -> ".", "0.000" -> "0"
		/// 
		/// </summary>
		/// <param name="value_Renamed">
		/// </param>
		/// <returns> without trailing zeros.
		/// </returns>
		public static System.String ToStringNoTrailingZero(Pelvitia.XML.XBRL.XWand.Math.BigDecimal value_Renamed)
		{
			System.String retVal = ToString(value_Renamed);
			int pointIdx = retVal.IndexOf('.');
			if (pointIdx >= 0)
			{
				// 文字データをすべて取り出して、数値以外を除外して、
				int len = retVal.Length;
				int lastNumIdx = - 1;
				for (int i = pointIdx + 1; i < len; i ++)
				{
					char ch = retVal[i];
					if (ch != '0')
					{
						// anyting else is number
						lastNumIdx = i;
					}
				}
				// Only zeros after the point means the point is dropped too, so "5.000" becomes
				// "5".
				if (lastNumIdx > 0)
				{
					retVal = retVal.Substring(0, lastNumIdx + 1 - (0));
				}
				else
				{
					retVal = retVal.Substring(0, pointIdx - (0));
				}
			}
			return retVal;
		}

		/// <summary> open a stream for reading the specified URL.
		/// 
		/// </summary>
		/// <param name="url">
		/// </param>
		/// <returns> response stream of the URL.
		/// </returns>
		public static System.IO.Stream openStreamGZIP(System.Uri url)
		{
			WebRequest request = WebRequest.Create(url);
			// Neither the response nor the stream is closed here; the caller must close the
			// stream.
			return request.GetResponse().GetResponseStream();
		}

        /// <summary> return specified string if <code>str</code> is null.
		/// 
		/// </summary>
		/// <param name="str">
		/// </param>
		/// <returns> <code>str</code> if str is not null, otherwise return "".
		/// </returns>
		public static String getNonNullString(String str)
		{
			return (str == null?XBRLWords_Fields.W_EMPTY:str);
		}
		
        // Anything that is null or empty becomes null.
		public static System.String nullify(System.String name)
		{
			if (name != null && name.Length > 0)
				return System.String.Intern(name);
			return null;
		}
		
        // Anything that is null or empty becomes null.
        public static System.String nullifyWithoutIntern(System.String name)
		{
			if (name != null && name.Length > 0)
				return name;
			return null;
		}
		
        public static System.String intern(System.String str)
		{
			if (str != null)
				return System.String.Intern(str);
			return str;
		}
		
        // Returns true if the name string is true or 1.
		public static bool toBoolean(System.String name)
		{
			// W_TRUE is compared case-insensitively, "1" exactly; anything else, null included, is
			// false.
			return name != null && (name.ToUpper().Equals(XBRLWords_Fields.W_TRUE.ToUpper()) || name.Equals("1"));
        }
        
				
		/// <summary> return whether it contains non-null item or not.
		/// 
		/// </summary>
		/// <param name="objs">
		/// </param>
		/// <returns> true if the array of Object contains one non-null item at least.
		/// 
		/// </returns>
		public static bool containsNonNullItem(System.Object[] objs)
		{
			if (objs != null)
			{
				for (int i = 0; i < objs.Length; i ++)
				{
					if (objs[i] != null)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary> return messages and stack trace of Throwable. </summary>
		public static System.String getMessageStackTrace(System.Exception th)
		{
			System.String str1 = XBRLWords_Fields.W_EMPTY;
			System.String str2 = th.Message;
			try
			{
				System.IO.MemoryStream baos = new System.IO.MemoryStream();
                System.IO.StreamWriter writer = new System.IO.StreamWriter(baos);
                Support.Support.WriteStackTrace(th, writer);
                writer.Close();
                baos.Close();
				char[] buf;
				// ToArray can be read after Close and holds only the written bytes, and
				// bytes are turned into chars one by one, so only ASCII survives.
				byte[] baosbuf = baos.ToArray();
                buf = new char[baosbuf.Length];
				Array.Copy(baosbuf, 0, buf, 0, buf.Length);
				str1 = new System.String(buf);
			}
			catch (System.IO.IOException)
			{
			}
			if ((str2 != null) && (str2.Length > 0))
			{
				// The message is kept ahead of the stack trace, separated by one newline.
				if (str2[str2.Length - 1] != '\n') str2 += '\n';
				str2 += str1;
			}
			else
			{
				str2 = str1;
			}
			return str2;
		}
		
		public static System.String ToStringWithTrailingZero(double value)
		{
			System.String str = value.ToString(NumberFormatInfo.InvariantInfo);
			if (str.IndexOf('.') < 0)
			{
				// A whole value such as 3 becomes "3.0"; exponent forms like "1E+20" also have no
				// '.' and get ".0" added.
				return str + ".0";
			}
			
			return str;
		}
		
		public static System.String ToStringWithTrailingZero(float value)
		{
			System.String str = value.ToString(CultureInfo.InvariantCulture);
			if (str.IndexOf('.') < 0)
			{
				return str + ".0";
			}
			
			return str;
		}
		
		public static Pelvitia.XML.XBRL.XWand.Math.BigDecimal setScale(Pelvitia.XML.XBRL.XWand.Math.BigDecimal bd, int scale, Pelvitia.XML.XBRL.XWand.Math.RoundingMode mode)
		{
			return bd.setScale(scale, mode);
		}
		
		public static System.String ToStringFromDouble(double dv)
		{
			System.String s = ToStringWithTrailingZero(dv);
			// An exponent form is rewritten as a plain decimal through BigDecimal.
			if (s.IndexOf('E') >= 0)
			{
				s = ToString(new Pelvitia.XML.XBRL.XWand.Math.BigDecimal(dv));
			}
			return s;
		}
		
		// utility method
		private static String zeros(int count)
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			for (int i = 0; i < count; i ++)
			{
				buf.Append('0');
			}
			return buf.ToString();
		}
		
		/// <summary> return whether a String is NCName or not.
		/// 
		/// </summary>
		/// <param name="str"> string to check whether it is NCName or not.
		/// </param>
		/// <returns> if &lt;code>str&lt;/code> is NCName, return true.
		/// </returns>
		public static bool isNCName(String str)
		{
			return Pelvitia.XML.XBase.Resolver.Helper.Utils.isNCName(str);
			
		}
	}
}
