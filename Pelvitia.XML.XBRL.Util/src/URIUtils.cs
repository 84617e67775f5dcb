using System;
using System.Net;
using System.Diagnostics;
using System.IO;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.Util {
    //=========================================================================
    /// 
    /// This is a collection of URI utility methods.
    /// 
    //=========================================================================
    public abstract class URIUtils
    {
        //---------------------------------------------------------------------
        // Convert a relative URI string to absolute form, 
        // and remove '//' '.' and '..' 
        /// @param relativePath a relative URI string
        //---------------------------------------------------------------------
        public static String toAbsoluteURLString(String url)
        {
            // Every method in this class passes its arguments to Utils unchanged, so null, empty
            // and malformed input behave exactly as Utils defines them.
            return Utils.toAbsoluteURLString(url);
        }
        
        //---------------------------------------------------------------------
        // Convert a relative URI string to absolute form, 
        // and remove '//' '.' and '..' 
        /// @param relativePath a relative URI string
        //---------------------------------------------------------------------
        public static String toAbsoluteURLString(string path1, string path2)
        {
            // This overload resolves path2 against path1 in Utils; the order of the arguments
            // matters.
            return Utils.toAbsoluteURLString(path1, path2);
        }
        
        //---------------------------------------------------------------------
        /// Converts a relative escaped URI string to absolute form. 
        /// '//' is modified to 'http://'
        /// e.g. //MyServer/xxx/yyy.html -> http://MyServer/xxx/yyy.html
        /// @param path url string
        //---------------------------------------------------------------------
        public static string fixFileURL(string url)
        {
            // fixFileURL and fixFileURI are separate Utils entry points; one cannot stand in for
            // the other.
            return Utils.fixFileURL(url);
        }
        
        //---------------------------------------------------------------------
        /// Convert a relative URI string to absolute form, 
        /// and remove '//' '.' and '..' 
        /// @param uri URI string
        //---------------------------------------------------------------------
        public static String toAbsoluteURIString(String baseURI, String relativeURI)
        {
            // baseURI comes first and relativeURI second, matching the Utils signature.
            return Utils.toAbsoluteURIString(baseURI, relativeURI);
        }
        
        //---------------------------------------------------------------------
        /// Convert a relative URI string to absolute form, 
        /// and remove '//' '.' and '..' 
        /// @param relativePath a relative URI string
        //---------------------------------------------------------------------
        public static string toAbsoluteURIString(string path)
        {
            return Utils.toAbsoluteURIString(path);
        }
        
        //---------------------------------------------------------------------
        /// Converts a relative escaped URI string to absolute form. 
        /// '//' is modified to 'http://'
        /// e.g. //MyServer/xxx/yyy.html -> http://MyServer/xxx/yyy.html
        /// @param path url string
        //---------------------------------------------------------------------
        public static String fixFileURI(String uri)
        {
            return Utils.fixFileURI(uri);
        }
        
        //---------------------------------------------------------------------
        /// Convert an absolute URL string into relative form, 
        /// under the condition of from the path1 to path2
        /// @param real path (not URI)
        /// @return relative URL string
        //---------------------------------------------------------------------
        public static String toEscapedRelativeURLString(String path1, String path2)
        {
            // The direction is from path1 to path2, so swapping the arguments gives a different
            // relative string.
            return Utils.toEscapedRelativeURLString(path1, path2);
        }
        
        //---------------------------------------------------------------------
        /// Convert an absolute URI string into relative form, 
        /// under the condition of from the path1 to path2
        /// @param path1 absolute URI
        /// @param path2 absolute URI
        /// @return relative URI string
        //---------------------------------------------------------------------
        public static String toEscapedRelativeURIString(String path1, String path2)
        {
            // Both arguments are passed as absolute URIs; the result is the escaped relative form
            // from path1 to path2.
            return Utils.toEscapedRelativeURIString(path1, path2);
        }
        
        //---------------------------------------------------------------------
        /// Return a filename string from a path string.
        /// "http://a/b/c/d.html" -> "d.html"
        /// "http://a/" -> ""
        /// @param path path string
        //---------------------------------------------------------------------
        public static String getFileName(String path)
        {
            return Utils.getFileName(path);
        }

        //---------------------------------------------------------------------
        /// escape string as an uri
        /// UTF-8 encoding
        //---------------------------------------------------------------------
        public static String toEscapedURIString(String uri)
        {
            return Utils.toEscapedURIString(uri);
        }
        
        //---------------------------------------------------------------------
        /// escape string as an absolute uri
        /// UTF-8 encoding
        //---------------------------------------------------------------------
        public static String toEscapedAbsoluteURIString(String uri)
        {
            // Escaping here uses UTF-8, as with toEscapedURIString.
            return Utils.toEscapedAbsoluteURIString(uri);
        }
        
        //---------------------------------------------------------------------
        /// Conver to Unescaped absolute uri string
        //---------------------------------------------------------------------
        public static String toUnescapedAbsoluteURIString(String uri)
        {
            // The address is made absolute first and unescaped afterwards. It goes through the URL
            // form of the absolute conversion, not the URI form.
            return toUnescapedURIString(toAbsoluteURLString(uri));
        }
        
        //---------------------------------------------------------------------
        /// Conver to Unescaped uri string
        //---------------------------------------------------------------------
        public static String toUnescapedURIString(String escapedURI)
        {
            return Utils.toUnescapedURIString(escapedURI);
        }
        
        //---------------------------------------------------------------------
        /// Determin if two URIs are same or not.
        //---------------------------------------------------------------------
        public static Boolean isSameURL(String uri1, String uri2)
        {
            // Whether escaping, case or relative parts count as differences is decided by Utils;
            // this only forwards the two strings.
            return Utils.isSameURL(uri1, uri2);
        }

        //---------------------------------------------
        /// Process only Http and File URL.
        //---------------------------------------------
        public static Stream openStreamGZIP(System.Uri url)
        {
            // WebRequest.Create picks the request type from the URI scheme, so both http and file
            // addresses work, and an unsupported scheme throws NotSupportedException. Nothing here
            // decompresses GZIP data.
            WebRequest req = WebRequest.Create(url);
            // The response is not kept, so the caller must close the returned stream to release
            // the response. Network or file errors from GetResponse reach the caller as
            // exceptions.
            return req.GetResponse().GetResponseStream();
        }
    }
}
