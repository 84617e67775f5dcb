using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using CollectionsManager = Pelvitia.XML.XBRL.Support.CollectionsManager;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	/// <summary>
	/// A context of an instance: its id, entity, period and scenario. Two contexts are s-equal
	/// when their entities, periods and scenarios are.
	/// </summary>
	[Serializable]
	public sealed class ContextImpl : Context
	{
		private string id;
		private ContextEntity entity;
		private Period period;
		private Scenario scenario;
		private Instance instance;

		private XBRLValidator m_validator;
		private XBRLDataProperties m_xdProps;

		public ContextImpl(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps)
		{
			// A context is always bound to an instance, because the id setter checks it against
			// that instance's ids.
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			this.instance = instance;
			m_validator = validator;
			m_xdProps = xdProps;
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				if (m_validator != null)
				{
					string normalizedValue = m_validator.validateID(value);
					if (normalizedValue != null && m_xdProps.NormalizeValueEnabled)
					{
						value = normalizedValue;
					}
				}
				// The duplicate check runs once the context is registered in the instance.
				if (instance.Contexts.contains(this))
				{
					((InstanceImpl)instance).checkContext(this, value);
				}
				id = value;
			}
		}

		public ContextEntity Entity
		{
			get { return entity; }
			set { entity = value; }
		}

		public Period Period
		{
			get { return period; }
			set { period = value; }
		}

		public Scenario Scenario
		{
			get { return scenario; }
			set { scenario = value; }
		}

		public Instance OwnerInstance
		{
			get { return instance; }
		}

		public bool s_equals(Context context)
		{
			return s_equals(context, new Hashtable());
		}

		/// <summary>
		/// Entities, periods and scenarios are compared in turn; a part missing on both sides is
		/// equal, a part missing on one side is not. Results are kept in compCache by context pair.
		/// </summary>
		public bool s_equals(Context context, IDictionary compCache)
		{
			if (context == null)
			{
				return false;
			}
			if (context == this)
			{
				return true;
			}
			object key = new DictionaryEntry(this, context);
			if (compCache != null && compCache.Contains(key))
			{
				return (bool)compCache[key];
			}
			bool result =
				(entity == null ? context.Entity == null : entity.s_equals(context.Entity)) &&
				(period == null ? context.Period == null : (context.Period != null && period.s_equals(context.Period))) &&
				(scenario == null ? context.Scenario == null : scenario.s_equals(context.Scenario));
			if (compCache != null)
			{
				compCache[key] = result;
			}
			return result;
		}

		public override string ToString()
		{
			return "context[" + id + "]";
		}
	}

	/// <summary>The entity of a context: its identifier and segment.</summary>
	[Serializable]
	public sealed class ContextEntityImpl : ContextEntity
	{
		private Identifier identifier;
		private Segment segment;

		public ContextEntityImpl()
		{
		}

		public Identifier Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		public Segment Segment
		{
			get { return segment; }
			set { segment = value; }
		}

		/// <summary>Identifiers and segments must be s-equal; a segment missing on both sides is equal.</summary>
		public bool s_equals(ContextEntity entity)
		{
			if (entity == null)
			{
				return false;
			}
			bool sameIdentifier = identifier == null ? entity.Identifier == null : identifier.s_equals(entity.Identifier);
			if (!sameIdentifier)
			{
				return false;
			}
			return segment == null ? entity.Segment == null : segment.s_equals(entity.Segment);
		}
	}

	/// <summary>
	/// Keeps contexts in insertion order; add(int, Context) inserts, and indexOf finds the first
	/// match.
	/// </summary>
	[Serializable]
	public sealed class ContextListImpl : ContextList
	{
		private ArrayList list;

		public ContextListImpl()
		{
			list = new ArrayList();
		}

		public Context get(int index)
		{
			return (Context)list[index];
		}

		public int size()
		{
			return list.Count;
		}

		public bool contains(Context ld)
		{
			return list.Contains(ld);
		}

		public bool add(Context ld)
		{
			return list.Add(ld) >= 0;
		}

		public void add(int index, Context ld)
		{
			list.Insert(index, ld);
		}

		public bool remove(Context ld)
		{
			return CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Context ld)
		{
			return list.IndexOf(ld);
		}

		public override string ToString()
		{
			return list.ToString();
		}
	}
}
