using System.Windows;
using System.Windows.Controls;
namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for InfoControl.xaml
    /// </summary>
    public partial class InfoControl : UserControl
    {

        /// <summary>
        /// All content comes from the XAML.
        /// </summary>
        public InfoControl()
        {
            InitializeComponent();
        }
    }
}
