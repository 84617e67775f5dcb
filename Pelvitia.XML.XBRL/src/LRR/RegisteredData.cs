/*
 * The read-only view that RegisteredRole and RegisteredArcrole both extend. It offers requirement,
 * definition and validation lists, URIs, dates kept as plain strings, and two bools on validation
 * impact.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("629BF7D2-F833-4fb6-9FA3-EB42F462D352")]
    public interface RegisteredData
    {
        LRRRequirementList Requirements { get; }
        LRRDefinitionList Definitions { get; }
        LRRValidationList Validations { get; }
        string RoleURI { get; }
        /// <summary>
        /// RoleType and Status are raw short values; no enum gives them names.
        /// </summary>
        short RoleType { get; }
        short Status { get; }
        string VersionDate { get; }
        string AuthoritativeHref { get; }
        LRRUsedOnList ElementsAllowedOn { get; }
        string VersionOfXBRL { get; }
        string MinimumEditionDate { get; }
        bool ImpactsTaxonomyValidation { get; }
        bool ImpactsInstanceValidation { get; }
        string ConformanceSuiteURI { get; }
        /// <summary>
        /// The only method here; it takes an element's namespace URI and local name as two strings
        /// and answers with a bool.
        /// </summary>
        bool isUsedOn(string namespaceURI, string localName);
    }
}
