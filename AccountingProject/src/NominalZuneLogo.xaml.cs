using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for NominalZuneLogo.xaml
    /// </summary>
    public partial class NominalZuneLogo : UserControl
    {
        /// <summary>
        /// Holds no logic of its own beyond loading the Viewbox declared in its markup.
        /// </summary>
        public NominalZuneLogo()
        {
            InitializeComponent();
        }
    }
}
