/*
 * Declares an internal two-member enumeration: REPORT_PROPERTIES is 0, CONFIGURATION_PROPERTIES is
 * 1.
 */
namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    enum XmlPropertiesReader_Type
    {
        REPORT_PROPERTIES,
        CONFIGURATION_PROPERTIES
    }
}
