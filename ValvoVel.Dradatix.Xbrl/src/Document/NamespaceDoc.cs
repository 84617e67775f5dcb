/*
 * Declares an empty class in the Document namespace whose only member is a parameterless
 * constructor.
 */
namespace ValvoVel.Dradatix.Xbrl.Document
{
    class NamespaceDoc
    {
        public NamespaceDoc()
        {
     
        }
    }                 
}
