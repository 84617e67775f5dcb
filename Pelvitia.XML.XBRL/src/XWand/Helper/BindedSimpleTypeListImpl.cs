/*
 * Presents a list of simple type lists as one flat list of simple types. Finding an item means
 * scanning sublists from the front, adding each size to a running offset until the index fits.
 * Size and contains are answered from the sublists at call time, so the view follows later changes
 * inside them. A single sublist short-circuits get, size and contains.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
    #region シンプル型リスト実装

    /// <summary>
    /// シンプル型リスト
    /// </summary>
    [Serializable]
    public sealed class BindedSimpleTypeListImpl : SimpleTypeList
	{

		/// <summary>
		/// シンプル型リスト
		/// </summary>
        private IList listList = new ArrayList();

		#region 取得

		/// <summary>
		/// 位置を指定してシンプル型を取得
		/// </summary>
		/// <param name="index">位置。</param>
		/// <returns>シンプル型。</returns>
		public SimpleType get(int index)
		{
            // No mapping is needed for one sublist; the index reaches it as is.
            if (listList.Count == 1)
            {
                SimpleTypeList list = (SimpleTypeList)listList[0];
				return list.get(index);
			}
			else
			{
                // This path also covers an empty inner list, where getRealList throws
                // ArgumentOutOfRangeException.
                SimpleTypeList list = getRealList(index);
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
                SimpleTypeList list = (SimpleTypeList)listList[0];
				return list.size();
			}
			else
			{
				// Running total across all sublists; empty ones add nothing.
				int nCount = 0;

                for (int i = 0, l = listList.Count; i < l; i++)
				{
                    SimpleTypeList list = (SimpleTypeList)listList[i];
					nCount += list.size();
				}

				return nCount;
			}
		}

        /// <summary>
        /// シンプル型を含むか
        /// </summary>
        /// <param name="ld">シンプル型。</param>
        /// <returns>真/偽。</returns>
        public bool contains(SimpleType ld)
        {
            if (listList.Count == 1)
            {
                SimpleTypeList list = (SimpleTypeList)listList[0];
                return list.contains(ld);
            }
            else
            {
                // The loop stops as soon as one sublist reports the simple type.
                for (int i = 0, l = listList.Count; i < l; i++)
                {
                    SimpleTypeList list = (SimpleTypeList)listList[i];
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
		public SimpleTypeList getRealList(int index)
		{
			// from starts at 0 and becomes each sublist's end in turn: sizes 1, 3 give ends 1 and
			// 4.
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                SimpleTypeList list = (SimpleTypeList)listList[i];
                int to = from + list.size();
				// Index 2 fails the first end (1) and fits the second (4), so the second sublist
				// is returned.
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
                SimpleTypeList list = (SimpleTypeList)listList[i];

                int to = from + list.size();
				if(index < to)
				{
					// For the same case the inner position is 2 - 1 = 1.
					return index - from;
				}
				from = to;
			}

			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
        /// シンプル型リストを取得
		/// </summary>
		/// <param name="index">位置。</param>
        /// <returns>シンプル型リスト。</returns>
        public SimpleTypeList getList(int index)
		{
			return (SimpleTypeList)listList[index];
		}

		#endregion

		#region 追加

		/// <summary>
        /// シンプル型リストを追加
		/// </summary>
        /// <param name="ld">シンプル型リスト。</param>
		public bool add(SimpleTypeList ld)
		{
			// A successful ArrayList.Add returns a non-negative index, so this is true unless it
			// throws.
			return listList.Add(ld) >= 0;
		}

		/// <summary>
        /// シンプル型リストを位置を指定して追加
		/// </summary>
		/// <param name="index">位置。</param>
        /// <param name="ld">シンプル型リスト。</param>
        public void add(int index, SimpleTypeList ld)
		{
			// Placing a sublist earlier shifts the flat indexes of all simple types after it.
			listList.Insert(index, ld);
		}

		#endregion

		#region 削除

		/// <summary>
        /// シンプル型リストを削除
		/// </summary>
        /// <param name="ld">シンプル型リスト。</param>
		public bool remove(SimpleTypeList ld)
		{
			// Reads presence first since ArrayList.Remove returns nothing; only one occurrence is
			// taken out.
			bool result = listList.Contains(ld);
			listList.Remove(ld);
			return result;
		}

		#endregion

		#region 位置指定

		/// <summary>
        /// シンプル型リストを指定して位置を取得
		/// </summary>
        /// <param name="ld">シンプル型リスト。</param>
		/// <returns>位置。</returns>
        public int indexOf(SimpleTypeList ld)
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
			// Empties the set of sublists; size then gives 0 and get throws.
			listList.Clear();
		}

		#endregion
    }

    #endregion
}
