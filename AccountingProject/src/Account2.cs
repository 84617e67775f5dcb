/*
 * Carries the same id, parent, name, type, group and balance fields as Account, as auto-properties
 * with no change notification.
 */
using System;

namespace AccountingProject
{
    [Serializable]
    public struct Account2
    {
        public int id { get; set; }
        public int parent { get; set; }
        public String name { get; set; }
        public String type { get; set; }
        public String group { get; set; }
        public decimal balance { get; set; }
    }
}
