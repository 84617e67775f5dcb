/*
 * Two filters select instance elements: one keeps elements whose ElementType equals a stored type,
 * the other keeps only user elements whose declaration is the very reference it was given.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	/// <summary>Accepts the instance elements of one element type.</summary>
	[Serializable]
	public sealed class ElementTypeFilter : InstanceElementFilter
	{
		private InstanceElementType m_elemType;

		public ElementTypeFilter(InstanceElementType elemType)
		{
			m_elemType = elemType;
		}

		public bool accept(InstanceElement insElem)
		{
			return insElem.ElementType == m_elemType;
		}
	}

	/// <summary>Accepts the facts declared by one element declaration.</summary>
	[Serializable]
	public sealed class ElementDeclFilter : InstanceElementFilter
	{
		private Taxonomy.ElementDecl m_elemDecl;

		public ElementDeclFilter(Taxonomy.ElementDecl elemDecl)
		{
			m_elemDecl = elemDecl;
		}

		public bool accept(InstanceElement insElem)
		{
			// The type test runs first, so a non-UserElement is rejected before the cast.
			return insElem is UserElement && ((UserElement)insElem).ElementDecl == m_elemDecl;
		}
	}
}
