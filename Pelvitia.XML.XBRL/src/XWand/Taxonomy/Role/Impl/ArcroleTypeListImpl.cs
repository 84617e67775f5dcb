using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// ArcroleTypeListインターフェースの実装クラス。
	/// </summary>
	[Serializable]
	public sealed class ArcroleTypeListImpl : ArcroleTypeList
	{
		private ArrayList list;

		/// <summary>リストを初期化する（初期値は指定）。</summary>
		/// <param name="initialCapacity"> 初期値</param>
		public ArcroleTypeListImpl(int initialCapacity)
		{
			this.list = new ArrayList(initialCapacity);
		}

		/// <summary>リストを初期化する（Collection型で指定）。</summary>
		/// <param name="c"> 初期化に使用するコレクション</param>
		public ArcroleTypeListImpl(ICollection c)
		{
			this.list = new ArrayList(c);
		}

		/// <summary>リストを初期化する（初期値デフォルト）。</summary>
		public ArcroleTypeListImpl()
		{
			this.list = new ArrayList();
		}

		/// <summary>
		/// リストの指定位置の要素を返す
		/// </summary>
		/// <param name="index"> インデックス</param>
		/// <returns> 指定位置にある要素</returns>
		public ArcroleType get(int index)
		{
			return (ArcroleType)this.list[index];
		}

		/// <summary>
		/// リストのサイズを返す
		/// </summary>
		/// <returns> 保持している要素数</returns>
		public int size()
		{
			return this.list.Count;
		}

		/// <summary>
		/// リストに指定した要素が含まれているかどうかをチェックする
		/// </summary>
		/// <param name="ld"> チェック対象のオブジェクト</param>
		/// <returns> 含まれていればtrue、なければfalse</returns>
		public bool contains(ArcroleType ld)
		{
			return this.list.Contains(ld);
		}

		/// <summary>
		/// 等価な要素がすでに保持されているかどうかを返す
		/// </summary>
		/// <param name="ld"> 判定対象のArcroleType</param>
		/// <returns> 等価な要素が保持されている場合は、true。そうでない場合は、false。</returns>
		public bool s_contains(ArcroleType ld)
		{
			return s_contains(ld, null);
		}

		/// <summary>
		/// 等価な要素がすでに保持されているかどうかを返す
		/// </summary>
		/// <param name="ld">等価かどうか判定する要素</param>
		/// <param name="excludeArcroleType">除外するArcroleType</param>
		/// <returns>等価な要素がすでに保持されているかどうか</returns>
		public bool s_contains(ArcroleType ld, ArcroleType excludeArcroleType)
		{
			// Equality here is content equality through s_equals, not identity; excludeArcroleType
			// lets an element be compared against the others without matching itself.
			int i, n;

			n = list.Count;
			for (i = 0; i < n; i++)
			{
				ArcroleTypeInt o = (ArcroleTypeInt)list[i];
				// 引数の除外する対象となる要素と同じインスタンス時は除外する
				if (o == excludeArcroleType)
				{
					continue;
				}
				// 等価かどうか判定する
				if (o.s_equals(ld))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// リストの最後に指定した要素を追加する
		/// </summary>
		/// <param name="ld"> 追加する要素</param>
		/// <returns> result (常に true)</returns>
		public bool add(ArcroleType ld)
		{
			// Adding increments the role type's reference count; ArrayList.Add returns a
			// non-negative index, so this always yields true.
			return (this.list.Add(((ArcroleTypeInt)ld).addReferenceCount()) >= 0);
		}

		/// <summary>
		/// リストの指定位置に指定した要素を追加する
		/// </summary>
		/// <param name="index"> 追加する位置</param>
		/// <param name="ld"> 追加する要素</param>
		public void add(int index, ArcroleType ld)
		{
			this.list.Insert(index, ((ArcroleTypeInt)ld).addReferenceCount());
		}

		/// <summary>
		/// リストから指定した要素を削除する
		/// </summary>
		/// <param name="ld"> 削除する要素</param>
		/// <returns> 削除の結果</returns>
		public bool remove(ArcroleType ld)
		{
			// The count is reduced even when the element is not in the list, so only remove items
			// that were added through this list.
			return CollectionsManager.Remove(this.list, ((ArcroleTypeInt)ld).reduceReferenceCount());
		}

		/// <summary>
		/// リスト中での指定した要素の位置を返す
		/// </summary>
		/// <param name="ld"> 調べる要素</param>
		/// <returns> 位置（含まれていない場合 -1）</returns>
		public int indexOf(ArcroleType ld)
		{
			return this.list.IndexOf(ld);
		}

		/// <summary>
		/// 内部リストの文字列表現を返す
		/// </summary>
		public override string ToString()
		{
			return this.list.ToString();
		}
	}
}
