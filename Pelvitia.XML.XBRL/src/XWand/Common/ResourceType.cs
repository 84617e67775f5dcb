/*
 * Republishes the XHTML namespace URI from the shared namespace table, both as a static field and
 * through an instance property of a sealed class that returns the same string.
 */
using System;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Common
{
    [Guid("73899FFF-43D3-4453-9671-6B3803F6BD09")]
	public struct Resource_Fields
	{
		/// <summary>
		/// XHTML namespace URI
		/// 
		/// 2006/01/27
		/// </summary>
		public static readonly System.String XHTML_NS_URI = XBRLNamespaceURIs_Fields.XHTML_NS_URI;
	}

    [Guid("B9803CE9-7662-4c74-BE6E-91113E8F6D1D")]
    public sealed class ResourceType
    {
        public string XHTML_NS_URI 
        {
            get { return Resource_Fields.XHTML_NS_URI;}
        }
    }
}
