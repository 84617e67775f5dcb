using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A reference (xs:group ref="...") to a global model group inside a content model.
	/// </summary>
	[Serializable]
	public sealed class GroupRefImpl : ParticleImpl, GroupRef
	{
		private GroupDecl m_groupDecl;

		public GroupRefImpl(XMLSchema schema) : base(schema)
		{
		}

		public override ParticleEnumType ParticleType
		{
			get { return ParticleEnumType.PARTICLE_TYPE_GROUP_REF; }
		}

		/// <summary>
		/// The model group declaration referred to, of a schema of the same taxonomy set.
		/// </summary>
		public GroupDecl GroupDecl
		{
			get { return m_groupDecl; }
			set
			{
				if (value != null && value.OwnerXMLSchema.OwnerTaxonomySet != OwnerXMLSchema.OwnerTaxonomySet)
					throw new XBRLDataException(4138);
				if (m_groupDecl != value)
					setModified(true);
				m_groupDecl = value;
			}
		}
	}
}
