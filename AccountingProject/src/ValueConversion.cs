/*
 * Defines two WPF binding converters, both one-way, since ConvertBack always throws
 * NotSupportedException. IndexIsMinusOne turns an index into a flag that is true only for -1, the
 * usual "nothing selected" index. HeaderToImageConverter picks an icon for an Account by its type
 * string.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace AccountingProject
{
    [System.Windows.Data.ValueConversion(typeof(int), typeof(bool))]
    public class IndexIsMinusOne : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// A shared instance lets XAML bind through a static reference instead of creating a
        /// converter per binding.
        /// </summary>
        public static IndexIsMinusOne Instance = new IndexIsMinusOne();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null yields false; any non-null value that is not a boxed int throws
            // InvalidCastException on the unbox.
            if (value == null)
                return false;
            else if ((int)value == -1)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }
    }
       [System.Windows.Data.ValueConversion(typeof(string), typeof(bool))]
    public class HeaderToImageConverter : System.Windows.Data.IValueConverter
    {
        public static HeaderToImageConverter Instance = new HeaderToImageConverter();

        /// <summary>
        /// Every value must be an Account, or the cast throws. "Container" maps to the folder icon,
        /// "Cheque" to the register icon, and any other type, including null, to the general
        /// accounts icon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage image;
            if (((Account)value).type == "Container")
                image = new BitmapImage(new Uri("pack://application:,,,/images/folder.gif"));
            else if (((Account)(value)).type == "Cheque")
                image = new BitmapImage(new Uri("pack://application:,,,/images/register.png"));
            else
                image = new BitmapImage(new Uri("pack://application:,,,/images/accounts.png"));
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
