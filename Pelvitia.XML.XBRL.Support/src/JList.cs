namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	
	/// <summary>
	/// The port of java.util.List: an ArrayList.
	/// </summary>
	[Serializable]
	public class JList : ArrayList {
	}
}
