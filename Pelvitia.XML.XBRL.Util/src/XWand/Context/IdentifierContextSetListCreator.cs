/*
 * Supplies the base creator with a comparer that orders contexts by entity identifier value, null
 * values first, and labels each context with that value or "no identifier".
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	public class IdentifierContextSetListCreator
		: ComparatorContextSetListCreator
	{
		private static IComparer COMPARATOR = new IdentifierComparator();

		public IdentifierContextSetListCreator() : base(COMPARATOR) 
		{
		}

		protected override String getLabel(Pelvitia.XML.XBRL.XWand.Instance.Context c)
		{
			ContextEntity identifier = c.Entity;

			if (identifier == null)
			{
				return "no identifier";
			}

			String label = identifier.Identifier.Value;

			if (label == null)
			{
				return "no identifier";
			}

			return label;
		}

		private class IdentifierComparator : IComparer
		{
			public int Compare(Object arg0, Object arg1)
			{
				Pelvitia.XML.XBRL.XWand.Instance.Context c1 = (Pelvitia.XML.XBRL.XWand.Instance.Context)arg0;
				Pelvitia.XML.XBRL.XWand.Instance.Context c2 = (Pelvitia.XML.XBRL.XWand.Instance.Context)arg1;

				String i1 = c1.Entity.Identifier.Value;
				String i2 = c2.Entity.Identifier.Value;

				// Null identifier values sort before any non-null one, and two nulls compare
				// equal; for example (null, "A") gives -1.
				if (i1 == null)
				{
					if (i2 == null)
					{
						return 0;
					}
					else
					{
						return -1;
					}
				}
				else if (i2 == null)
				{
					return 1;
				}
				else
				{
					// Non-null values use String.CompareTo, which is culture-sensitive.
					return i1.CompareTo(i2);
				}
			}
		}
	}
}
