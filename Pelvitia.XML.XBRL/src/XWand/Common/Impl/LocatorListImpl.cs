/*
 * Ordered list of locators backed by an ArrayList that is created only on the first add. Until
 * then, size is 0, contains and remove return false, indexOf returns -1, and get throws. Capacity
 * given at construction is used only as the initial ArrayList capacity.
 */
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    /// <summary>
    /// Locatorオブジェクトの配列を扱うためのクラスである。
    /// </summary>
    [Serializable]
    public sealed class LocatorListImpl : LocatorList
    {
        private ArrayList list;
        /// <summary>
        /// Only used when the ArrayList is first created; the parameterless constructor passes 1.
        /// </summary>
        internal int m_cap;

        public LocatorListImpl()
            : this(1)
        {
        }
        /// <summary>
        /// Locatorオブジェクトの配列を操作するためのクラスを
        /// 構築するコンストラクタである。
        /// </summary>
        public LocatorListImpl(int cap)
        {
            m_cap = cap;
        }

        #region 公開インスタンスメソッド

        /// <summary>
        /// 保持しているLocatorオブジェクトを指定した位置で返却する。
        /// リストが空の場合は、例外が発生する。
        /// </summary>
        /// <param name="index">
        /// 取得したいLocator オブジェクトの位置を 0 以上で指定する。</param>
        public Locator get(int index)
        {
            // Reading from a list that has never been added to throws the same exception type
            // ArrayList throws for a bad index.
            if (list == null)
                throw new System.ArgumentOutOfRangeException();
            return (Locator)list[index];
        }

        public int size()
        {
            if (list == null) return 0;
            return list.Count;
        }

        public bool contains(Locator ld)
        {
            if (list == null) return false;
            return list.Contains(ld);
        }

        public bool add(Locator ld)
        {
            if (list == null)
                list = new ArrayList(m_cap);
            // ArrayList.Add returns the new element's index, which is never negative, so this
            // returns true whenever Add returns.
            return list.Add(ld) >= 0;
        }

        public void add(int index, Locator ld)
        {
            if (list == null)
                list = new ArrayList(m_cap);
            // Valid indexes are 0 through the current count; on a newly created list only 0 is
            // accepted.
            list.Insert(index, ld);
        }

        public bool remove(Locator ld)
        {
            if (list == null) return false;
            return Support.CollectionsManager.Remove(list, ld);
        }

        public int indexOf(Locator ld)
        {
            if (list == null) return -1;
            return list.IndexOf(ld);
        }

        /// <summary>
        /// このLocatorオブジェクトの配列の文字列表現を報告する。
        /// </summary>
        public override String ToString()
        {
            if (list == null)
                return base.ToString();
            // ArrayList does not override ToString, so this gives its type name rather than the
            // elements.
            return list.ToString();
        }
        #endregion

    }
}
