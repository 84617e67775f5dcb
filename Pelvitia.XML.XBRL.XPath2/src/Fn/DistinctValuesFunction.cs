/*
 * Implements distinct-values. The whole input is buffered and the collation argument is checked.
 * Values are then emitted in first-occurrence order, and each later value that the value-equality
 * relation calls equal is removed. untypedAtomic values are compared as strings but returned
 * unchanged.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DistinctValuesFunction : CollationAwareFunction
 {
  internal DistinctValuesFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("distinct-values", baseNamespacePrefixMap, m_callSpec, 1, 2, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   return new DistinctValuesFunctionExpr(args[0].makeItemIteratorExpr(), ((args.Length > 1) ? args[1].makeStringExpr() : CollationAwareFunction.m_defaultCollation));
  }
  private class DistinctValuesFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly ItemIteratorExpr ise;
   private readonly StringExpr se;
   internal DistinctValuesFunctionExpr(ItemIteratorExpr ise, StringExpr se)
   {
    this.ise = ise;
    this.se = se;
   }
   public override ItemIterator eval(Item item, ExprContext context)
   {
    ItemIterator inputIter = ise.eval(item, context);
    ArrayList list = new ArrayList();

    AtomicValue atomicValue;
    // Each input item is cast to AtomicValue, matching the declared xs:anyAtomicType* parameter.
    while ((atomicValue = (AtomicValue)inputIter.next()) != null)
    {
     list.Add(atomicValue);
    }

    checkCollation(se.eval(item, context), context);

    int iterLen = list.Count;
    // The output array is sized for the case where every value is distinct; only the first i slots
    // are returned.
    Item[] items = new Item[iterLen];

    int i = 0;
    // Each pass takes the head of the list, keeps it, then drops every remaining equal value; for
    // example (3, 5, 3) keeps 3 and removes the later 3, then keeps 5, giving (3, 5).
    while (list.Count > 0)
    {
     atomicValue = (AtomicValue)list[0];
     list.RemoveAt(0);
     // The value is stored before the string cast, so the result keeps its original type.
     items[i++] = atomicValue;

     if (atomicValue.XPathPrimTypeId == XPathPrimitiveType.UNTYPED_ATOMIC_TYPE_ID)
     {
      atomicValue = atomicValue.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
     }
     int j = 0;
     while (list.Count > 0 && j < list.Count)
     {
      AtomicValue atomicCmpValue = (AtomicValue)list[j];
      if (atomicCmpValue.XPathPrimTypeId == XPathPrimitiveType.UNTYPED_ATOMIC_TYPE_ID)
      {
       atomicCmpValue = atomicCmpValue.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
      }
      bool isDup;
      try
      {
       // A comparison error counts as not a duplicate, so both values stay in the result.
       isDup = valueEqualsRelation.relate(atomicValue, atomicCmpValue, context).booleanValue();
      }
      catch (XPathException)
      {
       isDup = false;
      }
      if (isDup)
      {
       // j is not advanced after a removal, because the next value shifts into slot j.
       list.RemoveAt(j);
      }
      else
      {
       ++j;
      }
     }
    }
    return new ArrayItemIterator(items, 0, i);
   }
  }
  private static string[] m_callSpec = new string[] { "xs:anyAtomicType*", "xs:string" };
 }
}
