/*
 * A one-way WPF value converter that halves a bound number. Convert unboxes the value as a double,
 * so a source of 300.0 yields 150.0; ConvertBack always throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;


namespace SWANApplication
{
    [ValueConversion(typeof(double), typeof(int))]
    public class HalfValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
        {
            return (double)value / 2;
        }
        public object ConvertBack(object value, Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
