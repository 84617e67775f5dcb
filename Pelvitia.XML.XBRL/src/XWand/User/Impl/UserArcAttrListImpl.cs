/*
 * Attribute list for user-defined arcs, bound to its owning arc, whose isValidAttribute defers to
 * the base class's internal check isValidAttribute_int.
 */
using System;

using Pelvitia.XML.XBRL.XWand.Common.Impl;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	[Serializable]
	public sealed class UserArcAttrListImpl : ArcAttrListImpl
	{
		public UserArcAttrListImpl(UserArcImpl arc)
			: base(arc)
		{
		}

		public override bool isValidAttribute(string namespaceURI, string localName)
		{
			return isValidAttribute_int(namespaceURI, localName);
		}
	}
}
