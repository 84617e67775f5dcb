// Stand-in for PixelLab.Wpf (not served by any registry): the controls Nominal's windows use.
using System.Windows.Controls;

namespace PixelLab.Wpf
{
    /// <summary>A text box.</summary>
    public class InfoTextBox : TextBox { }

    /// <summary>An organisation chart: a tree of headered items.</summary>
    public class OrgTree : TreeView { }
}
