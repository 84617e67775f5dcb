/*
 * Models a numeric range with BigDecimal ends, where each end is open or closed, and supports sum,
 * product and intersection of ranges. Every constructed interval has start not greater than end,
 * and it may be a single point only when both ends are closed. The shared EMPTY instance has null
 * ends and stands for "no values", and the operations return it whenever their result would be
 * empty. The factory methods turn a numeric item's reported or calculated value, plus its
 * precision, into such a range.
 */
using System;
using System.Globalization;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Util;


namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	public sealed class Interval
	{

		BigDecimal m_startPoint;
		BigDecimal m_endPoint;
		bool m_spContained;
		bool m_epContained;

		public static readonly Interval EMPTY = new Interval();
		static readonly BigDecimal ZERO = new BigDecimal("0");


		public BigDecimal StartPoint
		{
			get
			{
				return m_startPoint;
			}
		}
		public BigDecimal EndPoint
		{
			get
			{
				return m_endPoint;
			}
		}
		public bool StartPointContained
		{
			get
			{
				return m_spContained;
			}
		}
		public bool EndPointContained
		{
			get
			{
				return m_epContained;
			}
		}
		public bool Empty
		{
			get
			{
				return StartPoint == null && EndPoint == null;
			}
		}
		public bool Point
		{
			get
			{
				return StartPoint != null && EndPoint != null && StartPoint.compareTo(EndPoint) == 0;
			}
		}

		private Interval()
		{
			m_startPoint = null;
			m_endPoint = null;
			m_spContained = false;
			m_epContained = false;
		}

		public Interval(BigDecimal point):this(point, point, true, true)
		{
		}

		/// <summary>
		/// Rejects null ends, a start above the end, and a single point with an open end, so every
		/// non-empty instance holds at least one value.
		/// </summary>
		public Interval(BigDecimal startPoint, BigDecimal endPoint, bool spContained, bool epContained)
		{
			if (startPoint == null || endPoint == null)
			{
				throw new NullReferenceException();
			}
			if (startPoint.compareTo(endPoint) > 0)
			{
				throw new ArgumentException();
			}
			if (startPoint.compareTo(endPoint) == 0 && !(spContained && epContained))
			{
				throw new ArgumentException();
			}
			m_startPoint = startPoint;
			m_endPoint = endPoint;
			m_spContained = spContained;
			m_epContained = epContained;
		}

		public Interval add(Interval interval)
		{
			if (Empty)
			{
				return interval;
			}
			if (interval.Empty)
			{
				return this;
			}
			// Each end of the sum adds, and an end is closed only if both added ends are closed;
			// for example [1,2] + (3,4] gives (4,6].
			BigDecimal sp = StartPoint.add(interval.StartPoint);
			BigDecimal ep = EndPoint.add(interval.EndPoint);
			bool spContained = StartPointContained && interval.StartPointContained;
			bool epContained = EndPointContained && interval.EndPointContained;
			if (sp.compareTo(ep) == 0 && (!spContained || !epContained))
			{
				return Interval.EMPTY;
			}
			return new Interval(sp, ep, spContained, epContained);
		}

		public Interval multiply(Interval interval)
		{
			if (Empty || interval.Empty)
			{
				return Interval.EMPTY;
			}
			// The product's bounds are the smallest and largest of the four end products; when two
			// products tie, either of them can make that end closed.
			BigDecimal[] ps = { StartPoint.multiply(interval.StartPoint), StartPoint.multiply(interval.EndPoint), EndPoint.multiply(interval.StartPoint), EndPoint.multiply(interval.EndPoint) };
			// For example [0,2) × (3,5) gives the products 0, 0, 6 and 10. Both zeros count as
			// reached because the closed factor is zero, so the result is [0,10).
			bool[] cs = { productContained(StartPoint, StartPointContained, interval.StartPoint, interval.StartPointContained), productContained(StartPoint, StartPointContained, interval.EndPoint, interval.EndPointContained), productContained(EndPoint, EndPointContained, interval.StartPoint, interval.StartPointContained), productContained(EndPoint, EndPointContained, interval.EndPoint, interval.EndPointContained) };
			BigDecimal sp = ps[0];
			BigDecimal ep = ps[0];
			bool spContained = cs[0];
			bool epContained = cs[0];
			for (int i = 1; i < ps.Length; i++)
			{
				int c = ps[i].compareTo(sp);
				if (c < 0) { sp = ps[i]; spContained = cs[i]; } else if (c == 0) { spContained = spContained || cs[i]; }
				c = ps[i].compareTo(ep);
				if (c > 0) { ep = ps[i]; epContained = cs[i]; } else if (c == 0) { epContained = epContained || cs[i]; }
			}

			// The ends and their closedness are kept so that start is not greater than end.
			if (sp.compareTo(ep) < 0)
			{
				return new Interval(sp, ep, spContained, epContained);
			}
			else if (sp.compareTo(ep) > 0)
			{
				return new Interval(ep, sp, epContained, spContained);
			}
			else
			{ // sp == ep
				if (!spContained || !epContained)
				{
					return Interval.EMPTY;
				}
				return new Interval(sp, ep, spContained, epContained);
			}
		}

		private static bool productContained(BigDecimal a, bool ac, BigDecimal b, bool bc)
		{
			// An end product is reached if both factor ends are reached, or if one reached factor
			// is zero, since zero times any value from the other range is zero.
			return (ac && bc) || (ac && a.compareTo(ZERO) == 0) || (bc && b.compareTo(ZERO) == 0);
		}

		public Interval and(Interval interval)
		{
			if (Empty || interval.Empty)
			{
				return Interval.EMPTY;
			}
			// Disjoint ranges give EMPTY. Ranges that only touch, like [1,3) and [3,5], pass this
			// test and are caught below, because the shared point 3 is open on one side.
			if (EndPoint.compareTo(interval.StartPoint) < 0 || StartPoint.compareTo(interval.EndPoint) > 0)
			{
				return Interval.EMPTY;
			}

			BigDecimal sp, ep;
			bool spContained, epContained;

			// The intersection starts at the larger of the two starts; when the starts are equal,
			// that end is closed only if both are closed.
			if (StartPoint.compareTo(interval.StartPoint) > 0)
			{
				sp = StartPoint;
				spContained = StartPointContained;
			}
			else if (StartPoint.compareTo(interval.StartPoint) == 0)
			{
				sp = StartPoint;
				spContained = StartPointContained && interval.StartPointContained;
			}
			else
			{
				sp = interval.StartPoint;
				spContained = interval.StartPointContained;
			}

			if (EndPoint.compareTo(interval.EndPoint) < 0)
			{
				ep = EndPoint;
				epContained = EndPointContained;
			}
			else if (EndPoint.compareTo(interval.EndPoint) == 0)
			{
				ep = EndPoint;
				epContained = EndPointContained && interval.EndPointContained;
			}
			else
			{
				ep = interval.EndPoint;
				epContained = interval.EndPointContained;
			}

			if (sp.compareTo(ep) == 0 && (!spContained || !epContained))
			{
				return Interval.EMPTY;
			}
			return new Interval(sp, ep, spContained, epContained);
		}

		public override String ToString()
		{
			if (Empty)
			{
				return "EMPTY";
			}
			if (Point)
			{
				return "{" + StartPoint + "}";
			}
			String spc = StartPointContained ? "[" : "(";
			String epc = EndPointContained ? "]" : ")";
			return spc + StartPoint + ", " + EndPoint + epc;
		}

		public static Interval createSpecifiedInterval(NumericItem nItem)
		{
			NumericValue val_Renamed = nItem;
			// The value is rounded toward zero. If that gives null and the item is a fraction,
			// numerator divided by denominator to 28 decimal places, also rounded toward zero, is
			// used instead.
			BigDecimal rval = val_Renamed.getRoundedValue(RoundingMode.ROUND_DOWN);
			BigDecimal n = null;
			BigDecimal d = null;
			if (nItem.FractionSpecified)
			{
				n = nItem.Numerator;
				d = nItem.Denominator;
			}
			if (rval == null && n != null && d != null)
			{
				rval = n.divide(d, 28, RoundingMode.ROUND_DOWN);
			}
			return createInterval_int(val_Renamed, rval);
		}

		public static Interval createCalculatedInterval(NumericItem nItem)
		{
			NumericValue val_Renamed = nItem.CalculatedValue;
			BigDecimal rval = val_Renamed.getRoundedValue(RoundingMode.ROUND_DOWN);
			return createInterval_int(val_Renamed, rval);
		}

		static Interval createInterval_int(NumericValue nVal, BigDecimal rVal)
		{
			String p = nVal.Precision;
			String d = nVal.Decimals;
			// With neither precision nor decimals, or with either one infinite, the value is
			// exact, so the range is that single point, or EMPTY when there is no value.
			if ((p == null && d == null) || (p != null && p.Equals(NumericValue_Fields.INF)) || (d != null && d.Equals(NumericValue_Fields.INF)))
			{
				if (rVal != null)
				{
					return new Interval(rVal);
				}
				else
				{
					return Interval.EMPTY;
				}
			}
			else
			{
				String ip = nVal.InferredPrecision;
				if (rVal != null)
				{
					BigDecimal err = getError(rVal, ip);
					if (err.compareTo(ZERO) != 0)
					{
						// The range runs from the value minus the maximum error to the value plus
						// it, closed below and open above; a zero error gives EMPTY rather than a
						// point.
						BigDecimal startPoint = rVal.subtract(err);
						BigDecimal endPoint = rVal.add(err);
						return new Interval(startPoint, endPoint, true, false);
					}
					else
					{
						return Interval.EMPTY;
					}
				}
				else
				{
					return Interval.EMPTY;
				}
			}
		}

		static BigDecimal getError(BigDecimal rValue, String ip)
		{
			try
			{
				// A null, infinite, non-positive or non-numeric inferred precision gives a zero
				// error, which createInterval_int turns into EMPTY.
				if (ip != null && !NumericValue_Fields.INF.Equals(ip))
				{
					int precision = Int32.Parse(ip, NumberFormatInfo.InvariantInfo);
					if (precision > 0)
					{
						return Utils.getMaximumError(rValue, precision);
					}
				}
			}
			catch (FormatException)
			{
				// ignore.
			}
			return ZERO;
		}

	}
}
