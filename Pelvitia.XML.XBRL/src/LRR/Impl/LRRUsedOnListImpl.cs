using System;
using System.Collections;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRUsedOnListの実装クラスです。
	/// </summary>
	public class LRRUsedOnListImpl : LRRUsedOnList
	{
		private ArrayList data = new ArrayList();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public LRRUsedOnListImpl()
		{
		}

		///<summary>指定されたLRRUsedOnがリスト中に存在するかどうかを判定します。</summary>
		///<param name="lrrUsedOn">リスト中から捜すLRRUsedOnを指定します。</param>
		///<returns>指定されたLRRUsedOnがリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(LRRUsedOn lrrUsedOn) 
		{
			for (int i = 0; i < data.Count; i++) 
			{
				LRRUsedOn tmp = (LRRUsedOn)data[i];
				// Equals is called on the stored values, so an entry whose NamespaceURI or
				// LocalName is null throws NullReferenceException here. A null argument also
				// throws, at the member access.
				if (tmp.NamespaceURI.Equals(lrrUsedOn.NamespaceURI) && tmp.LocalName.Equals(lrrUsedOn.LocalName))
				{
					return true;
				}
			}
			return false;
		}

		///<summary>名前空間URIとローカル名からLRRUsedOnを検索し、リスト中に存在するかどうかを判定します。</summary>
		///<param name="namespaceURI">指定された namespaceURIがリスト中に存在するかどうかを判定します。</param>
		///<param name="localName">指定された localName がリスト中に存在するかどうかを判定します。</param>
		///<returns>指定された namespaceURI と localName の両方がリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(string namespaceURI, string localName) 
		{
			for (int i = 0; i < data.Count; i++) 
			{
				LRRUsedOn tmp = (LRRUsedOn)data[i];
				// A null argument never matches a stored non-null value, because
				// string.Equals(null) is false. A stored null value throws instead of matching.
				if (tmp.NamespaceURI.Equals(namespaceURI) && tmp.LocalName.Equals(localName))
				{
					return true;
				}
			}
			return false;
		}

		///<summary>指定されたインデックスのLRRUsedOnを返します。</summary>
		///<param name="index">ゼロから始まるインデックス。</param>
		///<returns>指定されたインデックスのLRRUsedOnを返します。</returns>
		public virtual LRRUsedOn get(int index) 
		{
			// This is a plain cast of the stored element. An index outside 0..size()-1 throws
			// ArgumentOutOfRangeException from ArrayList.
			return (LRRUsedOn)data[index];
		}

		///<summary>リスト中にあるアイテムの数を返します。</summary>
		///<returns>リスト中にあるアイテムの数を返します。</returns>
		public virtual int size() 
		{
			return data.Count;
		}

		///<summary>引数の LRRUsedOnをリストに追加します。</summary>
		///<param name="lrrUsedOn">追加するタイプ付きデータ。</param>
		public virtual void add(LRRUsedOn lrrUsedOn) 
		{
			// Duplicates and null are accepted. contains does not stop a second add of the same
			// pair.
			data.Add(lrrUsedOn);
		}
	}
}
