/*
 * Attaches link role registry entries to taxonomy role types and arcrole types. The first bind
 * loads the registry data model through a moderator from the factory, using VersionDate when it is
 * set, and then caches it. If a load fails, an error flag is set and no further loads are tried
 * until a property setter clears the flag, so later binds do nothing. Each bind attaches the first
 * registered entry that matches the type's URI. When that entry lists no allowed elements, the
 * type's usedOn elements are copied into it.
 */
using System;
using System.IO;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.LRR;
using Pelvitia.XML.XBRL.LRR.Impl;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Jaxp.Parsers;

namespace Pelvitia.XML.XBRL.XWand.Processor.LRR
{

	public class LRRBinder
	{
		public virtual LinkRoleRegistryDataModel LrrDataModel
		{
			get
			{
				return m_lrrDataModel;
			}

			set
			{
				m_lrrDataModel = value;
				// Any configuration change clears the error flag, so the next bind retries a load
				// that failed before.
				m_error = false;
			}
		}

		public virtual String VersionDate
		{
			get
			{
				return m_versionDate;
			}

			set
			{
				m_versionDate = value;
				m_error = false;
			}
		}

		/// <summary>
		/// Delegates to the moderator, so the resolver affects the next registry load.
		/// </summary>
		public virtual EntityResolver EntityResolver
		{
			get
			{
				return m_moderator.EntityResolver;
			}

			set
			{
				m_moderator.EntityResolver = value;
				m_error = false;
			}
		}

		public virtual DocumentBuilder DocumentBuilder
		{
			get
			{
				return m_moderator.DocumentBuilder;
			}

			set
			{
				m_moderator.DocumentBuilder = value;
				m_error = false;
			}
		}

		/// <summary>
		/// Created once in the constructor and kept for the binder's lifetime.
		/// </summary>
		private LinkRoleRegistryModerator m_moderator;
		/// <summary>
		/// Null until the first successful load, unless the property setter assigns a model.
		/// </summary>
		private LinkRoleRegistryDataModel m_lrrDataModel;
		/// <summary>
		/// When null, the moderator's default registry is loaded instead.
		/// </summary>
		private String m_versionDate;
		/// <summary>
		/// Set only when a load throws, and cleared by every property setter.
		/// </summary>
		private bool m_error = false;

		public LRRBinder()
		{
			m_moderator = newLinkRoleRegistryModerator();
		}

		public virtual void bindLRR(RoleType roleType)
		{
			lock (this)
			{
				if (roleType == null)
				{
					throw new System.NullReferenceException();
				}

				// After a failed load the model stays null, so the private overload returns
				// without binding.
				loadLRRIfNeeded();
				bindLRR(roleType, m_lrrDataModel);
			}
		}

		public virtual void bindLRR(ArcroleType arcroleType)
		{
			lock (this)
			{
				if (arcroleType == null)
				{
					throw new System.NullReferenceException();
				}

				loadLRRIfNeeded();
				bindLRR(arcroleType, m_lrrDataModel);
			}
		}

		private void loadLRRIfNeeded()
		{
			// Loads at most once per successful model and skips the load entirely while the error
			// flag is set.
			if (m_lrrDataModel == null && !m_error)
			{
				try
				{
					if (m_versionDate != null)
					{
						m_lrrDataModel = m_moderator.loadLinkRoleRegistry(m_versionDate);
					}
					else
					{
						m_lrrDataModel = m_moderator.loadLinkRoleRegistry();
					}
				}
				catch (LinkRoleRegistryException lrre)
				{
					// Marks the failure before rethrowing, so later binds skip loading instead of
					// failing again.
					m_error = true;
					throw lrre;
				}
				catch (XmlException se)
				{
					m_error = true;
					throw se;
				}
				catch (IOException ioe)
				{
					m_error = true;
					throw ioe;
				}
			}
		}

		private LinkRoleRegistryModerator newLinkRoleRegistryModerator()
		{
			LinkRoleRegistryModeratorFactory lrrmFactory = LinkRoleRegistryModeratorFactory.newInstance();

			return lrrmFactory.newLinkRoleRegistryModerator();
		}

		private void bindLRR(RoleType roleType, LinkRoleRegistryDataModel lrrDataModel)
		{
			// Checks the field rather than the parameter, so a null cached model means nothing is
			// bound.
			if (m_lrrDataModel == null)
			{
				return;
			}

			if (roleType.RoleURI == null)
			{
				return;
			}

			RegisteredRoleList regRoles;

			// The lock on the role type keeps its RegisteredRole assignment and the usedOn copy
			// together as one step.
			lock (roleType)
			{
				regRoles = lrrDataModel.getRegisteredRoles(roleType.RoleURI);

				if (regRoles.size() > 0)
				{
					// With several matches for one URI, only the first is used.
					RegisteredRole regRole = regRoles.get(0);

					if (roleType is RoleTypeInt)
					{
						((RoleTypeInt)roleType).RegisteredRole = (regRole);
					}

					// Entries that already list allowed elements keep their list, and only empty
					// ones are filled from the taxonomy's usedOn elements.
					if (regRole.ElementsAllowedOn.size() == 0)
					{
						addLinkRoleInformation(regRole, roleType);
					}
				}
			}
		}

		private void bindLRR(ArcroleType arcroleType, LinkRoleRegistryDataModel lrrDataModel)
		{
			if (m_lrrDataModel == null)
			{
				return;
			}

			if (arcroleType.ArcroleURI == null)
			{
				return;
			}

			RegisteredArcroleList regArcroles;

			lock (arcroleType)
			{
				regArcroles = lrrDataModel.getRegisteredArcroles(arcroleType.ArcroleURI);

				if (regArcroles.size() > 0)
				{
					RegisteredArcrole regArcrole = regArcroles.get(0);

					if (arcroleType is ArcroleTypeInt)
					{
						((ArcroleTypeInt)arcroleType).RegisteredArcrole = regArcrole;
					}

					if (regArcrole.ElementsAllowedOn.size() == 0)
					{
						addLinkArcroleInformation(regArcrole, arcroleType);
					}
				}
			}
		}

		/// <summary>
		/// Requires regRole to be a RegisteredRoleImpl, or the cast throws InvalidCastException.
		/// </summary>
		private void addLinkRoleInformation(RegisteredRole regRole, RoleType roleType)
		{
			LRRUsedOnList regUsedOns = regRole.ElementsAllowedOn;
			UsedOnList usedOns = roleType.UsedOns;
			UsedOn usedOn;
			int n, N;

			for (n = 0, N = usedOns.size(); n < N; n++)
			{
				usedOn = usedOns.get(n);

				// Skips namespace and local-name pairs that the registered list already contains.
				if (!regUsedOns.contains(usedOn.NamespaceURI, usedOn.LocalName))
				{
					((RegisteredRoleImpl)regRole).setElementsAllowedOn(
						usedOn.NamespaceURI, usedOn.LocalName);
				}
			}
		}

		/// <summary>
		/// Copies the arcrole's usedOn elements in the same way as for roles, then also copies its
		/// cyclesAllowed value.
		/// </summary>
		private void addLinkArcroleInformation(RegisteredArcrole regArcrole, ArcroleType arcroleType)
		{
			LRRUsedOnList regUsedOns = regArcrole.ElementsAllowedOn;
			UsedOnList usedOns = arcroleType.UsedOns;
			UsedOn usedOn;
			int n, N;

			for (n = 0, N = usedOns.size(); n < N; n++)
			{
				usedOn = usedOns.get(n);

				if (!regUsedOns.contains(usedOn.NamespaceURI, usedOn.LocalName))
				{
					((RegisteredArcroleImpl)regArcrole).setElementsAllowedOn(
						usedOn.NamespaceURI, usedOn.LocalName);
				}
			}

			((RegisteredArcroleImpl)regArcrole).setCyclesAllowed(arcroleType.CyclesAllowed);
		}
	}
}
