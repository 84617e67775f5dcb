/*
 * Stores requirement entries in an ArrayList in the order they were added. add appends without
 * checking for duplicates, get and size read the list directly, and contains scans it linearly.
 * contains casts every stored item to LRRDocumentationTypeDataImpl, so an item of any other type
 * makes it throw InvalidCastException.
 */
using System.Collections;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRRequirementListの実装クラスです。
	/// </summary>
	public class LRRRequirementListImpl : LRRRequirementList
	{
		/// <summary>
		/// Owned by this object for its lifetime; add puts no limit on entries, so duplicates and
		/// nulls are both kept.
		/// </summary>
		private ArrayList data = new ArrayList();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public LRRRequirementListImpl()
		{
		}

		///<summary>指定されたLRRRequirementがリスト中に存在するかどうかを判定します。</summary>
		///<param name="req">リスト中から捜すLRRRequirementを指定します。</param>
		///<returns>指定されたLRRRequirementがリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(LRRRequirement req) 
		{
			// An empty list returns false without touching req; otherwise req.Data is read and a
			// null req throws NullReferenceException.
			for (int i = 0; i < data.Count; i++) 
			{
				LRRDocumentationTypeDataImpl tmp = (LRRDocumentationTypeDataImpl)data[i];
				// Matching compares the Data values with ==, not the entry objects, so two
				// distinct entries with the same Data count as a match; the scan stops at the
				// first hit.
				if (tmp.Data == req.Data)
				{
					return true;
				}
			}
			return false;
		}

		///<summary>指定されたインデックスのLRRRequirementを返します。</summary>
		///<param name="index">ゼロから始まるインデックス。</param>
		///<returns>指定したインデックスのLRRRequirementを返します。</returns>
		public virtual LRRRequirement get(int index) 
		{
			// An index outside 0 to size()-1 makes ArrayList throw ArgumentOutOfRangeException.
			return (LRRRequirement)data[index];
		}

		///<summary>リスト中にあるアイテムの数を返します。</summary>
		///<returns>リスト中にあるLRRRequirementの数を返します。</returns>
		public virtual int size() 
		{
			return data.Count;
		}

		///<summary>引数のLRRRequirementをリストに追加します。</summary>
		///<param name="req">追加する要件情報のLRRRequirement。</param>
		public virtual void add(LRRRequirement req) 
		{
			data.Add(req);
		}
	}
}
