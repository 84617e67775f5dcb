/*
 * Models a unit that is a ratio of two ordered measure lists, a numerator and a denominator, each
 * created empty with the unit. The add methods call the insert methods with no reference measure,
 * so they append. Insert keeps the two lists disjoint, checks the reference position, and moves a
 * measure that is already present. Equality compares both lists and can record each outcome in a
 * shared cache dictionary through the base-class helpers, so repeated comparisons over the same
 * units reuse earlier results.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class DivideImpl : UnitImpl, Divide
	{

		private MeasureListImpl numMeasureList;
		private MeasureListImpl denMeasureList;


		public DivideImpl(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps) : base(instance, validator, xdProps)
		{
			numMeasureList = new MeasureListImpl();
			denMeasureList = new MeasureListImpl();
		}

		public MeasureList NumeratorMeasures
		{
			get
			{
				return numMeasureList;
			}
		}

		public MeasureList DenominatorMeasures
		{
			get
			{
				return denMeasureList;
			}
		}

		public override UnitType UnitType
		{
			get
			{
				return UnitType.UNIT_TYPE_DIVIDE;
			}
		}

		public void addNumeratorMeasure(Measure measure)
		{
			insertNumeratorMeasure(measure, null);
		}

		/// <summary>
		/// Places measure just before ref_Renamed in the numerator, or at the end when ref_Renamed
		/// is null. A null measure throws. A measure that matches any denominator measure by
		/// s_equals throws 4181 with that measure's namespace and local name, and a non-null
		/// ref_Renamed absent from the numerator throws 4099. An existing copy is removed first, so
		/// the call moves it: with [a, b, c], inserting c before a removes c to give [a, b], finds
		/// a at 0, and yields [c, a, b]. Inserting a measure before itself changes nothing.
		/// </summary>
		public void insertNumeratorMeasure(Measure measure, Measure ref_Renamed)
		{
			if (measure == null)
			{
				throw new NullReferenceException();
			}
			int i = 0, ii = denMeasureList.size();
			while (i < ii)
			{
				Measure dm = denMeasureList.get(i);
				if (dm.s_equals(measure))
				{
					String[] args = new String[]{dm.NamespaceURI, dm.LocalName};
					throw new XBRLDataException(4181, args, null);
				}
				i++;
			}
			if (ref_Renamed != null && !numMeasureList.contains(ref_Renamed))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (numMeasureList.contains(measure))
			{
				if (Object.ReferenceEquals(measure, ref_Renamed))
				{
					return;
				}
				numMeasureList.remove(measure);
			}
			// The index is taken after the removal above, so it still points at ref_Renamed.
			int idx = ref_Renamed == null ? numMeasureList.size() : numMeasureList.indexOf(ref_Renamed);
			numMeasureList.add(idx, measure);
		}

		public bool removeNumeratorMeasure(Measure measure)
		{
			if (measure == null)
			{
				return false;
			}
			return numMeasureList.remove(measure);
		}

		public void addDenominatorMeasure(Measure measure)
		{
			insertDenominatorMeasure(measure, null);
		}

		/// <summary>
		/// Mirror of insertNumeratorMeasure with the lists swapped, so it rejects measures found in
		/// the numerator.
		/// </summary>
		public void insertDenominatorMeasure(Measure measure, Measure ref_Renamed)
		{
			if (measure == null)
			{
				throw new NullReferenceException();
			}
			int i = 0, ii = numMeasureList.size();
			while (i < ii)
			{
				Measure nm = numMeasureList.get(i);
				if (nm.s_equals(measure))
				{
					String[] args = new String[]{nm.NamespaceURI, nm.LocalName};
					throw new XBRLDataException(4181, args, null);
				}
				i++;
			}
			if (ref_Renamed != null && !denMeasureList.contains(ref_Renamed))
			{
				throw new XBRLDataException(4099, null, null);
			}
			if (denMeasureList.contains(measure))
			{
				if (Object.ReferenceEquals(measure, ref_Renamed))
				{
					return;
				}
				denMeasureList.remove(measure);
			}
			int idx = ref_Renamed == null ? denMeasureList.size() : denMeasureList.indexOf(ref_Renamed);
			denMeasureList.add(idx, measure);
		}

		public bool removeDenominatorMeasure(Measure measure)
		{
			if (measure == null)
			{
				return false;
			}
			return denMeasureList.remove(measure);
		}

		public override bool s_equals(Unit unit)
		{
			return s_equals(unit, null);
		}

		/// <summary>
		/// Returns false for null or non-divide units without touching the cache. A cached true or
		/// false result for this unit ends the call early. Otherwise both lists are compared and
		/// the result is recorded for both units. The casts expect the other unit's lists to be
		/// MeasureListImpl.
		/// </summary>
		public override bool s_equals(Unit unit, IDictionary compCache)
		{
			if (unit == null || unit.UnitType != UnitType.UNIT_TYPE_DIVIDE)
			{
				return false;
			}
			if (compCache != null)
			{
				// is cached? ======
				SetSupport[] trueFalseSets_this = getTrueFalseSets(this, compCache);

				if (compCache != null)
				{
					if (trueFalseSets_this[0].Contains(unit))
					{
						return true;
					}
					if (trueFalseSets_this[1].Contains(unit))
					{
						return false;
					}
				}
			}
			Divide div = (Divide) unit;

			MeasureListImpl numMeas = (MeasureListImpl) div.NumeratorMeasures;
			MeasureListImpl denMeas = (MeasureListImpl) div.DenominatorMeasures;
			bool equals = numMeas.s_equals(numMeasureList, compCache) && denMeas.s_equals(denMeasureList, compCache);
			if (compCache != null)
			{
				if (equals)
				{
					registTrue(unit, compCache);
				}
				else
				{
					registFalse(unit, compCache);
				}
			}
			return equals;
		}
	}

}
