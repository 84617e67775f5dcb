/*
 * Keeps registered roles in two places: an ArrayList in insertion order for index access, and a
 * Hashtable that maps each role URI to an ArrayList of every role with that URI. add updates both.
 * get(string) copies the matching bucket into a new list, so adding to the result does not change
 * this one.
 */
using System.Collections;
using System;
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// RegisteredRoleListの実装クラスです。
	/// </summary>
	public class RegisteredRoleListImpl : RegisteredRoleList
	{
		/// <summary>
		/// Keeps insertion order and duplicates; size and get(int) read only this list.
		/// </summary>
		private ArrayList data = new ArrayList();
		/// <summary>
		/// Each value is an ArrayList bucket, so one URI can map to several roles.
		/// </summary>
		private Hashtable hashData = new Hashtable();

		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public RegisteredRoleListImpl()
		{
			// The wrapper serializes single Hashtable calls only; it does not lock data or the
			// read-then-insert sequence in add.
			hashData = Hashtable.Synchronized(hashData);
		}

		///<summary>指定されたRegisteredRoleがリスト中に存在するかどうかを判定します。</summary>
		///<param name="rr">リスト中から捜ししていしたRegisteredRoleを指定します。</param>
		///<returns>指定された RegisteredRoleがリスト中に存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(RegisteredRole rr) 
		{
			// Checks the ordered list with Equals, not the URI index.
			return data.Contains(rr);
		}

		///<summary>指定されたロールURI型でRegisteredRoleをリスト中から検索し、指定されたRegisteredRoleがリスト中に存在するかどうかを判定します。</summary>
		///<param name="role">リスト中から捜すロールURI型を指定します。</param>
		///<returns>指定されたロールURI型の RegisteredRole が存在する場合は true、存在しない場合は false を返します。</returns>
		public virtual bool contains(string role) 
		{
			// A null role returns false before the lookup, because Hashtable.ContainsKey throws on
			// a null key.
			return (role != null && hashData.ContainsKey(role));
		}

		///<summary>指定されたインデックスから登録情報公開技術勧告を返します。</summary>
		///<param name="index">ゼロから始まるインデックス。</param>
		///<returns>RegisteredRoleを返します。</returns>
		public virtual RegisteredRole get(int index) 
		{
			return (RegisteredRole)data[index];
		}

		///<summary>指定された参照名のリストを返します。</summary>
		///<param name="role">"http://www.xbrl.org/2005/XBRL-2.1"など。</param>
		///<returns>リストを返します。</returns>
		public virtual RegisteredRoleList get(string role) 
		{
			ArrayList d = (ArrayList)hashData[role];
			RegisteredRoleListImpl result = new RegisteredRoleListImpl();
			// A URI with no bucket yields an empty new list rather than null.
			if (d != null) 
			{
				for (int i = 0; i < d.Count; i++) 
				{
					result.add((RegisteredRole)d[i]);
				}
			}
			return result;
		}

		///<summary>リスト中にRegisteredRoleの数を返します。</summary>
		///<returns>リスト中に RegisteredRoleの数を返します。</returns>
		public virtual int size()
		{
			return data.Count;
		}

		///<summary>RegisteredRoleの配列に要素を追加。さらに要素数を1増やします。</summary>
		///<param name="rr">登録情報公開技術勧告。</param>
		public virtual void add(RegisteredRole rr) 
		{
			data.Add(rr);
			// Duplicates are kept: adding two roles with URI "u" puts both in data and in a
			// two-item bucket under "u", so get("u").size() is 2.
			ArrayList tmp = (ArrayList)hashData[rr.RegisterdRoleURI];
			if (tmp == null) 
			{
				tmp = new ArrayList();
				hashData[rr.RegisterdRoleURI] = tmp;
			}
			tmp.Add(rr);
		}
	}
}
