/*
 * Base for the units of an instance, which must be non-null. It stores the id, validator and data
 * properties, and derives the currency, shares and pure flags from a multiply unit with a single
 * measure. It also provides the comparison cache used by subclasses' s_equals: a dictionary from
 * each unit to a pair of sets, where index 0 holds units known equal to it and index 1 holds units
 * known unequal.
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
	public abstract class UnitImpl : Unit
	{

		private string id;
		private Instance instance;

		protected internal XBRLValidator m_validator;
		protected internal XBRLDataProperties m_xdProps;

		public UnitImpl(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps)
		{
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			this.instance = instance;
			this.m_validator = validator;
			this.m_xdProps = xdProps;
		}

		public virtual String Id
		{
			get
			{
				return id;
			}
			// The id is normalized by validateID when possible. If this unit is already in the
			// instance's unit list, InstanceImpl.checkUnit sees the new value before it is stored,
			// so a throw from it leaves the current id in place. The cast expects the instance to
			// be an InstanceImpl.
			set
			{
				if (m_validator != null)
				{
					String normalizedValue = m_validator.validateID(value);
					if (normalizedValue != null && m_xdProps.NormalizeValueEnabled)
					{
						value = normalizedValue;
					}
				}

				if (instance.Units.contains(this))
				{
					InstanceImpl i = (InstanceImpl) instance;
					i.checkUnit(this, value);
				}
				id = value;
			}
		}


		/// <summary>
		/// True only for a multiply unit with exactly one measure whose namespace is ISO 4217 and
		/// whose local name passes the currency code test; a multiply unit with two measures, or
		/// any divide unit, gives false. Shares and Pure follow the same pattern with the XBRL
		/// instance namespace.
		/// </summary>
		public virtual bool Currency
		{
			get
			{
				if (UnitType == UnitType.UNIT_TYPE_MULTIPLY)
				{
					Multiply mul = (Multiply) this;
					MeasureList mul_mlist = mul.Measures;
					if (mul_mlist.size() == 1)
					{
						Measure mul_mlist_m = mul_mlist.get(0);
						String nsURI = mul_mlist_m.NamespaceURI;
						String lname = mul_mlist_m.LocalName;
						if (XBRLStringManager.isIso4217NsURI(nsURI) && XBRLStringManager.isISO4217CurrencyCode(lname))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public virtual bool Shares
		{
			get
			{
				if (UnitType == UnitType.UNIT_TYPE_MULTIPLY)
				{
					Multiply mul = (Multiply) this;
					MeasureList mul_mlist = mul.Measures;
					if (mul_mlist.size() == 1)
					{
						Measure mul_mlist_m = mul_mlist.get(0);
						String nsURI = mul_mlist_m.NamespaceURI;
						String lname = mul_mlist_m.LocalName;
						if (XBRLStringManager.isXbrlInsNsURI(nsURI) && XBRLWords_Fields.W_SHARES.Equals(lname))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public virtual bool Pure
		{
			get
			{
				if (UnitType == UnitType.UNIT_TYPE_MULTIPLY)
				{
					Multiply mul = (Multiply) this;
					MeasureList mul_mlist = mul.Measures;
					if (mul_mlist.size() == 1)
					{
						Measure mul_mlist_m = mul_mlist.get(0);
						String nsURI = mul_mlist_m.NamespaceURI;
						String lname = mul_mlist_m.LocalName;
						if (XBRLStringManager.isXbrlInsNsURI(nsURI) && XBRLWords_Fields.W_PURE.Equals(lname))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public abstract UnitType UnitType {get;}

		public virtual Instance OwnerInstance
		{
			get
			{
				return instance;
			}
		}

		public abstract bool s_equals(Unit unit);
		public abstract bool s_equals(Unit unit, IDictionary compCache);

		/// <summary>
		/// Records the outcome in both directions, so a later comparison started from either unit
		/// finds it.
		/// </summary>
		protected internal void registTrue(Unit unit, IDictionary compCache)
		{
			SetSupport hashSet_this = getTrueSet(this, compCache);
			SetSupport hashSet_unit = getTrueSet(unit, compCache);
			hashSet_this.Add(unit);
			hashSet_unit.Add(this);
		}

		protected internal void registFalse(Unit unit, IDictionary compCache)
		{
			SetSupport hashSet_this = getFalseSet(this, compCache);
			SetSupport hashSet_unit = getFalseSet(unit, compCache);
			hashSet_this.Add(unit);
			hashSet_unit.Add(this);
		}

		protected internal SetSupport getTrueSet(Unit unit, IDictionary compCache)
		{
			SetSupport[] trueFalseSets = getTrueFalseSets(unit, compCache);
			return trueFalseSets[0];
		}

		protected internal SetSupport getFalseSet(Unit unit, IDictionary compCache)
		{
			SetSupport[] trueFalseSets = getTrueFalseSets(unit, compCache);
			return trueFalseSets[1];
		}

		/// <summary>
		/// Creates and stores an empty true/false pair the first time a unit is looked up, so
		/// callers never receive null.
		/// </summary>
		protected SetSupport[] getTrueFalseSets(Unit unit, IDictionary compCache)
		{
			SetSupport[] trueFalseSets = (SetSupport[])compCache[unit];
			if (trueFalseSets == null)
			{
				trueFalseSets = new SetSupport[] {new HashSetSupport(), new HashSetSupport()};
				compCache[unit] = trueFalseSets;
			}
			return trueFalseSets;
		}
	}
}
