// Stand-in for PixelLab.Wpf (not served by any registry): the controls Nominal's windows use.
using System.Windows;
using System.Windows.Controls;

namespace PixelLab.Wpf
{
    /// <summary>A text box that shows a hint while it is empty.</summary>
    public class InfoTextBox : TextBox
    {
        public static readonly DependencyProperty TextBoxInfoProperty =
            DependencyProperty.Register("TextBoxInfo", typeof(string), typeof(InfoTextBox));
        public string TextBoxInfo
        {
            get { return (string)GetValue(TextBoxInfoProperty); }
            set { SetValue(TextBoxInfoProperty, value); }
        }
    }

    /// <summary>An organisation chart: a tree of headered items.</summary>
    public class OrgTree : TreeView { }
}
