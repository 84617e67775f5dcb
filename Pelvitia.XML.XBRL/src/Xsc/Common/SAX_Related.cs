/*
 * Declares an exception interface that exposes a wrapped inner exception. Also holds a struct of
 * string constants for the standard namespace URIs of XML, XLink, XHTML, XML Schema and XML Schema
 * instance, so callers compare against one shared spelling.
 */
using System;

namespace Pelvitia.XML.XBRL.Xsc.Common
{
	/// <remarks>
	/// Error interface for exceptions that may contain another exception.
	/// </remarks>
    public interface NestedException
    {
        System.Exception Exception { get; }

    }

    /// <remarks>XMLに関する定数</remarks>
    public struct URIConst
    {
        public const String W3C_XML_1998_URI = "http://www.w3.org/XML/1998/namespace";
        public const String W3C_1999_XLINK_URI = "http://www.w3.org/1999/xlink";
        public const String W3C_1999_XHTML_URI = "http://www.w3.org/1999/xhtml";
        public const String W3C_2001_XMLSCHEMA_URI = "http://www.w3.org/2001/XMLSchema";
        public const String W3C_2001_XMLSCHEMA_INSTANCE_URI = "http://www.w3.org/2001/XMLSchema-instance";
    }
}
