/*
 * Dialog content for editing one person. The constructor stores a Clone of the given People record
 * in CurrentData before InitializeComponent, so the form is built around that copy and not the
 * passed object.
 */
using System.ComponentModel;
using FitTest;
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.Tables
{
    /// <summary>
    /// Interaction logic for EditPersonControl.xaml
    /// </summary>
    public partial class EditPersonControl : UserControl
    {
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FitTest.People CurrentData { get; set; }
        public EditPersonControl(FitTest.People person)
        {
            CurrentData = (FitTest.People)person.Clone();
            InitializeComponent();

        }
    }
}
