using System;
using System.Collections;
using System.Text ;
using System.Xml;
using Pelvitia.XML.XBase.Resolver.Helper;

namespace Pelvitia.XML.XBase.Resolver
{
	/// <summary>
  /// Class of analysis on xml:base attribute and relative URI path.
  /// </summary>
  public class XMLBaseResolver
  {
      /// <summary> Empty character </summary>
      private const System.String STR_EMPTY = "";
      
      /// <summary> XML Base attribute name definition </summary>
      public const System.String XML_BASE_ATTR_NAME = "xml:base";
      
      // for xml:base escape
      private static System.Boolean[] ESCAPE_NEEDED = new System.Boolean[127];

      // Absolute URI of the document.
      private URI docBaseURI;
      
      /// <summary> 
      /// Getting an absolute URI. 
      /// </summary>
      virtual public System.String DocumentBaseURI
      {
          get
          {
              // To the character string of an absolute URI Conversion possible
              return docBaseURI.ToString();
          }
          
          set
          {
              // To an interior URI
              URI absURI = new URI(value);
              
              // Only when a correct value absolute URI It is set to an inferior URI.
              if (absURI.Valid && absURI.Absolute)
              {
                  docBaseURI = absURI;
                  
                  if (absURI.Fragment != null)
                  {
                      // fragment The character string Exclude part.
                      System.String fragmentUri = absURI.ToString();
                      // The fragment is cut off so node base URIs derived from the document base
                      // never carry it.
                      fragmentUri = fragmentUri.Substring(0, (fragmentUri.IndexOf('#')) - (0));
                      
                      // Example) The value fed from the outside "http://www.test.example/test.xml#xpointer(/test)" In case of "http://www.test.example/test.xml" Comes out.
                      docBaseURI = new URI(fragmentUri);
                  }
                  
                  // The URI rebuilt without the fragment is checked again and must still be valid
                  // and absolute.
                  if (!docBaseURI.Valid || !docBaseURI.Absolute)
                  {
                      // Exception occurred because it was URI data quality there was a problem.
                      throw new XBaseException(XBaseException.XBASE_SYNTAX_ERROR, 1);
                  }
              }
              else
              {
                  // Exception occurred because it was URI data quality there was a problem.
                  throw new XBaseException(XBaseException.XBASE_SYNTAX_ERROR, 1);
              }
          }
          
      }

      // class static initialize
      static XMLBaseResolver()
      {
          for (int i = 0; i < ESCAPE_NEEDED.Length; i++)
          {
              // The table has 127 entries, so the index-127 test never holds here; when escaping,
              // bytes 127 and above fall outside the table and are always escaped.
              if ((0 <= i && i <= 32) || 
                  (i == 127 || i == 34 || i == 60 || i == 62 || 
                  i == 123 || i == 125 || i == 124 || i == 92 || 
                  i == 94 || i == 96 || i == 91 || i == 93))
              {  // 0-32	control codes, SPACE    # %7f	delete
                  // "	" " 
                  // "<"	">"
                  // "{"	"}"	"|"	"\"	
                  // "^"	"`"	"["	"]"	
                  ESCAPE_NEEDED[i] = true;  // Escape needed.
              }
          }
      }
      
      /// <summary>
      /// Default constructor.
      /// </summary>
      public XMLBaseResolver()
      {
      }
      
      /// <summary>
      /// Constructor to which the top URI was specified.
      /// </summary>
      /// <param name="docBaseURI"> top URI </param>
      public XMLBaseResolver(System.String docBaseURI)
      {
          this.DocumentBaseURI = docBaseURI;
      }

    /// <summary>
    /// Resolves a URI reference against the base URI of the node.
    /// </summary>
    /// <param name="refNode">The XML node </param>
    /// <param name="uriRef">Original of URI data</param>
    /// <returns>An absolute URI </returns>
    public virtual System.String resolveAbsoluteURI(XmlNode refNode, System.String uriRef)
    {
        return resolveAbsoluteURI(resolveBaseURI(refNode), uriRef );
    }

    /// <summary>
    /// Resolves the base URI of the node from the xml:base attributes of the node
    /// and its ancestors, from the declaration of an enclosing entity reference,
    /// or from the document base URI. The fragment part is removed.
    /// </summary>
    /// <param name="node">The XML node </param>
    /// <returns>Base URI of input node </returns>
    public virtual System.String resolveBaseURI(XmlNode node)
    {
        URI absURI = null; // Absolute URI
        // Relative values such as "x" or "x#y" are stored here, and resolved after the absolute URI is found.
        ArrayList nonURIValues = new ArrayList();

        // The walk goes from the node up through its ancestors; the first absolute xml:base ends
        // it, and relative values met before it are kept in nearest-first order.
        for (XmlNode current = node; current != null; current = current.ParentNode)
        {
            if (current.Attributes != null)
            { // Depending on whether xml:base attributes
                XmlNode xBase = current.Attributes.GetNamedItem(XML_BASE_ATTR_NAME);
                if (xBase == null)
                { // Continue by comparison with the parent node if the attribute does not exist
                    continue;
                }
                    
                System.String xBaseVal = xBase.Value;
                URI uri = new URI(xBaseVal);
            
                if (uri.Valid)
                {
                    if (uri.Absolute) {
                    absURI = uri;
                    break;
                    }
                    nonURIValues.Add(xBaseVal); // Relative value, resolved later against the absolute URI.
                }
            }
            else if (current.NodeType == XmlNodeType.EntityReference)
            {

                XmlDocument doc = current.OwnerDocument;
                if (doc == null) continue;
                XmlDocumentType dtd = doc.DocumentType;
                if (dtd == null) continue;
                XmlNamedNodeMap entities = dtd.Entities;
                if (entities == null) continue;
                XmlEntity ent = (XmlEntity)entities.GetNamedItem(current.Name);

                // An entity reference ends the walk with its declaration's system identifier as
                // the base; an invalid one falls back to the document base.
                URI uri = new URI(ent.SystemId);
                if (uri.Valid)
                {
                    absURI = uri;
                }
                break;

            }
        }

        if (null == absURI)
        {
            absURI = this.docBaseURI;
        }

        // Resolve Non-URI values.
        for (int i = nonURIValues.Count - 1; i >= 0; i--)
        {
            URI uri = new URI(absURI, (System.String)nonURIValues[i]);
            if (uri.Valid)
            {
                absURI = uri;
            }
            // Disregard nonURIValues[i] if the combination is not valid.
        }

        // Remove the fragment part.
        System.String s = absURI.ToString();
        if (absURI.Fragment != null)
        {
            s = s.Substring(0, (s.IndexOf('#')) - (0));
        }
        return s;
    }


    /// <summary>
    /// Returns the URI with the characters that need escaping escaped.
    /// The "server" part of the URI is not escaped.
    /// </summary>
    /// <param name="src"> Original URI </param>
    /// <returns> Corrected URI </returns>
    public static System.String toEscapedUri(System.String src)
    {
        // error check
        if (src == null || src.Length == 0)
        {
            return src;
        }

        // converts src String to UTF-8 byte array
        byte[] utf8buffer = toUTF8Bytes(src);
        // Return as it is if no escape is needed.
        if (!escapeNeeded(utf8buffer))
        {
            return src;
        }

        System.String resStr;
        ServerInfo servInfo = ServerInfo.createNetPathInfo(src);
        // Without a recognised host the whole string is escaped in one pass using the bytes
        // already converted.
        if (servInfo == null || servInfo.HostIndex < 0)
        {
            resStr = toEscapedStr(src, utf8buffer); // escape all part
        }
        else
        {
            // assign parts of "server" name
            int hostEnd = servInfo.HostIndex + servInfo.HostLength; // hostname end.
            // The unescaped span begins after the userinfo when there is one, so the userinfo is
            // not escaped along with the host.
            int bgnIndexOfEscapeTarget = servInfo.UserinfoIndex;
            if (bgnIndexOfEscapeTarget >= 0) { // Can be exist userinfo ?
                bgnIndexOfEscapeTarget += servInfo.UserinfoLength; // userinfo end.
            } else {
                bgnIndexOfEscapeTarget = servInfo.HostIndex;
            }
            System.String part1 = src.Substring(0, (bgnIndexOfEscapeTarget) - (0)); // escape part
            System.String part2 = src.Substring(bgnIndexOfEscapeTarget, (hostEnd) - (bgnIndexOfEscapeTarget)); // non escape part

            System.String part3 = src.Substring(hostEnd); // there is not a "server" name 
            System.String part1str = toEscapedStr(part1, null);
            System.String part3str = toEscapedStr(part3, null);
            resStr = part1str + part2 + part3str;
        }
        return resStr;
    }            
    
    /// <summary>
 		/// Characters(to escaped characters) converted to correspond.
 		/// String if the character is not corrected. src Is returned.
    /// </summary>
    /// <param name="src">Original character string </param>
    /// <param name="utf8buffer"> UTF-8 bytes of src, or null to convert src </param>
    /// <returns>Correction of escaped characters </returns>
    private static System.String toEscapedStr(System.String src, byte[] utf8buffer)
    {
      if (src == null || src.Length == 0)
      {
        return src;
      }
            
      if (utf8buffer == null)
      {
        utf8buffer = toUTF8Bytes(src);
      }
            
      StringBuilder buf = new StringBuilder( src.Length ) ;
      for (int i = 0; i < utf8buffer.Length; i++)
      {
        // Each UTF-8 byte becomes one char; bytes outside the table (non-ASCII) are percent-encoded.
        char s = (char) (utf8buffer [i] & 0xff) ;
        if ( s >= ESCAPE_NEEDED.Length 
            || ESCAPE_NEEDED[s] ) 
        {
          buf.Append('%') ;
          // A zero pad keeps every escape two hex digits, e.g. byte 9 becomes "%09" and 32 becomes
          // "%20".
          if ( s < 16 ) 
            buf.Append('0') ;
          buf.Append(System.Convert.ToString( s,16 )) ;
        } 
        else                 
        {
          buf.Append( s ) ;
        }
      }
      return new System.String( buf.ToString().ToCharArray() ) ;
    }


    /// <summary>
 		/// Returns the byte array of the character the string specified in the argument.
    /// </summary>
    /// <param name="src">Original character string </param>
    /// <returns>Of the character byte array </returns>
    private static byte[] toUTF8Bytes(System.String src)
    {
        if (src == null || src.Length == 0)
        {
            return null;
        }
            
        UTF8Encoding utf8Coder = new UTF8Encoding();
        return utf8Coder.GetBytes(src);
    }

    /// <summary>
		/// utf8(Byte array) value of character
		/// Confirm the necessity of converting the characters
    /// </summary>
    /// <param name="utf8buffer"> utf8(Byte array) character </param>
    /// <returns> True Converted required,false No correction required </returns>
    private static bool escapeNeeded(byte[] utf8buffer)
    {
        for (int i = 0; i < utf8buffer.Length; i++)
        {
            char s = (char) (utf8buffer [i] & 0xff) ;
            if ( s < ESCAPE_NEEDED.Length 
                && ESCAPE_NEEDED[s] ) 
            {
                return true;
            } 
        }
        return false;
    }

    /// <summary>
    /// Escaped character to the character it.
    /// </summary>
    /// <param name="src"> Escaped character </param>
    /// <returns> Thereafter the character is escaped </returns>
    private static System.String fromEscapedUri(System.String src)
    {
        if (src == null || src.Length == 0)
        {
            return src;
        }

        StringBuilder result = new StringBuilder(src.Length);
        int srcLength = src.Length;
        for (int i = 0; i < srcLength; i++)
        {
            char c = src[i];
            if (c == '%')
            {
                // A '%' with fewer than two characters after it is dropped, and the text that
                // follows is kept.
                if (i <= src.Length - 3)
                {
                    char s1 = src[i + 1];
                    char s2 = src[i + 2];
                    if ((s1 >= '0' && s1 <= '9' 
                        || s1 >= 'a' && s1 <= 'f' 
                        || s1 >= 'A' && s1 <= 'F') 
                        &&
                        (s2 >= '0' && s2 <= '9' 
                        || s2 >= 'a' && s2 <= 'f' 
                        || s2 >= 'A' && s2 <= 'F') 
                        && s1 < 256 && s2 < 256)
                    {
                        char e = (char) (Convert.ToInt32(src.Substring(i + 1, (i + 3) - (i + 1)), 16));

                        result.Append(e);
                    }
                    else
                    {
                        // Illegal escapes are skipped.
                        continue;
                    }
                    i += 2;
                }
                else
                {
                    // Incomplete escapes are skipped.
                    continue;
                }
            }
            else
            {
                // Any char above 0xFF cannot be a single byte, so the input is returned unchanged.
                if (c > 0x0FF)
                {
                    // this should never happen, but we'll check for it just in case
                    return src;
                }
                result.Append(c);
            }
        }
        byte[] results = new byte[result.Length];
        int resultLength = result.Length;
        for (int i = 0; i < resultLength; i++)
        {
            // The chars are all single bytes here, so together they form the UTF-8 sequence that
            // is decoded below.
            results[i] = (byte) result[i];
        }
        UTF8Encoding utf8Coder = new UTF8Encoding();
        char[] chars = utf8Coder.GetChars(results);
        return new System.String(chars);
    }


    /// <summary>
    /// Character string One of methods that make a base as a URI.
    /// </summary>
    /// <param name="baseURI">The URI of that base </param>
    /// <param name="relativeURI"> The URI that you want to create by the relative relationship </param>
    /// <returns>For an absolute URI Conversion possible character string </returns>
    private System.String resolveAbsoluteURI(System.String baseURI, System.String relativeURI)
    {
        // A null from the helper becomes an empty string, so callers never get null back.
        System.String stringURI = Utils.toAbsoluteURLString(baseURI, relativeURI);
        if (stringURI == null)
        {
            // Return an empty string if the URI could not be resolved.
            stringURI = STR_EMPTY;
        }
        return stringURI;
    }

  } // End of class: XMLBaseResolver
}
