/*
 * Implements deep-equal by comparing two argument sequences item by item: a node never matches an
 * atomic value, and sequences of different length are unequal. Nodes are compared recursively by
 * kind, name and sorted attributes, and elements also by schema content class, which decides
 * whether child elements, text or the typed value are compared. Atomic values go through the
 * shared value-equality relation after untypedAtomic is cast to string, and an error from that
 * relation counts as inequality. The optional third argument is a collation that is only checked
 * through checkCollation.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
 internal class DeepEqualFunction : CollationAwareFunction
 {
  internal DeepEqualFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("deep-equal", baseNamespacePrefixMap, m_callSpec, 2, 3, corpus)
  {
  }
  protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item item)
  {
   // Without a third argument the inherited default collation expression is used;
   // valueEqualsRelation comes from the base class and serves every comparison in the expression.
   return new DeepEqualFunctionExpr(args[0].makeItemIteratorExpr(), args[1].makeItemIteratorExpr(), ((args.Length > 2) ? args[2].makeStringExpr() : m_defaultCollation), valueEqualsRelation);
  }
  private class DeepEqualFunctionExpr : ConvertibleItemIteratorExpr
  {
   private readonly ItemIteratorExpr ise1;
   private readonly ItemIteratorExpr ise2;
   private readonly StringExpr se;
   private readonly ValueRelationEquals valueEqualsRelation;
   internal DeepEqualFunctionExpr(ItemIteratorExpr ise1, ItemIteratorExpr ise2, StringExpr se, ValueRelationEquals valueEqualsRelation)
   {
    this.ise1 = ise1;
    this.ise2 = ise2;
    this.se = se;
    this.valueEqualsRelation = valueEqualsRelation;
   }
   public override ItemIterator eval(Item item, ExprContext context)
   {
    ItemIterator iter1 = ise1.eval(item, context);
    ItemIterator iter2 = ise2.eval(item, context);
    // The collation is checked after both argument iterators are built but before any item is read
    // from them.
    checkCollation(se.eval(item, context), context);
    return AtomicBooleanValue.valueOf(isDeepEqual(iter1, iter2, context)).toItemIterator();
   }
   private bool isDeepEqual(ItemIterator iter1, ItemIterator iter2, ExprContext context)
   {
    Item item1 = iter1.next();
    Item item2 = iter2.next();
    // Loops while both sequences still have items; for example (1, 2) against (1, 2, 3) matches
    // twice, then item1 is null while item2 is 3, so the final test returns false.
    while (item1 != null && item2 != null)
    {
     bool isNode1 = item1.IsNode();
     bool isNode2 = item2.IsNode();
     if (isNode1 != isNode2)
     {
      return false;
     }
     if (isNode1)
     {
      if (!isDeepEqual((Node)item1, (Node)item2, context))
      {
       return false;
      }
     }
     else
     {
      if (!valueEquals((AtomicValue)item1, (AtomicValue)item2, context))
      {
       return false;
      }
     }
     item1 = iter1.next();
     item2 = iter2.next();
    }
    return item1 == null && item2 == null;
   }

   private bool isDeepEqual(Node node1, Node node2, ExprContext context)
   {
    byte type1 = node1.Type;
    byte type2 = node2.Type;

    // Nodes of different kinds are never equal.
    if (type1 != type2)
    {
     return false;
    }
    switch (type1)
    {
     case Node_Fields.ROOT:
      // A document root compares only its element and text children, so comments and other child
      // kinds are ignored.
      return isDeepEqual(new ElementIterator(node1.Children, true), new ElementIterator(node2.Children, true), context);

     case Node_Fields.ELEMENT:
      if (!nameEquals(node1.Name, node2.Name, context))
      {
       return false;
      }
      // Both attribute lists are sorted with the same comparator before being paired, so equal
      // attributes given in a different order can still match.
      if (!isDeepEqual(AttributeComparator.sortAttributes(node1.Attributes), AttributeComparator.sortAttributes(node2.Attributes), context))
      {
       return false;
      }
      SchemaCorpus corpus1 = node1.SchemaCorpus;
      SchemaCorpus corpus2 = node2.SchemaCorpus;
      int type1Node = node1.SchemaTypeNode;
      int type2Node = node2.SchemaTypeNode;
      // An element without a schema type (NIL_NODE) can only equal another element without one.
      if (type1Node == SchemaCorpus.NIL_NODE || type2Node == SchemaCorpus.NIL_NODE)
      {
       if (type1Node != type2Node)
       {
        return false;
       }
      }
      if (type1Node != SchemaCorpus.NIL_NODE)
      {
       // A simple type node has no content class of its own, so it is treated as simple content
       // and the typed values are compared.
       int contentClass1 = (corpus1.getNodeType(type1Node) == SchemaCorpus.COMPLEX_TYPE_NODE) ? corpus1.getContentClassOfComplexType(type1Node) : SchemaCorpus.CONTENT_SIMPLE;

       int contentClass2 = (corpus2.getNodeType(type2Node) == SchemaCorpus.COMPLEX_TYPE_NODE) ? corpus2.getContentClassOfComplexType(type2Node) : SchemaCorpus.CONTENT_SIMPLE;

       if (contentClass1 != contentClass2)
       {
        return false;
       }
       switch (contentClass1)
       {
        case SchemaCorpus.CONTENT_MIXED:
         return isDeepEqual(new ElementIterator(node1.Children, true), new ElementIterator(node2.Children, true), context);

        case SchemaCorpus.CONTENT_SIMPLE:
         return isDeepEqual(node1.TypedValue, node2.TypedValue, context);

        case SchemaCorpus.CONTENT_ELEMENT_ONLY:
         // Element-only content passes false to skip text children, so whitespace between child
         // elements does not affect the result.
         return isDeepEqual(new ElementIterator(node1.Children, false), new ElementIterator(node2.Children, false), context);

        case SchemaCorpus.CONTENT_EMPTY:
         return true;

        default:
         return false;
       }
      }
      else
      {
       // Elements without a schema type compare element and text children, the same way as mixed
       // content.
       return isDeepEqual(new ElementIterator(node1.Children, true), new ElementIterator(node2.Children, true), context);
      }
     case Node_Fields.ATTRIBUTE:
      if (!nameEquals(node1.Name, node2.Name, context))
      {
       return false;
      }
      return isDeepEqual(node1.TypedValue, node2.TypedValue, context);

     case Node_Fields.NAMESPACE:
      if (!nameEquals(node1.Name, node2.Name, context))
      {
       return false;
      }
      // Namespace nodes also need the same string value, compared with exact ordinal string
      // equality.
      return node1.StringValue.Equals(node2.StringValue);

     case Node_Fields.TEXT:
     case Node_Fields.COMMENT:
      return node1.StringValue.Equals(node2.StringValue);
    }
    // Any node kind not handled above falls through and is treated as unequal.
    return false;
   }
   private bool valueEquals(AtomicValue atomicValue1, AtomicValue atomicValue2, ExprContext context)
   {
    // untypedAtomic values are cast to xs:string so they are compared as strings.
    if (atomicValue1.XPathPrimTypeId == XPathPrimitiveType.UNTYPED_ATOMIC_TYPE_ID)
    {
     atomicValue1 = atomicValue1.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
    }
    if (atomicValue2.XPathPrimTypeId == XPathPrimitiveType.UNTYPED_ATOMIC_TYPE_ID)
    {
     atomicValue2 = atomicValue2.cast(VanillaSchema.STRING_TYPE, VanillaSchema.SchemaCorpus);
    }
    try
    {
     // Comparison errors, such as values of incomparable types, make the pair unequal instead of
     // raising an error.
     return valueEqualsRelation.relate(atomicValue1, atomicValue2, context).booleanValue();
    }
    catch (XPathException)
    {
     return false;
    }
   }

   private bool nameEquals(Name name1, Name name2, ExprContext context)
   {
    // Names are wrapped as QName atomic values so the same relation, including its error-to-false
    // rule, decides name equality.
    return valueEquals(new AtomicQNameValue(name1), new AtomicQNameValue(name2), context);
   }

   /// <summary>
   /// Wraps a child iterator and passes on only element nodes, plus text nodes when m_includeText
   /// is set; every other item is skipped, and null marks the end.
   /// </summary>
   private class ElementIterator : SafeItemIterator, ItemIterator
   {
    private readonly SafeItemIterator m_iter;
    private readonly bool m_includeText;
    internal ElementIterator(SafeItemIterator iter, bool includeText)
    {
     m_iter = iter;
     m_includeText = includeText;
    }
    public virtual Item next()
    {
     Item item;
     while ((item = m_iter.next()) != null)
     {
      if (item.IsNode())
      {
       Node node = (Node)item;
       byte nodeType = node.Type;
       if (nodeType == Node_Fields.ELEMENT || (m_includeText && nodeType == Node_Fields.TEXT))
       {
        return node;
       }
      }
     }
     return null;
    }
   }
  }
  private static string[] m_callSpec = new string[] { "item()*", "item()*", "xs:string" };
 }
}
