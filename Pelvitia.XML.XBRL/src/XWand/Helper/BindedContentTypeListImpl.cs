/*
 * Chains several content type lists into one flat, indexable list of content types. A flat index
 * is resolved by scanning the sublists in order, keeping a running start offset, until one covers
 * the index. Size and membership are likewise derived from the sublists on every call, so nothing
 * is cached. A one-sublist shortcut skips the scan for get, size and contains.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
    #region コンテントタイプリスト実装

    /// <summary>
    /// コンテントタイプリスト
    /// </summary>
    [Serializable]
    public sealed class BindedContentTypeListImpl : ContentTypeList
	{

		/// <summary>
		/// コンテントタイプリスト
		/// </summary>
        private IList listList = new ArrayList();

		#region 取得

		/// <summary>
		/// 位置を指定してコンテントタイプを取得
		/// </summary>
		/// <param name="index">位置。</param>
		/// <returns>コンテントタイプ。</returns>
		public ContentType get(int index)
		{
            // The shortcut makes get cost one call when only one sublist is held, with that
            // sublist's own bounds checking.
            if (listList.Count == 1)
            {
                ContentTypeList list = (ContentTypeList)listList[0];
				return list.get(index);
			}
			else
			{
                ContentTypeList list = getRealList(index);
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
            // Counts are gathered on every call rather than stored, so later changes inside a
            // sublist stay visible. No sublists gives 0.
            if (listList.Count == 1)
            {
                ContentTypeList list = (ContentTypeList)listList[0];
				return list.size();
			}
			else
			{
				int nCount = 0;

                for (int i = 0, l = listList.Count; i < l; i++)
				{
                    ContentTypeList list = (ContentTypeList)listList[i];
					nCount += list.size();
				}

				return nCount;
			}
		}

        /// <summary>
        /// コンテントタイプを含むか
        /// </summary>
        /// <param name="ld">コンテントタイプ。</param>
        /// <returns>真/偽。</returns>
        public bool contains(ContentType ld)
        {
            if (listList.Count == 1)
            {
                ContentTypeList list = (ContentTypeList)listList[0];
                return list.contains(ld);
            }
            else
            {
                // Membership is delegated to each sublist in order, and the first hit ends the
                // search.
                for (int i = 0, l = listList.Count; i < l; i++)
                {
                    ContentTypeList list = (ContentTypeList)listList[i];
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
		public ContentTypeList getRealList(int index)
		{
			// Running start offset of the current sublist in the flat view, starting at 0.
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                ContentTypeList list = (ContentTypeList)listList[i];
                int to = from + list.size();
				// A negative index passes this test at the first sublist, even an empty one, and
				// so reaches that sublist's get unchanged.
				if(index < to)
				{					
					return list;
				}
				from = to;
			}

			// With sizes 1 and 2, any index from 3 up ends here, and the message reports size 3.
			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
		/// 実際のリストを取得（２）
		/// </summary>
		/// <param name="index">インデックス</param>
		/// <returns>実際のインデックス。</returns>
		public int getRealIndex(int index)
		{
			// Repeats getRealList's walk so that the offset matches the sublist it chose.
			int from = 0;

            for (int i = 0, l = listList.Count; i < l; i++)
			{
                ContentTypeList list = (ContentTypeList)listList[i];

                int to = from + list.size();
				if(index < to)
				{
					// With sizes 1 and 2, flat index 2 falls in [1,3) and yields 2 - 1 = 1.
					return index - from;
				}
				from = to;
			}

			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		/// <summary>
        /// コンテントタイプリストを取得
		/// </summary>
		/// <param name="index">位置。</param>
        /// <returns>コンテントタイプリスト。</returns>
        public ContentTypeList getList(int index)
		{
			// Indexes the held sublists themselves, not the flattened content types.
			return (ContentTypeList)listList[index];
		}

		#endregion

		#region 追加

		/// <summary>
        /// コンテントタイプリストを追加
		/// </summary>
        /// <param name="ld">コンテントタイプリスト。</param>
		public bool add(ContentTypeList ld)
		{
			// The result is true unless ArrayList.Add throws, since a successful add returns a
			// non-negative index.
			return listList.Add(ld) >= 0;
		}

		/// <summary>
        /// コンテントタイプリストを位置を指定して追加
		/// </summary>
		/// <param name="index">位置。</param>
        /// <param name="ld">コンテントタイプリスト。</param>
        public void add(int index, ContentTypeList ld)
		{
			listList.Insert(index, ld);
		}

		#endregion

		#region 削除

		/// <summary>
        /// コンテントタイプリストを削除
		/// </summary>
        /// <param name="ld">コンテントタイプリスト。</param>
		public bool remove(ContentTypeList ld)
		{
			// Presence is checked before removal because ArrayList.Remove reports nothing; only
			// the first copy of a repeated sublist is removed.
			bool result = listList.Contains(ld);
			listList.Remove(ld);
			return result;
		}

		#endregion

		#region 位置指定

		/// <summary>
        /// コンテントタイプリストを指定して位置を取得
		/// </summary>
        /// <param name="ld">コンテントタイプリスト。</param>
		/// <returns>位置。</returns>
        public int indexOf(ContentTypeList ld)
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
			listList.Clear();
		}

		#endregion
    }

    #endregion
}
