/*
 * Dialog content for editing one fit test. The constructor stores a Clone of the given record in
 * CurrentData before InitializeComponent, so the form is built around that copy and not the passed
 * object.
 */
using System.ComponentModel;
using FitTest;
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.Tables
{
    /// <summary>
    /// Interaction logic for EditFitTestControl.xaml
    /// </summary>
    public partial class EditFitTestControl : UserControl
    {
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FitTest.FitTest CurrentData { get; set; }
        public EditFitTestControl(FitTest.FitTest fitTest)
        {
            CurrentData = (FitTest.FitTest)fitTest.Clone();
            InitializeComponent();
        }
    }
}
