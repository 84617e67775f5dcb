/*
 * Registry entry of the role kind: the constructor sets RoleType to the role code, and
 * RegisterdRoleURI returns the inherited RoleURI.
 */
using Pelvitia.XML.XBRL.LRR;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary>
	/// RegisteredRoleの実装クラスです。
	/// </summary>
	public class RegisteredRoleImpl : RegisteredDataImpl, RegisteredRole
	{
		/// <summary>
		/// デフォルトのコンストラクタです。
		/// </summary>
		public RegisteredRoleImpl()
		{
			RoleType = RegisteredData_Fields.LRR_ROLE_TYPE_ROLE;
		}

		///<summary>ロールURIを返します。</summary>
		///<value>登録するロールURI。</value>
		public virtual string RegisterdRoleURI
		{
			get
			{
				return RoleURI;
			}
		}
	}
}
