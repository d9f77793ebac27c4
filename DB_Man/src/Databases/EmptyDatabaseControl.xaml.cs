/*
 * Code-behind for a user control whose import handler lets the user pick a database file and hands
 * the path to the window's view model for import. The dialog opens in the view model's default
 * directory and is filtered to database extensions. If the import reports failure, an error dialog
 * names the file.
 */
using DB_Man.MiscUI;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DB_Man.Databases
{
    /// <summary>
    /// Interaction logic for EmptyDatabaseControl.xaml
    /// </summary>
    public partial class EmptyDatabaseControl : UserControl
    {
        public EmptyDatabaseControl()
        {
            InitializeComponent();
        }

        private async void ImportDB_Click(object sender, RoutedEventArgs e)
        {
            // The cast needs the DataContext to be a MainWindowViewModel; any other type throws
            // here.
            MainWindowViewModel mvModel = (MainWindowViewModel)DataContext;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = mvModel.DefaultDirectory;
            openFileDialog.Filter = "Database files (*.mfdb;*.json;*.mdb;*.db)|*.mfdb;*.json;*.mdb;*.db; | All files (*.*)|*.*";
            // ShowDialog returns a nullable bool, so cancelling skips the import.
            if (openFileDialog.ShowDialog() == true)
            {
                bool success = await mvModel.ImportDatabase(openFileDialog.FileName);
                if (!success) await DialogHost.Show(new ErrorDialogControl("Error", $"Could not open {openFileDialog.FileName}"));
            }
        }
    }
}
