using System;
using System.Collections;
using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.common;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The interface for label link.\n
	/// This interface means link:labelLink.
	/// </summary>
	[Serializable]
	public sealed class LabelLinkDataImpl : LinkDataImpl, LabelLinkData
	{
		/// <summary>
		/// Common null string
		/// </summary>
		private const string EMPTY = "";

		/// <summary>
		/// Resource bundle to manage error message.
		/// </summary>
        internal static ResourceBundle res =
            ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");

		/// <summary>
		/// Map of linkmodel.taxonomy.Element and ArrayList of
		/// linkmodel.taxonomy.comm.Label.
		/// </summary>
		private Hashtable labelMap;

		/// <summary>
		/// Map of linkmodel.taxonomy.Element and Hashtable of LinkInformation
		/// and linkmodel.taxonomy.comm.Label.\n
		/// This is result of resolveLabel and cache data.
		/// </summary>
		private Hashtable linkInfoSet;

		/// <summary>
		/// All elements\n
		/// (Contain that has no label)\n
		///	@since 1.3.0
		/// </summary>
		public System.Collections.IEnumerator Elements
		{
			get
			{
				return labelMap.Keys.GetEnumerator();
			}
		}

		/// <summary>
		/// The link data type which indicates 'label'.\n
		/// All implemented link data should return the constant that exists\n
		/// in the {@link XBRLLinkDataType} interface.\n
		/// @see XBRLLinkDataType#LINK_DATA_TYPE_LABEL
		/// </summary>
		public override XBRLLinkDataType LinkDataType
		{
			get { return XBRLLinkDataType.LINK_DATA_TYPE_LABEL; }
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xbrlDoc">The owner XBRL data.</param>
		[System.CLSCompliant(false)]
        public LabelLinkDataImpl(XBRLDocument xbrlDoc) : base(xbrlDoc)
		{
			labelMap = new Hashtable();
			linkInfoSet = new Hashtable();
		}

		/// <summary>
		/// Gets list of Label. If <tt>element</tt> not exists in
		/// XBRL document or has not link:label, this method returns empty list.\n
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>Returns an iterator for a collection of Label.</returns>
		/// <exception cref="NullPointerException">Has null arguments.</exception>
		public System.Collections.IEnumerator getLabels(XBRLElement element)
		{
			// An element with no registered labels has no entry at all, since removeLabel drops
			// the entry once its list empties.
			ArrayList labelList = (ArrayList)labelMap[element];

			if( labelList == null )
			{
				return new EmptyEnumeration();
			}
			else
			{
				return labelList.GetEnumerator();
			}
		}

		/// <summary>
		/// Gets list of Label that resolved from \conflict.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <returns>Returns an iterator for a collection of Label.</returns>
		/// <exception cref="NullPointerException"> Has null arguments.</exception>
		/// <exception cref="XBRLDataException">A label of <tt>element</tt> has no link information.</exception>
		public System.Collections.IEnumerator getResolvedLabels(XBRLElement element)
		{
			// Keyed by "language^role", so one label survives per language and role pair. For
			// example, an "en" label with no role on its locator is keyed "en^" plus the standard
			// label role.
			Hashtable label2LinkInfo = new Hashtable(); 
			System.Collections.IEnumerator it = this.getLabels(element);

			while(it.MoveNext())
			{
				Label label = (Label)it.Current;

				// A null language is grouped with labels whose language is the empty string.
				string labelLang = (label.Language == null) ? EMPTY : label.Language;

				LinkInformation linkInfo = this.getLinkInformation(element, label);

				// Every label being resolved must already have link information set through
				// setLinkInformation, otherwise the whole call fails.
				if( linkInfo == null )
				{
					object[] param = { this };
					throw new XBRLDataException(XBRLDataException.ILG_VALUE_FOR_LINK_PROCESS_1, 
						null, param);
				}

				string labelRole = linkInfo.DestLocator.Role;
				// A missing or empty locator role counts as the standard label role, so such
				// labels compete with explicitly standard ones.
				labelRole = (labelRole == null || labelRole.Length == 0) ?
					XBRLLocator_Fields.ROLE_STANDARD : labelRole;

				string labelid = labelLang + "^" + labelRole;
				 
				Label registered = (Label)label2LinkInfo[labelid];
				if( registered == null )
				{
					label2LinkInfo[labelid] = label;
				}
				else
				{
					LinkInformation linkInfo2 = this.getLinkInformation(element, registered);

					int thisArcPriority = linkInfo.Arc.Priority;
					int regArcPriority  = linkInfo2.Arc.Priority;

					// The higher arc priority wins; on equal priority, the label whose owner
					// taxonomy has the lower index wins. With priorities 2 and 2 and indexes 3 and
					// 1, the index 1 label is kept.
					if( thisArcPriority > regArcPriority || 
						( thisArcPriority == regArcPriority &&
						  XBRLUtils.getOwnerTaxonomyIndex(linkInfo) < XBRLUtils.getOwnerTaxonomyIndex(linkInfo2) ))
					{
						label2LinkInfo[labelid] = label;
					}
				}
			}

			// The order of the result follows the hashtable, not the order in which labels were
			// added.
			return label2LinkInfo.Values.GetEnumerator();
		}

		/// <summary>
		/// Adds list of label.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="label">Label</param>
		/// <returns>Returns true if the label list is modified.</returns>
		/// <exception cref="NullPointerException">Has null arguments.</exception>
		/// <exception cref="XBRLDataException">
		/// \code.
		/// element</tt> does not exist in same <tt>XBRLDocument</tt>.
		/// </exception>
		public bool addLabel( XBRLElement element, Label label )
		{
			if(element == null || label == null){
				throw new NullReferenceException();
			}
			// Only elements of this link's owner document are accepted.
			if(!OwnerDocument.containsElement(element)){
				string[] msgArguments = {element.Name};
				XBRLDataException dataException = new XBRLDataException(
					XBRLDataException.ARG_ELEMENT_IS_NOT_EXIST_IN_XBRLDOC, msgArguments, null);
				throw dataException;
			}

			// Find an element.
			ArrayList labelList = (ArrayList)labelMap[element];

			if(labelList == null){
				labelList = new ArrayList();
				labelMap[element] = labelList;
			}

			// Duplicates are compared with Contains, so a label equal to one already listed is not
			// added twice and false is returned.
			if(labelList.Contains(label)){
				return false;
			}
			else{
				labelList.Add(label);
				return true;
			}
		}

		/// <summary>
		/// Removes a label from list of label.\n
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="label">Label to remove.</param>
		/// <returns>Returns if the label list is modified.</returns>
		/// <exception cref="NullPointerException">Has null arguments.</exception>
		public bool removeLabel( XBRLElement element, Label label )
		{
			if(element == null || label == null){
				throw new NullReferenceException();
			}

			// The cached link information is cleared first, even when the label turns out not to
			// be in the list.
			Hashtable tmpInfoSet = (System.Collections.Hashtable)linkInfoSet[element];
			if(tmpInfoSet != null){
				tmpInfoSet.Remove(label);
			}

			ArrayList labelList = (ArrayList)labelMap[element];

			if(labelList == null){
				return false;
			}
			else{
				bool result = (labelList.IndexOf(label) >= 0);
				labelList.Remove(label);
				// An emptied list is removed so Elements and getLabels see the element as having
				// no labels.
				if(labelList.Count == 0){
					labelMap.Remove(element);
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the link information related to a label and an element.
		/// </summary>
		/// <param name="element">The element</param>
		/// <param name="label">The label</param>
		/// <returns>Returns link information.</returns>
		/// <exception cref="NullPointerException">Has null arguments.</exception>
		public LinkInformation getLinkInformation( XBRLElement element, Label label )
		{
			if(element == null || label == null){
				throw new NullReferenceException();
			}

			Hashtable infoSet = (Hashtable)linkInfoSet[element];

			if(infoSet == null)
			{
				return null;
			}
			else
			{
				return((LinkInformation)infoSet[label]);
			}
		}

		/// <summary>
		/// Sets LinkInformation with an element and a label.
		/// </summary>
		/// <param name="element">The element</param>
		/// <param name="label">The label</param>
		/// <param name="linkInfo">LinkInformation to be set.</param>
		/// <exception cref="NullPointerException">Has null arguments.</exception>
		/// <exception cref="XBRLDataException">need included object by XBRLDocument or ArrayList of the label link.</exception>
		public void setLinkInformation( XBRLElement element, Label label, LinkInformation linkInfo )
		{
			if(element == null || label == null || linkInfo == null){
				throw new NullReferenceException();
			}

			ArrayList list = (ArrayList)labelMap[element];
			// Link information can only be attached to a label already added through addLabel for
			// this element.
			if((list == null || !list.Contains(label))){
				throw new XBRLDataException(XBRLDataException.ARG_LABEL_IS_NOT_EXIST_IN_XBRLDOC, null, null);
			}

			if( linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_LABEL ){
				string[] sparams = { res.getString("label") };
				throw new XBRLDataException(
					XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_2, sparams, null);
			}

			// The arc must belong to this very label link, compared by reference.
			if(linkInfo.OwnerLinkData != this){
				throw new XBRLDataException(
					XBRLDataException.NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT, null, null);
			}

			Hashtable infoSet = (Hashtable)linkInfoSet[element];
			if(infoSet == null){
				infoSet = new Hashtable();
				linkInfoSet[element] = infoSet;
			}
			infoSet[label] = linkInfo;
		}

		/// <summary>
		/// Creates a label. The <tt>Language</tt> and <tt>ID</tt> are must be specified.\n
		///	@since 1.1.11
		/// </summary>
		/// <returns>Returns the created <tt>Label</tt> object.</returns>
		public Label createLabel(){
			return new LabelImpl();
		}
	}
}
