using System;
using System.Collections;

using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// Implement of <code>XLinkDeclarationHashtable</code>.
	/// </summary>
	public sealed class XLinkDeclarationHashtableImpl : XLinkDeclarationHashtable
	{	
		/// <summary>
		/// Keys are XmlDocument instances compared by reference, so two documents with equal
		/// content get separate entries.
		/// </summary>
		private Hashtable impl;

		internal XLinkDeclarationHashtableImpl()
		{
			impl = new Hashtable(); 
		}

		/// <summary>
		/// Returns the XLink declaration list stored for the given document.
		/// </summary>
		/// <param name="owner">owner document</param>
		/// <returns>the declaration list, or null if owner is null or not stored</returns>
		public XLinkDeclarationList get(XmlDocument owner)
		{
			if(owner != null){
				return (XLinkDeclarationList)impl[owner];
			}else{
				return null;
			}
		}

		public int size()
		{
			return impl.Count;
		}

		public bool containsKey(XmlDocument owner)
		{
			if(null == owner)
			{
				return false;
			}
			return impl.ContainsKey(owner);
		}
   
		public IEnumerator keys()
		{
			return impl.Keys.GetEnumerator();
		}
   
		public IEnumerator elements()
		{
			return impl.Values.GetEnumerator();
		}
   

		public XLinkDeclarationList put(XmlDocument owner, XLinkDeclarationList xLinkDeclList)
		{
			// Unlike get and containsKey, a null owner is not screened here, and
			// Hashtable.Contains throws ArgumentNullException for it.
			if(impl.Contains(owner))
			{
				XLinkDeclarationList ret = (XLinkDeclarationList)impl[owner];
				impl[owner] = xLinkDeclList;
				// Returns the replaced list; a null return can mean no earlier entry or a stored
				// null list.
				return ret;
			}
			else
			{
				impl.Add(owner,xLinkDeclList);
				return null;
			}
		}
	}
}
