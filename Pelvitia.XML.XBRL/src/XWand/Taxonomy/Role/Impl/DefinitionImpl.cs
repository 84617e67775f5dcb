using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl
{
	/// <summary>
	/// The link:definition of a role or arcrole type: a text describing it.
	/// </summary>
	[Serializable]
	public sealed class DefinitionImpl : Definition
	{
		private string m_value;

		public DefinitionImpl()
		{
		}

		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public override string ToString()
		{
			return m_value;
		}
	}

	/// <summary>
	/// A read-only view of the definitions of a role or arcrole type.
	/// </summary>
	[Serializable]
	public sealed class DefinitionListImpl : DefinitionList
	{
		private readonly ArrayList m_list;

		public DefinitionListImpl(ArrayList list)
		{
			m_list = list;
		}

		public Definition get(int index)
		{
			return (Definition) m_list[index];
		}

		public int size()
		{
			return m_list.Count;
		}

		public bool contains(Definition definition)
		{
			return m_list.Contains(definition);
		}
	}
}
