/*
 * Combines several element declaration lists into one flat, ordered view of element declarations.
 * Lookups turn a flat position into a sublist and a position inside it by accumulating sublist
 * sizes from the front. The same walk is used for the total size, so all reads agree on the
 * current sizes. Sublists are owned by the caller; this class only holds references to them in
 * order.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
    #region 要素宣言リスト実装

    /// <summary>
    /// 要素宣言リスト
    /// </summary>
    [Serializable]
    public sealed class BindedElementDeclListImpl : ElementDeclList
	{

		/// <summary>
		/// カスタマイズド要素定義リスト
		/// </summary>
        private IList listList = new ArrayList();

		#region 取得

		/// <summary>
		/// 要素定義を取得
		/// </summary>
		/// <param name="index">位置。</param>
		/// <returns>要素宣言。</returns>
		public ElementDecl get(int index)
		{
            // One sublist means flat and inner indexes coincide, so no mapping is needed.
            if (listList.Count == 1)
            {
                ElementDeclList list = (ElementDeclList)listList[0];
				return list.get(index);
			}
			else
			{
                // No sublists, or an index at or past the total, makes this call throw
                // ArgumentOutOfRangeException.
                ElementDeclList list = getRealList(index);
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
                ElementDeclList list = (ElementDeclList)listList[0];
				return list.size();
			}
			else
			{
				// Accumulates the sizes in sublist order; an empty sublist adds 0 and takes up no
				// flat positions.
				int nCount = 0;

                for (int i = 0, l = listList.Count; i < l; i++)
				{
                    ElementDeclList list = (ElementDeclList)listList[i];
					nCount += list.size();
				}

				return nCount;
			}
		}

        /// <summary>
        /// 要素宣言を含むか
        /// </summary>
        /// <param name="ld">要素宣言。</param>
        /// <returns>真/偽。</returns>
        public bool contains(ElementDecl ld)
        {
            if (listList.Count == 1)
            {
                ElementDeclList list = (ElementDeclList)listList[0];
                return list.contains(ld);
            }
            else
            {
                // Ends at the first sublist reporting the declaration; no sublists gives false.
                for (int i = 0, l = listList.Count; i < l; i++)
                {
                    ElementDeclList list = (ElementDeclList)listList[i];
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
		public ElementDeclList getRealList(int index)
		{
			// from and to bound the current sublist's flat range; sizes 4 and 3 give [0,4) and
			// [4,7).
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                ElementDeclList list = (ElementDeclList)listList[i];
                int to = from + list.size();
				// The first sublist whose end exceeds the index owns it, so index 4 goes to the
				// second sublist.
				if(index < to)
				{					
					return list;
				}
				from = to;
			}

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
                ElementDeclList list = (ElementDeclList)listList[i];

                int to = from + list.size();
				if(index < to)
				{
					// Subtracting the sublist's start gives the inner position: 6 - 4 = 2 with
					// sizes 4 and 3.
					return index - from;
				}
				from = to;
			}

			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
        /// カスタマイズド要素定義リストを取得
		/// </summary>
		/// <param name="index">位置。</param>
        /// <returns>カスタマイズド要素定義リスト。</returns>
        public ElementDeclList getList(int index)
		{
			return (ElementDeclList)listList[index];
		}

		#endregion

		#region 追加

		/// <summary>
        /// カスタマイズド要素定義リストを追加
		/// </summary>
        /// <param name="ld">カスタマイズド要素定義リスト。</param>
		public bool add(ElementDeclList ld)
		{
			// Always true when ArrayList.Add returns; the same sublist may be added more than
			// once.
			return listList.Add(ld) >= 0;
		}

		/// <summary>
        /// カスタマイズド要素定義リストを位置を指定して追加
		/// </summary>
		/// <param name="index">位置。</param>
        /// <param name="ld">カスタマイズド要素定義リスト。</param>
        public void add(int index, ElementDeclList ld)
		{
			// Inserting before existing sublists moves every later declaration to a higher flat
			// index.
			listList.Insert(index, ld);
		}

		#endregion

		#region 削除

		/// <summary>
        /// カスタマイズド要素定義リストを削除
		/// </summary>
        /// <param name="ld">カスタマイズド要素定義リスト。</param>
		public bool remove(ElementDeclList ld)
		{
			// ArrayList.Remove gives no result, so presence is read first; only the first
			// occurrence goes.
			bool result = listList.Contains(ld);
			listList.Remove(ld);
			return result;
		}

		#endregion

		#region 位置指定

		/// <summary>
        /// カスタマイズド要素定義リストを指定して位置を取得
		/// </summary>
        /// <param name="ld">カスタマイズド要素定義リスト。</param>
		/// <returns>位置。</returns>
        public int indexOf(ElementDeclList ld)
		{
			return listList.IndexOf(ld);
		}

		#endregion

		#region 消去

		/// <summary>
		/// 全てのリストを消去
		/// </summary>
		public void clear()
		{
			// Drops the references to the sublists only; size then returns 0.
			listList.Clear();
		}

		#endregion
    }

    #endregion
}
