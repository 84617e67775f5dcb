/*
 * Parses a URI reference string into its scheme, authority (userinfo, host and port), path, query
 * and fragment, or an opaque part, using hand-written ASCII character-class scanners. The string
 * constructor calls parse. Parse reads the scheme, then an optional "//" authority via
 * getAuthority (which tries userinfo, then an IPv6, IPv4 or hostname host, then a port, and falls
 * back to a registry name), then the path, query and fragment. The instance becomes valid only if
 * every character is consumed. The two-argument constructor resolves a reference against a valid
 * base, merging paths and cleaning them with normalize and getPrevSegment. Equals compares
 * components and treats a missing port as the scheme's default via equalsSchemePort and
 * getDefaultPort.
 */
using System;
using System.IO;

namespace Pelvitia.XML.XBase.Resolver.Helper {
	/// <summary>
	/// Fields are written only by the constructors and by parse and its helpers, so an instance
	/// does not change after construction.
	/// </summary>
	public class URI {

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_FILE = "file";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_FTP = "ftp";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_TELNET = "telnet";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_GOPHER = "gopher";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_HTTP = "http";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_NNTP = "nntp";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_WAIS = "wais";

	  ///<summary>SCHEME constant that shows the type of URI scheme.</summary>
	  public const string SCHEME_PROSPERO = "prospero";


	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_FTP = 21;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_TELNET = 23;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_GOPHER = 70;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_HTTP = 80;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_NNTP = 119;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_WAIS = 210;

	  ///<summary>SCHEME_PORT constant that shows the type of URI default port.</summary>
	  public const int SCHEME_DEFAULT_PORT_PROSPERO = 1525;


	  ///<summary>Constants for common characters.</summary>
	  private const string STR_SLASH = "/";

	  ///<summary>Constants for common characters.</summary>
	  private const string STR_EMPTY = "";

	  ///<summary>PORT constant indicates the port is not specified.</summary>
	  private const int PORT_NOT_SPECIFIED = -1;

	  ///<summary>PORT constant indicates the port is illegal.</summary>
	  private const int PORT_ILLEGAL = -2;

	  ///<summary>PORT number for this URI.</summary>
	  private int port = PORT_ILLEGAL;

	  /// <summary>
	  /// Lowercased by getScheme; null for a relative reference, which makes Absolute false and
	  /// selects the relative branches in parse and in resolution.
	  /// </summary>
	  private string scheme;
	  private string authority;
	  private string userinfo;
	  /// <summary>
	  /// Lowercased; null when the authority was taken as a registry name or was empty.
	  /// </summary>
	  private string host;
	  private string path;
	  /// <summary>
	  /// Set only for an absolute URI whose text after "scheme:" does not start with '/', such as
	  /// "urn:a:b"; path stays null in that case.
	  /// </summary>
	  private string opaquePart;
	  private string query;
	  private string fragment;

	  /// <summary>
	  /// Stays false on every early return in parse, so a partly filled instance is still reported
	  /// invalid.
	  /// </summary>
	  private bool valid = false;
	  /// <summary>
	  /// True when "//" was present; ToString writes "//" plus authority only when this is set.
	  /// </summary>
	  private bool netpath = false;
	  /// <summary>
	  /// True only when the authority matched userinfo@host:port in full, not as a registry name.
	  /// </summary>
	  private bool serverbase = false;

	  /// <summary>Gets the scheme type of this URI object.</summary>
	  public virtual string Scheme {
		get {
		  return scheme;
		}
	  }


	  /// <summary>Gets the authority part of this URI object.</summary>
	  public virtual string Authority {
		get {
		  return authority;
		}
	  }


	  /// <summary>Gets the userinfo part of this URI object.</summary>
	  public virtual string Userinfo {
		// Text before the '@' without the '@' itself; may be "" for an authority such as "@host".
		get {
		  return userinfo;
		}
	  }


	  /// <summary>Gets the host part of this URI object.</summary>
	  public virtual string Host {
		get {
		  return host;
		}
	  }


	  /// <summary>Gets the port part of this URI object.</summary>
	  public virtual int Port {
		// Returns -2 when no authority was parsed (relative paths, opaque URIs, or an empty
		// authority), -1 when the authority has no port or is a registry name, otherwise the
		// parsed number.
		get {
		  return port;
		}
	  }


	  /// <summary>Gets the path part of this URI object.</summary>
	  public virtual string Path {
		get {
		  return path;
		}
	  }


	  /// <summary>Gets the query part of this URI object.</summary>
	  public virtual string Query {
		// Returned without the leading '?'; it is "" when a '?' has nothing after it and null when
		// there is no '?'.
		get {
		  return query;
		}
	  }


	  /// <summary>Gets the fragment part of this URI object.</summary>
	  public virtual string Fragment {
		get {
		  return fragment;
		}
	  }


	  /// <summary>Checks whether this URI is valid or not.</summary>
	  public virtual bool Valid {
		get {
		  return valid;
		}
	  }


	  /// <summary>Checks whether this URI is absolute.</summary>
	  public virtual bool Absolute {
		get {
		  return (scheme != null);
		}
	  }


	  /// <summary>Checks whether this URI is Opaque.</summary>
	  public virtual bool Opaque {
		get {
		  return (opaquePart != null);
		}
	  }


	  /// <summary>Constructor to create an invalid instance.</summary>
	  public URI() {
		// All string fields stay null and port stays -2, so ToString returns "" and Equals returns
		// false.
		valid = false;
	  }

	  /// <summary>Constructor for URI.</summary>
	  /// <param name="uri">URI string corresponding to this URI object.</param>
	  public URI(string uri) {
		// A null string leaves the instance invalid; a string that fails any step leaves it
		// invalid with whatever fields were set before the failure.
		this.parse(uri);
	  }

	  /// <summary>Constructor for URI.</summary>
	  /// <param name="context">URI object serving as the context in which to resolve the specified string. </param>
	  /// <param name="uriSpec">URI string to be resolved in the context of the specified URI object.</param>
	  public URI(URI context, string uriSpec) {
		// The context must be non-null; an invalid context leaves this instance invalid with all
		// parts unset.
		if (!context.valid) {
		  return;
		}
		// The reference is parsed on its own first; if it is invalid, this instance stays invalid.
		URI tempUri = new URI(uriSpec);
		if (!tempUri.valid) {
		  return;
		}
		// Set before branching because every remaining path produces a result.
		valid = true;

		// When either side is opaque, the base cannot supply path segments, so the reference is
		// copied unchanged and the base is ignored.
		if (context.Opaque || tempUri.Opaque) {
		  this.netpath = tempUri.netpath;
		  this.serverbase = tempUri.serverbase;
		  this.scheme = tempUri.scheme;
		  this.opaquePart = tempUri.opaquePart;
		  this.authority = tempUri.authority;
		  this.userinfo = tempUri.userinfo;
		  this.host = tempUri.host;
		  this.port = tempUri.port;
		  this.path = tempUri.path;
		  this.query = tempUri.query;
		  this.fragment = tempUri.fragment;
		} else {
		  // scheme does not depend on the URI that reference is serving.
		  if (tempUri.scheme == null) {
			// Only a reference without a scheme inherits the base scheme; a reference with its own
			// scheme is copied whole in the else branch and returns without using the base.
			this.scheme = context.scheme;
			if ((tempUri.path == null || tempUri.path.Length == 0) && tempUri.authority == null &&
				tempUri.query == null) {
			  this.netpath = context.netpath;
			  this.serverbase = context.serverbase;
			  this.authority = context.authority;
			  this.userinfo = context.userinfo;
			  this.host = context.host;
			  this.port = context.port;
			  this.path = context.path;
			  this.query = context.query;
			  this.fragment = tempUri.fragment;
			  return;
			}
		  } else {
			//  (1)
			this.netpath = tempUri.netpath;
			this.serverbase = tempUri.serverbase;
			this.scheme = tempUri.scheme;
			this.opaquePart = tempUri.opaquePart;
			this.authority = tempUri.authority;
			this.userinfo = tempUri.userinfo;
			this.host = tempUri.host;
			this.port = tempUri.port;
			this.path = tempUri.path;
			this.query = tempUri.query;
			this.fragment = tempUri.fragment;
			return;
		  }

		  //5.2 (3)
		  if (tempUri.netpath) {
			// (4)
			this.netpath = true;
			// A network-path reference such as "//other/x" keeps only the base scheme; its
			// authority, path, query and fragment replace the base's, and its path is not
			// normalized.
			this.serverbase = tempUri.serverbase;
			this.authority = tempUri.authority;
			this.userinfo = tempUri.userinfo;
			this.host = tempUri.host;
			this.port = tempUri.port;
			this.path = tempUri.path;
			this.query = tempUri.query;
			this.fragment = tempUri.fragment;
		  } else {
			//(5)
			this.authority = context.authority;
			// Without "//" in the reference, the base authority and its parsed parts are carried
			// over.
			this.netpath = context.netpath;
			this.serverbase = context.serverbase;
			this.userinfo = context.userinfo;
			this.host = context.host;
			this.port = context.port;
  
			
			// An absolute-path reference such as "/x/y" replaces the base path as it stands,
			// without passing through normalize.
			if (tempUri.path != null && tempUri.path.StartsWith(STR_SLASH)) {
			  // (5.B)
			  this.path = tempUri.path;
			  this.query = tempUri.query;
			  this.fragment = tempUri.fragment;
			} else {
			  // (5.A)
			  String mergedPath;
			  String tempPath = (tempUri.path == null) ? STR_EMPTY : tempUri.path;
			  // The merged path is the base path up to and including its last '/' followed by the
			  // reference path; without a base path or any '/', the reference path is used alone
			  // and no slash is added.
			  int index = (context.path == null) ? -1 : context.path.LastIndexOf('/');
			  if (index < 0) {
				mergedPath = tempPath;
			  } else {
				// Worked example: base path "/a/b/c" and reference "../d" merge to "/a/b/../d",
				// which normalize turns into "/a/d".
				mergedPath = context.path.Substring(0, index + 1) + tempPath;
			  }
			  // (5.C)
			  this.path = normalize(mergedPath);
			  this.query = tempUri.query;
			  this.fragment = tempUri.fragment;
			}
		  }
		}
	  }

	  /// <summary>Checks equality of this URI.</summary>
	  /// <param name="obj">An object representing this URI.</param>
	  public override bool Equals(object obj) {
		// An invalid URI is never equal to anything, including itself.
		if (!valid) {
		  return false;
		}
		if (obj != null && obj is URI) {
		  URI testUri = (URI) obj;
		  if (!testUri.Valid) {
			return false;
		  }
		  // An opaque URI and a hierarchical one are never equal.
		  if (Opaque != testUri.Opaque) {
			return false;
		  }
		  // Opaque parts are compared exactly; scheme, path, query and fragment are still checked
		  // below, and for opaque URIs path and query are null on both sides.
		  if (Opaque && !testUri.opaquePart.Equals(opaquePart)) {
			return false;
		  }

		  if ((((testUri.scheme == null) && (this.scheme == null)) || ((testUri.scheme != null) && (this.scheme != null) && equalsSchemePort(testUri))) && (((testUri.userinfo == null) && (this.userinfo == null)) || ((testUri.userinfo != null) && (this.userinfo != null) && (testUri.userinfo.Equals(userinfo)))) && (((testUri.host == null) && (this.host == null)) || ((testUri.host != null) && (this.host != null) && (testUri.host.Equals(host)))) && (((testUri.path == null) && (this.path == null)) || ((testUri.path != null) && (this.path != null) && (testUri.path.Equals(path)))) && (((testUri.query == null) && (this.query == null)) || ((testUri.query != null) && (this.query != null) && (testUri.query.Equals(query)))) && !((testUri.fragment != null || this.fragment != null) && (!((testUri.fragment != null) && (this.fragment != null)) || !testUri.fragment.Equals(fragment)))) {
			return true;
		  }
		}
		return false;
	  }


	  /// <summary>Gets a hashcode for HashTable.</summary>
	  public override int GetHashCode() {
		// Ports are left out of the hash, so URIs that are equal only through the default-port
		// rule still hash alike; for opaque URIs only a constant flag stands for the opaque part.
		return (((this.scheme == null) ? 0 : this.scheme.GetHashCode()) ^ ((this.userinfo == null) ? 0 : this.userinfo.GetHashCode()) ^ ((this.host == null) ? 0 : this.host.GetHashCode()) ^ ((this.path == null) ? 0 : this.path.GetHashCode()) ^ ((this.query == null) ? 0 : this.query.GetHashCode()) ^ ((this.fragment == null) ? 0 : this.fragment.GetHashCode()) ^ (this.Opaque ? 100000 : 0));
	  }

	  /// <summary>Returns the string of this URI.</summary>
	  public override string ToString() {
		// An invalid instance prints as "".
		string result = STR_EMPTY;
		if (valid) {
		  if (scheme != null) {
			result = scheme + ":";
		  }
		  // For an opaque URI the opaque part stands in for authority, path and query.
		  if (opaquePart != null) {
			result += opaquePart;
		  } else {
			if (netpath) {
			  result += "//" + authority;
			}
			if (path != null) {
			  result += path;
			}
			if (query != null) {
			  // An empty query still prints its '?', so "x?" round-trips.
			  result += "?" + query;
			}
		  }
		  if (fragment != null) {
			result += "#" + fragment;
		  }

		}
		return result;
	  }

	  /// <summary>Parses the URI.</summary>
	  /// <param name="uri">URI string corresponding to this URI object.</param>
	  private void parse(string uri) {
		// A null input returns with valid still false.
		if (null == uri) {
		  return;
		}

		int index;
		int len = uri.Length;
		// Index moves past "scheme:" when a scheme was found; otherwise parsing starts at 0.
		scheme = this.getScheme(uri);
		index = (scheme == null) ? 0 : scheme.Length;
		if (index != 0) {
		  index++;
		}

		// "//" right after the scheme, or at the start of a relative reference, introduces an
		// authority.
		if (index + 1 < uri.Length && uri[index] == '/' && uri[index + 1] == '/') {
		  netpath = true;
		  index += 2;
		  // Both character sets only stop the scan, so the authority runs to the first '/', '?' or
		  // '#', or to the end.
		  authority = this.getComponent(uri, index, "/?#", STR_EMPTY);
		  //  [6.3.1] 
		  //  A host identified by an Internet-based naming
		  //  authority, including literal names and IP addresses.

		  int tLen = authority.Length;
		  // An empty authority skips component parsing, leaving host null and port at -2.
		  if (authority.Length > 0) {
			// An authority that fits neither server form nor registry name makes the whole URI
			// invalid.
			if (!getAuthority(authority)) {
			  return;
			}
		  }
		  //  [3.2.2] 
		  //  An empty host implies an empty authority field.
		  if (tLen != authority.Length) {
					return;
				}
		  // The position now points at '/', '?', '#' or the end of the string.
		  index += authority.Length;
		}
		  // Candidate path: everything up to the next '?' or '#'.
		  String temp = getComponent(uri, index, "?#", STR_EMPTY);
		  if (temp.Length == 0) {
			if (index < uri.Length && uri[index] == '?') {
			  index++;
			  query = this.getQuery(uri, index);
			  if (query != null) {
				index += query.Length;
			  }
			}
		  } else if (temp.StartsWith(STR_SLASH)) {
			// 3.  An abs_path takes the form of "/"
			//     followed by path_segments with embedded ";" paramters.
			opaquePart = null;
			path = this.getAbsPath(temp, 0, authority != null);
			if (path == null) {
			  return;
			}
			// Advances by the raw text length, not by the possibly shorter collapsed path, so the
			// trailing checks still line up with the input.
			index += temp.Length;
			if (index < uri.Length && uri[index] == '?') {
			  index++;
			  query = this.getQuery(uri, index);
			  if (query != null) {
				index += query.Length;
			  }
			}
		  } else if (Absolute) {
			// An absolute URI whose remainder does not start with '/' is opaque; the opaque
			// scanner must accept all of it, or the URI is invalid.
			opaquePart = getOpaquePart(temp, 0);
			if (opaquePart == null || opaquePart.Length != temp.Length) {
				  return;
				}
				index += temp.Length;
			  } else if (temp.Length != 0) {
				// A relative path such as "a/b" or "../c".
				opaquePart = null;
				path = getRelPath(temp);
				if (path == null) {
				  return;
				}
				index += temp.Length;
				if (index < uri.Length && uri[index] == '?') {
				  index++;
				  query = getQuery(uri, index);
				  if (query != null) {
					index += query.Length;
				  }
				}
			  }
			  // The fragment may follow any of the forms above.
			  if (index < uri.Length && uri[index] == '#') {
				index++;
				fragment = getFragment(uri, index);
				if (fragment != null) {
				  index += fragment.Length;
				}
			  }

			  if (index != uri.Length) {
				return;
			  }

			  if ('\\' == System.IO.Path.DirectorySeparatorChar && uri.StartsWith("file:/")) {
				if (path != null && path.Length > 3 && path[0] == '/' && path[2] == ':') {
				  char c = path[1];
				  if (isAlpha(c)) {
					netpath = true;
					authority = "";
					path = "/" + Char.ToUpper(c) + path.Substring(2);
				  }
				}
			  }
			  // The only place a parsed instance is marked valid.
			  valid = true;
			}

			/// <summary>
			/// Returns the text from start up to the first character found in either set, or to the
			/// end; both sets act the same way, and a start at the end of the string yields "".
			/// </summary>
			private string getComponent(string uri, int start, string excludeChars, string stopChars) {
			  int i = start;
			  int len = uri.Length;
			  while (i < len) {
				char c = uri[i];
				int excludeIndex = excludeChars.IndexOf(c);
				if (excludeIndex >= 0) {
				  return uri.Substring(start, i - start);
				}
				int stopIndex = stopChars.IndexOf(c);
				if (stopIndex >= 0) {
				  return uri.Substring(start, i - start);
				}
				i++;
			  }
			  return uri.Substring(start);
			}

			/// <summary>
			/// Rewrites the path in place, with a write cursor dstPos that never passes the read
			/// index i. A "./" segment or a trailing "." is dropped, and ".." removes the previous
			/// segment. Example "/a/b/../d": after "/a/b/" is copied, dstPos is 5; getPrevSegment
			/// returns 3, so "d" is written at 3, giving "/a/d".
			/// </summary>
			private string normalize(string path) {
			  int segmentCount = 0;
			  int pathLen = path.Length;
			  for (int i = 0; i < pathLen; i++) {
				if (path[i] == '/') {
				  segmentCount++;
				}
			  }
			  if (!path.EndsWith("/")) {
				segmentCount++;
			  }

			  int ind;
			  char[] pathChars = path.ToCharArray();
			  int dstPos = 0;
			  for (int i = 0; i < pathLen; i++) {
				if (pathChars[i] == '.') {
				  if (i == 0 || pathChars[i - 1] == '/') {
					if (i + 1 < pathLen) {
					  // A "./" segment is skipped along with its slash.
					  if (pathChars[i + 1] == '/') {
						i++;
						continue;
					  } else if (pathChars[i + 1] == '.') {
						if (i + 2 < pathLen) {
						  if (pathChars[i + 2] == '/') {
							// A "../" segment rewinds dstPos to the start of the previous segment,
							// and its slash is skipped.
							ind = getPrevSegment(pathChars, dstPos);
							if (ind >= 0) {
							  dstPos = ind;
							  i += 2;
							} else {
							  // With no segment to remove, "../" is copied literally, so "/../a"
							  // stays "/../a" and "../a" stays "../a".
							  pathChars[dstPos++] = pathChars[i++];
							  pathChars[dstPos++] = pathChars[i++];
							  pathChars[dstPos++] = pathChars[i];
							}
							continue;
						  }
						} else {
						  // A ".." at the end of the path removes the previous segment and keeps
						  // that segment's leading slash, so "/a/b/.." gives "/a/".
						  ind = getPrevSegment(pathChars, dstPos);
						  if (ind >= 0) {
							dstPos = ind;
							i++;
						  } else {
							pathChars[dstPos++] = pathChars[i++];
							pathChars[dstPos++] = pathChars[i];
						  }
						  continue;
						}
					  }
					} else {
					  // A lone "." at the end of the path is dropped, so "/a/." gives "/a/".
					  i++;
					  continue;
					}
				  }
				}
				// Names that only begin with dots, such as "..x" or ".x", fall through and are
				// copied as ordinary characters.
				pathChars[dstPos++] = pathChars[i];
			  }
			  path = new string(pathChars, 0, dstPos);
			  return path;
			}

			/// <summary>
			/// Returns the start index of the last segment written before dstPos, which is expected
			/// to sit just after a '/', or -1 if none can be removed.
			/// </summary>
			private int getPrevSegment(char[] pathChars, int dstPos) {
			  if (dstPos == 0) {
				return -1;   //[21.1.4] "."  and ".." at the stating position of path
			  }
			  int ind = dstPos - 1;
			  // Skips the slash that ends the segment being removed.
			  if (pathChars[ind] == '/') {
				ind--;
			  }
			  while (ind >= 0) {
				if (pathChars[ind] == '/') {
				  ind++;
				  break;
				}
				ind--;
			  }
			  // A segment that has no '/' before it is not removable, so a relative merge such as
			  // "a/../b" keeps its "..".
			  if (ind < 0) {
				return -1;
			  }
			  // A previous segment beginning with ".." is kept, so "/../../a" stays as is instead
			  // of cancelling the copied "..".
			  if (ind <= dstPos - 2 && pathChars[ind] == '.' && pathChars[ind + 1] == '.') {
				return -1;	//[21.1.4] invalid "."  and ".." in the path
			  }
			  return ind;
			}

			private string getScheme(string uri) {
			  if (null != uri) {
				int len = uri.Length;
				if (0 != len) {
				  if (isAlpha(uri[0])) {
					int i = 1;
					while (i < len) {
					  char c = uri[i];
					  if (isAlphaNum(c) || '+' == c || '-' == c || '.' == c) {
					  } else if (c == ':') {
						return uri.Substring(0, i).ToLower();
					  } else {
						break;
					  }
					  i++;
					}
				  }
				}
			  }
			  return null;
			}

			/// <summary>
			/// Tries server form first and succeeds only if userinfo, host and port cover the whole
			/// authority. Example: "user@Host:8080" gives userinfo "user", host "host", port 8080
			/// and serverbase true.
			/// </summary>
			private bool getAuthority(string authorityPart) {
			  int index = 0;
			  this.userinfo = getUserinfo(authorityPart, 0);
			  if (userinfo != null && userinfo.Length < authorityPart.Length && authorityPart[userinfo.Length] == '@') {
				index += userinfo.Length + 1;
			  }
			  this.host = getHost(authorityPart, index);
			  if (host != null) {
				index += host.Length;
				// One-element array used to return the consumed port length alongside the port
				// value.
				int[] portLength = new int[1];
				this.port = this.getPort(authorityPart, index, portLength);
				if (port != PORT_ILLEGAL) {
				  index += portLength[0];
				  // A host and port that cover only part of the authority fall through to the
				  // registry-name check.
				  if (index == authorityPart.Length) {
					this.authority = authorityPart;
					this.serverbase = true;
					return true;
				  }
				}
			  }
			  // Fallback: "h:8x" fails the port scan but is made of registry-name characters, so
			  // it is kept as authority with host null and port -1.
			  userinfo = host = null;
			  port = PORT_NOT_SPECIFIED;
			  this.authority = getRegName(authorityPart) ? authorityPart : null;
			  if (authority != null) {
				return true;
			  }
			  return false;
			}

			/// <summary>
			/// Returns the text before the first '@' if every character up to it is allowed
			/// userinfo text or a %XX escape, and null otherwise; the initial IndexOf quickly
			/// rejects strings that have no '@' at all.
			/// </summary>
			private string getUserinfo(string uri, int offset) {
			  if (uri.IndexOf("@", offset) < 0) {
				return null;
			  }
			  int index = offset;
			  int len = uri.Length;
			  while (index < len) {
				char c = uri[index];
				if ('%' == c) {
				  if (this.isStartsWithEscaped(uri, index)) {
					index += 3;
					continue;
				  }
				  break;
				} else if (isUnReserved(c) || ';' == c || ':' == c || '&' == c || '=' == c || '+' == c || '$' == c || ',' == c) {
				  index++;
				} else if ('@' == c) {
				  return uri.Substring(offset, index - offset);
				} else {
				  break;
				}
			  }
			  return null;
			}

			private string getHost(string uri, int offset) {
			  int length = this.getIPv6ReferenceLength(uri, offset);
			  if (length <= 0) {
				length = this.getIPv4AddressLength(uri, offset);
			  }
			  if (length <= 0) {
				length = this.getHostnameLength(uri, offset);
			  }
			  if (length <= 0) {
				return null;
			  }
			  return uri.Substring(offset, length).ToLower();
			}

			/// <summary>Gets hostname length.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">An offset for host name.</param>
			private int getHostnameLength(string uri, int offset) {
			  int len = uri.Length;
			  int pos;
			  int head, tail;
			  if (offset >= len) {
				return 0;
			  }

			  pos = offset;
			  head = getNextIndexOfDomainLabel(uri, pos);
			  tail = -1;
			  if (head > 0) {
				tail = this.getNextIndexOfDomainLabel(uri, head);
			  }
			  while (tail > 0) {
				pos = head;
				head = tail;
				tail = this.getNextIndexOfDomainLabel(uri, head);
			  }
			  if (head > 0 && head < len) {
				pos = head;
			  }

			  tail = this.getNextIndexOfTopLabel(uri, pos);
			  // A single trailing dot is included, so "example.com." has length 12.
			  if (tail > 0 && tail < uri.Length && uri[tail] == '.') {
				tail++;
			  }
			  if (tail < 0) {
				return 0;
			  }
			  return tail - offset;
			}

			/// <summary>
			/// From an alphanumeric start, scans to the next '.' and returns the index just after
			/// it; returns -1 if the start is not alphanumeric or no '.' follows.
			/// </summary>
			private int getNextIndexOfDomainLabel(string uri, int offset) {
			  char c;
			  int i, len;
			  if (offset >= uri.Length) {
				return -1;
			  }

			  c = uri[offset];
			  if (isAlphaNum(c)) {
				i = offset + 1;
				len = uri.Length;
				while (i < len) {
				  c = uri[i];
				  if (isAlphaNum(c)) {
				  } else if (i != offset && '-' == c) {
				  } else if ('.' == c) {
					return i + 1;
				  }
				  i++;
				}
			  }
			  return -1;
			}

			/// <summary>Gets the next index of top label.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">Offset.</param>
			private int getNextIndexOfTopLabel(string uri, int offset) {
			  char c = uri[offset];
			  if (isAlpha(c)) {
				int i = offset + 1;
				int len = uri.Length;
				while (i < len) {
				  c = uri[i];
				  if (isAlphaNum(c)) {
				  } else if (i != offset && '-' == c) {
				  } else {
					break;
				  }
				  i++;
				}
				return i;
			  }
			  return -1;
			}


			/// <summary>Gets IPv4 address length.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">Offset.</param>
			private int getIPv4AddressLength(string uri, int offset) {
			  int len = uri.Length;
			  int pos = offset;
			  int step = 0, nDigit = 0;
			  char pre = '\0';
			  int value = 0;

			  while (pos < len && step < 3) {
				char c = uri[pos];
				if (isDigit(c) && (nDigit < 3)) {
				  value *= 10;
				  value += c - '0';
				  if (value > 255) {
					return 0;
				  }
				  pre = c;
				  nDigit++;
				  pos++;
				} else if (('.' == c) && (pre != '\0') && ('.' != pre)) {
				  step++;
				  nDigit = 0;
				  value = 0;
				  pre = '.';
				  pos++;
				} else {
				  break;
				}
			  }

			  if (3 != step) {
				return 0;
			  }

			  // The last group starts fresh; value was already reset at the third dot.
			  nDigit = 0;
			  while (pos < len) {
				char c = uri[pos];
				if (isDigit(c) && (nDigit < 3)) {
				  value *= 10;
				  value += c - '0';
				  if (value > 255) {
					return 0;
				  }
				  nDigit++;
				  pos++;
				}
				else {
				  break;
				}
			  }

			  if (0 == nDigit) {
				return 0;
			  }

			  return pos - offset;
			}

			/// <summary>
			/// Length includes both brackets; returns 0 if the '[' or ']' is missing or nothing
			/// valid lies between them.
			/// </summary>
			private int getIPv6ReferenceLength(string uri, int offset) {
			  if (offset < uri.Length && uri[offset] == '[') {
				int index = offset + 1;
				int length = this.getIPv6AddressLength(uri, index);
				if (length != 0) {
				  index += length;
				  if (index < uri.Length && uri[index] == ']') {
					return index + 1 - offset;
				  }
				}
			  }
			  return 0;
			}

			/// <summary>Gets IPv6 address length.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private int getIPv6AddressLength(string uri, int offset) {
			  int index = this.getNextIndexOfHexpart(uri, offset);
			  if (index < 0) {
				return 0;
			  }
			  if (index < uri.Length && uri[index] == ':') {
				int length = this.getIPv4AddressLength(uri, index + 1);
				if (length != 0) {
				  return index + 1 + length - offset;
				}
			  }
			  return index - offset;
			}

			/// <summary>Gets the next index of Hexpart.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private int getNextIndexOfHexpart(string uri, int offset) {
			  int len = uri.Length;
			  int pos;

			  pos = offset;
			  int tail = this.getNextIndexOfHexseq(uri, pos);
			  if (tail < 0) {
				if (pos + 1 < len && ':' == uri[pos] && ':' == uri[pos + 1]) {
				  pos += 2;
				} else {
				  return -1;
				}
			  } else {
				pos = tail;
				if (pos + 1 < len && ':' == uri[pos] && ':' == uri[pos + 1]) {
				  pos += 2;
				} else {
				  return pos;
				}
			  }
			  tail = this.getNextIndexOfHexseq(uri, pos);
			  if (tail < 0) {
				return pos;
			  } else {
				return tail;
			  }
			}

			/// <summary>Gets the next index of Hexseq.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private int getNextIndexOfHexseq(string uri, int offset) {
			  if (null == uri) {
				return -1;
			  }

			  int pos = offset;
			  int tail = this.getHex4Length(uri, pos);
			  if (tail < 0) {
				return -1;
			  }
			  int len = uri.Length;
			  pos += tail;
			  while (pos < len) {
				if (':' != uri[pos]) {
				  break;
				}
				tail = this.getHex4Length(uri, pos + 1);
				if (tail < 0) {
				  break;
				}
				pos += 1 + tail;
			  }
			  return pos;
			}

			/// <summary>Gets the next length of Hex4.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private int getHex4Length(string uri, int offset) {
			  if (null == uri) {
				return -1;
			  }

			  int len = uri.Length;
			  int tail = -1;
			  for (int i = 0; i < 4; ++i) {
				if ((i + offset) >= len) {
				  break;
				}
				char c = uri[i + offset];
				if (!isHex(c)) {
				  // A '.' among the first four characters means the digits begin an IPv4 tail, so
				  // the hex match is withdrawn.
				  if ('.' == c) {
					return -1;
				  }
				  break;
				}
				tail = i + 1;
			  }
			  return tail;
			}

			/// <summary>Gets port of this URI.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			/// <param name="portLength">port length.</param>
			private int getPort(string uri, int offset, int[] portLength) {
			  int len = uri.Length;
			  char c;
			  if (offset >= len) {
					portLength[0] = 0;
					return PORT_NOT_SPECIFIED;
				  }
				  c = uri[offset];
				  if (c == ':') {
					int index = offset + 1;
					if (index < len) {
					  int port = 0;
					  while (index < len) {
						c = uri[index];
						if ((c == '/') ||
							(c == '?') ||
							(c == '#')) {
						  break;
						}
						if (isDigit(c)) {
					  port *= 10;
					  port += c - '0';
					} else {
					  portLength[0] = 0;
					  return PORT_ILLEGAL;
					}
					  index++;
					}
					portLength[0] = index - offset;
					return port;
				  } else {
					portLength[0] = 1;
					return PORT_NOT_SPECIFIED;
				  }

				} else {
				  portLength[0] = 0;
				  // A character that is neither ':' nor a delimiter right after the host makes the
				  // port illegal, which sends getAuthority to the registry-name fallback.
				  if ((c == '/') ||
					  (c == '?') ||
					  (c == '#')) {
					return PORT_NOT_SPECIFIED;
				  }
				  return PORT_ILLEGAL;
				}
			  }

			  /// <summary>
			  /// True only if the string is non-empty and every character is an allowed
			  /// registry-name character or part of a %XX escape.
			  /// </summary>
			  private bool getRegName(string uri) {
				int len = uri.Length;
				int index = 0;
				while (index < len) {
				  char c = uri[index];
				  // The escape is tested first, so a '%' that starts a valid escape is not
				  // rejected by the character check.
				  if (this.isStartsWithEscaped(uri, index)) {
					index += 3;
				  } else if (isUnReserved(c) || '$' == c ||
							 ',' == c || ';' == c || ':' == c ||
							 '@' == c || '&' == c || '=' == c ||
							 '+' == c) {
					index++;
				  } else {
					break;
				  }
				}
				if (index == 0 || index != len) {
				  return false;
				}
				return true;
			  }

			  /// <summary>
			  /// Checks that the path starts with '/' at offset and that every later character is
			  /// an allowed path character or part of an escape; returns null otherwise. When opcp
			  /// is set, a '/' right after another '/' is dropped.
			  /// </summary>
			  private string getAbsPath(string uri, int offset, bool opcp) {
				if (null == uri) {
				  return null;
				}
				int len = uri.Length;
				if (offset >= len) {
				  return null;
				}
				if ('/' != uri[offset]) {
				  return null;
				}

				char[] result = uri.ToCharArray();
				int pos = 1;
				for (int index = offset + 1; index < len; ++index) {
				  char c = result[index];
				  if ('/' == c) {
					if (opcp) {
					  if (result[index - 1] != '/')
						result[pos++] = result[index];
					} else
					  result[pos++] = result[index];
				  } else if (this.isStartsWithEscaped(uri, index) ||
							 isUnReserved(c) ||
							 ':' == c || '@' == c || '&' == c ||
							 '=' == c || '+' == c || '$' == c || ',' == c) {
					result[pos++] = result[index];
				  } else if (';' == c) {
					// A ';' at the end or directly before '/' means an empty parameter and rejects
					// the path, so "/a;/b" fails.
					if (index + 1 >= len || '/' == result[index + 1]) {
					  return null;
					}
					result[pos++] = result[index];
				  } else {
					// unexpected
					return null;
				  }
				}
				return new string(result, 0, pos);
			  }

			  /// <summary>
			  /// The first segment may not contain ':' or '/'. Anything after it must pass as an
			  /// absolute path, so "a/b" returns "a/b" and a first segment ending in a disallowed
			  /// character returns null.
			  /// </summary>
			  private string getRelPath(string uri) {
				int len = uri.Length;
				int index = 0;
				while (index < len) {
				  char c = uri[index];
				  if (isUnReserved(c) || '$' == c || '&' == c ||
					  '+' == c || ',' == c || ';' == c ||
					  '=' == c || '@' == c) {
					index++;
				  } else if (this.isStartsWithEscaped(uri, index)) {
					index += 3;
				  } else {
					break;
				  }
				}

				string path = (index < len)
					? getAbsPath(uri, index, false) : STR_EMPTY;
			  if (path == null) {
				return null;
			  }
			  string result =
				  uri.Substring(0, index + path.Length);
			  return result;
			}

			/// <summary>Gets query of this URI.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private string getQuery(string uri, int offset) {
			  if (null == uri) {
				return null;
			  }
			  int len = uri.Length;
			  int index = offset;
			  while (index < len) {
				char c = uri[index];
				if (isReserved(c) || isUnReserved(c)) {
				  index++;
				} else if (isStartsWithEscaped(uri, index)) {
				  index += 3;
				} else {
				  break;
				}
			  }
			  // Returns "" rather than null, so a bare '?' is remembered and printed again.
			  if (index == offset) {
				return STR_EMPTY;
			  }
			  return uri.Substring(offset, index - offset);
			}

			/// <summary>Gets opaque part from URI.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private string getOpaquePart(string uri, int offset) {
			  if (null == uri) {
				return null;
			  }
			  int len = uri.Length;
			  if (len < offset + 1) {
				return null;
			  }
			  int index = offset;
			  char c = uri[index];
			  if (isUnReserved(c) || ';' == c || '?' == c ||
				  ':' == c || '@' == c || '&' == c ||
				  '=' == c || '+' == c || '$' == c || ',' == c) {
				index++;
			  } else if (isStartsWithEscaped(uri, index)) {
				index += 3;
			  } else {
				return null;
			  }
			  while (index < len) {
				c = uri[index];
				if (isReserved(c) || isUnReserved(c)) {
				  index++;
				} else if (isStartsWithEscaped(uri, index)) {
				  index += 3;
				} else {
				  break;
				}
			  }
			  if (index == offset) {
				return null;
			  }
			  return uri.Substring(offset, index - offset);
			}

			/// <summary>Gets fragment from URI.</summary>
			/// <param name="uri">URI string corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private string getFragment(string uri, int offset) {
			  // Fragments accept the same characters as queries.
			  return getQuery(uri, offset);
			}

			/// <summary>checks starts with escaped characters or not.</summary>
			/// <param name="netPath">netPath corresponding to this URI object.</param>
			/// <param name="offset">offset.</param>
			private bool isStartsWithEscaped(string netPath, int offset) {
			  int len = netPath.Length;
			  int index = offset;
			  while (index < len) {
				switch (index - offset) {
				case 0:
				  if ('%' != netPath[index]) {
					return false;
				  }
				  break;
				case 1:
				  if (!isHex(netPath[index])) {
					return false;
				  }
				  break;
				case 2:
				  if (isHex(netPath[index])) {
					return true;
				  }
				  return false;
				default:
				  return false;
				}
				index++;
			  }
			  return false;
			}

			/// <summary>
			/// These public character classes are ASCII-only, so non-ASCII letters are rejected by
			/// the host, path, query and registry-name scanners.
			/// </summary>
			public static bool isReserved(char testChar) {
			  if (';' == testChar || '/' == testChar
				  || '?' == testChar || ':' == testChar
				  || '@' == testChar || '&' == testChar
				  || '=' == testChar || '+' == testChar
				  || '$' == testChar || ',' == testChar
				  || '[' == testChar || ']' == testChar) {
				return true;
			  }
			  return false;
			}

			public static bool isHex(char testChar) {
			  if ((testChar < '0' || testChar > '9')
				  && (testChar < 'A' || testChar > 'F')
				  && (testChar < 'a' || testChar > 'f')) {
				return false;
			  }
			  return true;
			}

			public static bool isUnReserved(char testChar) {
			  if (isAlphaNum(testChar) || isMark(testChar)) {
				return true;
			  }
			  return false;
			}

			public static bool isMark(char testChar) {
			  if ('-' == testChar || '_' == testChar
				  || '.' == testChar || '!' == testChar
				  || '~' == testChar || '*' == testChar
				  || '\'' == testChar || '(' == testChar
				  || ')' == testChar) {
				return true;
			  }
			  return false;
			}

			public static bool isAlphaNum(char testChar) {
			  if ( !(testChar >= 'a' && testChar <= 'z')
			&& !(testChar >= 'A' && testChar <= 'Z')
			&& !(testChar >= '0' && testChar <= '9') ){
				return false;
			  }
			  return true;
			}

			public static bool isAlpha( char testChar) {
			  if ( (testChar >= 'a' && testChar <= 'z')
			   ||  (testChar >= 'A' && testChar <= 'Z') ){
				return true;
			  }
			  return false;
			}

			public static bool isDigit(char testChar) {
			  if (testChar >= '0' && testChar <= '9') {
				return true;
			  }
			  return false;
			}

			private bool equalsSchemePort(URI testUri) {
			  if (testUri.Scheme.Equals(scheme)) {
				int port = (-1 == this.port) ? getDefaultPort(scheme) : this.port;
				int port2 = (-1 == testUri.Port) ? getDefaultPort(testUri.Scheme) : testUri.Port;
				if (port == port2) {
				  return true;
				}
			  }
			  return false;
			}
			/// <summary>
			/// Returns -1 for any scheme not listed here, including "file".
			/// </summary>
			private static int getDefaultPort(string scheme) {
			  if (scheme.Equals(SCHEME_HTTP)) {
				return SCHEME_DEFAULT_PORT_HTTP;
			  } else if (scheme.Equals(SCHEME_FTP)) {
				return SCHEME_DEFAULT_PORT_FTP;
			  } else if (scheme.Equals(SCHEME_TELNET)) {
				return SCHEME_DEFAULT_PORT_TELNET;
			  } else if (scheme.Equals(SCHEME_GOPHER)) {
				return SCHEME_DEFAULT_PORT_GOPHER;
			  } else if (scheme.Equals(SCHEME_NNTP)) {
				return SCHEME_DEFAULT_PORT_NNTP;
			  } else if (scheme.Equals(SCHEME_WAIS)) {
				return SCHEME_DEFAULT_PORT_WAIS;
			  } else if (scheme.Equals(SCHEME_PROSPERO)) {
				return SCHEME_DEFAULT_PORT_PROSPERO;
			  }
			  return -1;
			}
		  }
		}
