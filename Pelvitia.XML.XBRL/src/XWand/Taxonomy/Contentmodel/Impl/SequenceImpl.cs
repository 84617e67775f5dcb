using System;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// 順序モデルグループクラス
    /// </summary>
    [Serializable]
    public sealed class SequenceImpl: ModelGroupImpl, Sequence, ModelGroup, Particle
    {
	//-------------------//
	// コンストラクタ    //
	//-------------------//
	/// <summary>
	/// 順序モデルグループクラスのコンストラクタ
	/// </summary>
	/// <param name="schema">所属するXMLスキーマ</param>
	public SequenceImpl(XMLSchema schema) : base(schema)
	{
	}

	//---------------------//
	// プロパティアクセサ  //
	//---------------------//
	/// <summary>
	/// 要素種別を返します。
	/// </summary>
	/// <returns>ParticleEnumType要素種別、sequence</returns>
	public override ParticleEnumType ParticleType
	{
	    get
	    {
		// Fixed kind so callers can tell a sequence group apart from other particles without type
		// checks.
		return ParticleEnumType.PARTICLE_TYPE_SEQUENCE;
	    }
	}

	/// <summary>
	/// モデルグループ名称を返します。
	/// </summary>
	/// <returns>sequence</returns>
	public override String ModelGroupName
	{
	    get
	    {
		// The group name comes from the shared word table, so it always matches the schema keyword
		// used elsewhere.
		return XBRLWords_Fields.W_SEQUENCE;
	    }
	}
    }
}
