using System;
using System.Runtime.InteropServices;
using Impl = Pelvitia.XML.XBRL.LRR.Impl;

namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// RegisteredArcroleの定数です。
	/// </summary> 
	[Guid("EA65EC81-3EDB-4db4-907C-231A8BA639B4")]
	public struct RegisteredArcrole_Fields
	{
		/// <summary>
		/// サイクルに対する制限は存在しません。
		/// <para>Cycles="any"。</para>
		/// </summary>
		public static readonly short LRR_CYCLESALLOWED_ANY = 0;

		/// <summary>
		/// サイクルは許可されません。
		/// <para>Cycles="none"。</para>
		/// </summary>
		public static readonly short LRR_CYCLESALLOWED_NONE = 1;
				
		/// <summary>
		/// サイクルが発生する場合は無向グラフになります。
		/// <para>Cycles="undirected"。</para>
		/// </summary>
		public static readonly short LRR_CYCLESALLOWED_UNDIRECTED = 2;

		/// <summary>
		/// Sourceが使用されるかどうか
		/// <para>usage="optional"。</para>
		/// </summary>
		public static readonly short LRR_ABSTRACT_OPTIONAL = 0;
		
		/// <summary>
		/// Sourceが使用されないかどうか
		/// <para>usage="prohibited"。</para>
		/// </summary>
		public static readonly short LRR_ABSTRACT_PROHIBITED = 1;
		
		/// <summary>
		/// Sourceが使用されなければならないかどうか
		/// <para>usage="required"。</para>
		/// </summary>
		public static readonly short LRR_ABSTRACT_REQUIRED = 2;
	}
}
