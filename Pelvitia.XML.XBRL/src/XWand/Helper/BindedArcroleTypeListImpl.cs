/*
 * Presents an ordered series of ArcroleTypeList instances as one flat list, where indexes run
 * through the first list and then continue into the next. get, size and contains take a shortcut
 * when exactly one list is held and otherwise walk every held list. getRealList and getRealIndex
 * map a flat index to the list that owns it and the position inside that list. The add, remove,
 * indexOf and clear members manage the held lists themselves, not individual ArcroleType entries.
 */
namespace Pelvitia.XML.XBRL.XWand.Helper {
    using System;
    using System.Collections;
    using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
    using Pelvitia.XML.XBRL.XWand.Util;

    /// <summary>
	/// Description of BindedArcroleTypeListImpl.
	/// </summary>
    [Serializable]
	public sealed class BindedArcroleTypeListImpl : ArcroleTypeList {

		public ArcroleType get(int index) {
			ArcroleTypeList list;
			// With no held lists this takes the else branch, and getRealList throws for any index.
			if(listList.Count == 1) {
				list = (ArcroleTypeList) listList[0];
				return list.get(index);
			} else {
				// With held lists of sizes 3 and 4, flat index 5 passes the first list (offset 3)
				// and lands in the second list at local index 5 - 3 = 2.
				list = getRealList(index);
				int realIndex = getRealIndex(index);
				return list.get(realIndex);
			}
		}

		public int size() {
			ArcroleTypeList list;
			if(listList.Count == 1) {
				list = (ArcroleTypeList) listList[0];
				return list.size();
			} else {
				int size = 0;
				for(int i = 0,l = listList.Count;i < l;i++ ) {
					list = (ArcroleTypeList) listList[i];
					size += list.size();
				}
				return size;
			}
		}

		public bool contains(ArcroleType ld) {
			ArcroleTypeList list;
			if(listList.Count == 1) {
				list = (ArcroleTypeList) listList[0];
				return list.contains(ld);
			} else {
				for(int i = 0,l = listList.Count;i < l;i++) {
					list = (ArcroleTypeList) listList[i];
					if(list.contains(ld)) {
						return true;
					}
				}
				return false;
			}
		}

		public ArcroleTypeList getRealList(int index) {
			int offset = 0;
			for(int i = 0,l = listList.Count;i < l;i++) {
				ArcroleTypeList built = (ArcroleTypeList) listList[i];
				int tempSize = offset + built.size();
				if(index < tempSize) {
					return built;
				}
				offset = tempSize;
			}
			// Reached when the index is at or past the combined size of all held lists.
			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		public int getRealIndex(int index) {
			int offset = 0;
			for(int i = 0,l = listList.Count;i < l;i++) {
				ArcroleTypeList built = (ArcroleTypeList) listList[i];
				int tempSize = offset + built.size();
				if(index < tempSize) {
					return index - offset;
				}
				offset = tempSize;
			}
			throw new ArgumentOutOfRangeException("Index: " + index + ", Size: " + size());
		}

		public ArcroleTypeList getList(int index) {
			return (ArcroleTypeList) listList[index];
		}

		public bool add(ArcroleTypeList ld) {
			return listList.Add(ld) >= 0;
		}

		public void add(int index,ArcroleTypeList ld) {
			listList.Insert(index, ld);
		}

		/// <summary>
		/// Reports whether the list was present beforehand; Remove drops only its first occurrence.
		/// </summary>
		public bool remove(ArcroleTypeList ld) {
            bool result = listList.Contains(ld);
            listList.Remove(ld);
            return result;
		}

		public int indexOf(ArcroleTypeList ld) {
			return listList.IndexOf(ld);
		}

		public void clear() {
            listList.Clear();
		}

		private IList listList = new ArrayList();
	}

}
