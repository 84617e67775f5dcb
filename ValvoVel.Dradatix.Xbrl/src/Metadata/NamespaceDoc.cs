namespace ValvoVel.Dradatix.Xbrl.Metadata
{
    ///<summary>
    ///Definitions of Metadata Interfaces and Classes which provide the metadata created by the PS-
    ///Taxonomy-Generator Software.<br/>
    ///<br/>
    ///The Metadata is a set of classes which provide all functionality required to define all the ele-
    ///ments and linkbases that must be included in an instance-taxonomy. As such the meta data
    ///can be used to create an instance-document based upon a taxonomy and vice-versa, identify
    ///a taxonomy for an instance-document. There is a relationship with these classes and an XBRL
    ///Instance as they provide all facets of the data and could define the content and relationships
    ///that should be present based upon the taxonomy constraint being enforced by the metadata.
    ///Therefore wrapper classes can be used as a means to typeify the elements within each Fact
    ///and context element allowing a simplified navigation around the underlying XML. Without the
    ///use of typed elements navigation and manipulation would be complex due to the number of
    ///uncertain relationships. These typed classes so simplify this.<br/>
    ///<br/>
    ///The ability to generate XBRL instance document content through manipulation of dictionary
    ///objects but actually returning the underlying XML in an accessible array of wrapper classes.
    ///Users then only need to know the relevant hash names of the dictionary objects and not the
    ///underlying XML to return and work with the XBRL Instance.<br/>
    ///<br/>
    ///Whilst it is intended that the Metadata classes will be used directly, there are associated selec-
    ///tor classes that will reset the metadata model according to an entry point. This allows all en-
    ///tities handled by the metadata model to be either Mandatory, Conditional or Optional with
    ///the Status of that metadata entity changing as the selection result changes. Therefore through
    ///the selector classes it will be possible to select those data entities that apply for one of the
    ///taxonomies associated with the software, whereby an instance-document can be initialised
    ///to provide a basis for the revision of taxonomy data.<br/>
    ///</summary>
    internal class NamespaceDoc
    {

    }
}
