/*
 * Keeps an ordered list of titles. insertTitle places a title before a reference title already in
 * the list, or at the end when the reference is null. A title already present is moved rather than
 * duplicated.
 */
using System;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class TitleHolderImpl : TitleHolder
	{
		public TitleList Titles
		{
			get
			{
				return titleList;
			}
		}

		private TitleListImpl titleList;

		public TitleHolderImpl()
		{
			titleList = new TitleListImpl();
		}

		public void addTitle(Title title)
		{
			insertTitle(title, null);
		}

		/// <summary>
		/// A reference not in the list throws XBRLDataException 4099. The insert position is
		/// computed after removing the title, so [A, B, C] with C inserted before A gives [C, A,
		/// B]. Inserting a title before itself leaves the list unchanged.
		/// </summary>
		public void insertTitle(Title title, Title ref_Renamed)
		{
			if(title == null)
				throw new NullReferenceException();

			if(ref_Renamed != null && !titleList.contains(ref_Renamed))
				throw new XBRLDataException(4099, null, null);

			if(titleList.contains(title))
			{
				if(title == ref_Renamed)
					return;
				titleList.remove(title);
			}

			int pos = ref_Renamed == null
				? titleList.size() : titleList.indexOf(ref_Renamed);

			titleList.add(pos, title);
		}

		public bool removeTitle(Title title)
		{
			if(title == null)
				return false;

			return titleList.remove(title);
		}

		public bool hasTitles()
		{
			return titleList.size() > 0;
		}
	}
}
