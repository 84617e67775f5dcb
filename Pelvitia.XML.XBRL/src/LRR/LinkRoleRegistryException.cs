using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// LinkRoleRegistryの実行時例外を意味する例外クラスです。
	/// </summary>
	[Serializable]
	[Guid("B9C4179D-BFF8-4f32-A3D7-F62654815BF5")]
	public class LinkRoleRegistryException : System.Exception 
	{
		/// <summary>
		/// エラーメッセージです。
		/// </summary>
		internal string msg = null;

		/// <summary>
		/// ラップされた(元になった)例外です。
		/// </summary>
		internal System.Exception exp = null;

		/// <summary>
		/// エラーのタイプを表す定数です。
		/// </summary>
		internal short type = 0;
		
		/// <summary>
		/// 未知のエラータイプを表します。
		/// </summary>
		public const short ERROR_TYPE_UNKNOWN = 0;
		
		/// <summary>
		/// XBRL/タクソノミのロードに関するエラータイプを表します。
		/// </summary>
		public const short ERROR_TYPE_LOAD = 1;
		
		/// <summary>
		/// XBRLデータとして不正な場合のエラータイプを表します。
		/// </summary>
		public const short ERROR_TYPE_DATA = 2;

		/// <summary>
		/// エラー情報の内容を取得・設定できます。<br/>
		/// 取得・設定する値は下記の値のいずれかになります。<br/>
		/// ERROR_TYPE_UNKNOWN: 原因不明(デフォルト)<br/>
		/// ERROR_TYPE_LOAD: 読み込みに関するエラー <br/>
		/// ERROR_TYPE_DATA: データに関するエラー </summary>
		/// <value>エラー情報の内容。</value>
		public virtual short Type 
		{
			get 
			{
				return type;
			}

			set 
			{
				this.type = value;
			}

		}

		/// <summary>設定されたメッセージをそのまま取得します。</summary>
		///<value> 設定されたメッセージです。</value>
		public virtual System.String RawMessage
		{
			get
			{
				return msg;
			}
		}
		
		/// <summary>ラップされた(元になった)エラーインスタンスを取得・設定できます。</summary>
		///<value> 元になった例外です。</value> 
		public virtual System.Exception WrappedException
		{
			get 
			{
				return exp;
			}
				
			set
			{
				this.exp = value;
			}
		}

		/// <summary>
	    /// エラー情報の内容を取得します。
		/// </summary>
		/// <value> エラー情報に関連付けられたメッセージです。</value>
		public override System.String Message
		{
			get 
			{
				StringBuilder buf = new StringBuilder();
					
				// msg and the wrapped exception's text are joined. For example, "bad" with inner
				// "x" gives "bad detail: x". The base Exception message is never used.
				if (msg != null) buf.Append(msg);
				if (exp != null) buf.Append(" detail: ").Append(exp.Message);
				// When there is no message and no wrapped exception, a fixed text is returned
				// instead of an empty string.
				if (buf.Length == 0) buf.Append("UNKNOWN ERROR.");
				return buf.ToString();
			}
		}

		/// <summary>
		/// メッセージを持たない新しいLinkRoleRegistryExceptionを構築します。
		/// </summary>
		public LinkRoleRegistryException() : base()
		{
		}

		/// <summary>
		/// エラー情報内容を指定した新しいLinkRoleRegistryExceptionを構築します。
		/// </summary>
		/// <param name="type">throwableのエラータイプを表す定数。</param>
		/// <param name="exp">元になった例外。</param>
		public LinkRoleRegistryException(short type, System.Exception exp) : base()
		{
			// Neither constructor passes the wrapped exception to base, so InnerException stays
			// null. Use WrappedException instead.
			this.type = type;
			this.exp = exp;
		}
			
		/// <summary>
		/// エラー情報内容を指定した新しいLinkRoleRegistryExceptionを構築します。
		/// </summary>
		/// <param name="type">throwableのエラータイプを表す定数。</param>
		public LinkRoleRegistryException(short type) : base()
		{
			this.type = type;
		}

		/// <summary>
		/// メッセージを変更します。
		/// </summary>
		/// <param name="msg">オリジナルに追加するメッセージです。</param>
		public virtual void setMessage(System.String msg)
		{
			// This replaces any earlier message instead of appending to it, and it affects both
			// Message and ToString.
			this.msg = msg;
		}
		
		/// <summary>
		/// ラップされた例外がある場合そのインフォメーションを返します。
		/// </summary>
		/// <returns>ラップされた例外を推測できる文字列を返します。</returns>
		public override System.String ToString()
		{
			StringBuilder buf = new StringBuilder();
					
			if (msg != null) buf.Append(msg);
			// This uses the inner ToString, so the stack trace is included, unlike Message. The
			// type code is not printed.
			if (exp != null) buf.Append(" detail: ").Append(exp.ToString());
			if (buf.Length == 0) buf.Append("UNKNOWN ERROR.");
			return buf.ToString();
		}
	}
}
