/*
 * Keeps the ordered usedOn entries of one role or arcrole type and ties each entry to that owner.
 * Adding or inserting sets the entry's owner first, which throws if another type's list still
 * holds it, so a rejected entry never enters this list. Removing and clearing detach the owner,
 * which switches off the duplicate and removal checks in UsedOnImpl.setValue for those entries.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// UsedOnListインターフェースの実装クラス。
	/// </summary>
	[Serializable]
	public sealed class UsedOnListImpl : UsedOnList
	{
		private ArrayList list;
		private AbstractRoleTypeImpl abstractRoleType;

		public UsedOnListImpl(AbstractRoleTypeImpl abstractRoleType)
		{
			// A capacity of 2 is only the starting allocation; the list grows as needed.
			this.list = new ArrayList(2);
			this.abstractRoleType = abstractRoleType;
		}

		public UsedOn get(int index)
		{
			return (UsedOn) this.list[index];
		}

		public int size()
		{
			return this.list.Count;
		}

		public bool contains(UsedOn usedOn)
		{
			return this.list.Contains(usedOn);
		}

		public bool add(UsedOn usedOn)
		{
			((UsedOnInt)usedOn).AbstractRoleType = this.abstractRoleType;
			return this.list.Add(usedOn) >= 0;
		}

		public void add(int index, UsedOn usedOn)
		{
			((UsedOnInt)usedOn).AbstractRoleType = this.abstractRoleType;
			this.list.Insert(index, usedOn);
		}

		/// <summary>
		/// The owner is detached even when the entry was not in this list.
		/// </summary>
		public bool remove(UsedOn usedOn)
		{
			((UsedOnInt)usedOn).AbstractRoleType = null;
			return CollectionsManager.Remove(this.list, usedOn);
		}

		public int indexOf(UsedOn usedOn)
		{
			return this.list.IndexOf(usedOn);
		}

		/// <summary>
		/// すべての要素を削除する
		/// </summary>
		internal void clear()
		{
			for (int i = 0, n = this.list.Count; i < n; i++)
			{
				UsedOnInt usedOn = (UsedOnInt)this.list[i];
				usedOn.AbstractRoleType = null;
			}
			this.list.Clear();
		}

		/// <summary>
		/// Matches by exact ExpandedName string; a null argument always returns false.
		/// </summary>
		internal bool contains(string usedOnValue)
		{
			bool result = false;
			if (usedOnValue != null)
			{
				for (int i = 0, n = this.list.Count; i < n; i++)
				{
					UsedOnInt usedOn = (UsedOnInt)this.list[i];
					if (usedOnValue.Equals(usedOn.ExpandedName))
					{
						result = true;
						break;
					}
				}
			}
			return result;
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
