/*
 * Holds the main ribbon window's instance state as fields only: demo and expiry flags, the active
 * ledger filter, the current file name, two Xceed grid collection views, records held for copying,
 * guard flags for the tree and accounts grid, drag-tracking state, and a splash screen reference.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Forms;

using System.ServiceModel;


namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Controls.Ribbon.RibbonWindow
    {

        public bool isDemo = false;
        public bool expiredDemo = false;
        private LedgerType ledgerGridActive = LedgerType.ALL;
        private string filename;
        private Xceed.Wpf.DataGrid.DataGridCollectionView dataGridCollectionViewCR;
        public bool openLast = false;
        private bool fileOpenResult;
        private Xceed.Wpf.DataGrid.DataGridCollectionView dataGridCollectionViewAL;
        private bool treeSelectionChanging = false;
        private SaleRecord copyInvoice = null;
        private SaleRecord copyPurchase = null;
        private RegisterTx copyRegister = null;
        private bool gridAccountsChanging = false;
        
        /// <summary>
        /// Holds the default point (0,0) until code assigns it.
        /// </summary>
        private System.Windows.Point _startPoint;
        private bool _IsDragging = false;

        /// <summary>
        /// Public and null until some code assigns a splash screen.
        /// </summary>
        public WinSplashScreen splashScreen;
    }
}
