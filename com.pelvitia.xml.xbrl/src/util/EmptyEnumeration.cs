using System;
using System.Collections;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// An enumerator over nothing, returned where a lookup finds no list.
	/// </summary>
	public sealed class EmptyEnumeration : IEnumerator
	{
		public object Current
		{
			get { throw new InvalidOperationException(); }
		}

		public bool MoveNext()
		{
			return false;
		}

		public void Reset()
		{
		}
	}
}
