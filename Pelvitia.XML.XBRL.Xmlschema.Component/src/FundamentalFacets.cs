/*
 * Declares read-only queries for ordering, boundedness, cardinality, numeric status and facet
 * type.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public interface FundamentalFacets : XMLSchemaComponent
    {
        bool getOrdered();
        bool isBounded();
        int getCardinality();
        bool isNumeric();
        int getFacetType();
    }

}
