/*
 * Holds registry location constants and a factory for moderator objects. The factory's constructor
 * is private, so callers first obtain a factory through newInstance, which builds a fresh one on
 * each call. They then call newLinkRoleRegistryModerator, which returns a new
 * LinkRoleRegistryModeratorImpl on every call, with no state shared between results.
 */
using System.Runtime.InteropServices;
using Filter = Pelvitia.XML.XBRL.LRR.Impl.Filter;
using Impl = Pelvitia.XML.XBRL.LRR.Impl;

namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// LinkRoleRegistryの登録情報ファイルの場所を表す定数です。
	/// </summary>
	[Guid("D41F3188-D586-4906-B4F0-478B8A2B9609")]
	public struct LinkRoleRegistryModerator_Fields
	{
		public static readonly System.String LRR_LATEST_PARENTPATH = "http://www.xbrl.org/2005/";
		public static readonly System.String LRR_REGISTROY_SYSID = "lrr.xml";
		public static readonly System.String LRR_REGISTROY_SCHEMA = "lrr.xsd";
	}
	
	/// <summary>
	/// LinkRoleRegistryモデラーのファクトリクラスです。
	/// </summary>
	[Guid("78813695-9F2F-47ae-B7A4-0F95D895D302")]
	public class LinkRoleRegistryModeratorFactory
	{
		///<summary> コンストラクタ。
		///<para>ユーザの指示により、newInstanceを介してインスタンス化します。</para>
		///</summary>
		private LinkRoleRegistryModeratorFactory()
		{
			// 非公開コンストラクタ
		}
		
		///<summary>LinkRoleRegistryモデラーの新しいインスタンスを返すメソッドです。</summary>
		///<returns>新しい LinkRoleRegistryModeratorFactory を返します。</returns>		
		public static LinkRoleRegistryModeratorFactory newInstance()
		{
			// No caching: each call builds a separate factory, and factories hold no fields.
			return new LinkRoleRegistryModeratorFactory();
		}

		///<summary>LinkRoleRegistryモデラーのインスタンスを作成し返すメソッドです。</summary>
		///<returns>LinkRoleRegistryModerator を返します。</returns>
		public virtual LinkRoleRegistryModerator newLinkRoleRegistryModerator()
		{
			// The concrete type is chosen only here; callers receive it through the
			// LinkRoleRegistryModerator interface.
			return new Pelvitia.XML.XBRL.LRR.Impl.LinkRoleRegistryModeratorImpl();
		}
	}
	
}
