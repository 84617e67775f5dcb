/*
 * Read-only wrapper that forwards user-locator name, attribute and namespace-prefix queries to the
 * wrapped OrgLocator, cast to UserLocator.
 */
using System;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;

namespace Pelvitia.XML.XBRL.XWand.User.wrapper
{
	/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserLocator" />
	[Serializable()]
	public sealed class IsolatedUserLocatorWrapper :  IsolatedLocatorWrapper, UserLocator
	{
		public String LocalName 
		{ 
			get 
			{
				return ((UserLocator) OrgLocator).LocalName;
			}
		}
		public String NamespaceURI 
		{ 
			get 
			{
				return ((UserLocator) OrgLocator).NamespaceURI;
			}
		}
		public UserAttrList UserAttrs 
		{ 
			get 
			{
				return ((UserLocator) OrgLocator).UserAttrs;
			}
		}

		public IsolatedUserLocatorWrapper(IsolatedLinkInformationWrapper wrpLinkInfo)
			: base(wrpLinkInfo)
		{
		}

		/// <seealso cref="Pelvitia.XML.XBRL.XWand.User.UserLocator.setName(String, String)" />
		public void setName(String namespaceURI, String localName)
		{
			// Renaming through the wrapper always throws, so the wrapped locator can be read but
			// not renamed.
			throw new System.NotSupportedException();
		}
		
		#region Fields
		public NamespacePrefixMap NamespacePrefixMap
		{ 
			get 
			{
				return ((UserLocator) OrgLocator).NamespacePrefixMap;
			} 
		}
		#endregion
	};
}
