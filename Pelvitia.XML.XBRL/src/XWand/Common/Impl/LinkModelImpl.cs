using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the <code>LinkModel</code> interface.
 */
[Serializable]
public abstract class LinkModelImpl : LinkModel {

	public abstract Link Link {
		get;
	}

	public abstract LinkInformation LinkInformation {
		get;
	}

	/*
	 * Returns the link information that has the highest priority (largest
	 * priority number) in the link information space consisting of this
	 * link information and the link informations that are equivalent to this
	 * link information. If there are link informations with the same
	 * priority, the link information that comes last will be returned.
	 * 
	 * @return Returns the link information that has the highest priority
	 * (largest priority number) in the link information space.
	 * 
	 * @see LinkInformation
	 */
	public virtual LinkInformation HighestPriorityLinkInformation {
		get {
			LinkInformationList equivLinkInfoList = EquivalentAndSelfLinkInformationList;

			// An empty equivalence list leaves the candidate null, and the loop then does not run.
			LinkInformation highestPriCandInfo = equivLinkInfoList.size() >
													0 ? equivLinkInfoList.get(0)
													   : null;
			// Using "not less than" means a later item with equal priority wins; with priorities
			// 2, 5, 5 the last 5 is chosen.
			for (int i = 1, s = equivLinkInfoList.size(); i < s; i++) {
				LinkInformation li = equivLinkInfoList.get(i);
				/* li has >= priority number ? */
				if (!(li.Arc.Priority < highestPriCandInfo.Arc.Priority)) {
					highestPriCandInfo = li;
				}
			}
			// If nothing is equivalent, this model's own link information is the answer.
			if (highestPriCandInfo == null) {
				highestPriCandInfo = this.LinkInformation;
			}
			return highestPriCandInfo;
		}

	}

	/*
	 * Returns the link informations that are equivalent to and include this
	 * link information in this model.
	 * 
	 * @return Returns link informations that are equivalent to this link
	 * information in this model.
	 * 
	 * @see LinkInformation
	 */
	public virtual LinkInformationList EquivalentAndSelfLinkInformationList {
		get {
			// Subclasses must override this; HighestPriorityLinkInformation depends on it.
			throw new NotSupportedException();
		}
	}


	/// <summary>
	/// A prohibition is an override whose new arc is marked prohibited, so it gets the same raised
	/// priority.
	/// </summary>
	public LinkModel prohibitLink(XLinkDecl xlDecl) {
		LinkModel newLinkModel = overrideLink(xlDecl);
		LinkInformation newLinkInfo = newLinkModel.LinkInformation;
		Arc newArc = newLinkInfo.Arc;
		newArc.Use = Arc_Fields.USE_PROHIBITED;
		return newLinkModel;
	}


	/*
	 * Returns a new link model whose link information overrides the existing
	 * link information in this model.
	 *
	 * @param xlDecl A target XLink declaration that the new link model will
	 *                belong to.
	 *
	 * @return Returns a new link information that overrides the existing
	 * link information.
	 *
	 * @see LinkModel
	 */
	public virtual LinkModel overrideLink(XLinkDecl xlDecl) {
		// Subclasses must supply overriding; prohibitLink relies on it.
		throw new NotSupportedException();
	}

	protected LinkInformation getOverridingLinkInformation(XLinkDecl xlDecl,
															Anchor anchor) {
		LinkInformation bhPriLinkInfo = this.LinkInformation;
		// The new arc must outrank every equivalent arc; for example, a maximum of 3 gives the
		// clone priority 4.
		int maxPriority = HighestPriorityLinkInformation.Arc.Priority;
		LinkInformation newLinkInformation = bhPriLinkInfo.clone(xlDecl);
		Arc arc = newLinkInformation.Arc;
		// The priority is set on the cloned arc, so the original arc is left unchanged.
		arc.Priority = maxPriority + 1;
		// The copy is retargeted to the given anchor after the priority is set.
		newLinkInformation = LinkbaseUtils.changeLinkInformation(newLinkInformation,
															anchor);
		return newLinkInformation;
	}

	protected LinkModelImpl() {
	}

}
}
