using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A reference (xs:element ref="...") to a global element declaration inside a content model.
	/// </summary>
	[Serializable]
	public sealed class ElementRefImpl : ParticleImpl, ElementRef
	{
		private Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl m_elemDecl;

		public ElementRefImpl(XMLSchema schema) : base(schema)
		{
		}

		public override ParticleEnumType ParticleType
		{
			get { return ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF; }
		}

		/// <summary>
		/// The declaration referred to. It must be a global declaration of a schema of the same
		/// taxonomy set.
		/// </summary>
		public Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl ElementDecl
		{
			get { return m_elemDecl; }
			set
			{
				if (value != null && value.OwnerXMLSchema.OwnerTaxonomySet != OwnerXMLSchema.OwnerTaxonomySet)
					throw new XBRLDataException(4138);
				if (m_elemDecl != value)
					setModified(true);
				m_elemDecl = value;
			}
		}

		public override string ToString()
		{
			return m_elemDecl != null ? "ref " + m_elemDecl.Name : base.ToString();
		}
	}
}
