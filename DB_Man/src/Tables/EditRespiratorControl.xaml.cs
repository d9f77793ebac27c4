/*
 * Dialog content for editing one respirator. The constructor stores a Clone of the given record in
 * CurrentData before InitializeComponent, so the form is built around that copy and not the
 * respirator shown in the grid.
 */
using System.ComponentModel;
using FitTest;
using System.Windows;
using System.Windows.Controls;
namespace DB_Man.Tables
{
    /// <summary>
    /// Interaction logic for EditRespiratorControl.xaml
    /// </summary>
    public partial class EditRespiratorControl : UserControl
    {
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(prop)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FitTest.Respirator CurrentData { get; set; }
        public EditRespiratorControl(Respirator resp)
        {
            CurrentData = (Respirator)resp.Clone();
            InitializeComponent();
        }
    }
}
