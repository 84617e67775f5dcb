/*
 * Linkbase reference properties for user-defined roles.
 */
using System;

using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class UserLinkbaseRefPropsImpl : LinkbaseRefPropsBaseImpl
	{
		public UserLinkbaseRefPropsImpl(
					XBRLValidator validator, XBRLDataProperties xdProps)
			: base(validator, xdProps)
		{
		}

		/// <summary>
		/// A role is stored only when LinkbaseUtils maps it to no known link type. Any other role
		/// is ignored without error, and the previous role stays.
		/// </summary>
		public override string Role
		{
			set
			{
				string role = value;

				if(LinkbaseUtils.getLinkType(role)
						== LinkType.LINK_TYPE_UNSPECIFIED)
					base.Role = role;
			}
			get
			{
				return base.Role;
			}
		}
	}
}
