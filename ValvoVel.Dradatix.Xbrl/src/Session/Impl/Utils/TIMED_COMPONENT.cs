/*
 * Declares an internal enumeration of named operations, grouped by its own comments into taxonomy,
 * session, document and validation stages.
 */
namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /// <summary>
    /// With no explicit values, members count from zero in declaration order, so LOAD_TAXONOMY is 0
    /// and REFRESH_SESSION is 20; inserting a member shifts every later value.
    /// </summary>
    enum TIMED_COMPONENT
    {
        // taxonomy processing
        LOAD_TAXONOMY,
        SERIALISE_TAXONOMY,
        DESERIALISE_TAXONOMY,

        // session initialisation
        CREATE_AND_INIT_XBRL_PROCESSOR,
        EXTRACT_TAXONOMY_ELEMENTS,

        // consuming documents
        CONSUME_DOCUMENT_FROM_FILE,
        CONSUME_DOCUMENT_FROM_DOM,
        CONSUME_DOCUMENT_FROM_INPUT_SOURCE,

        // producing documents
        PRODUCE_DOCUMENT_TO_DOM,
        PRODUCE_DOCUMENT_TO_FILE,
        PRODUCE_DOCUMENT_TO_RESULT,

        // validation
        VALIDATE_DOCUMENT,
        VALIDATE_DOCUMENT_FROM_DOM,
        VALIDATE_DOCUMENT_FROM_FILE,
        VALIDATE_DOCUMENT_FROM_SOURCE,

        GET_CACHE_ENTRY,
        RETURN_CACHE_ENTRY,

        INIT_SESSION_BY_REPORT_PROPERTIES_FILE,
        INIT_SESSION_BY_REPORT_PROPERTIES,
        INIT_SESSION_BY_REPORT_PROPERTIES_MAP,

        REFRESH_SESSION
    }
}
