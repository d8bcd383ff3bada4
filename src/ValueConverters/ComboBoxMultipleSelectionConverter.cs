/*
 * Converts between a list of selected strings and one comma-joined string for a WPF binding,
 * removing the entry "全部" in both directions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
namespace Infrastructure.ValueConverters
{
    public class ComboBoxMultipleSelectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // The value must be a List<string>, since any other type makes this cast throw.
            var val = new List<string>((List<string>)value);
            // Removes only the first "全部", from a copy, so the bound list keeps it.
            val.Remove("全部");

            return string.Join(",", val);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return new List<string>();
            // Splitting on commas turns "a,b" into two entries and an empty string into one empty
            // entry, so items that contain commas do not survive a round trip.
            var val = new List<string>(value.ToString().Split(new char[] { ',' }));
            val.Remove("全部");
            return val;
        }
    }
}
