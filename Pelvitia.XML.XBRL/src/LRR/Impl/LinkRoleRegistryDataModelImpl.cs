/*
 * Holds a link role registry in memory. Roles and arcroles go into two internal lists through
 * addRegisteredRole and addRegisteredArcrole, and callers then query them by URI, optionally
 * narrowed to entries used on a given element and accepted by a caller-supplied filter. The model
 * also carries the registry's version string, version date and system id as settable properties.
 * The version date setter marks the model as not the recommended version, so RecommendedVersion
 * depends on whether that setter was ever called.
 */
using System;

namespace Pelvitia.XML.XBRL.LRR.Impl
{
	/// <summary> LRRデータモデルの実装クラス。
	/// 
	/// </summary>
	public class LinkRoleRegistryDataModelImpl : LinkRoleRegistryDataModel
	{
		public LinkRoleRegistryDataModelImpl()
		{
		}

		/// <summary>
		/// Stays true until the VersionDate setter runs once, with any value, null included. After
		/// that it is false for the life of the object.
		/// </summary>
		virtual public bool RecommendedVersion
		{
            get { return recommendation; }
		}
		
		private RegisteredArcroleListImpl regArcroleList = new RegisteredArcroleListImpl();
		
		private RegisteredRoleListImpl regRoleList = new RegisteredRoleListImpl();
		
		/// <summary>
		/// The version string starts as "1.0" until a caller sets another.
		/// </summary>
		private System.String lrrVersion = "1.0";
		
		private System.Boolean recommendation = true;
		
		/// <summary>
		/// The version date stays null until it is set, and setting it is what clears
		/// recommendation.
		/// </summary>
		private System.String versionDate = null;
		
		private System.String m_lrrSysId;

		/// <seealso cref="LinkRoleRegistry.LRRVersion">
		/// </seealso>
		virtual public System.String LRRVersion
		{
			get
			{
				return lrrVersion;
			}
			set
			{
				lrrVersion = value;
			}
		}
		
		/// <seealso cref="LinkRoleRegistry.VersionDate">
		/// </seealso>
		virtual public System.String VersionDate
		{
			get
			{
				return versionDate;
			}
			set
			{
				versionDate = value;
				// Any explicit date, even one equal to the latest, marks this model as not the
				// recommended version.
				recommendation = false;
			}
		}

		/// <seealso cref="LinkRoleRegistry.LRRSystemId">
		/// </seealso>
		virtual public String LRRSystemId
		{
			get
			{
				return m_lrrSysId;
			}
			set
			{
				m_lrrSysId = value;
			}
		}

		/// <summary>
		/// Walks every role registered under roleURI and returns true on the first one used on the
		/// given namespace and local name. It returns false when none matches or the list is empty.
		/// </summary>
		virtual public bool isRoleRegistered(System.String roleURI, System.String usedOnNamespaceURI, System.String usedOnLocalName)
		{
			RegisteredRoleList roleList = regRoleList.get(roleURI);
			for (int i = 0; i < roleList.size(); i++)
			{
				RegisteredRole role = roleList.get(i);
				if (role.isUsedOn(usedOnNamespaceURI, usedOnLocalName))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Despite the parameter name, the URI given here is looked up among the registered
		/// arcroles.
		/// </summary>
		virtual public bool isArcroleRegistered(System.String roleURI, System.String usedOnNamespaceURI, System.String usedOnLocalName)
		{
			RegisteredArcroleList arcroleList = regArcroleList.get(roleURI);
			for (int i = 0; i < arcroleList.size(); i++)
			{
				RegisteredArcrole arcrole = arcroleList.get(i);
				if (arcrole.isUsedOn(usedOnNamespaceURI, usedOnLocalName))
				{
					return true;
				}
			}
			return false;
		}

		virtual public  RegisteredRoleList getRegisteredRoles(System.String roleURI)
		{
			return regRoleList.get(roleURI);
		}
		
		/// <summary>
		/// Builds a new list with the entries under roleURI that pass both checks. The used-on test
		/// runs first, so the filter only sees roles used on the given element. The registry's own
		/// list is left unchanged.
		/// </summary>
		virtual public  RegisteredRoleList getRegisteredRoles(System.String roleURI, RegisteredRoleFilter filter, System.String usedOnNamespaceURI, System.String usedOnLocalName)
		{
			RegisteredRoleListImpl newRoleList = new RegisteredRoleListImpl();
			RegisteredRoleList roleList = regRoleList.get(roleURI);
			for (int i = 0; i < roleList.size(); i++)
			{
				RegisteredRole regRole = roleList.get(i);
				if (regRole.isUsedOn(usedOnNamespaceURI, usedOnLocalName))
				{
					if (filter.accept(regRole))
					{
						newRoleList.add(regRole);
					}
				}
			}
			return newRoleList;
		}
		
		virtual public  RegisteredArcroleList getRegisteredArcroles(System.String arcroleURI)
		{
			return regArcroleList.get(arcroleURI);
		}
		
		/// <summary>
		/// Same two-step narrowing as for roles: used-on test first, then the filter. The results
		/// go into a new list in the registry's order.
		/// </summary>
		virtual public  RegisteredArcroleList getRegisteredArcroles(System.String arcroleURI, RegisteredArcroleFilter filter, System.String usedOnNamespaceURI, System.String usedOnLocalName)
		{
			RegisteredArcroleListImpl newArcroleList = new RegisteredArcroleListImpl();
			RegisteredArcroleList arcroleList = regArcroleList.get(arcroleURI);
			for (int i = 0; i < arcroleList.size(); i++)
			{
				RegisteredArcrole regArcrole = arcroleList.get(i);
				if (regArcrole.isUsedOn(usedOnNamespaceURI, usedOnLocalName))
				{
					if (filter.accept(regArcrole))
					{
						newArcroleList.add(regArcrole);
					}
				}
			}
			return newArcroleList;
		}
		
		/// <summary>
		/// Returns the internal list itself, not a copy.
		/// </summary>
		virtual public  RegisteredRoleList RegisteredRoles
		{
			get
			{
				return regRoleList;
			}
		}
		
		virtual public  RegisteredArcroleList RegisteredArcroles
		{
			get
			{
				return regArcroleList;
			}
		}
		
		/// <summary>
		/// Appends to the internal list without checking for duplicates here. Lookups by URI go
		/// through regRoleList.get.
		/// </summary>
		virtual public  void  addRegisteredRole(RegisteredRole rrole)
		{
			regRoleList.add(rrole);
		}
		
		virtual public  void  addRegisteredArcrole(RegisteredArcrole rarcrole)
		{
			regArcroleList.add(rarcrole);
		}
	}
}
