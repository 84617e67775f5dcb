using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common.Impl;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// 属性集合実装クラス
    /// </summary>
    [Serializable]
    public sealed class AttrDeclListImpl: AttrDeclList
    {
	/// <summary>
	/// 属性情報のリスト
	/// </summary>
	private ArrayList list;

	/// <summary>
	/// 属性情報の初期リスト
	/// </summary>
	internal int m_cap;


	//-------------------//
	// コンストラクタ    //
	//-------------------//
	/// <summary>
	/// 属性情報集合実装クラスのコンストラクタ
	/// </summary>
	public AttrDeclListImpl() : this(4)
	{
	}

	/// <summary>
	/// 属性情報集合実装クラスのコンストラクタ
	/// </summary>
	/// <param name="cap">初期リストサイズ</param>
	public AttrDeclListImpl(int cap)
	{
	    // The backing list is not created here; it stays null until the first add, so an empty
	    // list costs no ArrayList and every reader must treat null as empty.
	    this.m_cap = cap;
	}

	//---------------------//
	// メソッドの実装      //
	//---------------------//
	/// <summary>
	/// リストから属性情報インスタンスを取得します。
	/// </summary>
	/// <param name="index">取得位置</param>
	/// <returns>AttrDecl属性情報インスタンス</returns>
	/// <exception cref="System.ArgumentOutOfRangeException">インデックスが0未満またはコレクション数以上であるとき</exception>
	public AttrDecl get(int index)
	{
	    // A list that was never added to has no storage, so any index is out of range; this
	    // matches what ArrayList would throw for an empty list.
	    if (list == null) {
		throw new System.ArgumentOutOfRangeException();
	    }
	    // The cast assumes only AttrDecl instances were stored, which holds because both add
	    // overloads take AttrDecl.
	    return (AttrDecl)list[index];
	}

	/// <summary>
	/// このコレクションの属性情報数を返します。
	/// </summary>
	/// <returns>属性情報数</returns>
	public int size()
	{
	    if (list == null) {
		return 0;
	    }
	    return list.Count;
	}

	/// <summary>
	/// リスト内に指定された要素があるか検査します。
	/// <para>等しい場合(Object.Equals)は同一要素とみなします。</para>
	/// </summary>
	/// <param name="ld">AttrDecl属性情報インスタンス</param>
	/// <returns>検査を実行した結果、要素がリスト内にあるときはtrue、ない時はfalse</returns>
	public bool contains(AttrDecl ld)
	{
	    if (list == null) {
		return false;
	    }
	    return list.Contains(ld);
	}

	/// <summary>
	/// 此のリストの属性情報インスタンスをリスト末尾に追加します。
	/// </summary>
	/// <param name="ld">AttrDecl属性情報</param>
	/// <returns>このメソッドは常にtrueを返します。</returns>
	public bool add(AttrDecl ld)
	{
	    if (list == null) {
		// Storage is allocated lazily with the capacity given at construction, four by default.
		list = new ArrayList(m_cap);
	    }
	    // ArrayList.Add returns the new index, which is never negative, so this always yields
	    // true.
	    return (list.Add(ld) >= 0);
	}

	/// <summary>
	/// 此のリストの属性情報インスタンスを指定位置に挿入します。
	/// </summary>
	/// <param name="index">追加位置</param>
	/// <param name="ld">AttrDecl属性情報</param>
	/// <exception cref="System.ArgumentOutOfRangeException">インデックスが0未満又はコレクション数より大きい場合</exception>
	public void add(int index, AttrDecl ld)
	{
	    if (list == null) {
		list = new ArrayList(m_cap);
	    }
	    // Inserting at index 0 into a fresh list is valid; any other index on an empty list throws
	    // ArgumentOutOfRangeException.
	    list.Insert(index, ld);
	}

	/// <summary>
	/// 此のリスト内の指定された属性情報インスタンスを削除 します。
	/// <para>等しい場合(Object.Equals)は同一要素とみなします。</para>
	/// </summary>
	/// <param name="ld">AttrDecl属性情報インスタンス</param>
	/// <returns>削除を実行した結果、リスト内に要素が見つかったときはtrue、見つからないときはfalse</returns>
	public bool remove(AttrDecl ld)
	{
	    if (list == null) {
		return false;
	    }
	    // Removal goes through CollectionsManager rather than ArrayList.Remove so that a
	    // found-or-not result can be returned.
	    return CollectionsManager.Remove(list, ld);
	}

	/// <summary>
	/// このリスト内に指定した要素の先頭から最初の出現位置のインデックスを返します。
	/// <para>指定された要素がこの Listに存在しない場合、戻り値は –1 です。</para>
	/// </summary>
	/// <param name="ld">AttrDecl属性情報インスタンス</param>
	/// <returns>要素が見つからない時は –1 、それ以外は 0 以上の整数</returns>
	public int indexOf(AttrDecl ld)
	{
	    if (list == null) {
		return -1;
	    }
	    return list.IndexOf(ld);
	}

	/// <summary>
	/// このリストの文字列表現を生成します。
	/// </summary>
	/// <returns>このリストの文字列表現</returns>
	public override string ToString()
	{
	    if (list == null) {
		// Before the first add there is no list to describe, so the object's default text is used.
		return base.ToString();
	    }
	    return list.ToString();
	}
    }
}
