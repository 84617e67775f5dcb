/*
 * Unit made of a product of measures, kept in an ordered list with no duplicates. addMeasure
 * appends, and insertMeasure places a measure before a reference measure, moving it if it is
 * already present. s_equals compares only against other multiply units. When given a cache, it
 * checks and records results in the base class's true and false sets, so repeated comparisons are
 * not recomputed.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class MultiplyImpl : UnitImpl, Multiply, Unit
    {

        

        /// <summary>
        /// 積算単位(コレクションの積)を構成する Measure のセットが返します．
        /// </summary>
        private MeasureListImpl measureList;
        public MeasureList Measures
        {
            get
            {
                return measureList;
            }
        }

        
        public override UnitType UnitType
        {
            get
            {
                return Pelvitia.XML.XBRL.XWand.Instance.UnitType.UNIT_TYPE_MULTIPLY;
            }
        }

        

        /// <summary>
        /// ここでは，measureList だけを初期化します．
        /// </summary>
        public MultiplyImpl(Instance instance, XBRLValidator validator,
            XBRLDataProperties xdProps)
            : base(instance, validator, xdProps)
        {
            measureList = new MeasureListImpl();
        }

        /// <summary>
        /// 項目の要素の measure として指定します．これは，measure の
        /// 追加に使用します．
        /// </summary>
        public void addMeasure(Measure measure)
        {
            // A null reference means append at the end.
            insertMeasure(measure, null);
        }

        /// <summary>
        /// 項目の計測単位を定義する要素の measure として指定します．
        /// これは，measure の挿入に使用します．
        /// </summary>
        public void insertMeasure(Measure measure, Measure ref_Renamed)
        {
            // A null measure throws NullReferenceException. A reference that is not in the list
            // throws XBRLDataException before the list changes.
            if (measure == null)
            {
                throw new NullReferenceException();
            }
            if (ref_Renamed != null && measureList.contains(ref_Renamed) == false)
            {
                throw new XBRLDataException(4099, null, null);
            }

            // An existing entry is removed before reinsertion so the list never holds it twice,
            // and inserting a measure before itself does nothing. Example: with [A, B, C],
            // inserting C before A removes C to give [A, B], finds A at 0 and yields [C, A, B].
            // addMeasure(A) on [A, B, C] yields [B, C, A].
            if (measureList.contains(measure))
            {
                if (measure == ref_Renamed)
                {
                    return;
                }
                else
                {
                    measureList.remove(measure);
                }
            }
            // The reference index is read after the removal, so it matches the reference's current
            // position.
            int index = (ref_Renamed == null) ?
                    measureList.size() : measureList.indexOf(ref_Renamed);
            measureList.add(index, measure);
        }

        /// <summary>
        /// 項目の要素の measure として指定した Measure を削除します．
        /// </summary>
        public bool removeMeasure(Measure measure)
        {
            // Null returns false without touching the list.
            if (measure == null)
            {
                return false;
            }
            return measureList.remove(measure);
        }


        public override bool s_equals(Unit unit)
        {
            return s_equals(unit, null);
        }

        
        public override bool s_equals(Unit unit, IDictionary compCache)
        {
            // Only another multiply unit can be equal.
            if (unit == null ||
                    unit.UnitType != UnitType.UNIT_TYPE_MULTIPLY)
            {
                return false;
            }

            Support.SetSupport[] tfSets = null;
            if (compCache != null)
            {
                // Index 0 holds units already found equal to this one, and index 1 holds those
                // found unequal.
                tfSets = getTrueFalseSets(this, compCache);
            }
            if (compCache != null)
            {
                if (tfSets[0].Contains(unit))
                {
                    return true;
                }
                if (tfSets[1].Contains(unit))
                {
                    return false;
                }
            }

            Multiply multiply = (Multiply)unit;
            // The cast expects the other unit's Measures to be a MeasureListImpl.
            MeasureListImpl measureList2 = (MeasureListImpl)multiply.Measures;
            bool eq = measureList2.s_equals(measureList, compCache);

            // The outcome is recorded so that later comparisons with the same unit and cache
            // return at once.
            if (compCache != null)
            {
                if (eq)
                {
                    registTrue(unit, compCache);
                }
                else
                {
                    registFalse(unit, compCache);
                }
            }

            return eq;
        }
    }
}
