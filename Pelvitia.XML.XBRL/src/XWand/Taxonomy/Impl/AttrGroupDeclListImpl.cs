/*
 * Typed list of attribute group declarations over an ArrayList created by the constructor. Reads
 * work on an empty list from the start, and get passes bad indexes to ArrayList, which throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using FJISList = Pelvitia.XML.XBRL.Support.JList;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class AttrGroupDeclListImpl : AttrGroupDeclList
 {
  #region Private member variables
  ArrayList list;
  #endregion

  #region Public constructor
  public AttrGroupDeclListImpl()
  {
   list = new ArrayList();
  }
  #endregion

  #region Public  methods

  public AttrGroupDecl @get(int index)
  {
   return (AttrGroupDecl)list[index];
  }

  public int size()
  {
   return list.Count;
  }
  
  public bool contains(AttrGroupDecl ld)
  {
   return list.Contains(ld);
  }

  public bool add(AttrGroupDecl ld)
  {
   // ArrayList.Add returns the new index, so this is always true.
   return list.Add(ld) >= 0;
  }

  public void add(int index, AttrGroupDecl ld)
  {
   // An index outside 0 to size makes ArrayList.Insert throw.
   list.Insert(index, ld);
  }

  public bool remove(AttrGroupDecl ld)
  {
   // Returns whatever CollectionsManager.Remove reports for the removal.
   return CollectionsManager.Remove(list, ld);
  }

  public int indexOf(AttrGroupDecl ld)
  {
   return list.IndexOf(ld);
  }

  public override string ToString()
  {
   return list.ToString();
  }
  #endregion
 }
}
