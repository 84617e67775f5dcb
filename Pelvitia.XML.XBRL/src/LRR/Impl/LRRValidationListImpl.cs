/*
 * Stores validation entries in an ArrayList in the order they were added. add appends without
 * checking for duplicates, get and size read the list directly, and contains scans it linearly.
 * contains casts every stored item to LRRDocumentationTypeDataImpl, so an item of any other type
 * makes it throw InvalidCastException.
 */
using System.Collections;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRValidationListの実装クラスです。
	/// </summary>
	public class LRRValidationListImpl : LRRValidationList
	{
		/// <summary>
		/// Owned by this object for its lifetime; add puts no limit on entries, so duplicates and
		/// nulls are both kept.
		/// </summary>
		private ArrayList data = new ArrayList();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public LRRValidationListImpl()
		{
		}

		///<summary>指定されたLRRValidationがリスト中に存在するかどうかを判定します。</summary>
		///<param name="validation">リスト中から捜すLRRValidationを指定します。</param>
		///<returns>指定されたLRRValidationがリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(LRRValidation validation) 
		{
			// An empty list returns false without touching validation; otherwise validation.Data
			// is read and a null argument throws NullReferenceException.
			for (int i = 0; i < data.Count; i++) 
			{
				LRRDocumentationTypeDataImpl tmp = (LRRDocumentationTypeDataImpl)data[i];
				// Matching compares the Data values with ==, not the entry objects, so two
				// distinct entries with the same Data count as a match; the scan stops at the
				// first hit.
				if (tmp.Data == validation.Data)
				{
					return true;
				}
			}
			return false;
		}

		///<summary>指定のインデックスから検証要素を返します。</summary>
		///<param name="index">ゼロから始まる配列型の指標。</param>
		///<returns>指定されたインデックスから LRRValidationを返します。</returns>
		public virtual LRRValidation get(int index) 
		{
			// An index outside 0 to size()-1 makes ArrayList throw ArgumentOutOfRangeException.
			return (LRRValidation)data[index];
		}

		///<summary>LRRValidationの要素数を返します。</summary>
		///<returns>LRRValidationの要素数を返します。</returns>
		public virtual int size() 
		{
			return data.Count;
		}

		///<summary>LRRValidationの配列に要素を追加。さらに要素数を1増やします。</summary>
		///<param name="validation">登録する検証要素。</param>
		public virtual void add(LRRValidation validation) 
		{
			data.Add(validation);
		}
	}
}
