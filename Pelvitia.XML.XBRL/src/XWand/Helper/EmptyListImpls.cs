using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
	/// <summary>An enumerator over nothing.</summary>
	[Serializable]
	public sealed class EmptyIterator : IEnumerator
	{
		public bool MoveNext()
		{
			return false;
		}

		public object Current
		{
			// MoveNext never returns true, so there is never a current item to return.
			get { throw new InvalidOperationException(); }
		}

		/// <summary>
		/// Nothing to rewind: the enumerator holds no position.
		/// </summary>
		public void Reset()
		{
		}
	}

	/// <summary>The shared empty list of links.</summary>
	[Serializable]
	public sealed class EmptyLinkListImpl : LinkList
	{
		/// <summary>
		/// Every index, zero included, is out of range because size is zero.
		/// </summary>
		public Link get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
		public bool contains(Link ld) { return false; }
	}

	/// <summary>The shared empty list of resources.</summary>
	[Serializable]
	public sealed class EmptyResourceListImpl : ResourceList
	{
		public Resource get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
		public bool contains(Resource ld) { return false; }
	}

	/// <summary>The shared empty list of link models.</summary>
	[Serializable]
	public sealed class EmptyLinkModelListImpl : LinkModelList
	{
		public LinkModel get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
		public bool contains(LinkModel ld) { return false; }
	}

	/// <summary>The shared empty list of link informations.</summary>
	[Serializable]
	public sealed class EmptyLinkInformationListImpl : LinkInformationList
	{
		public LinkInformation get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
		public bool contains(LinkInformation ld) { return false; }
		/// <summary>
		/// The argument is not inspected; the same empty list is returned for any linkInfo,
		/// including null.
		/// </summary>
		public LinkInformationList getEquivalentLinkInformationList(LinkInformation linkInfo) { return this; }
	}

	/// <summary>The shared empty list of isolated link informations.</summary>
	[Serializable]
	public sealed class EmptyIsolatedLinkInformationListImpl : IsolatedLinkInformationList
	{
		public IsolatedLinkInformation get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
		public bool contains(IsolatedLinkInformation ld) { return false; }
	}

	/// <summary>The shared empty list of instance elements.</summary>
	[Serializable]
	public sealed class EmptyInstanceElementListImpl : InstanceElementList
	{
		public InstanceElement get(int index) { throw new ArgumentOutOfRangeException("index"); }
		public int size() { return 0; }
	}
}
