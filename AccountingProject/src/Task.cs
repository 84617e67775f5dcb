using System;

namespace AccountingProject
{
    /// <summary>
    /// A background job stored in as_tasks (for example a Shoeboxed or bank download), identified
    /// by name and type, run every Hours hours with up to five parameters.
    /// </summary>
    public class Task
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public int Hours { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        public string Param4 { get; set; }
        public string Param5 { get; set; }
        public DateTime LastRun { get; set; }
        public string LastStatus { get; set; }
    }
}
