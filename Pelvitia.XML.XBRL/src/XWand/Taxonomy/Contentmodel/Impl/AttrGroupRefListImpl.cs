using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common.Impl;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// 属性グループ参照集合実装クラス
    /// </summary>
    [Serializable]
    public sealed class AttrGroupRefListImpl: AttrGroupRefList
    {
	/// <summary>
	/// 属性グループ参照情報のリスト
	/// </summary>
	private ArrayList list;

	/// <summary>
	/// 属性グループ参照情報の初期リスト
	/// </summary>
	internal int m_cap;


	//-------------------//
	// コンストラクタ    //
	//-------------------//
	/// <summary>
	/// 属性グループ参照情報集合実装クラスのコンストラクタ
	/// </summary>
	public AttrGroupRefListImpl() : this(4)
	{
	}

	/// <summary>
	/// 属性グループ参照情報集合実装クラスのコンストラクタ
	/// </summary>
	/// <param name="cap">初期リストサイズ</param>
	public AttrGroupRefListImpl(int cap)
	{
	    // The backing list is created on first add, not here; until then size is 0, contains is
	    // false and indexOf is -1.
	    this.m_cap = cap;
	}

	//---------------------//
	// メソッドの実装      //
	//---------------------//
	/// <summary>
	/// リストから属性グループ参照情報インスタンスを取得します。
	/// </summary>
	/// <param name="index">取得位置</param>
	/// <returns>AttrGroupRef属性グループ参照情報インスタンス</returns>
	/// <exception cref="System.ArgumentOutOfRangeException">インデックスが0未満またはコレクション数以上であるとき</exception>
	public AttrGroupRef get(int index)
	{
	    if (list == null) {
		// With no storage yet, every index is out of range, the same outcome ArrayList gives for
		// an empty list.
		throw new System.ArgumentOutOfRangeException();
	    }
	    // The cast is sound because the add overloads accept only AttrGroupRef.
	    return (AttrGroupRef)list[index];
	}

	/// <summary>
	/// このコレクションの属性グループ参照情報数を返します。
	/// </summary>
	/// <returns>属性グループ参照情報数</returns>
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
	/// <param name="ld">AttrGroupRef属性グループ参照情報インスタンス</param>
	/// <returns>検査を実行した結果、要素がリスト内にあるときはtrue、ない時はfalse</returns>
	public bool contains(AttrGroupRef ld)
	{
	    if (list == null) {
		return false;
	    }
	    return list.Contains(ld);
	}

	/// <summary>
	/// 此のリストの属性グループ参照情報インスタンスをリスト末尾に追加します。
	/// </summary>
	/// <param name="ld">AttrGroupRef属性グループ参照情報</param>
	/// <returns>このメソッドは常にtrueを返します。</returns>
	public bool add(AttrGroupRef ld)
	{
	    if (list == null) {
		// Lazy allocation uses the constructor capacity, four unless another value was passed.
		list = new ArrayList(m_cap);
	    }
	    // ArrayList.Add returns the non-negative index of the new item, so the result is always
	    // true.
	    return (list.Add(ld) >= 0);
	}

	/// <summary>
	/// 此のリストの属性グループ参照情報インスタンスを指定位置に挿入します。
	/// </summary>
	/// <param name="index">追加位置</param>
	/// <param name="ld">AttrGroupRef属性グループ参照情報</param>
	/// <exception cref="System.ArgumentOutOfRangeException">インデックスが0未満又はコレクション数より大きい場合</exception>
	public void add(int index, AttrGroupRef ld)
	{
	    if (list == null) {
		list = new ArrayList(m_cap);
	    }
	    // On a fresh list only index 0 is accepted; any other index throws
	    // ArgumentOutOfRangeException.
	    list.Insert(index, ld);
	}

	/// <summary>
	/// 此のリスト内の指定された属性グループ参照情報インスタンスを削除 します。
	/// <para>等しい場合(Object.Equals)は同一要素とみなします。</para>
	/// </summary>
	/// <param name="ld">AttrGroupRef属性グループ参照情報インスタンス</param>
	/// <returns>削除を実行した結果、リスト内に要素が見つかったときはtrue、見つからないときはfalse</returns>
	public bool remove(AttrGroupRef ld)
	{
	    if (list == null) {
		return false;
	    }
	    // CollectionsManager.Remove is used so the caller learns whether an element was found.
	    return CollectionsManager.Remove(list, ld);
	}

	/// <summary>
	/// このリスト内に指定した要素の先頭から最初の出現位置のインデックスを返します。
	/// <para>指定された要素がこの Listに存在しない場合、戻り値は –1 です。</para>
	/// </summary>
	/// <param name="ld">AttrGroupRef属性グループ参照情報インスタンス</param>
	/// <returns>要素が見つからない時は –1 、それ以外は 0 以上の整数</returns>
	public int indexOf(AttrGroupRef ld)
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
		// Falls back to the default object text while no element has ever been added.
		return base.ToString();
	    }
	    return list.ToString();
	}
    }
}
