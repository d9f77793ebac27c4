/*
 * Provides two WPF value converters that take their settings from the binding's
 * ConverterParameter: one maps a bool to one of two separator-delimited strings and back, the
 * other shows or collapses an element depending on whether a named field is enabled in a Report's
 * visible fields.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using MaterialDesignThemes.Wpf;
using Reports;

namespace DB_Man
{
    /// <summary>
    ///     Converts a bool into a string or vice versa. Needs a custom seperator.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(string))]
    public class BoolToStringConverter : IValueConverter
    {
        public char Separator { get; set; } = ';';
        /// <summary>
        /// With parameter "Yes;No", true gives "Yes" and false gives "No". The parameter must
        /// contain at least one Separator, or strs[1] does not exist. Text after a second separator
        /// is ignored.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strs = ((string)parameter).Split(Separator);
            var trueString = strs[0];
            var falseString = strs[1];

            bool val = (bool)value;

            if (val) { return trueString; }
            else { return falseString; }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strs = ((string)parameter).Split(Separator);
            var trueString = strs[0];
            var falseString = strs[1];

            string val = (string)value;

            // Only an exact, case-sensitive match with the true string gives true. The false
            // string and any other text both give false.
            if (val == trueString) { return true; }
            else { return false; }
        }
    }


    /// <summary>
    ///     Converts a report into toggle visibility for visible fields. Hides if the value does not match a defined visible
    ///     field.
    /// </summary>
    [ValueConversionAttribute(typeof(Report), typeof(Visibility))]
    public class FieldNameVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string fieldName = (string)parameter;
            if (value != null)
            {
                var visFields = ((Report)value).VisibleFields;
                // Only the first field with a matching name counts. The element is Visible only
                // when that field exists and is Enabled, so a missing field, a disabled one and a
                // null report all collapse it.
                if (visFields.Where(x => x.Name == fieldName).Any())
                {
                    if (visFields.Where(x => x.Name == fieldName).First().Enabled)
                    {
                        return Visibility.Visible;
                    }
                    else
                        return Visibility.Collapsed;
                }
                else
                    return Visibility.Collapsed;

            }
            else return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A Visibility cannot be turned back into a report, so this converter only supports
            // one-way bindings.
            return DependencyProperty.UnsetValue;
        }
    }




}
