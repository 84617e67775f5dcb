using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// RoleTypeListインターフェースの実装クラス。
	/// </summary>
	[Serializable]
	public sealed class RoleTypeListImpl : RoleTypeList
	{
		private ArrayList list;

		/// <summary>リストを初期化する（初期値は指定）。</summary>
		/// <param name="initialCapacity"> 初期値</param>
		public RoleTypeListImpl(int initialCapacity)
		{
			this.list = new ArrayList(initialCapacity);
		}

		/// <summary>リストを初期化する（Collection型で指定）。</summary>
		/// <param name="c"> 初期化に使用するコレクション</param>
		public RoleTypeListImpl(ICollection c)
		{
			this.list = new ArrayList(c);
		}

		/// <summary>リストを初期化する（初期値デフォルト）。</summary>
		public RoleTypeListImpl()
		{
			this.list = new ArrayList();
		}

		/// <summary>
		/// リストの指定位置の要素を返す
		/// </summary>
		/// <param name="index"> インデックス</param>
		/// <returns> 指定位置にある要素</returns>
		public RoleType get(int index)
		{
			return (RoleType)this.list[index];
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
		public bool contains(RoleType ld)
		{
			return this.list.Contains(ld);
		}

		/// <summary>
		/// 等価な要素がすでに保持されているかどうかを返す
		/// </summary>
		/// <param name="ld"> 判定対象のRoleType</param>
		/// <returns> 等価な要素が保持されている場合は、true。そうでない場合は、false。</returns>
		public bool s_contains(RoleType ld)
		{
			return s_contains(ld, null);
		}

		/// <summary>
		/// 等価な要素がすでに保持されているかどうかを返す
		/// </summary>
		/// <param name="ld">等価かどうか判定する要素</param>
		/// <param name="excludeRoleType">除外するRoleType</param>
		/// <returns>等価な要素がすでに保持されているかどうか</returns>
		public bool s_contains(RoleType ld, RoleType excludeRoleType)
		{
			// Equality here is content equality through s_equals, not identity; excludeRoleType
			// lets an element be compared against the others without matching itself.
			int i, n;

			n = list.Count;
			for (i = 0; i < n; i++)
			{
				RoleTypeInt o = (RoleTypeInt)list[i];
				// 引数の除外する対象となる要素と同じインスタンス時は除外する
				if (o == excludeRoleType)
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
		public bool add(RoleType ld)
		{
			// Adding increments the role type's reference count; ArrayList.Add returns a
			// non-negative index, so this always yields true.
			return (this.list.Add(((RoleTypeInt)ld).addReferenceCount()) >= 0);
		}

		/// <summary>
		/// リストの指定位置に指定した要素を追加する
		/// </summary>
		/// <param name="index"> 追加する位置</param>
		/// <param name="ld"> 追加する要素</param>
		public void add(int index, RoleType ld)
		{
			this.list.Insert(index, ((RoleTypeInt)ld).addReferenceCount());
		}

		/// <summary>
		/// リストから指定した要素を削除する
		/// </summary>
		/// <param name="ld"> 削除する要素</param>
		/// <returns> 削除の結果</returns>
		public bool remove(RoleType ld)
		{
			// The count is reduced even when the element is not in the list, so only remove items
			// that were added through this list.
			return CollectionsManager.Remove(this.list, ((RoleTypeInt)ld).reduceReferenceCount());
		}

		/// <summary>
		/// リスト中での指定した要素の位置を返す
		/// </summary>
		/// <param name="ld"> 調べる要素</param>
		/// <returns> 位置（含まれていない場合 -1）</returns>
		public int indexOf(RoleType ld)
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
