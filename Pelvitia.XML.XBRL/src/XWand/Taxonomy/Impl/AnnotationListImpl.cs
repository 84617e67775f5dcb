/*
 * Typed list of annotations backed by an ArrayList that is created only on the first add. Until
 * then size returns 0, contains returns false and indexOf returns -1, remove returns false and get
 * throws.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using FJISList = Pelvitia.XML.XBRL.Support.JList;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
 [Serializable]
 public sealed class AnnotationListImpl : AnnotationList
 {
  #region Private member variables

  /// <summary>
  /// Stays null until the first add or insert.
  /// </summary>
  ArrayList list;
  /// <summary>
  /// Initial capacity used when the backing list is created; the parameterless constructor uses 1.
  /// </summary>
  internal int m_cap;

  #endregion

  #region Public constructor
  public AnnotationListImpl() : this(1)
  { }

  public AnnotationListImpl(int cap)
  {
   m_cap = cap;
  }
  #endregion

  public Annotation @get(int index)
  {
   if (list == null)
    throw new System.ArgumentOutOfRangeException();
   return (Annotation)list[index];
  }

  public int size()
  {
   if (list == null)
    return 0;
   return list.Count;
  }
  
  public bool contains(Annotation ld)
  {
   if (list == null)
    return false;
   return list.Contains(ld);
  }

  public bool add(Annotation ld)
  { 
   if (list == null)
    list = new ArrayList(m_cap);
   // ArrayList.Add returns the new index, so this result is always true.
   return list.Add(ld) >= 0;
  }

  public void add(int index, Annotation ld)
  {
   if (list == null)
    list = new ArrayList(m_cap);
   list.Insert(index, ld);
  }

  public bool remove(Annotation ld)
  {
   if (list == null)
    return false;
   return CollectionsManager.Remove(list, ld);
  }

  public int indexOf(Annotation ld)
  {
   if (list == null)
    return -1;
   return list.IndexOf(ld);
  }

  public override string ToString()
  {
   // Until the first add, the default object text is returned.
   if (list == null)
    return base.ToString();
   return list.ToString();
  }
 }
}
