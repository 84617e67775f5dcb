/*
 * Maps a list of claim elements in configuration, each keyed by its value string, to add, remove
 * and clear child tags. The configuration system calls CreateNewElement to get an empty
 * ClaimConfigElement, fills it in, and then files it under the key from GetElementKey.
 */
using System.Configuration;


namespace Dradatix.Core.Signing
{
	public class ClaimsCollection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				return ConfigurationElementCollectionType.AddRemoveClearMap;
			}
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new ClaimConfigElement();
		}

		protected override object GetElementKey(System.Configuration.ConfigurationElement element)
		{
			return ((ClaimConfigElement)element).Value;
		}

		public ClaimConfigElement this[int index]
		{
			// Indexing by position casts the stored element back to ClaimConfigElement.
			get { return (ClaimConfigElement)BaseGet(index); }
			set
			{
				// Removes whatever is at the index before inserting, so the new element takes that
				// position.
				if (BaseGet(index) != null)
				{
					BaseRemoveAt(index);
				}
				BaseAdd(index, value);
			}
		}

		new public ClaimConfigElement this[string Value]
		{
			get { return (ClaimConfigElement)BaseGet(Value); }
		}

		public int IndexOf(ClaimConfigElement claim)
		{
			return BaseIndexOf(claim);
		}

		public void Claim(ClaimConfigElement claim)
		{
			BaseAdd(claim);
		}

		protected override void BaseAdd(System.Configuration.ConfigurationElement element)
		{
			// Passing false means adding an element whose value is already present does not throw.
			BaseAdd(element, false);
		}

		public void Remove(ClaimConfigElement claim)
		{
			// The BaseIndexOf check makes removing an absent claim do nothing. A claim that is
			// present is removed by its value key.
			if (BaseIndexOf(claim) >= 0)
				BaseRemove(claim.Value);
		}

		public void RemoveAt(int index)
		{
			BaseRemoveAt(index);
		}

		public void Remove(string claim)
		{
			BaseRemove(claim);
		}

		public void Clear()
		{
			BaseClear();
		}

	}

	/// <summary>
	/// Enables writing of Claims as a array of strings to the app.config file
	/// </summary>
	public class ClaimConfigElement : ConfigurationElement
	{
		public ClaimConfigElement(string value)
		{
			this.Value = value;
		}

		public ClaimConfigElement()
		{
		}

		[ConfigurationProperty("value", IsRequired = true, IsKey = true)]
		public string Value
		{
			get { return this["value"] as string; }
			set { this["value"] = value; }
		}
	}
}
