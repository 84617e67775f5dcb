using System;

namespace Pelvitia.XML.XBRL.XPath2.Util
{
	/// <summary>
	/// A stable merge sort of an array in place, by a Comparator.
	/// </summary>
	public sealed class MergeSort
	{
		private MergeSort()
		{
		}

		public static void sort(Comparator comparator, object[] a)
		{
			if (a.Length < 2)
			{
				return;
			}
			object[] tmp = new object[a.Length];
			sort(comparator, a, tmp, 0, a.Length);
		}

		private static void sort(Comparator comparator, object[] a, object[] tmp, int from, int to)
		{
			if (to - from < 2)
			{
				return;
			}
			int mid = (from + to) >> 1;
			sort(comparator, a, tmp, from, mid);
			sort(comparator, a, tmp, mid, to);
			int i = from, j = mid, k = from;
			while (i < mid && j < to)
			{
				// Equal items keep their order: the left one goes first.
				tmp[k++] = comparator.compare(a[j], a[i]) < 0 ? a[j++] : a[i++];
			}
			while (i < mid)
			{
				tmp[k++] = a[i++];
			}
			while (j < to)
			{
				tmp[k++] = a[j++];
			}
			Array.Copy(tmp, from, a, from, to - from);
		}
	}
}
