namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using System.Collections;
	using Taxonomy.Role.Internal;
	using User.Internal;
	
	using Util;
	using Helper;
	using Common;
	using User;
	using Taxonomy.Role;

	/// <summary>
	/// Represents a network of arcs for a document.
	/// </summary>
	[Serializable]
	public sealed class ArcNetworkSet
	{
		/// <summary>
		/// Filled once from the constructor. Arcroles without a declared type get no network.
		/// </summary>
		private IDictionary m_arcroleToArcroleTypeMap = new Hashtable(); // Hashtable<URI.String, ArcroleType>
		private IDictionary m_roleToArcroleToNetworkMap = new Hashtable(); // Hashtable<URI.String, Hashtable<URI.String, ArcNetwork>>

		/// <summary>
		/// Construct an object with the specified ArcroleType objects.
		/// </summary>
		/// <param name="arcroleTypes">ArcroleType objects used to handle cycle-allowed constraint</param>
		public ArcNetworkSet(ArcroleType[] arcroleTypes)
		{
			if (arcroleTypes != null)
			{
				for (int i = 0, length = arcroleTypes.Length; i < length; i++)
				{
					ArcroleType atd = arcroleTypes[i];
					System.String arcrole = atd.ArcroleURI;
					if (arcrole != null)
					{
						m_arcroleToArcroleTypeMap[arcrole] = atd;
					}
				}
			}
		}

		/// <summary>
		/// Put a specified arc in the DOM object.
		/// </summary>
		/// <param name="linkSource">A source link object of the specified arc object</param>
		/// <param name="linkTarget">A target link object of the specified arc object</param>
		/// <param name="arc">An arc object to be recorded</param>
		/// <exception cref="XBRLDataException">Thrown if there are loop arcs for a specified arc in a document.</exception>
		public void putArc(RelationLink linkSource, RelationLink linkDest, Arc arc)
		{
			System.String linkrole = arc.OwnerXLinkDecl.Role;
			System.String arcrole = arc.Arcrole;
			ArcNetwork net;
			// Arcs whose role or arcrole is null, or whose arcrole is undeclared, are silently
			// skipped.
			if ((net = getArcNetwork(linkrole, arcrole)) != null)
			{
				net.putArc(linkSource, linkDest, arc);
			}
		}

		/// <summary>
		/// Returns a ArcNetwork object corresponding to a specified role and arcrole.
		/// </summary>
		/// <param name="role">a linkrole</param>
		/// <param name="arcrole">an arcrole</param>
		/// <returns>A ArcNetwork object; null if not found</returns>
		private ArcNetwork getArcNetwork(System.String role, System.String arcrole)
		{
			// Networks are shared by role and arcrole. Lookup and creation are serialized, but
			// ArcNetwork.putArc itself runs outside this lock.
			lock (this)
			{
				if (role == null || arcrole == null)
				{
					return null;
				}
				IDictionary a2net = (IDictionary)m_roleToArcroleToNetworkMap[role];
				if (a2net == null)
				{
					a2net = new Hashtable();
					// An empty inner map is kept for the role even when no network is created.
					m_roleToArcroleToNetworkMap[role] = a2net;
				}
				ArcNetwork net = (ArcNetwork)a2net[arcrole];
				if (net == null)
				{
					ArcroleType atd = (ArcroleType)m_arcroleToArcroleTypeMap[arcrole];
					if (atd != null)
					{
						net = new ArcNetwork(atd.CyclesAllowed);
						a2net[arcrole] = net;
					}
				}
				return net;
			}
		}
	} // end ArcNetworkSet
}
