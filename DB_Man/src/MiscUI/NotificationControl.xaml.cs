/*
 * Dialog content that shows a message. The string constructor puts the message into Description
 * after InitializeComponent, and the parameterless one keeps the XAML text.
 */
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.MiscUI
{
    /// <summary>
    /// Interaction logic for NotificationControl.xaml
    /// </summary>
    public partial class NotificationControl : UserControl
    {
        public NotificationControl(string notification)
        {
            InitializeComponent();
            Description.Text = notification;
        }
        public NotificationControl()
        {
            InitializeComponent();
        }
    }
}
