/*
 * Stores definition entries in an ArrayList in the order they were added. add appends without
 * checking for duplicates, get and size read the list directly, and contains scans it linearly.
 * contains casts every stored item to LRRDocumentationTypeDataImpl, so an item of any other type
 * makes it throw InvalidCastException.
 */
using System.Collections;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRDefinitionListの実装クラスです。
	/// </summary>
	public class LRRDefinitionListImpl : LRRDefinitionList
	{
		/// <summary>
		/// Owned by this object for its lifetime; add puts no limit on entries, so duplicates and
		/// nulls are both kept.
		/// </summary>
		private ArrayList data = new ArrayList();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public LRRDefinitionListImpl()
		{
		}

		///<summary>このオブジェクト中に指定された登録情報定義要素が存在するかどうかを判定します。</summary>
		///<param name="def">リスト中から捜すLRRDefinitionを指定します。</param>
		///<returns>指定されたLRRDefinitionが存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(LRRDefinition def) 
		{
			// An empty list returns false without touching def; otherwise def.Data is read and a
			// null def throws NullReferenceException.
			for (int i = 0; i < data.Count; i++) 
			{
				LRRDocumentationTypeDataImpl tmp = (LRRDocumentationTypeDataImpl)data[i];
				// Matching compares the Data values with ==, not the entry objects, so two
				// distinct entries with the same Data count as a match; the scan stops at the
				// first hit.
				if (tmp.Data == def.Data)
				{
					return true;
				}
			}
			return false;
		}

		///<summary>指定されたインデックスのLRRDefinitionを返します。</summary>
		///<param name="index">ゼロから始まるインデックス。</param>
		///<returns>指定されたインデックスのLRRDefinitionを返します。</returns>
		public virtual LRRDefinition get(int index) 
		{
			// An index outside 0 to size()-1 makes ArrayList throw ArgumentOutOfRangeException.
			return (LRRDefinition)data[index];
		}

		///<summary>このリスト中にあるLRRDefinitionの数を返します。</summary>
		///<returns>このリスト中にあるLRRDefinitionの数を返します。</returns>
		public virtual int size() 
		{
			return data.Count;
		}

		///<summary>タイプ付きデータ定義をリストに追加します。</summary>
		///<param name="def">リストに追加したい定義のLRRDocumentationTypeData。</param>
		public virtual void add(LRRDefinition def) 
		{
			data.Add(def);
		}
	}
}
