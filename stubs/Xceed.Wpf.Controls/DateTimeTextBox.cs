// Stand-in for Xceed.Wpf.Controls (not served by any registry): a text box holding a date.
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Xceed.Wpf.Controls
{
    public class DateTimeTextBox : TextBox
    {
        public DateTime? Value
        {
            get { DateTime d; return DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? d : (DateTime?)null; }
            set { Text = value.HasValue ? value.Value.ToShortDateString() : ""; }
        }
    }
}
