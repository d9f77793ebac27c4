/*
 * Shows a title and a description in a dialog, with a warning icon only on request.
 */
using System.Windows.Controls;


namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for YesNoDialogControl.xaml
    /// </summary>
    public partial class YesNoDialogControl : UserControl
    {
        public YesNoDialogControl(string title, string desc, bool isWarning = false)
        {
            InitializeComponent();
            // Without isWarning, the icon keeps the visibility set in its XAML.
            if (isWarning)
            {
                WarningIcon.Visibility = System.Windows.Visibility.Visible;
            }
            TitleLabel.Content = title;
            DescriptionLabel.Text = desc;

        }
    }
}
