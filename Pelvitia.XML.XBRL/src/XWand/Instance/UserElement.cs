/*
 * Declares an item or tuple as a user element: its declaration, name parts, id, nil state and user
 * attributes, and the duplicate and p-equality tests.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// An item or tuple of an instance.
	/// </summary>
	public interface UserElement : InstanceElement, Anchor
	{
		ElementDecl ElementDecl {get;}
		String Id {get;set;}
		bool isDuplicate(UserElement elem);
		/// <summary>
		/// The compCache parameter lets a caller reuse results across many comparisons, as
		/// ContextImpl.s_equals stores them by pair.
		/// </summary>
		bool isDuplicate(UserElement elem, IDictionary compCache);
		String Name {get;}
		String Prefix {get;}
		String Namespace {get;}
		bool Nil {get;set;}
		bool NilSpecified {get;set;}
		bool p_equals(UserElement elem);
		UserAttrList UserAttrs {get;}
	}
}
