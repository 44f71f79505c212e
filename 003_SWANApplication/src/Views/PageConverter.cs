/*
 * Converts a bound zero-based integer into a one-based display string for one-way bindings;
 * converting back throws.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace SWANApplication.Views
{
    public class PageConverter : IValueConverter
    {
        #region IValueConverter メンバ

        public object Convert(object value, Type targetType,
                      object parameter, CultureInfo culture)
        {
            // The value is unboxed as int, so any other type throws; for example 0 becomes "1" and
            // 4 becomes "5".
            return ((int)value + 1).ToString();
        }

        public object ConvertBack(object value, Type targetType,
                          object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
