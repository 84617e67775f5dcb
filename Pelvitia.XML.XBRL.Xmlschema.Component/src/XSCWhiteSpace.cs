/*
 * Holds a whiteSpace constraint facet: one of the integer codes below (PRESERVE until set), a
 * fixed flag and an optional annotation. Each of these has an internal setter and a public getter.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public class XSCWhiteSpace:XSCConstraintFacet
    {
        /// <summary>
        /// The codes start at 1, so the int default of 0 matches none of them, and the constructor
        /// sets PRESERVE rather than NOT_SPECIFIED.
        /// </summary>
        public const int NOT_SPECIFIED = 1;
        public const int PRESERVE = 2;
        public const int REPLACE = 3;
        public const int COLLAPSE = 4;

        protected internal XSCAnnotation m_Annotation;
        protected internal int m_value;
        protected internal bool m_fixed;

        internal XSCWhiteSpace()
        {
            InitBlock();
        }
        private void InitBlock()
        {
            m_value = PRESERVE;
        }

        /// <summary>
        /// Stores the value without a range check, so any int is accepted.
        /// </summary>
        internal virtual void setValue(int value_Renamed)
        {
            m_value = value_Renamed;
        }

        public virtual int getValue()
        {
            return m_value;
        }

        internal virtual void setFixed(bool fixed_Renamed)
        {
            m_fixed = fixed_Renamed;
        }

        public virtual bool isFixed()
        {
            return m_fixed;
        }

        internal virtual void setAnnotation(XSCAnnotation annotation)
        {
            m_Annotation = annotation;
        }

        public virtual XSCAnnotation getAnnotation()
        {
            return m_Annotation;
        }

        public override int getFacetType()
        {
            return FACET_WHITESPACE;
        }
    }
}
