/*
 * Joins several attribute group declaration lists, kept in insertion order, into one read-only
 * flat view of attribute group declarations. Reads translate a flat index into a sublist plus an
 * offset by adding up sublist sizes from the front. That work is done afresh on each call, so the
 * view always reflects the sublists' current contents. Mutating methods act only on whole
 * sublists, never on single declarations.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
    #region 属性グループ宣言リスト実装

    /// <summary>
    /// 属性グループ宣言リスト
    /// </summary>
    [Serializable]
    public sealed class BindedAttrGroupDeclListImpl : AttrGroupDeclList
	{

		/// <summary>
		/// 属性グループ宣言リスト
		/// </summary>
        private IList listList = new ArrayList();

		#region 取得

		/// <summary>
		/// 位置を指定して属性グループ宣言を取得
		/// </summary>
		/// <param name="index">位置。</param>
		/// <returns>属性グループ宣言。</returns>
		public AttrGroupDecl get(int index)
		{
            // A single sublist needs no translation, so the index goes to it unchanged, including
            // any out-of-range value.
            if (listList.Count == 1)
            {
                AttrGroupDeclList list = (AttrGroupDeclList)listList[0];
				return list.get(index);
			}
			else
			{
                // getRealList and getRealIndex must see the same sublist order and sizes to point
                // at the same item. Both throw when the index is at or past the total.
                AttrGroupDeclList list = getRealList(index);
                int id = getRealIndex(index);

                return list.get(id);
            }

        }

		/// <summary>
		/// サイズ
		/// </summary>
		/// <returns>数。</returns>
		public int size()
		{
            if (listList.Count == 1)
            {
                AttrGroupDeclList list = (AttrGroupDeclList)listList[0];
				return list.size();
			}
			else
			{
				int nCount = 0;

                // A sublist added twice is counted twice here, and its items appear twice in the
                // flat view.
                for (int i = 0, l = listList.Count; i < l; i++)
				{
                    AttrGroupDeclList list = (AttrGroupDeclList)listList[i];
					nCount += list.size();
				}

				return nCount;
			}
		}

        /// <summary>
        /// 属性グループ宣言を含むか
        /// </summary>
        /// <param name="ld">属性グループ宣言。</param>
        /// <returns>真/偽。</returns>
        public bool contains(AttrGroupDecl ld)
        {
            if (listList.Count == 1)
            {
                AttrGroupDeclList list = (AttrGroupDeclList)listList[0];
                return list.contains(ld);
            }
            else
            {
                // Returns on the first sublist that holds the declaration. When there are no
                // sublists the loop never runs and the result is false.
                for (int i = 0, l = listList.Count; i < l; i++)
                {
                    AttrGroupDeclList list = (AttrGroupDeclList)listList[i];
                    if (list.contains(ld))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
		/// 実際のリストを取得（１）
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>実際のリスト。</returns>
		public AttrGroupDeclList getRealList(int index)
		{
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                AttrGroupDeclList list = (AttrGroupDeclList)listList[i];
                int to = from + list.size();
				// With sizes 2 and 5, index 4 fails the first range (to = 2), then from becomes 2
				// and to 7, so the second sublist is returned.
				if(index < to)
				{					
					return list;
				}
				from = to;
			}

			// Reached only when index is at or past the total; size() recomputes that total just
			// for the message.
			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
		/// 実際のリストを取得（２）
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>実際のインデックス。</returns>
		public int getRealIndex(int index)
		{
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                AttrGroupDeclList list = (AttrGroupDeclList)listList[i];

                int to = from + list.size();
				if(index < to)
				{
					// Continuing the example, 4 - 2 = 2 is the position inside the second sublist.
					return index - from;
				}
				from = to;
			}

			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
        /// 属性グループ宣言リストを取得
		/// </summary>
		/// <param name="index">位置。</param>
        /// <returns>属性グループ宣言リスト。</returns>
        public AttrGroupDeclList getList(int index)
		{
			return (AttrGroupDeclList)listList[index];
		}

		#endregion

		#region 追加

		/// <summary>
        /// 属性グループ宣言リストを追加
		/// </summary>
        /// <param name="ld">属性グループ宣言リスト。</param>
		public bool add(AttrGroupDeclList ld)
		{
			// ArrayList.Add returns the new slot's index, so this is true whenever it does not
			// throw, and repeats are accepted.
			return listList.Add(ld) >= 0;
		}

		/// <summary>
        /// 属性グループ宣言リストを位置を指定して追加
		/// </summary>
		/// <param name="index">位置。</param>
        /// <param name="ld">属性グループ宣言リスト。</param>
        public void add(int index, AttrGroupDeclList ld)
		{
			// Inserting shifts the flat positions of every declaration in the sublists that
			// follow.
			listList.Insert(index, ld);
		}

		#endregion

		#region 削除

		/// <summary>
        /// 属性グループ宣言リストを削除
		/// </summary>
        /// <param name="ld">属性グループ宣言リスト。</param>
		public bool remove(AttrGroupDeclList ld)
		{
			bool result = listList.Contains(ld);
			listList.Remove(ld);
			return result;
		}

		#endregion

		#region 位置指定

		/// <summary>
        /// 属性グループ宣言リストを指定して位置を取得
		/// </summary>
        /// <param name="ld">属性グループ宣言リスト。</param>
		/// <returns>位置。</returns>
        public int indexOf(AttrGroupDeclList ld)
		{
			// Compares sublists, not declarations, and gives -1 when the sublist is not held.
			return listList.IndexOf(ld);
		}

		#endregion

		#region 消去

		/// <summary>
		/// 全てのリストを消去
		/// </summary>
		public void clear()
		{
			listList.Clear();
		}

		#endregion
    }

    #endregion
}
