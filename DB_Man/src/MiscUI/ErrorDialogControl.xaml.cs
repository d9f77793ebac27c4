/*
 * Dialog content that shows an error. The two-argument constructor fills the Title label and the
 * Description text once InitializeComponent has created them, and the parameterless one keeps the
 * XAML text.
 */
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for ErrorDialogControl.xaml
    /// </summary>
    public partial class ErrorDialogControl : UserControl
    {
        public ErrorDialogControl(string Title, string Description)
        {
            InitializeComponent();
            this.Title.Content = Title;
            this.Description.Text = Description;
        }
        public ErrorDialogControl()
        {
            InitializeComponent();
        }
    }
}
