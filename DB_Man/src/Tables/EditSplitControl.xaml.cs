using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
namespace DB_Man.Tables
{
    /// <summary>
    /// Asks for the resistance multiplier of a respirator split. OK returns it as a double; Cancel
    /// returns false.
    /// </summary>
    public partial class EditSplitControl : UserControl
    {
        public EditSplitControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text that is not a number leaves the dialog open.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (double.TryParse(MultiplierBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double multiplier))
            {
                DialogHost.CloseDialogCommand.Execute(multiplier, this);
            }
        }
    }
}
