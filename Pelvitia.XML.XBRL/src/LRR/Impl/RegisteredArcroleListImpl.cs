using System.Collections;
using System;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// RegisteredArcroleListの実装クラスです。
	/// </summary>
	public class RegisteredArcroleListImpl : RegisteredArcroleList
	{
		private ArrayList data = new ArrayList();
		/// <summary>
		/// data (the ArrayList) and hashData (the Hashtable) must always hold the same items. add
		/// is the only place that writes both.
		/// </summary>
		private Hashtable hashData = new Hashtable(); // To syncronize, use this.

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public RegisteredArcroleListImpl()
		{
			// Only the table wrapper is synchronized. data and the per-key ArrayLists are not, so
			// add is not atomic across the two structures.
			hashData = Hashtable.Synchronized(hashData);
		}

		///<summary>指定されたRegisteredArcroleがリスト中に存在するかどうかを判定します。</summary>
		///<param name="ra">リスト中から捜す RegisteredArcrole を指定します。</param>
		///<returns>指定された RegisteredArcroleがリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(RegisteredArcrole ra) 
		{
			// ArrayList.Contains uses Equals, which is reference identity unless the item type
			// overrides it.
			return data.Contains(ra);
		}

		///<summary>指定されたアーク役割URIによって RegisteredArcrole を検索し、リスト中に存在するかどうかを判定します。</summary>
		///<param name="arcrole">リスト中から捜すアーク役割URIを指定します。</param>
		///<returns>指定されたアーク役割URIの RegisteredArcrole が 1 つ以上存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(string arcrole) 
		{
			// Null is checked first because Hashtable.ContainsKey(null) throws
			// ArgumentNullException.
			return (arcrole != null && hashData.ContainsKey(arcrole));
		}

		///<summary>指定されたインデックスの登録情報公開技術勧告を返します。</summary>
		///<param name="index">ゼロから始まるインデックス。</param>
		///<returns>RegisteredArcroleを返します。</returns>
		public virtual RegisteredArcrole get(int index) 
		{
			return (RegisteredArcrole)data[index];
		}

		///<summary>引数で指定されたアーク役割URIのRegisteredArcroleのリストを返します。</summary>
		///<param name="arcrole">アーク役割URI型</param>
		///<returns>登録情報公開技術勧告のリストを返します。</returns>
		public virtual RegisteredArcroleList get(string arcrole) 
		{
			// A null arcrole makes the Hashtable indexer throw ArgumentNullException. An unknown
			// URI gives an empty list.
			ArrayList d = (ArrayList)hashData[arcrole];
			// The result is a new list that shares the items but not the index, so adding to it
			// does not affect this list.
			RegisteredArcroleListImpl result = new RegisteredArcroleListImpl();
			if (d != null) 
			{
				for (int i = 0; i < d.Count; i++) 
				{
					result.add((RegisteredArcrole)d[i]);
				}
			}
			return result;
		}

		///<summary>リスト中にRegisteredArcroleの数を返します。</summary>
		///<returns>リスト中にRegisteredArcroleの数を返します。</returns>
		public virtual int size() 
		{
			return data.Count;
		}

		///<summary>RegisteredArcroleの配列に要素を追加。さらに要素数を1増やします。</summary>
		///<param name="ra">登録情報公開技術勧告。</param>
		public virtual void add(RegisteredArcrole ra) 
		{
			data.Add(ra);
			// A null RegisterdArcroleURI makes the indexer throw after data.Add has already run,
			// which leaves the two structures out of step.
			ArrayList tmp = (ArrayList)hashData[ra.RegisterdArcroleURI];
			if (tmp == null) 
			{
				tmp = new ArrayList();
				// Several arcroles with the same URI share one bucket, in insertion order.
				hashData[ra.RegisterdArcroleURI] = tmp;
			}
			tmp.Add(ra);
		}
	}
}
