using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>The window shown while a company file is created or opened, with its progress.</summary>
    public class WinSplashScreen : Window
    {
        public TextBlock ProgressTextBlock;
        public ProgressBar LoadProgressBar;

        public WinSplashScreen()
        {
            Title = "Nominal Accounting";
            Width = 420;
            Height = 140;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "Nominal Accounting", FontSize = 20, FontWeight = FontWeights.Bold });
            ProgressTextBlock = new TextBlock { Text = "loading company file", Margin = new Thickness(0, 8, 0, 4) };
            panel.Children.Add(ProgressTextBlock);
            LoadProgressBar = new ProgressBar { Height = 16, Minimum = 0, Maximum = 100 };
            panel.Children.Add(LoadProgressBar);
            Content = panel;
        }
    }
}
