namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using System.Collections;
	using Common.Internal;
	using Taxonomy.Role.Internal;
	using User.Internal;
	
	using Util;
	using Helper;
	using Common;
	using User;
	using Taxonomy;
	using Taxonomy.Role;

	/// <summary>
	/// Represents a network of arcs for a specified role and arcrole.
	/// </summary>
	[Serializable]
	sealed class ArcNetwork
	{
		/// <summary>
		/// False when cyclesAllowed is anything other than none or undirected, and putArc then
		/// records nothing.
		/// </summary>
		private bool m_checkLoop;
		private bool m_directedOnly; // ignore undirected loop.
		/// <summary>
		/// Directed reachability: each anchor maps to the set of anchors reachable from it.
		/// </summary>
		private IDictionary m_source2DNs; // Hashtable<Anchor, Hashtable<Anchor, Void>>
		/// <summary>
		/// Reverse reachability: each anchor maps to the set of anchors that can reach it.
		/// </summary>
		private IDictionary m_target2DNs; // Hashtable<Anchor, Hashtable<Anchor, Void>>
		/// <summary>
		/// Undirected reachability, with both directions stored in one map. It is filled only when
		/// checking for undirected cycles.
		/// </summary>
		private IDictionary m_sourceTarget2DNs; // Hashtable<Anchor, Hashtable<Anchor, Void>>

		/// <summary>
		/// Constructs an object with the specified cylces allowed constraint.
		/// </summary>
		/// <param name="cyclesAllowed">A String corresponding to the cycles allowed defined related to an arcrole</param>
		public ArcNetwork(String cyclesAllowed)
		{
			if (ArcroleType_Fields.CYCLES_ALLOWED_NONE.Equals(cyclesAllowed))
			{
				// "none" forbids both directed and undirected cycles.
				m_checkLoop = true;
				m_directedOnly = false;
			}
			else if (ArcroleType_Fields.CYCLES_ALLOWED_UNDIRECTED.Equals(cyclesAllowed))
			{
				m_checkLoop = true;
				// "undirected" allows undirected cycles, so only directed cycles are checked.
				m_directedOnly = true;
			}
			else
			{
				m_checkLoop = false;
				m_directedOnly = false;
			}
			m_target2DNs = new Hashtable();
			m_source2DNs = new Hashtable();
			m_sourceTarget2DNs = new Hashtable();
		}

		/// <summary>
		/// Put an arc into the network.
		/// </summary>
		/// <param name="linkSource">A source link object of the specified arc object</param>
		/// <param name="linkTarget">A target link object of the specified arc object</param>
		/// <param name="arc">an arc object</param>
		/// <exception cref="XBRLDataException">Thrown when a loop of the specified arc detected.</exception>
		public void putArc(RelationLink linkSource, RelationLink linkTarget, Arc arc)
		{
			if (m_checkLoop) // cycles-allowed == "none" or "undirected"
			{
				Anchor sourceAnchor = linkSource.Anchor;
				Anchor targetAnchor = linkTarget.Anchor;
				// from (A) to (A)
				if (sourceAnchor != targetAnchor)
				{
					// from (A) to (B), inverse arc checking [b]
					try
					{
						// A directed cycle exists if the source is already reachable from the
						// target.
						Support.SetSupport destAnchors = (Support.SetSupport)m_source2DNs[targetAnchor];
						// For undirected checks, connectivity in either direction between the
						// target and the source means a cycle.
						Support.SetSupport undirDests = (m_directedOnly) ? null : (Support.SetSupport)m_sourceTarget2DNs[targetAnchor];
						if (destAnchors != null && destAnchors.Contains(sourceAnchor))
						{
							XLinkDecl xlDecl = arc.OwnerXLinkDecl;
							System.String linkSourceDN = toDN(linkSource);
							System.String linkTargetDN = toDN(linkTarget);
							System.String[] args = { "role='" + xlDecl.Role + "', arcrole='" + arc.Arcrole + "', " + linkSourceDN + " -> " + linkTargetDN + " -> ... -> " + linkSourceDN };
							Object[] objs = { arc, linkSource, linkTarget };
							throw new XBRLDataException(4176, args, objs);
						}
						else if (undirDests != null && undirDests.Contains(sourceAnchor))
						{
							XLinkDecl xlDecl = arc.OwnerXLinkDecl;
							System.String linkSourceDN = toDN(linkSource);
							System.String linkTargetDN = toDN(linkTarget);
							System.String[] args = { "role='" + xlDecl.Role + "', arcrole='" + arc.Arcrole + "', " + linkSourceDN + " -> " + linkTargetDN + " -> ..." };
							Object[] objs = { arc, linkSource, linkTarget };
							throw new XBRLDataException(4177, args, objs);
						}
					}
					finally
					{
						// This runs in finally, so the arc is recorded even when a loop is
						// reported; later checks see the cycle as well.
						expandArcs(sourceAnchor, targetAnchor, true, m_source2DNs, m_target2DNs);
						if (!m_directedOnly)
						{
							expandArcs(sourceAnchor, targetAnchor, true, m_sourceTarget2DNs, m_sourceTarget2DNs);
						}
					}
				}
				else
				{
					XLinkDecl xlDecl = arc.OwnerXLinkDecl;
					System.String linkSourceDN = toDN(linkSource);
					// A self-arc is reported as a loop and is never added to the maps.
					System.String[] args = { "role='" + xlDecl.Role + "', arcrole='" + arc.Arcrole + "', " + linkSourceDN + " -> " + linkSourceDN };
					Object[] objs = { arc, linkSource };
					throw new XBRLDataException(4178, args, objs);
				}
			}
		}

		/// <summary>
		/// Updates m_source2DNs and m_target2DNs while checking whether there are loops.
		/// </summary>
		private void expandArcs(Anchor sourceAnchor, Anchor targetAnchor, bool explore, IDictionary source2DNs, IDictionary target2DNs)
		{
			// This stops expansion when a pair collapses to the same anchor, so no anchor is
			// stored as reaching itself.
			if (sourceAnchor == targetAnchor)
			{
				return; // found loop
			}
			/* check & expand loop */
			if (explore)
			{
				// All predecessors of the source gain the target and all of the target's successors,
				// and the source gains all of the target's successors.
				Support.SetSupport srcAnchors = (Support.SetSupport)target2DNs[sourceAnchor];
				Support.SetSupport destAnchors = (Support.SetSupport)source2DNs[targetAnchor];
				if (srcAnchors != null)
				{
					Object[] dests = (destAnchors != null) ? destAnchors.ToArray() : null;
					IEnumerator enumerate = srcAnchors.ToArray().GetEnumerator();
					while (enumerate.MoveNext())
					{
						Anchor anchor = (Anchor)enumerate.Current;
						// With explore false, these recursive calls only store the pair and do not
						// expand it further.
						expandArcs(anchor, targetAnchor, false, source2DNs, target2DNs);
						if (dests != null)
						{
							IEnumerator enumDest = dests.GetEnumerator();
							while (enumDest.MoveNext())
							{
								expandArcs(anchor, (Anchor)enumDest.Current, false, source2DNs, target2DNs);
							}
						}
					}
				}
				if (destAnchors != null)
				{
					IEnumerator enumerate = destAnchors.GetEnumerator();
					while (enumerate.MoveNext())
					{
						Anchor anchor = (Anchor)enumerate.Current;
						expandArcs(sourceAnchor, anchor, false, source2DNs, target2DNs);
					}
				}
			}
			/* store new arc */
			Support.SetSupport destAnchors1;
			if ((destAnchors1 = (Support.SetSupport)source2DNs[sourceAnchor]) == null)
			{
				destAnchors1 = new Support.HashSetSupport();
				source2DNs[sourceAnchor] = destAnchors1;
			}
			destAnchors1.Add(targetAnchor);
			Support.SetSupport srcAnchors1;
			if ((srcAnchors1 = (Support.SetSupport)target2DNs[targetAnchor]) == null)
			{
				srcAnchors1 = new Support.HashSetSupport();
				target2DNs[targetAnchor] = srcAnchors1;
			}
			srcAnchors1.Add(sourceAnchor);
		}

		private System.String toDN(RelationLink link)
		{
			System.String dn = null;
			Anchor anchor = link.Anchor;
			if (anchor is UnresolvedAnchor)
			{
				// Unresolved anchors have no namespace or name, so their own text is used.
				dn = anchor.ToString();
			}
			else
			{
				System.String ns = XBRLUtils.getNamespace(anchor);
				System.String name = XBRLUtils.getName(anchor);
				dn = "{" + ns + "}" + name;
			}
			return dn;
		}
	} // end ArcNetwork
}
