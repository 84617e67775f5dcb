/*
 * Row records that the chart window binds to its series: Generic holds a category label and one
 * amount, and Generic3 adds a second amount for paired columns.
 */
namespace AccountingProject
{
    public class Generic
    {
        public Generic() { }
        public Generic(string category, decimal value) { Category = category; Value = value; }
        public string Category { get; set; }
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Category labels the shared axis; Value feeds the first column series and Value2 the second.
    /// </summary>
    public class Generic3
    {
        public Generic3() { }
        public Generic3(string category, decimal value, decimal value2) { Category = category; Value = value; Value2 = value2; }
        public string Category { get; set; }
        public decimal Value { get; set; }
        public decimal Value2 { get; set; }
    }
}
