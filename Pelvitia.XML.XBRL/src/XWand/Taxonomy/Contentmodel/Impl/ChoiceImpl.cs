/*
 * Represents a choice model group: all of its behaviour comes from ModelGroupImpl, and it only
 * fixes the particle type and the group name to their choice values.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// 選択モデルグループクラス
    /// </summary>
    [Serializable]
    public sealed class ChoiceImpl: ModelGroupImpl, Choice, ModelGroup, Particle
    {
	//-------------------//
	// コンストラクタ    //
	//-------------------//
	/// <summary>
	/// 選択モデルグループクラスのコンストラクタ
	/// </summary>
	/// <param name="schema">所属するXMLスキーマ</param>
	public ChoiceImpl(XMLSchema schema) : base(schema)
	{
	}

	//---------------------//
	// プロパティアクセサ  //
	//---------------------//
	/// <summary>
	/// 要素種別を返します。
	/// </summary>
	/// <returns>ParticleEnumType要素種別、choice</returns>
	public override ParticleEnumType ParticleType
	{
	    get
	    {
		// The value is fixed, so every instance reports the choice particle type whatever its
		// contents.
		return ParticleEnumType.PARTICLE_TYPE_CHOICE;
	    }
	}

	/// <summary>
	/// モデルグループ名称を返します。
	/// </summary>
	/// <returns>choice</returns>
	public override String ModelGroupName
	{
	    get
	    {
		// Returns the shared choice word constant rather than building the name per instance.
		return XBRLWords_Fields.W_CHOICE;
	    }
	}
    }
}
