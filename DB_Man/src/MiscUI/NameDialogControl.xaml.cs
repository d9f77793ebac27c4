/*
 * Dialog content for entering a name. Both constructors prefill NameTextbox with the current name
 * once InitializeComponent has created it, and the three-argument constructor also sets the Title
 * and TitleSide labels.
 */
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for NameDialogControl.xaml
    /// </summary>
    public partial class NameDialogControl : UserControl
    {
        public NameDialogControl(string oldName)
        {
            InitializeComponent();
            NameTextbox.Text = oldName;
        }
        public NameDialogControl(string oldName, string title, string titleNote)
        {
            InitializeComponent();
            NameTextbox.Text = oldName;
            Title.Content = title;
            TitleSide.Content = titleNote;
        }
    }
}
