/*
 * Holds a reference from an XML schema to an attribute group declaration and tracks whether the
 * reference has been edited. Assigning a different declaration object marks the reference
 * modified. Marking it modified also marks the owning schema through XMLSchemaUtils, except while
 * the owning taxonomy set is loading. isModified reports true only when both the owning taxonomy
 * set and this reference report a change. Both status methods cast the schema's owner taxonomy set
 * to TaxonomySetImpl, so the schema given at construction must have one.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// 属性グループ参照クラス
    /// </summary>
    [Serializable]
    public sealed class AttrGroupRefImpl: AttrGroupRef, ModificationStatus
    {
	/// <summary>
	/// 所属するXMLスキーマ
	/// </summary>
	private XMLSchema m_schema;

	/// <summary>
	/// 所属するXMLスキーマを返します。
	/// </summary>
	public XMLSchema OwnerXMLSchema
	{
	    get
	    {
		return m_schema;
	    }
	}

	/// <summary>
	/// 編集ステータス
	/// </summary>
	private bool m_modified;

	/// <summary>
	/// 属性グループ宣言
	/// </summary>
	private AttrGroupDecl m_attrGroup;


	//-------------------//
	// コンストラクタ    //
	//-------------------//
	/// <summary>
	/// 属性グループ参照クラスのコンストラクタ
	/// </summary>
	/// <param name="schema">所属するXMLスキーマ</param>
	public AttrGroupRefImpl(XMLSchema schema)
	{
	    m_schema = schema;
	    m_modified = false;
	}

	//---------------------//
	// プロパティアクセサ  //
	//---------------------//
	/// <summary>
	/// 属性グループ宣言プロパティ
	/// </summary>
	public AttrGroupDecl AttrGroupDecl
	{
	    get {
		return m_attrGroup;
	    }

	    set {
		AttrGroupDecl attrGroup = value;

		// This compares references, not Equals, so an equal but distinct declaration still counts
		// as a change, while reassigning the same object does not.
		if ((object)m_attrGroup != (object)attrGroup) {
		    setModified(true);
		}
		m_attrGroup = attrGroup;
	    }
	}

	//---------------------//
	// メソッドの実装      //
	//---------------------//
	/// <summary>
	/// スキーマ要素の編集ステータスを返します。
	/// </summary>
	/// <returns>編集ステータス</returns>
	public bool isModified()
	{
	    return isModified(null);
	}

	/// <summary>
	/// 保持するスキーマ要素の編集ステータスを返します。
	/// </summary>
	/// <param name="procSet">編集処理セット</param>
	/// <returns>編集ステータス</returns>
	public bool isModified(SetSupport procSet)
	{
	    XMLSchema owner = OwnerXMLSchema;
	    TaxonomySetImpl txSetImpl =
		(TaxonomySetImpl)owner.OwnerTaxonomySet;

	    if ( ! txSetImpl.isModified(procSet)) {
		return false;
	    }
	    if (m_modified) {
		return true;
	    }
	    return false;
	}

	/// <summary>
	/// 編集ステータス（コメント・インデント以外の変更がされたらtrue）
	/// </summary>
	/// <param name="modified">編集ステータス</param>
	public void setModified(bool modified)
	{
	    setModified(modified, null);
	}

	/// <summary>
	/// 編集ステータス（コメント・インデント以外の変更がされたらtrue）
	/// </summary>
	/// <param name="modified">編集ステータス</param>
	/// <param name="procSet">編集処理セット</param>
	public void setModified(bool modified, SetSupport procSet)
	{
	    // Returns early when the status is unchanged, so the taxonomy set and schema are not
	    // touched; for example, setModified(false) on a new instance does nothing.
	    if (modified == m_modified) {
		return;
	    }
	    XMLSchema owner = OwnerXMLSchema;
	    TaxonomySetImpl txSetImpl =
		(TaxonomySetImpl)owner.OwnerTaxonomySet;
	    // Changes made during loading leave the flag as it was, so loaded content starts out
	    // unmodified.
	    if (txSetImpl.isLoading()) {
		return;
	    }
	    m_modified = modified;
	    // Only a true status is passed on to the schema, so clearing this flag leaves the schema's
	    // own status unchanged.
	    if (modified) {
		XMLSchemaUtils.setModified(owner, true, procSet);
	    }
	}
    }
}
