/*
 * Keeps each XPath error code in two forms, as a plain string constant and as a QName value in the
 * error namespace, built once when the class is first used. The static constructor builds every
 * QName into local variables and copies them all to the public fields in a finally block. If
 * creation fails partway, the fields built so far are still set, the rest stay null, and an
 * XPathException is rethrown as XPathRuntimeException. XPathDataModelException reads these fields
 * to fill its own code-to-QName table.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    /// <summary>
    /// Abstract, with only a private constructor, so it cannot be instantiated and its members are
    /// reached statically.
    /// </summary>
    public abstract class XPathErrors
    {
        /// <summary>
        /// These fields are static and not read-only: they hold null until the static constructor's
        /// finally block assigns them, and any code can reassign them afterwards.
        /// </summary>
        public static AtomicQNameValue QNAME_XPDY0002;
        public static AtomicQNameValue QNAME_XPST0003;
        public static AtomicQNameValue QNAME_XPST0008;
        public static AtomicQNameValue QNAME_XPST0017;
        public static AtomicQNameValue QNAME_XPST0051;
        public static AtomicQNameValue QNAME_XPST0081;
        public static AtomicQNameValue QNAME_XPTY0004;
        public static AtomicQNameValue QNAME_XPTY0020;
        public static AtomicQNameValue QNAME_FOAR0001;
        public static AtomicQNameValue QNAME_FOAR0002;
        public static AtomicQNameValue QNAME_FOCA0002;
        public static AtomicQNameValue QNAME_FOCA0005;
        public static AtomicQNameValue QNAME_FOCH0002;
        public static AtomicQNameValue QNAME_FODC0002;
        public static AtomicQNameValue QNAME_FODC0004;
        public static AtomicQNameValue QNAME_FODC0005;
        public static AtomicQNameValue QNAME_FODT0002;
        public static AtomicQNameValue QNAME_FODT0003;
        public static AtomicQNameValue QNAME_FONS0004;
        public static AtomicQNameValue QNAME_FONS0005;
        public static AtomicQNameValue QNAME_FORG0001;
        public static AtomicQNameValue QNAME_FORG0002;
        public static AtomicQNameValue QNAME_FORG0003;
        public static AtomicQNameValue QNAME_FORG0004;
        public static AtomicQNameValue QNAME_FORG0005;
        public static AtomicQNameValue QNAME_FORG0006;
        public static AtomicQNameValue QNAME_FORG0008;
        public static AtomicQNameValue QNAME_FORG0009;
        public static AtomicQNameValue QNAME_FORX0001;
        public static AtomicQNameValue QNAME_FORX0002;
        public static AtomicQNameValue QNAME_FORX0003;
        public static AtomicQNameValue QNAME_FORX0004;
        public static AtomicQNameValue QNAME_FOTY0012;
        /// <summary>
        /// Local names for the QNames above; each QNAME_ field is built from the constant with the
        /// same suffix.
        /// </summary>
        public const string XPDY0002 = "XPDY0002";
        public const string XPST0003 = "XPST0003";
        public const string XPST0008 = "XPST0008";
        public const string XPST0017 = "XPST0017";
        public const string XPST0081 = "XPST0081";
        public const string XPST0051 = "XPST0051";
        public const string XPTY0004 = "XPTY0004";
        public const string XPTY0020 = "XPTY0020";
        public const string FOAR0001 = "FOAR0001";
        public const string FOAR0002 = "FOAR0002";
        public const string FOCA0002 = "FOCA0002";
        public const string FOCA0005 = "FOCA0005";
        public const string FOCH0002 = "FOCH0002";
        public const string FODC0002 = "FODC0002";
        public const string FODC0004 = "FODC0004";
        public const string FODC0005 = "FODC0005";
        public const string FODT0002 = "FODT0002";
        public const string FODT0003 = "FODT0003";
        public const string FONS0004 = "FONS0004";
        public const string FONS0005 = "FONS0005";
        public const string FORG0001 = "FORG0001";
        public const string FORG0002 = "FORG0002";
        public const string FORG0003 = "FORG0003";
        public const string FORG0004 = "FORG0004";
        public const string FORG0005 = "FORG0005";
        public const string FORG0006 = "FORG0006";
        public const string FORG0008 = "FORG0008";
        public const string FORG0009 = "FORG0009";
        public const string FORX0001 = "FORX0001";
        public const string FORX0002 = "FORX0002";
        public const string FORX0003 = "FORX0003";
        public const string FORX0004= "FORX0004";
        public const string FOTY0012 = "FOTY0012";

        private XPathErrors()
        {
        }

        /// <summary>
        /// These locals shadow the static fields of the same names, which is why the finally block
        /// names its targets through XPathErrors. Each local starts as null, so the copy is well
        /// defined even when creation stops partway.
        /// </summary>
        static XPathErrors()
        {
            AtomicQNameValue QNAME_XPDY0002 = null, QNAME_XPST0003 = null,
                     QNAME_XPST0008 = null, QNAME_XPST0017 = null, QNAME_XPST0051 = null,
                     QNAME_XPST0081 = null, QNAME_XPTY0004 = null, QNAME_XPTY0020 = null,
                     QNAME_FOAR0001 = null, QNAME_FOAR0002 = null, QNAME_FOCA0002 = null,
                     QNAME_FOCA0005 = null, QNAME_FOCH0002 = null, QNAME_FODC0002 = null,
                     QNAME_FODC0004 = null, QNAME_FODC0005 = null, QNAME_FODT0002 = null,
                     QNAME_FODT0003 = null, QNAME_FONS0004 = null, QNAME_FONS0005 = null,
                     QNAME_FORG0001 = null, QNAME_FORG0002 = null, QNAME_FORG0003 = null,
                     QNAME_FORG0004 = null, QNAME_FORG0005 = null, QNAME_FORG0006 = null,
                     QNAME_FORG0008 = null, QNAME_FORG0009 = null, QNAME_FORX0001 = null,
                     QNAME_FORX0002 = null, QNAME_FORX0003 = null, QNAME_FORX0004 = null,
                     QNAME_FOTY0012 = null;

            // Each identifier pairs its code string with the XPath error namespace. If, say, the
            // ninth creation (FOAR0001) threw, the first eight locals would hold values and the
            // remaining twenty-five would still be null when the finally block copies them.
            try
            {
                QNAME_XPDY0002 = new XPathErrorIdentifier(XPDY0002);
                QNAME_XPST0003 = new XPathErrorIdentifier(XPST0003);
                QNAME_XPST0008 = new XPathErrorIdentifier(XPST0008);
                QNAME_XPST0017 = new XPathErrorIdentifier(XPST0017);
                QNAME_XPST0051 = new XPathErrorIdentifier(XPST0051);
                QNAME_XPST0081 = new XPathErrorIdentifier(XPST0081);
                QNAME_XPTY0004 = new XPathErrorIdentifier(XPTY0004);
                QNAME_XPTY0020 = new XPathErrorIdentifier(XPTY0020);
                QNAME_FOAR0001 = new XPathErrorIdentifier(FOAR0001);
                QNAME_FOAR0002 = new XPathErrorIdentifier(FOAR0002);
                QNAME_FOCA0002 = new XPathErrorIdentifier(FOCA0002);
                QNAME_FOCA0005 = new XPathErrorIdentifier(FOCA0005);
                QNAME_FOCH0002 = new XPathErrorIdentifier(FOCH0002);
                QNAME_FODC0002 = new XPathErrorIdentifier(FODC0002);
                QNAME_FODC0004 = new XPathErrorIdentifier(FODC0004);
                QNAME_FODC0005 = new XPathErrorIdentifier(FODC0005);
                QNAME_FODT0002 = new XPathErrorIdentifier(FODT0002);
                QNAME_FODT0003 = new XPathErrorIdentifier(FODT0003);
                QNAME_FONS0004 = new XPathErrorIdentifier(FONS0004);
                QNAME_FONS0005 = new XPathErrorIdentifier(FONS0005);
                QNAME_FORG0001 = new XPathErrorIdentifier(FORG0001);
                QNAME_FORG0002 = new XPathErrorIdentifier(FORG0002);
                QNAME_FORG0003 = new XPathErrorIdentifier(FORG0003);
                QNAME_FORG0004 = new XPathErrorIdentifier(FORG0004);
                QNAME_FORG0005 = new XPathErrorIdentifier(FORG0005);
                QNAME_FORG0006 = new XPathErrorIdentifier(FORG0006);
                QNAME_FORG0008 = new XPathErrorIdentifier(FORG0008);
                QNAME_FORG0009 = new XPathErrorIdentifier(FORG0009);
                QNAME_FORX0001 = new XPathErrorIdentifier(FORX0001);
                QNAME_FORX0002 = new XPathErrorIdentifier(FORX0002);
                QNAME_FORX0003 = new XPathErrorIdentifier(FORX0003);
                QNAME_FORX0004 = new XPathErrorIdentifier(FORX0004);
                QNAME_FOTY0012 = new XPathErrorIdentifier(FOTY0012);
            }
            catch (XPathException ex)
            {
                // Only the message carries over into the new exception. An exception leaving a
                // static constructor reaches the code that first touched the class as a
                // TypeInitializationException.
                throw new XPathRuntimeException(ex.Message);
            }
            finally
            {
                // Runs on success and failure alike, so every field is assigned before the
                // constructor exits, including before a rethrown exception propagates.
                XPathErrors.QNAME_XPDY0002 = QNAME_XPDY0002;
                XPathErrors.QNAME_XPST0003 = QNAME_XPST0003;
                XPathErrors.QNAME_XPST0008 = QNAME_XPST0008;
                XPathErrors.QNAME_XPST0017 = QNAME_XPST0017;
                XPathErrors.QNAME_XPST0051 = QNAME_XPST0051;
                XPathErrors.QNAME_XPST0081 = QNAME_XPST0081;
                XPathErrors.QNAME_XPTY0004 = QNAME_XPTY0004;
                XPathErrors.QNAME_XPTY0020 = QNAME_XPTY0020;
                XPathErrors.QNAME_FOAR0001 = QNAME_FOAR0001;
                XPathErrors.QNAME_FOAR0002 = QNAME_FOAR0002;
                XPathErrors.QNAME_FOCA0002 = QNAME_FOCA0002;
                XPathErrors.QNAME_FOCA0005 = QNAME_FOCA0005;
                XPathErrors.QNAME_FOCH0002 = QNAME_FOCH0002;
                XPathErrors.QNAME_FODC0002 = QNAME_FODC0002;
                XPathErrors.QNAME_FODC0004 = QNAME_FODC0004;
                XPathErrors.QNAME_FODC0005 = QNAME_FODC0005;
                XPathErrors.QNAME_FODT0002 = QNAME_FODT0002;
                XPathErrors.QNAME_FODT0003 = QNAME_FODT0003;
                XPathErrors.QNAME_FONS0004 = QNAME_FONS0004;
                XPathErrors.QNAME_FONS0005 = QNAME_FONS0005;
                XPathErrors.QNAME_FORG0001 = QNAME_FORG0001;
                XPathErrors.QNAME_FORG0002 = QNAME_FORG0002;
                XPathErrors.QNAME_FORG0003 = QNAME_FORG0003;
                XPathErrors.QNAME_FORG0004 = QNAME_FORG0004;
                XPathErrors.QNAME_FORG0005 = QNAME_FORG0005;
                XPathErrors.QNAME_FORG0006 = QNAME_FORG0006;
                XPathErrors.QNAME_FORG0008 = QNAME_FORG0008;
                XPathErrors.QNAME_FORG0009 = QNAME_FORG0009;
                XPathErrors.QNAME_FORX0001 = QNAME_FORX0001;
                XPathErrors.QNAME_FORX0002 = QNAME_FORX0002;
                XPathErrors.QNAME_FORX0003 = QNAME_FORX0003;
                XPathErrors.QNAME_FORX0004 = QNAME_FORX0004;
                XPathErrors.QNAME_FOTY0012 = QNAME_FOTY0012;
            }
        }
    }

}
