namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    ///	<summary>
    ///		<para>
    ///			Collection of utility functions for converting values between different
    ///			kinds of types in the XPath data model.
    ///		</para>
    ///
    ///		<para>
    ///			If any one of the conversion functions encounters a sequence
    ///			containing more than one item, they test whether
    ///			<see cref="Pelvitia.XML.XBRL.XPath2.Expr.ExprContext"/> is passed or not.
    ///			If a non-null expression context object is passed,
    ///			it will try to report a more detailed error message to the context
    ///			by calling the <c>report()</c> method of the context object with the exception as
    ///			a parameter, so that the error handler may have a chance to provide
    ///			location information of the offending sequence.	<c>null</c> can be used in non
    ///			expression context environment.
    ///		</para>
    ///	</summary>
    ///	<seealso cref="Pelvitia.XML.XBRL.XPath2.Expr.ExprContext"/>
    ///	<seealso cref="Pelvitia.XML.XBRL.XPath2.Expr.ExprErrorHandler"/>
    ///	<seealso cref="XPathExprException.report"/>
    public class XPathDataModelHelper
    {
        ///	<summary>
        ///		Converts the supplied item sequence to a sequence of boolean value
        ///		according to the effective boolean value computation in XPath expressions.
        ///	</summary>
        ///	<param name="iter">
        ///		source item sequence
        ///	</param>
        ///	<param name="context">
        ///		expression context
        ///	</param>
        ///	<returns>
        ///		the converted item sequence containing an optional effective boolean value
        ///	</returns>
        /// <seealso cref="Pelvitia.XML.XBRL.XPath2.DM.AtomicBooleanValue.effectiveValueOf(ItemIterator)"/>
        public static Pelvitia.XML.XBRL.XPath2.DM.ItemIterator effectiveBooleanValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter,
            ExprContext context)
        {
            // The sequence is wrapped so it can be read twice: once to compute the effective
            // boolean value, and again by the error report, which keeps the untouched original as
            // the offending sequence.
            Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator cloneIter =
                iter is Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator ?
                (Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator)iter :
                new Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator(iter);
            // Evaluation consumes the clone, which leaves cloneIter positioned at its start for
            // the exception built below.
            iter = cloneIter.makeClone();
			try
            {
                // The result is an item sequence rather than a bare boolean, so callers get the
                // same shape whether a value was computed or an error was reported.
                return Pelvitia.XML.XBRL.XPath2.DM.AtomicBooleanValue.effectiveValueOf(iter).toItemIterator();
            }
            catch (Pelvitia.XML.XBRL.XPath2.DM.XPathDataModelException exc)
            {
                // Only FORG0006 (the argument has no effective boolean value) is turned into a
                // reported error. Every other data-model failure propagates unchanged.
                if (Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_FORG0006.Equals(exc.QNameValue))
                {
                    // The texts name the function "boolean" in the built-in functions namespace,
                    // so the message reads as a failed call to fn:boolean with this sequence.
                    XPathExprException ee = new XPathExprException(
                        XPathExprException.INVALID_ARGUMENT_TYPE,
                        new string[]{ "boolean", Pelvitia.XML.XBRL.XPath2.DM.NamespaceConstants.XPATH_BUILTIN_FUNCTIONS_URI},
                        cloneIter, exc);
                    // With a null context, or a context that has no error handler, nothing is
                    // reported and the caller just sees an empty result.
                    ee.report(context);
                    // An empty sequence stands for "no value", so evaluation can continue after
                    // the handler has been told.
                    return Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator.Instance;
                }
                else
                    throw exc;
            }
        }

        /// <summary>
        /// This corpus is initialised before the static constructor runs, because static field
        /// initialisers execute first; the constructor below depends on that order.
        /// </summary>
        private static Pelvitia.XML.XBRL.Xsc.SchemaCorpus m_vanillaCorpus = Pelvitia.XML.XBRL.Xsc.VanillaSchema.SchemaCorpus;
        /// <summary>
        /// Holds the corpus index of the built-in string type, resolved once and then used as the
        /// cast target in stringValueOf.
        /// </summary>
        private static int VANILLA_STRING_TYPE;

        static XPathDataModelHelper()
        {
            // Looks up the built-in XML schema within the vanilla corpus, then finds its string
            // type.
            int vanillaSchema = m_vanillaCorpus.getSchema(
                0);
            VANILLA_STRING_TYPE = m_vanillaCorpus.getTypeOfSchema(
                vanillaSchema, Pelvitia.XML.XBRL.XPath2.DM.XPathPrimitiveType.STRING);
        }
        /// <summary>
        /// Convenience overload for callers outside an expression context: problems are neither
        /// reported nor located.
        /// </summary>
        internal static Pelvitia.XML.XBRL.XPath2.DM.AtomicStringValue stringValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter)
        {
            return stringValueOf(iter, null);
        }

        ///	<summary>
        ///		Converts the supplied item sequence to a string value.
        ///	</summary>
        ///	<param name="itemIterator">
        ///		source item sequence
        ///	</param>
        ///	<param name="context">
        ///		expression context
        ///	</param>
        ///	<returns>
        ///		Optional converted string value. <c>null</c> if the supplied item sequence
        ///		contains no item. If more than one item is in the item sequence,
        ///		the error is reported to the context (if any) and <c>null</c> is returned.
        ///	</returns>
        ///	<exception cref="XPathExprException">
        ///		if the conversion fails for a reason other than the sequence type
        ///	</exception>
        internal static Pelvitia.XML.XBRL.XPath2.DM.AtomicStringValue stringValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIterator,
            ExprContext context)
        {
            // Atomization comes first so that node items are reduced to typed atomic values before
            // the cardinality check counts them.
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter =
                new AtomizedItemIterator(itemIterator, context);
            // The check allows zero or one item. A second item raises XPTY0004 from inside next(),
            // which is why next() sits in the try block.
            iter = new CheckedItemIterator(iter,
                ItemSequenceType.ZERO_OR_ONE, context, true);
            try
            {
                Pelvitia.XML.XBRL.XPath2.DM.Item item;

                // An empty sequence falls through to return null without any error.
                if ((item = iter.next()) != null)
                {
                    // The cast uses the vanilla corpus rather than the context's corpus, so the
                    // target is always the built-in string type.
                    return (Pelvitia.XML.XBRL.XPath2.DM.AtomicStringValue)
                        ((Pelvitia.XML.XBRL.XPath2.DM.AtomicValue)item).cast(VANILLA_STRING_TYPE, m_vanillaCorpus);
                }
            }
            catch (XPathExprException ee)
            {
                // Only a cardinality or type error (XPTY0004) is reported and turned into a null
                // result. Other codes, such as cast failures, are rethrown.
                if (Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004.Equals(ee.QNameValue))
                    ee.report(context);
                else
                    throw ee;
            }
            return null;
        }

        /// <summary>
        /// Overload without a context. Too many items yields null with no report.
        /// </summary>
        internal static Pelvitia.XML.XBRL.XPath2.DM.AtomicNumericValue numericValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIterator)
        {
            return numericValueOf(itemIterator, null);
        }

        ///	<summary>
        ///		Converts the supplied item sequence to a numeric value,
        ///		which is an instance of <c>double</c>,
        ///		<c>decimal</c>,
        ///		<c>int</c> (or its derived types in XML schema), or <c>float</c>.
        ///	</summary>
        ///	<param name="itemIterator">
        ///		source item sequence
        ///	</param>
        ///	<param name="context">
        ///		expression context
        ///	</param>
        ///	<returns>
        ///		Optional converted numeric value. <c>null</c> if the supplied item sequence
        ///		contains no item. If more than one item is in the item sequence,
        ///		the error is reported to the context (if any) and <c>null</c> is returned.
        ///	</returns>
        ///	<exception cref="XPathExprException">
        ///		if the conversion fails for a reason other than the sequence type
        ///	</exception>
        internal static Pelvitia.XML.XBRL.XPath2.DM.AtomicNumericValue numericValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator itemIterator,
            ExprContext context)
        {
            // Same pipeline as stringValueOf: atomize, then enforce zero-or-one before reading.
            Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter =
                new AtomizedItemIterator(itemIterator, context);
            iter = new CheckedItemIterator(iter,
                ItemSequenceType.ZERO_OR_ONE, context, true);
            try
            {
                Pelvitia.XML.XBRL.XPath2.DM.Item item;

                if ((item = iter.next()) != null)
                {
                    // The numeric type of the item is decided by
                    // AtomicNumericValue.numericValueOf, not here.
                    return Pelvitia.XML.XBRL.XPath2.DM.AtomicNumericValue.numericValueOf(
                        (Pelvitia.XML.XBRL.XPath2.DM.AtomicValue)item);
                }
            }
            catch (XPathExprException ee)
            {
                // As in stringValueOf, only XPTY0004 becomes a reported error with a null result.
                if (Pelvitia.XML.XBRL.XPath2.DM.XPathErrors.QNAME_XPTY0004.Equals(ee.QNameValue))
                    ee.report(context);
                else
                    throw ee;
            }
            return null;
        }

        /// <summary>
        /// Returns the typed value of a node, except for elements whose type has element-only
        /// content. Those have no typed value, so FOTY0012 is reported and an empty sequence is
        /// returned.
        /// </summary>
        static public Pelvitia.XML.XBRL.XPath2.DM.SafeItemIterator typedValueOf(
            Pelvitia.XML.XBRL.XPath2.DM.Node node,
            ExprContext context)
        {
            // Non-element nodes, and elements with no schema corpus, always go straight to
            // node.TypedValue.
            if (node.Type == Pelvitia.XML.XBRL.XPath2.DM.Node_Fields.ELEMENT)
            {
                Pelvitia.XML.XBRL.Xsc.SchemaCorpus corpus = node.SchemaCorpus;
                if (corpus != null)
                {
                    // -1 means no type annotation on the node. The declared element's type is
                    // tried next.
                    int type = node.SchemaTypeNode;
                    if (type == -1)
                    {
                        int schemaElem = node.SchemaNode;
                        if (schemaElem != -1)
                            type = corpus.getTypeOfElem(schemaElem);
                    }
                    // The check applies only to complex types; simple types and mixed or simple
                    // content are left to TypedValue.
                    if (type != -1 &&
                        corpus.getNodeType(type) == Pelvitia.XML.XBRL.Xsc.SchemaCorpus.COMPLEX_TYPE_NODE &&
                        corpus.getContentClassOfComplexType(type) == Pelvitia.XML.XBRL.Xsc.SchemaCorpus.CONTENT_ELEMENT_ONLY)
                    {
                        // The texts are the element's local name, then its namespace, for the
                        // message template.
                        XPathExprException err = new XPathExprException(
                            XPathExprException.TYPED_VALUE_OF_ELEMENT_ONLY_CONTEXT_ELEM,
                            new string[]{
                            node.Name.LocalPart, node.Name.Namespace
                        },
                            node.toItemIterator(),
                            null);
                        err.report(context);
                        // Returned even when there is no context to report to, so callers never
                        // receive a typed value for such elements.
                        return Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator.Instance;
                    }
                }
            }
            return node.TypedValue;
        }
    }
}
