/*
 * Narrows the attribute check for items. An attribute whose namespace counts as empty is valid
 * only if its local name is in okLNSet, which holds only the id word; every other attribute goes
 * to the base check.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	[Serializable()]
	public abstract class ItemAttrListImpl : UserElemAttrListImpl
	{

		static readonly HashSetSupport okLNSet;

		public ItemAttrListImpl(ItemImpl item):base(item)
		{
		}

		public override bool isValidAttribute(String namespaceURI, String localName)
		{
			if (isEmpty(namespaceURI) && localName != null && !okLNSet.Contains(localName))
			{
				return false;
			}
			return base.isValidAttribute(namespaceURI, localName);
		}

		static ItemAttrListImpl()
		{
			okLNSet = new HashSetSupport();
			okLNSet.Add(XBRLWords_Fields.W_ID);
		}
	}
}
