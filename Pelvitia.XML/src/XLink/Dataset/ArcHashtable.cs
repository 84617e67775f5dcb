using System;
using System.Collections;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// The arcs of a link by their xlink:from label.
	/// </summary>
	public interface ArcHashtable
	{
		ArcList get(String key);
		int size();
		bool containsKey(String key);
		IEnumerator keys();
		IEnumerator elements();
		ArcList put(String key, ArcList arcList);
	}
}
