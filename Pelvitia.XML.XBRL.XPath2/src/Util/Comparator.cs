/*
 * Declares a comparison of two objects that returns an int.
 */
using System;

namespace Pelvitia.XML.XBRL.XPath2.Util
{
	public interface Comparator
{
    int compare(Object obj1, Object obj2);
}
}
