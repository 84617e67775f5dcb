/*
 * Holds XLink declarations in the order added; add keeps duplicates, and contains tests for them
 * separately.
 */
using System.Collections;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	public sealed class XLinkDeclarationListImpl : XLinkDeclarationList
	{
		private ArrayList impl = new ArrayList();

		public int Length
		{
			get { return impl.Count; }
		}

		public XLinkDeclaration item(int index)
		{
			return (XLinkDeclaration)impl[index];
		}

		internal void add(XLinkDeclaration decl)
		{
			impl.Add(decl);
		}

		/// <summary>
		/// Whether a declaration of the same element is in the list.
		/// </summary>
		internal bool contains(XLinkDeclaration decl)
		{
			for (int i = 0; i < impl.Count; i++)
			{
				// == on XmlNode compares references, so two declaration objects built from the
				// same element count as a match.
				if (((XLinkDeclaration)impl[i]).Definition == decl.Definition)
				{
					return true;
				}
			}
			return false;
		}
	}
}
