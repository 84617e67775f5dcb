/*
 * Dialog asking for a code and a price, each exposed as a string property over its text box so the
 * caller can fill it in beforehand and read it afterwards. On confirm it rejects a code that is
 * already a key in globalvars.taxCodesMap and a price that does not parse as a float. For either,
 * it clears the field and turns it red; otherwise it closes with DialogResult true.
 */
namespace AccountingProject
{
    using System.Windows.Controls.Primitives;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;


    /// <summary>
    /// Interaction logic for WinQuickAddCode.xaml
    /// </summary>
    public partial class WinQuickAddCode 
    {
        public WinQuickAddCode()
        {
            this.InitializeComponent();
        }

        public string textPrice
        {
            get
            {
                return this.textboxPrice.Text;
            }
            set
            {
                this.textboxPrice.Text = value;
            }   
        }

        public string ResponseText
        {
            get { return ResponseTextBox.Text; }
            set { ResponseTextBox.Text = value; }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (globalvars.taxCodesMap.ContainsKey(this.ResponseText))
            {
                ResponseTextBox.Text = "";
                this.ResponseTextBox.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            // The parsed number is not kept; callers read the price back as text through
            // textPrice.
            float result = 0;
            if (!float.TryParse(this.textboxPrice.Text, out result))
            {
                this.textboxPrice.Text = "";
                this.textboxPrice.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
