using System;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.LRR;
using Filter = Pelvitia.XML.XBRL.LRR.Impl.Filter;

namespace Pelvitia.XML.XBRL.LRR
{
	/// <summary>
	/// LinkRoleRegistryのデータモデルの定数です。
	/// <para>LRRの標準仕様に沿って、登録情報の公開用のフィルタを提供します。</para>
	/// </summary>
	[Guid("B41DEC1E-E000-4525-A3F5-CB568D272B9B")]
	public struct LinkRoleRegistryDataModel_Fields
	{
		///<summary>XBRL2.1（Second Edition）だけのフィルタです。</summary>
		public static readonly RegisteredRoleFilter FILTER_ROLE_XBRL21 = new Filter.RoleFilter21();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC であるものだけのフィルタです。</summary>
		public static readonly RegisteredRoleFilter FILTER_ROLE_XBRL21_REC = new Filter.RoleFilter21REC();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC または CR であるものだけのフィルタです。</summary>
		public static readonly RegisteredRoleFilter FILTER_ROLE_XBRL21_REC_AND_CR = new Filter.RoleFilter21RECCR();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC、CR または PWD であるものだけのフィルタです。</summary>
		public static readonly RegisteredRoleFilter FILTER_ROLE_XBRL21_REC_CR_AND_PWD = new Filter.RoleFilter21RECCRPWD();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC、CR、PWD、または IWD であるものだけのフィルタです。</summary>
		public static readonly RegisteredRoleFilter FILTER_ROLE_XBRL21_REC_CR_PWD_AND_IWD = new Filter.RoleFilter21RECCRPWDIWD();

		///<summary>XBRL2.1（Second Edition）だけのフィルタです。</summary>
		public static readonly RegisteredArcroleFilter FILTER_ARCROLE_XBRL21 = new Filter.ArcroleFilter21();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC であるものだけのフィルタです。</summary>
		public static readonly RegisteredArcroleFilter FILTER_ARCROLE_XBRL21_REC = new Filter.ArcroleFilter21REC();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC または CR であるものだけのフィルタです。</summary>
		public static readonly RegisteredArcroleFilter FILTER_ARCROLE_XBRL21_REC_AND_CR = new Filter.ArcroleFilter21RECCR();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC、CR または PWD であるものだけのフィルタです。</summary>
		public static readonly RegisteredArcroleFilter FILTER_ARCROLE_XBRL21_REC_CR_AND_PWD = new Filter.ArcroleFilter21RECCRPWD();
		///<summary>"http://www.xbrl.org/2005/XBRL-2.1"登録情報の勧告が規定する状態（Status）の要素が REC、CR、PWD、または IWD であるものだけのフィルタです。</summary>
		public static readonly RegisteredArcroleFilter FILTER_ARCROLE_XBRL21_REC_CR_PWD_AND_IWD = new Filter.ArcroleFilter21RECCRPWDIWD();
	}
}
