using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>The program name, version and the open company file.</summary>
    public class WinAbout : Window
    {
        public WinAbout(Window owner)
        {
            Owner = owner;
            Title = "About Nominal Accounting";
            Width = 380;
            Height = 220;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "Nominal Accounting", FontSize = 20, FontWeight = FontWeights.Bold });
            // This is the assembly version, the same value Upgrades stamps on company files, so
            // after an upgrade the two numbers shown match.
            panel.Children.Add(new TextBlock { Text = "Version " + typeof(WinAbout).Assembly.GetName().Version, Margin = new Thickness(0, 6, 0, 0) });
            // The company line appears only when a company file is open.
            if (globalvars.mycompany != null && !string.IsNullOrEmpty(globalvars.mycompany.FileName))
                panel.Children.Add(new TextBlock { Text = "Company file: " + globalvars.mycompany.FileName + " (version " + globalvars.mycompany.FileVersion + ")", TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 6, 0, 0) });
            // IsDefault and IsCancel are both set, so Enter and Esc each close the window.
            Button ok = new Button { Content = "OK", Width = 70, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 16, 0, 0) };
            ok.Click += (s, e) => Close();
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
