namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	using System;
	using Common.Internal;

	/// <summary>
	/// An implementation of the documentation holder.
	/// </summary>
	[Serializable]
	public sealed class DocumentationHolderImpl : DocumentationHolder
	{
		private DocumentationListImpl documentationList;

		/// <summary>
		/// Return an Documentation object in the list.
		/// </summary>
		/// <value>a List of Documentation objects.</value>
		public DocumentationList Documentations
		{
			get
			{
				return documentationList;
			}
		}

		/// <summary>
		/// Construct the object.
		/// </summary>
		public DocumentationHolderImpl()
		{
			documentationList = new DocumentationListImpl();
		}

		/// <summary>
		/// Add a Documentation object at the end of the list. 
		/// </summary>
		/// <param name="documentation">a Documentation object</param>
		public void addDocumentation(Documentation documentation)
		{
			insertDocumentation(documentation, null);
		}

		/// <summary>
		/// Insert a Documentation object before a specified object in the list.
		/// </summary>
		/// <param name="documentation">a Documentation object</param>
		/// <param name="ref">a Documentation object for reference</param>
		/// <exception cref="XBRLDataException">A specified reference object is not included in the list.</exception>
		public void insertDocumentation(Documentation documentation, Documentation ref_Renamed)
		{
			if (documentation == null)
			{
				throw new NullReferenceException();
			}
			// The reference is checked before anything moves, so a bad reference leaves the list
			// unchanged.
			if (ref_Renamed != null && !documentationList.contains(ref_Renamed))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (documentationList.contains(documentation))
			{
				// Inserting an item before itself is a no-op. Without this check, removing it
				// would make the reference missing.
				if (documentation == ref_Renamed)
				{
					return;
				}
				// An existing item is moved, not duplicated. Removal happens before the index is
				// taken, so the index reflects the shortened list.
				documentationList.remove(documentation);
			}
			int index = (ref_Renamed == null) ? documentationList.size() : documentationList.indexOf(ref_Renamed);
			documentationList.add(index, documentation);
		}

		/// <summary>
		/// Remove the specified object from the list.
		/// </summary>
		/// <param name="documentation">a Documentation object</param>
		/// <returns>true if it is contained, false if it does not</returns>
		public bool removeDocumentation(Documentation documentation)
		{
			// Null returns false rather than throwing, unlike insertDocumentation.
			if (documentation == null)
			{
				return false;
			}
			return documentationList.remove(documentation);
		}
	}
}
