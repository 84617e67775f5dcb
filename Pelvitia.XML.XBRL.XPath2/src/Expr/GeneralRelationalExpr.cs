/*
 * Evaluates a general comparison with existential semantics. It atomizes both operand sequences
 * and pairs every value of the first with every value of the second. It returns true as soon as
 * one pair satisfies the relation, otherwise false. The second sequence is made cloneable and
 * replayed from a fresh clone for each value of the first. If either value in a pair has primitive
 * type id -1, the pair is cast to a common type before relating; all other pairs reach the
 * relation unchanged.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class GeneralRelationalExpr:ConvertibleItemIteratorExpr
    {
        
        internal GeneralRelationalExpr(ValueRelation rel, ItemIteratorExpr expr1, ItemIteratorExpr expr2)
        {
            this.rel = rel;
            this.expr1 = expr1;
            this.expr2 = expr2;
        }
        
        public override ItemIterator eval(Item item, ExprContext context)
        {
            ItemIterator seq1 = expr1.eval(item, context);
            ItemIterator seq2 = expr2.eval(item, context);
            // Iterators that are already AtomizedItemIterator are not wrapped a second time.
            seq1 = (seq1 is AtomizedItemIterator)?(AtomizedItemIterator) seq1:new AtomizedItemIterator(seq1, context);
            seq2 = (seq2 is AtomizedItemIterator)?(AtomizedItemIterator) seq2:new AtomizedItemIterator(seq2, context);
            // seq2 must be replayable because it is scanned in full once per value of seq1. For
            // seq1 (1, 5) and seq2 (3), the pairs tried are 1 with 3, then 5 with 3.
            CloneableItemIterator seq2Clone = (seq2 is CloneableItemIterator)?(CloneableItemIterator) seq2:new CloneableItemIterator(seq2);
            AtomicValue val1Orig, val1, val2;
            while ((val1Orig = (AtomicValue) seq1.next()) != null)
            {
                ItemIterator seq2Iter = seq2Clone.makeClone();
                while ((val2 = (AtomicValue) seq2Iter.next()) != null)
                {
                    // val1 is reset from the original on every pass because the casts below
                    // overwrite it for the current pair only.
                    val1 = val1Orig;
                    int pt1 = val1.XPathPrimTypeId;
                    int pt2 = val2.XPathPrimTypeId;
                    
                    // The branches are tried in order. First, a numeric side casts the other to
                    // double. Next, a side with id 2 casts the other to string. Then two id -1
                    // values are both cast to string. Finally, a single id -1 value is cast to the
                    // other value's type.
                    if (pt1 == -1 || pt2 == -1)
                    {
                        if (val2.IsNumeric())
                        {
                            SchemaCorpus corpus = val2.SchemaCorpus;
                            try
                            {
                                val1 = val1.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.DOUBLE), corpus);
                            }
                            catch (XPathDataModelException e)
                            {
                                // A failed cast reported as CAST_ERROR, here and in the other
                                // reporting branches, skips only this pair. The search continues
                                // with the next value of seq2.
                                new XPathExprException(XPathExprException.CAST_ERROR, new System.String[]{val1.StringValue}, e.QNameValue, val1.toItemIterator(), e).report(context);
                                continue;
                            }
                        }
                        else if (val1.IsNumeric())
                        {
                            SchemaCorpus corpus = val1.SchemaCorpus;
                            try
                            {
                                val2 = val2.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.DOUBLE), corpus);
                            }
                            catch (XPathDataModelException e)
                            {
                                new XPathExprException(XPathExprException.CAST_ERROR, new System.String[]{val2.StringValue}, e.QNameValue, val2.toItemIterator(), e).report(context);
                                continue;
                            }
                        }
                        else if (pt2 == 2)
                        {
                            SchemaCorpus corpus = val2.SchemaCorpus;
                            try
                            {
                                // A failed cast to string is ignored, leaving val1 uncast for the
                                // relation.
                                val1 = val1.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.STRING), corpus);
                            }
                            catch (XPathException)
                            {
                            }
                        }
                        else if (pt1 == 2)
                        {
                            SchemaCorpus corpus = val1.SchemaCorpus;
                            try
                            {
                                val2 = val2.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.STRING), corpus);
                            }
                            catch (XPathException)
                            {
                            }
                        }
                        else if (pt1 == -1 && pt2 == -1)
                        {
                            // The string type is taken from the VanillaSchema corpus rather than
                            // from either operand.
                            SchemaCorpus corpus = VanillaSchema.SchemaCorpus;
                            try
                            {
                                val1 = val1.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.STRING), corpus);
                                val2 = val2.cast(corpus.getTypeOfSchema(corpus.getSchema(0), XPathPrimitiveType.STRING), corpus);
                            }
                            catch (XPathException)
                            {
                            }
                        }
                        else if (pt1 == -1)
                        {
                            SchemaCorpus corpus = val2.SchemaCorpus;
                            try
                            {
                                // The id -1 side takes the exact type of the other value. If that
                                // cast fails, the pair is skipped with a reported CAST_ERROR.
                                val1 = val1.cast(val2.Type, corpus);
                            }
                            catch (XPathDataModelException e)
                            {
                                new XPathExprException(XPathExprException.CAST_ERROR, new System.String[]{val1.StringValue}, e.QNameValue, val1.toItemIterator(), e).report(context);
                                continue;
                            }
                        }
                        else if (pt2 == -1)
                        {
                            SchemaCorpus corpus = val1.SchemaCorpus;
                            try
                            {
                                val2 = val2.cast(val1.Type, corpus);
                            }
                            catch (XPathException e)
                            {
                                new XPathExprException(XPathExprException.CAST_ERROR, new System.String[]{val2.StringValue}, e.QNameValue, val2.toItemIterator(), e).report(context);
                                continue;
                            }
                        }
                    }
                    
                    AtomicBooleanValue bval;
                    // A null result is treated like false: the search moves on to the next pair.
                    if ((bval = rel.relate(val1, val2, context)) != null)
                    {
                        if (bval.booleanValue())
                            return bval.toItemIterator();
                    }
                }
            }
            // Reached when no pair satisfied the relation, including when either sequence is
            // empty.
            return AtomicBooleanValue.FALSE.toItemIterator();
        }
        
        private ValueRelation rel;
        private ItemIteratorExpr expr1;
        private ItemIteratorExpr expr2;
    }
    
}
