/*
 * Holds what every XPath error carries: a code, a message, an error QName, an optional cause and
 * related items. Subclasses such as XPathDataModelException work out the message and QName from
 * the code and hand all five values to the one protected constructor, which stores them unchanged.
 * The constants below give other names to parser codes, so a code stored here can be matched
 * against them. The exception is itself an ItemIterator: next() moves its single stored iterator,
 * while the ItemIterator property hands out clones of that iterator.
 */
using System;
using Pelvitia.XML.XBRL.Xsc.Common;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    /// <summary>
    /// The base for XPath errors. It carries a numeric code, a message, an error QName, an optional
    /// cause and a sequence of related items. It can also be iterated over those items.
    /// </summary>
    [Serializable()]
    public abstract class XPathException : System.Exception, NestedException, ItemIterator
    {
        /// <summary>
        /// The parser's names for the XPathParseException codes.
        /// </summary>
        public const int ILLEGAL_CHARACTER = Expr.XPathParseException.ILLEGAL_CHARACTER;
        public const int MISSING_QUOTE = Expr.XPathParseException.MISSING_QUOTE;
        public const int UNRECOGNIZED_OPERATOR_NAME = Expr.XPathParseException.UNRECOGNIZED_OPERATOR_NAME;
        public const int UNEXPECTED_END_OF_EXPRESSION = Expr.XPathParseException.UNEXPECTED_END_OF_EXPRESSION;
        public const int NOT_IFEXPR = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_IF_EXPR;
        public const int NOT_QUANTIFIEDEXPR = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_QUANTIFIED_EXPR;
        public const int NOT_FOREXPR = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_FOR_EXPR;
        public const int UNKNOWN_AXIS = Expr.XPathParseException.UNRECOGNIZED_AXIS;
        public const int NOT_SYMBOL = Expr.XPathParseException.NODE_TEST_EXPECTED;
        public const int RPAR_REQUIRED = Expr.XPathParseException.RPAR_EXPECTED;
        public const int RSQB_REQUIRED = Expr.XPathParseException.RSQB_EXPECTED;
        public const int DOUBLE_OVERFLOW_UNDERFLOW = Expr.XPathParseException.INVALID_NUMBER_AS_DOUBLE;
        public const int INTEGER_OVERFLOW_UNDERFLOW = Expr.XPathParseException.INVALID_NUMBER_AS_INTEGER;
        public const int DECIMAL_OVERFLOW_UNDERFLOW = Expr.XPathParseException.INVALID_NUMBER_AS_DECIMAL;
        public const int UNEXPECTED_REMAINING = Expr.XPathParseException.UNEXPECTED_TOKEN;
        /// <summary>
        /// Same value as UNEXPECTED_REMAINING, so the two names cannot be told apart by code.
        /// </summary>
        public const int NOT_PRIMARYEXPR = Expr.XPathParseException.UNEXPECTED_TOKEN;
        public const int UNACCEPTABLE_ELEMENTNAME = Expr.XPathParseException.ELEMENT_QNAME_EXPANSION_ERROR;
        public const int UNDECLARED_PREFIX = Expr.XPathParseException.UNDEFINED_PREFIX;
        public const int NOT_SINGLE_TYPE = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_CASTABLE_EXPR;
        public const int NAME_REQUIRED = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_SCHEMA_ELEMENT;
        public const int NOT_NAME_TOKEN = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_SCHEMA_ATTRIBUTE;
        public const int OF_REQUIRED_AFTER_INSTANCE = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_INSTANCE_OF_EXPR;
        public const int NOT_ELEMENTTEST = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_ELEMENT_TEST;
        public const int NOT_ATTRIBUTETEST = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_ATTRIBUTE_TEST;
        public const int NOT_DOCUMENTTEST = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_DOCUMENT_NODE_TEST;
        public const int NOT_ATOMICTYPE = Expr.XPathParseException.QNAME_NOT_ATOMIC_SIMPLE_TYPE;
        public const int AS_REQUIRED_AFTER_TREAT = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_TREAT_AS_EXPR;
        /// <summary>
        /// Unlike the other UNACCEPTABLE_ names, this maps to the general XPATH_EXCEPTION code and
        /// not to a QName expansion error.
        /// </summary>
        public const int UNACCEPTABLE_QNAME = Expr.XPathParseException.XPATH_EXCEPTION;
        public const int UNACCEPTABLE_FUNCTIONNAME = Expr.XPathParseException.FUNCTION_QNAME_EXPANSION_ERROR;
        public const int UNACCEPTABLE_ATTRIBUTENAME = Expr.XPathParseException.ATTRIBUTE_QNAME_EXPANSION_ERROR;
        public const int UNACCEPTABLE_LITERAL = Expr.XPathParseException.LITERAL_QNAME_EXPANSION_ERROR;
        public const int UNACCEPTABLE_TYPENAME = Expr.XPathParseException.TYPE_QNAME_EXPANSION_ERROR;
        public const int UNACCEPTABLE_VARIABLENAME = Expr.XPathParseException.VARIABLE_QNAME_EXPANSION_ERROR;
        public const int ELEMENT_NAME_NOT_FOUND = Expr.XPathParseException.ELEM_DECL_NOT_FOUND;
        public const int TYPE_NAME_NOT_FOUND = Expr.XPathParseException.TYPE_DECL_NOT_FOUND;
        public const int ATTR_NAME_NOT_FOUND = Expr.XPathParseException.ATTR_DECL_NOT_FOUND;
        public const int NOT_LITERAL = Expr.XPathParseException.UNEXPECTED_TOKEN_IN_QNAME_CONSTRUCTION;

        /// <summary>
        /// Not range-checked here. Its meaning depends on the subclass that set it, since each
        /// subclass has its own table of codes.
        /// </summary>
        private readonly int m_code;
        /// <summary>
        /// Kept only in this field and read through the Exception property. The base
        /// System.Exception is built with no arguments, so InnerException stays null.
        /// </summary>
        private readonly System.Exception m_exception;
        /// <summary>
        /// Message returns this field and not the base message, which is never set. The field is
        /// not readonly, so subclasses and code in the same assembly can replace the text after
        /// construction.
        /// </summary>
        protected internal string m_message;
        /// <summary>
        /// May be null, for example for XPathDataModelException codes that have no entry in its
        /// QName table. Like the message, it is writable after construction.
        /// </summary>
        protected internal AtomicQNameValue m_qname;
        /// <summary>
        /// Never null after construction. Its position moves only through next().
        /// </summary>
        private readonly CloneableItemIterator m_itemIterator;

        public virtual int Code
        {
            get
            {
                return m_code;
            }
        }
        public virtual System.Exception Exception
        {
            get
            {
                return m_exception;
            }
        }
        public override string Message
        {
            get
            {
                return m_message;
            }
        }
        public virtual AtomicQNameValue QNameValue
        {
            get
            {
                return m_qname;
            }
        }
        public virtual ItemIterator ItemIterator
        {
            get
            {
                // Each read returns a new clone, so a caller stepping through it does not move
                // this exception's own position or another caller's.
                return m_itemIterator.makeClone();
            }
        }

        /// <summary>
        /// Nothing is checked: the code, message, QName and cause are stored exactly as passed.
        /// Only the iterator is wrapped, through ensureCloneable, so that clones can be made of it
        /// later.
        /// </summary>
        protected internal XPathException(int code, string message, AtomicQNameValue qname, ItemIterator itemIter, System.Exception exc)
        {
            m_code = code;
            m_message = message;
            m_qname = qname;
            // A null iterator becomes the shared empty one, so the items are never null and can
            // always be cloned.
            m_itemIterator = CloneableItemIterator.ensureCloneable(itemIter != null ? itemIter : NullItemIterator.Instance);
            m_exception = exc;
        }

        /// <summary>
        /// Advances the exception's own iterator, which is separate from the clones handed out by
        /// ItemIterator.
        /// </summary>
        public Item next()
        {
            return m_itemIterator.next();
        }
    }
}
