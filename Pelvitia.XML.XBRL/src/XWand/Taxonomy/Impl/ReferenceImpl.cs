/*
 * Keeps a reference's parts in one PartListImpl made with the object and never replaced; Parts
 * hands out that live list, and the add, insert and remove methods edit it in place.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A reference resource: an ordered list of parts (the child elements of link:reference).
	/// </summary>
	[Serializable]
	public sealed class ReferenceImpl : ResourceImpl, Reference
	{
		private readonly PartListImpl m_parts = new PartListImpl();
		private readonly TaxonomySet m_taxonomySet;

		public ReferenceImpl(TaxonomySet taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps) : base(validator, xdProps)
		{
			m_taxonomySet = taxonomySet;
		}

		public override ResourceEnumType ResourceType
		{
			get { return ResourceEnumType.RESOURCE_TYPE_REFERENCE; }
		}

		public PartList Parts
		{
			get { return m_parts; }
		}

		public void addPart(Part part)
		{
			if (part == null)
				throw new NullReferenceException();
			m_parts.add(part);
		}

		public void insertPart(Part part, Part ref_Renamed)
		{
			if (part == null)
				throw new NullReferenceException();
			// A null or unknown ref gives index -1, so the part goes to the end; with parts [a,
			// b], inserting c before b gives index 1 and [a, c, b], while before an unknown x
			// gives [a, b, c].
			int index = ref_Renamed != null ? m_parts.indexOf(ref_Renamed) : -1;
			if (index < 0)
				m_parts.add(part);
			else
				m_parts.add(index, part);
		}

		public bool removePart(Part part)
		{
			return m_parts.remove(part);
		}
	}
}
