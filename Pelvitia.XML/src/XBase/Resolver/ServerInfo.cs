using System;


namespace Pelvitia.XML.XBase.Resolver
{

  /// <summary>
  /// Provides util for determining whether a URI's authority part is containing 
  /// a server-based naming authority part or not.
  /// Attribute values and rules of determination are based on RFC 2396.
  /// RFC 2396: http://www.ietf.org/rfc/rfc2396.txt
  /// </summary>
  public class ServerInfo
  {
    // Port number is not specified.
    private const int PORT_NOT_SPECIFIED = -1;

    // Error: Port number did not fit parser.
    private const int PORT_ILLEGAL       = -2;


    // Escaped URI string value.
    private string uri;

    // Index number of a userinfo which the part contained in the URI.
    private int userinfoIndex;

    // Length of the userinfo part contained in the URI.
    private int userinfoLength;

    // Index number of a host name which the part contained in the URI.
    private int hostIndex;

    // Length of the host name part contained in the URI.
    private int hostLength;

    // Port number specified in the URI. (if there is the port specification.)
    private int port;

    /// <summary>
    /// Constructs a new data managing object which has the value.
    /// </summary>
    /// <param name="uri">Escaped URI string value.</param>
    /// <param name="userinfoIndex">Index number of a userinfo which the part contained in the URI.</param>
    /// <param name="userinfoLength">Length of the userinfo part contained in the URI.</param>
    /// <param name="hostIndex">Index number of a host name which the part contained in the URI.</param>
    /// <param name="hostLength">Length of the host name part contained in the URI.</param>
    /// <param name="port">Port number specified in the URI. (if there is the port specification.)</param>
    private ServerInfo(string uri, int userinfoIndex, int userinfoLength, int hostIndex, int hostLength, int port)
    {
            this.uri = uri;
            this.userinfoIndex = userinfoIndex;
            this.userinfoLength = userinfoLength;
            this.hostIndex = hostIndex;
            this.hostLength = hostLength;
            this.port = port;
    }

    /// <summary>
    /// Returns the URI string.
    /// </summary>
    public string Uri
  {
      get 
      {
          return this.uri;
      }

  }

    /// <summary>
    /// Returns the index number of a userinfo which the part contained in the URI.
    /// </summary>
    public int UserinfoIndex
  {
      get 
      {
          return this.userinfoIndex;
      }

  }

    /// <summary>
    /// Returns the length of the userinfo part contained in the URI.
    /// </summary>
    public int UserinfoLength
  {
      get 
      {
          return this.userinfoLength;
      }

  }

    /// <summary>
    /// Returns the index number of a host name which the part contained in the URI.
    /// </summary>
    public int HostIndex
  {
      get 
      {
          return this.hostIndex;
      }

  }

    /// <summary>
    /// Returns the length of the host name part contained in the URI.
    /// </summary>
    public int HostLength
  {
      get 
      {
          return this.hostLength;
      }

  }

    /// <summary>
    /// Returns the port number specified in the URI.
    /// </summary>
    public int Port
  {
      get 
      {
          return this.port;
      }

  }

    /// <summary>
    /// Create the class by analyzing the designated URI string, and return the instance.
    /// Return null if the uri argument is null.
    /// "server" recognition is used by the interpretation same as RFC 2396.(it insists on Net-Path)
    /// http://www.ietf.org/rfc/rfc2396.txt
    /// </summary>
    /// <param name="uri">URI string value that should create for XML attribute values.</param>
    /// <returns>Object created.</returns>
    public static ServerInfo createNetPathInfo(string uri)
    {

        int  m_pos           = 0;   // to return analyzing next to the front URI element.

        int  userinfoIndex   = 0;   // to create analyzing object.
        int  userinfoLength  = 0;   // to create analyzing object.
        int  port            = 0;   // to create analyzing object.

        int  userinfoEndIndex= 0;
        int  authorityEndIndex=0;

        int  _userinfoLength = 0;
        int[] _portLength    = new int[1] ;

        if (null == uri)
            return null ;

        // Get authority start-index via scheme uri.
        m_pos = getNextIndexOfScheme(uri) ;
        if (m_pos < 0 )
            m_pos = 0 ;
        else
            m_pos++ ; // delete ':'

        // Check URI authority format
        if (m_pos + 1 < uri.Length && '/' == uri[m_pos] && '/' == uri[m_pos + 1]) {
            m_pos += 2 ; // delete '//' characters.
        }else {
            // Only a net path ("//" right after the scheme or at the start) has a server part;
            // anything else yields null and the caller escapes the whole string.
            return null ;
        }

        // Get authority end-index via path.
        authorityEndIndex = getAuthorityEndIndex(uri, m_pos) ;
        if (authorityEndIndex < 0 ) {
            return null ;
        }

        // Get userinfo position
        userinfoIndex = -1 ; // Not exist userinfo.
        userinfoLength = 0 ; // Not exist userinfo.
        // LastIndexOf searches backwards from indexMax, so it must be a valid index; an authority
        // running to the end of the string is capped at the last character.
        int indexMax = authorityEndIndex ;
        // Define analyzing limit
        if (authorityEndIndex >= uri.Length) { 
            indexMax = uri.Length - 1 ;
        }
        // Get userinfo.
        userinfoEndIndex = uri.LastIndexOf('@', indexMax) ; // Get a position of userinfo.
        if (0 <= userinfoEndIndex ) { // There is a userinfo,
            userinfoIndex = m_pos ;
            userinfoLength = userinfoEndIndex - m_pos ;
            // With userinfo present the host is parsed again from just after the '@'.
            m_pos = userinfoEndIndex + 1 ;  // Get Host start-index over again.
        }

        // Parse "host"
        // ipv6-based   "[...]"
        _userinfoLength = getIPv6ReferenceLength(uri,m_pos) ;
        if (_userinfoLength <= 0 ) {
            // ipv4-based
            _userinfoLength = getIPv4AddressLength(uri, m_pos) ;
        }
        if (_userinfoLength <= 0 ) {
            // hostname-based
            _userinfoLength = getHostnameLength(uri, m_pos) ;
        }
        if (_userinfoLength > 0) {

            // Parse port number "host:80"
            port = getPort(uri, m_pos + _userinfoLength ,_portLength) ;
            // Only a malformed port rejects the URI; a missing port still yields an instance with
            // that port value.
            if (PORT_ILLEGAL == port ) {
                return null ;
            }
            return new ServerInfo(uri, userinfoIndex, userinfoLength, m_pos, _userinfoLength, port) ;
        }

        // No host form matched, so the instance carries HostIndex -1, which callers treat as
        // having no server part.
        return new ServerInfo(uri, -1, 0, -1, 0, ServerInfo.PORT_ILLEGAL ) ;

    }

    /// <summary>
    /// Returns the relative index of a scheme part that is contained analysis object URI.
    /// If no scheme is found, return -1.
    /// </summary>
    /// <param name="uri">String value of analysis object URI.</param>
    /// <returns>the index of scheme part.</returns>
    public static int getNextIndexOfScheme(string uri)
    {
        int  i              = 0;
        char _char          = '_' ;
        int  uriLength      = uri.Length ;

        // A scheme needs a letter first and then letters, digits, '+', '-' or '.' up to the colon;
        // e.g. "urn:x" gives 3, while "1a:x" and "a/b:" give -1.
        if (0 != uriLength) {
            // check initial char
            if (Helper.URI.isAlpha(uri[0])) {
                // check rest char in scheme string.
                for(i = 1; i < uriLength; i++) {
                    _char = uri[i];
                    if (Helper.URI.isAlphaNum(_char)
                        || '+' == _char
                        || '-' == _char
                        || '.' == _char)
                        continue ;
                    else if (':' == _char)
                        return i ;
                            else
                        break ;
                }
            }
        }
        return -1 ;
    }

    /// <summary>
    /// Returns the index number of a character indicating the boundary of the authority part in the URI.
    /// Return the length of the URI if the boundary character is not found. 
    /// </summary>
    /// <param name="uri">URI string which should be examined. </param>
    /// <param name="start">Start-Index that analysis of URI authority part is started.</param>
    /// <returns>the index of boundary character indicating the boundary of the authority part.</returns>
    private static int getAuthorityEndIndex(string uri, int start)
    {
        int uriLength = uri.Length ;
        // Scanning stops at the first path, query or fragment marker, so an '@' or ':' after it
        // never counts as part of the authority.
        for(int i = start; i < uriLength; i++) {
            char c = uri[i] ;
            if (c == '/' ||     // specification of path part.
                c == '?' ||     // specification of query part.
                c == '#' ) {    // specification of fragment part.

                return i ; // find end characters of authority. 
            } 
        }
        return uriLength ; // until the end of uri.
    }

    /// <summary>
    /// Returns the index number of a character indicating the ipv6 reference address that
    /// is specified with the designated position(offset).
    /// Return 0 if the ipv6 reference address isn't specified with the offset.
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Length of ipv6 reference address string from offset position.</returns>
    private static int getIPv6ReferenceLength(string uri, int offset)
    {
        int i, length ;

        if (offset < uri.Length
                &&  '[' == uri[offset]){
            i       = offset + 1 ;
            // The length counts from '[' through ']' inclusive, e.g. "[::1]" gives 5; an unclosed
            // bracket gives 0.
            length  = getIPv6AddressLength(uri, i) ;
            if (0 != length ) {
                i += length;
                if (i < uri.Length && ']' == uri[i]) 
                    return i + 1 - offset ;
            }
        }
        return 0 ;
    }

    /// <summary>
    /// Returns the index length of a character indicating the ipv6 address that
    /// is specified with the designated position(offset).
    /// Return 0 if the ipv6 address isn't specified with the offset.
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Length of ipv6 address string from offset position.</returns>
    public static int getIPv6AddressLength(string uri, int offset)
    {
        int length ;
        int index = getNextIndexOfHexpart(uri, offset) ;
        if (index < 0) { 
            return 0 ; 
        }

        if (index < uri.Length
            && ':' == uri[index]) {
            length = getIPv4AddressLength(uri, index + 1) ;
            if (0 != length ) 
                return index + 1 + length - offset ; 
        }
        return index - offset ;
    }

    /// <summary>
    /// Returns the index number of a character that indicating the boundary of
    /// the hexpart characters that is specified with the designated position(offset).
    /// Return -1 if the boundary character isn't found.
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Index number of a boundary character indicating the hexpart ending.</returns>
    private static int getNextIndexOfHexpart(string uri, int offset)
    {
        int i = offset ;

        int index = getNextIndexOfHexseq(uri, i) ;

        if(index < 0) {
            // Without a leading hex group the address must begin with "::" to be an IPv6 form.
            if (i + 1 < uri.Length && ':' == uri[i] && ':' == uri[i+1]) {
                i += 2;
            } else {
                return -1; 
            }
        } else {
            i = index ;
            if (i + 1 < uri.Length && ':' == uri[i] && ':' == uri[i+1]) {
                i += 2 ;
            } else { 
                return i ; 
            }
        }

        // After "::" a trailing group is optional, so the index just past "::" is returned when
        // none follows.
        index = getNextIndexOfHexseq(uri, i) ;
        if (index < 0) {
            return i ; 
        }

        return index ;
    }

    /// <summary>
    /// Returns the chacacter length of hex4that is specified with the designated position(offset).
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Length of hex4 from offset position.</returns>
    private static int getHex4Length(string uri, int offset)
    {
        if (null == uri)
            return -1;
        int length = uri.Length;
        int hex4Len = -1;
        char _char ;
        // At most four hex digits are read; -1 means none was read, or a '.' stopped the group.
        for (int i = 0; i < 4 && i + offset < length; i++) {
            _char = uri[i + offset];
            if (! Helper.URI.isHex(_char)) {
                if (_char == '.') {
                    // A '.' right after hex digits means the digits start an embedded IPv4 part,
                    // so the group is not taken as hex and the IPv4 parser handles it.
                    return -1;
                }
                break;
            }
            hex4Len = i + 1;
        }
        return hex4Len;
    }

    /// <summary>
    /// Returns an index number of a character indicating the end of the hexseq 
    /// that is specified with the designated position(offset).
    /// Return -1 if no hex4 is found at the offset. 
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Index number of the end of the hexseq.</returns>
    public static int getNextIndexOfHexseq(string uri, int offset)
    {
        int i = offset ;
        int l = getHex4Length(uri,i) ;
        if (l < 0) { 
            return -1 ; 
        }
        int length = uri.Length ;
        i += l ;
        while (i < length) {
            if (':' != uri[i]) {
                break ;
            }
            // A colon not followed by a hex group ends the sequence before that colon, which
            // leaves "::" for the caller to detect.
            l = getHex4Length(uri,i + 1);
            if (l < 0) { 
                break ; 
            }
            i += 1 + l ;
        }
        return i ;
    }

    /// <summary>
    /// Returns the index number of a character indicating the ipv4 address that
    /// is specified with the designated position(offset).
    /// Return 0 if the ipv4 address isn't specified with the offset.
    /// </summary>
    /// <param name="uri">URI which should be examined.</param>
    /// <param name="offset">Offset position for analysis.</param>
    /// <returns>Length of the ipv4 address string from the offset.</returns>
    public static int getIPv4AddressLength(string uri, int offset)
    {
        int length = uri.Length;
        int pos=offset;
        int dotCtr = 0;
        int decCtr = 0;
        char lastChar = '\0' ;
        int value = 0;

        // Under "ip4-address" format, there are 3 '.' characters.(till 1st.)
        // ip4-address := 255.255.255.255
        for (; pos < length && dotCtr < 3 ; ++pos) {
            char currentChar = uri[pos];
            // Current character is number.
            if (Helper.URI.isDigit(currentChar) && decCtr < 3) {
                value *= 10;
                value += (currentChar - '0');
                if (value > 255) {
                    return 0;
                }
                lastChar = currentChar;
                ++decCtr;
            // Current character is '.' and default(1st)or other than '.'.
            } else if ('.' == currentChar && '\0' != lastChar && '.' != lastChar) {
                ++dotCtr;
                decCtr = 0;
                value = 0;
                lastChar = '.';
            } else{
                break ;
            }
        }
        if (3 != dotCtr) {
            return 0 ;
        }

        // Under "ip4-address" format, since the 4th, 
        // there is a possibility that there are 0 - 3 numerals.
        // ipv4-address := 255. 255. 255. 255
        decCtr = 0 ;
        for (; pos < length ; ++pos) {
            char currentChar = uri[pos];
            if ( !Helper.URI.isDigit(currentChar) || decCtr >= 3) 
                break ;
            value *= 10;
            value += (currentChar - '0');
            if (value > 255) {
                return 0;
            }
            ++decCtr;
        }
        if (0 == decCtr) {
            return 0 ;
        }

        // Return the length from beginning to ending.
        return pos - offset ;
    }

    /// <summary>
    /// This function is a copy of the original Hostname function. Instead of throwing 
    /// exception if the input is invalid, it simply returns 0 instead.
    /// </summary>
    /// <param name="aUri">URI which should be examined.</param>
    /// <param name="aOffset">Offset position for analysis.</param>
    /// <returns>Length of the host name string from the offset.</returns>
    private static int getHostnameLength(string aUri, int aOffset )
    {
        int m_uriLength = aUri.Length ;
        if (aOffset >= m_uriLength) {
            // This situation is invalid. In order to avoid an exception, returns 0.
            return 0 ;
        }
        int offset        = aOffset ;
        int scan_offset   = getNextIndexOfDomainLabel(aUri, offset);
        int last_offset   = -1 ;
        if (scan_offset > 0) {
            last_offset = getNextIndexOfDomainLabel(aUri, scan_offset) ;
        }
        // Labels are consumed while a following label still exists; offset then moves to the label
        // after the last dot when one starts there, and that label is parsed as the top label.
        while (last_offset > 0) {
            offset = scan_offset;
            scan_offset = last_offset;
            last_offset = getNextIndexOfDomainLabel(aUri, scan_offset);
        }
        if (scan_offset > 0 && scan_offset < m_uriLength && Helper.URI.isAlpha(aUri[scan_offset])) {
            offset = scan_offset;
        }
        last_offset = getNextIndexOfTopLabel(aUri, offset );
        // A single trailing dot after the top label is counted in the host length.
        if (last_offset > 0 && last_offset < aUri.Length && '.' == aUri[last_offset]) {
            last_offset++ ;
        }
        if (last_offset < 0 ) {
            // This situation is invalid. In order to avoid an exception, returns 0.
            return 0;
        }
        else 
            return last_offset - aOffset ;
    }

    /// <summary>
    /// Search next DomainLabel.
    /// Returns the ending position of a label part which is in the URI, as possible search from the index number.
    /// Return -1 if failed.
    /// </summary>
    /// <param name="uri">URI string value that should be examined.</param>
    /// <param name="offset">Index number that starts a search.</param>
    /// <returns>Index number of a label part which is in the URI.</returns>
    /// <see>org.apache.xml.utils.URI#getNextIndexOfDomainLabel</see>
    private static int getNextIndexOfDomainLabel(string uri, int offset )
    {
        if (offset >= uri.Length) {
            return -1;
        }
        char c = uri[offset] ;
        // check initial char 
        if (Helper.URI.isAlphaNum(c)) {
            int i           = offset + 1 ;
            int uriLength   = uri.Length ;
            while (i < uriLength) {
                c = uri[i] ;
                // A label runs over letters, digits and '-'; a label without a following '.'
                // gives -1.
                if (Helper.URI.isAlphaNum(c) || ('-' == c && i != offset)) {
                    // Check rest chars.
                        i++ ;
                } 
                else if ('.' == c) {
                    //return the valid label and index ( increment for the next character)
                    return i + 1 ;
                }
                else                 {
                    break ;
                }
            }
        }
        return -1 ;
    }

    /// <summary>
    /// Search next TopLabel.
    /// Returns the ending position of a top label part which is in the URI, as possible search from the index number.
    /// Return -1 if a top label isn't found.
    /// </summary>
    /// <param name="uri">URI string value that should be examined.</param>
    /// <param name="offset">Index number that starts a search.</param>
    /// <returns>Index number of a topLabel part which is in the URI.</returns>
    /// <see>org.apache.xml.utils.URI#getNextIndexOfTopLabel</see>
    private static int getNextIndexOfTopLabel(string uri, int offset )
    {
        // Callers only pass an offset inside the string; this reads the character without a range
        // check.
        char c = uri[offset] ;
        // check initial char 
        if (Helper.URI.isAlpha(c)) {
            int i           = offset + 1 ;
            int uriLength   = uri.Length ;
            while (i < uriLength) {
                c = uri[i] ;
                // A top label must start with a letter; the scan stops at the first character that
                // is not a letter, digit or '-'.
                if (Helper.URI.isAlphaNum(c) || ('-' == c && i != offset)) {
                    // Check rest chars.
                        i++ ;
                } 
                else                 {
                    break ;
                }
            }
            //return the valid label and index ( increment for the next character)
            return i ;
        }
        return -1 ;
    }

    /// <summary>
    /// Return a port number included in URI, in the case that it's existing.
    /// </summary>
    /// <param name="uri">URI string value that should be analyzed</param>
    /// <param name="offset">Index of the point of the port number start.</param>
    /// <param name="portLength">Tempolary variable that memorize the length of the port number string.</param>
    /// <return>
    /// returns the following values in the case that:
    /// Existing port - returns the value of port.
    /// Not existing port - returns PORT_NOT_SPECIFIED.
    /// Returned '-1' - <code>portLength[0]</code>is '1', the specification of colon continues to the end.
    ///           - <code>portLength[0]</code>is '0', the specification of colon is nonexistent.
    ///       Error during analysis of port number - returns PORT_ILLEGAL.
    /// </return>
    private static int getPort(string uri, int offset, int[] portLength)
    {
        int m_uriLength = uri.Length ;
        if (offset >= m_uriLength) {
            portLength[0] = 0 ; // No specified ':'
            return -1 ;
        }
        char c = uri[offset] ;
        // Digits are read until a path, query or fragment marker or the end; any other character
        // makes the port illegal, and no upper range is enforced.
        if (c == ':') {
            int index = offset+1 ;
            if (index < m_uriLength) {
                int port = 0; // for working
                while (index < m_uriLength) {
                    c = uri[index] ;
                    if (c == '/' ||     // specification of path part.
                        c == '?' ||     // specification of query part.
                        c == '#' ) {    // specification of fragment part.
                        break ; 
                    }
                    if (Helper.URI.isDigit(c)) {
                        port *= 10;
                        port += (c - '0');
                    }  else {
                        portLength[0] = 0;
                        return PORT_ILLEGAL ; // Error; port number is wrong.
                    }
                    ++index ;
                }
                portLength[0] = index - offset;
                return port ;
                
            } else {
                // A colon at the very end means an empty port, reported as not specified with a
                // length of 1.
                portLength[0] = 1;
                return  PORT_NOT_SPECIFIED ;    // Not exist port number.
            }
        } else {
            portLength[0] = 0;
            // Without a colon the host must be followed directly by a path, query or fragment
            // marker; anything else makes the server part invalid.
            if (c == '/' ||     // specification of path part.
                c == '?' ||     // specification of query part.
                c == '#' ) {    // specification of fragment part.

                return PORT_NOT_SPECIFIED ; 
            } else {
                return PORT_ILLEGAL ; // Error; port number is wrong.
            }
        }
    }

  }  // end of class ServerInfo

} // end of namespace Pelvitia.XML.XBase.Resolver
