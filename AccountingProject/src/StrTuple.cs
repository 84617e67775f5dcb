using System;
using System.ComponentModel;
using System.Globalization;

namespace AccountingProject
{
    /// <summary>
    /// A pair of strings used for picker entries: str1 is the name that is looked up (an account
    /// or item name), str2 a second detail (the account group or item code). It shows as its name,
    /// so text typed or picked in an auto-complete box converts straight back to an entry.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(StrTupleConverter))]
    public class StrTuple
    {
        public StrTuple() { }

        public StrTuple(string str1, string str2)
        {
            this.str1 = str1;
            this.str2 = str2;
        }

        public string str1 { get; set; }
        public string str2 { get; set; }

        public override string ToString()
        {
            return str1;
        }

        public override bool Equals(object obj)
        {
            StrTuple other = obj as StrTuple;
            return other != null && other.str1 == str1;
        }

        public override int GetHashCode()
        {
            return str1 == null ? 0 : str1.GetHashCode();
        }
    }

    /// <summary>Lets bindings write the text of a picker into a StrTuple property.</summary>
    public class StrTupleConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return new StrTuple((string)value, null);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
