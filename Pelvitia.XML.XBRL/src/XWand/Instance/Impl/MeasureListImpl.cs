/*
 * Ordered, growable list of measures backed by an ArrayList, with index-based access, insert and
 * remove, plus set-style equality. It does not refuse duplicates itself; the multiply unit keeps
 * its list free of them. Equality is delegated to XBRLUtils set comparison with an optional cache.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class MeasureListImpl : MeasureList, XBRLSet, XBRLComparable
    {
       

        // Measure のリストです...
        private ArrayList list;

        public MeasureListImpl()
        {
            // Starts with room for two measures.
            list = new ArrayList(2);
        }

        /// <summary>
        /// index によります指定位置の中の要素が返します．
        /// </summary>
        public Measure get(int index)
        {
            return (Measure) list[index];
        }

        // implements MeasureList#size
        /// <summary>
        /// コレクション中の項目数が返します．
        /// </summary>
        public int size()
        {
            return list.Count;
        }

        // implements MeasureList#contains
        /// <summary>
        /// 集合がパラメータ２で指定した要素を含めば true が返します．
        /// </summary>
        /// <param name="ld">ld to find.</param>
        /// <returns>true if specified measure is found.</returns>
        public bool contains(Measure ld)
        {
            return list.Contains(ld);
        }

        // MeasureList の要素を追加します．
        /// <summary>
        /// パラメータで指定した要素をこの集合の末尾に追加します．
        /// </summary>
        /// <param name="ld">追加する要素</param>
        /// <returns>要素を追加した場合に <tt>true</tt>．</returns>
        public bool add(Measure ld)
        {
            // ArrayList.Add returns the new index, which is never negative, so this always reports
            // true.
            return list.Add(ld) >= 0;
        }

        /// <summary>
        /// 指定位置に要素を挿入します．
        /// </summary>
        public void add(int index, Measure ld)
        {
            // An index equal to size appends; any index outside zero to size throws from
            // ArrayList.
            list.Insert(index, ld);
        }


        /// <summary>
        /// パラメータ２で指定した要素を集合から削除します．
        /// </summary>
        public bool remove(Measure ld)
        {
            return CollectionsManager.Remove(list, ld);
        }

        /// <summary>
        /// この集合中にパラメータ２で指定した要素を含む場合，要素のインデックスを返します．
        /// </summary>
        public int indexOf(Measure ld)
        {
            // Returns -1 when the measure is absent.
            return list.IndexOf(ld);
        }

        
        public IEnumerator iterator()
        {
            return list.GetEnumerator();
        }

        
        public bool s_equals(XBRLComparable comparable, IDictionary compCache)
        {
            if ( comparable == null || ! (comparable is XBRLSet) ) 
            {
                return false;
            }
            // Accepts any XBRLSet, not only another measure list. The argument is passed first and
            // this list second.
            return XBRLUtils.s_equals((XBRLSet)comparable, this, compCache);
        }

        public override String ToString()
        {
            return list.ToString();
        }
    }
}
