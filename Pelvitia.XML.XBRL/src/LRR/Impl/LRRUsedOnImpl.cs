/*
 * Holds a namespace URI and a local name that are fixed at construction and only read afterwards.
 * Together they describe one element where a registered role or arcrole may be used.
 */
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// LRRUsedOnの実装クラスです。
	/// </summary>
	public class LRRUsedOnImpl : LRRUsedOn
	{
		/// <summary>
		/// Neither field is written after the constructor, so the pair cannot change once built.
		/// </summary>
		private string namespaceURI = null;
		private string localName = null;

		/// <summary>
		/// 名前空間URIとローカル名から初期化します。
		/// </summary>
		/// <param name="namespaceURI">要素宣言が記述されているスキーマ文書の名前空間URIです。</param>
		/// <param name="localName">何らかの要素を記述できる場所を表す要素名です。</param>
		public LRRUsedOnImpl(string namespaceURI, string localName)
		{
			// Values are stored as given and null is not rejected. Callers that call Equals on
			// these values, such as RegisteredDataImpl.isUsedOn, throw NullReferenceException on a
			// stored null.
			this.namespaceURI = namespaceURI;
			this.localName = localName;
		}

		///<summary>要素宣言が記述されているスキーマ文書の名前空間URIを返します。</summary>
		///<value>要素宣言が記述されているスキーマ文書の名前空間URIです。</value>
		public virtual string NamespaceURI
		{
			get
			{
				return namespaceURI;
			}
		}

		///<summary>XMLスキーマ要素名を返します。</summary>
		///<value>何らかの要素を記述できる場所を表す要素名です。登録されているロール型もしくはアーク役割型が、どのようなスキーマ要素で使用できるかを表します。</value>
		public virtual string LocalName
		{
			get
			{
				return localName;
			}
		}
	}
}
