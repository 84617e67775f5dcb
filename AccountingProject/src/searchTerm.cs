/*
 * Plain data holders for searching: searchTerm groups an id, field, title, table and type as
 * public fields, and searchRes holds one search result as string properties that WinAdvSearch's
 * grid binds to.
 */
namespace AccountingProject
{
    /// <summary>
    /// A value type whose fields are all set by the constructor; a default instance has every field
    /// null.
    /// </summary>
    public struct searchTerm
    {
        public string id;
        public string field;
        public string title;
        public string table;
        public string type;

        #region public searchTerm(string _id, string _field, string _title, string _table, string _type)
        public searchTerm(string _id, string _field, string _title, string _table, string _type)
        {
            id = _id;
            table = _table;
            title = _title;
            field = _field;
            type = _type;
        }
        #endregion
    }

    public class searchRes        // class forms search results
    {
        
        #region public searchRes(string _id, string _type, string _field, string _value, string _tooltip="")

        /// <summary>
        /// tooltip is optional and defaults to an empty string; WinAdvSearch passes only the first
        /// four arguments.
        /// </summary>
        public searchRes(string _id, string _type, string _field, string _value, string _tooltip = "")
        {
            this.id = _id;
            this.field = _field;
            this.type = _type;
            this.value = _value;
            this.tooltip = _tooltip;
        }
        #endregion
        #region public string id
        /// <summary>
        /// These are properties rather than fields because WPF bindings on "id", "type", "field"
        /// and "value" read properties.
        /// </summary>
        public string id { get; set; }
        #endregion
        #region  public string type 
        public string type { get; set; }
        #endregion
        #region  public string field 
        public string field { get; set; }
        #endregion
        #region  public string value 
        public string value { get; set; }
        #endregion
        #region  public string tooltip
        public string tooltip { get; set; }
        #endregion
    }
}
