using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>An employee in the organisation chart; its items are the people reporting to it.</summary>
    public class OrgTreeItem : TreeViewItem
    {
        public OrgTreeItem()
        {
            IsExpanded = true;
        }
    }
}
