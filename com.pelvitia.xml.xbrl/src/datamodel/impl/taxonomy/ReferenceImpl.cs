using System;
using System.Collections;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.common;

using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The base class for reference implementation
	/// </summary>
	[Serializable]
	public sealed class ReferenceImpl :  Reference
	{
		/// <summary>
		/// ArrayList of reference.
		/// </summary>
		private ArrayList partList;

		/// <summary>
		/// The language name.
		/// </summary>
		private string lang;

		/// <summary>
		/// Gets a count of <tt>Part</tt>s of this <tt>Reference</tt>.
		/// </summary>
		public int PartCount
		{
			get
			{
				return partList.Count;
			}
		}
				
		/// <summary>
		/// Language.
		/// </summary>
		public string Language
		{
			get
			{
				return lang;
			}
			set
			{
				int	type =
					XMLSchemaValidator.SIMPLE_STRING_TYPE;
				// A value that fails validation leaves the stored language unchanged.
				XMLSchemaValidator.validateTypeDefinition(type, value, false);

				lang = value;
			}
		}

		/// <summary>
		/// Constructor.
		///	For construct special empty <tt>Reference</tt> object.
		/// </summary>
		public ReferenceImpl()
		{
			partList = new ArrayList();
			lang = null;
		}

		/// <summary>
		/// Gets a <tt>Part</tt> of the specified index. The index of first <tt>Part</tt>
		/// is 0. The index is continuous number.
		/// </summary>
		/// <param name="index">Index</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// index is smaller than 0 or index is larger than or equals to
		/// the count of <tt>Part</tt>s.
		/// </exception>
		/// <returns>The <tt>Part</tt> at the index.</returns>
		public Part getPart(int index)
		{
			return (Part)partList[index];
		}

		/// <summary>
		/// Adds <tt>Part</tt> to this <tt>Reference</tt>.
		/// </summary>
		/// <param name="part">Part</param>
		/// <exception cref="NullReferenceException">
		/// <tt>part</tt> is null.
		/// </exception>
		public void addPart(Part part)
		{
			insertPart(part, null);
		}

		/// <summary>
		/// Inserts <tt>Part</tt> at <tt>Reference</tt>. The <tt>Part</tt>
		/// is inserted before <tt>partRef</tt>, or at the tail if
		/// <tt>partRef</tt> is null.\n
		/// </summary>
		/// <param name="part">Part to be inserted.</param>
		/// <param name="partRef">The Part to be inserted before.</param>
		/// <exception cref="NullReferenceException">
		///	<tt>part</tt> is null.
		/// </exception>
		/// <exception cref="XBRLDataException">
		///	<tt>partRef</tt> is not null but not exists.
		/// </exception>
		public void insertPart(Part part, Part partRef)
		{
			if( part == null ){
				throw new System.NullReferenceException();
			}

			// A part already in the list is taken out first so it moves rather than appearing
			// twice; inserting a part before itself changes nothing.
			if( partList.Contains(part) && (partRef == null || partList.Contains(partRef)) ){
				if( part == partRef ){
					return;
				}
				partList.Remove(part);
			}

			// The index is looked up after that removal, so it points to partRef's current
			// position. For parts A,B,C, inserting C before A gives C,A,B.
			int index = partRef == null ? partList.Count : partList.IndexOf(partRef);
			// If partRef is missing, the part is left where it was when this throws.
			if(index < 0){
				string[] msgArguments = {partRef.LocalName};
				throw new XBRLDataException(XBRLDataException.REF_PART_IS_NOT_EXIST_IN_REF,
					msgArguments, null);
			}

			partList.Insert(index, part);
		}

		/// <summary>
		/// Removes a <tt>Part</tt> from this <tt>Reference</tt>.
		/// </summary>
		/// <param name="part">Part to be removed.</param>
		/// <returns>Returns true if this <tt>Reference</tt> is
		/// changed as a result of <tt>removePart()</tt>.</returns>
		public bool removePart(Part part)
		{
			// Removal is by equality through IndexOf, and only the first match is removed.
			int index = partList.IndexOf(part);

			if( index < 0 ){
				return false;
			}
			partList.RemoveAt(index);
			return true;
		}

		/// <summary>
		/// Checks if this <tt>Reference</tt> already has the specified <tt>Part</tt>.
		/// </summary>
		/// <param name="part">Part</param>
		/// <returns>Returns true if this <tt>Reference</tt> has the specified <tt>Part</tt>.</returns>
		public bool containsPart(Part part)
		{
			return partList.Contains(part);
		}

		/// <summary>
		/// Creates a <tt>Part</tt>. Then call <tt>addPart</tt> to 
		///	add it to this <tt>Reference</tt>.
		/// </summary>
		/// <returns>Returns the created <tt>Part</tt> object.</returns>
		public Part createPart(){
			// The new part is not attached; it belongs to the reference only after addPart or
			// insertPart.
			return new PartImpl();
		}
	}
}
