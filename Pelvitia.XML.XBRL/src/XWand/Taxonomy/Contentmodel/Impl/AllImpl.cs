/*
 * Represents an all model group; reporting PARTICLE_TYPE_ALL makes ModelGroupImpl accept only
 * element refs or declarations as children and makes ParticleImpl restrict MinOccurs and
 * MaxOccurs.
 */
using System;
using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{

/// <summary> 
/// This class represents the all group.
/// </summary>
[Serializable()]
public sealed class AllImpl : ModelGroupImpl, All
{
	public override ParticleEnumType ParticleType
	{
		get
		{
			return ParticleEnumType.PARTICLE_TYPE_ALL;
		}
	}
	public override string ModelGroupName
	{
		get
		{
			return XBRLWords_Fields.W_ALL;
		}
	}

	public AllImpl(XMLSchema schema): base(schema)
	{
	}
}

}
