/*
 * Connects the window's buttons to the MainWindowViewModel it creates as its DataContext and reads
 * back through ViewModel. Most handlers act on ViewModel.SelectedDatabase. They first ask for a
 * file, a name or a confirmation in a dialog on "MainDialogHost", and call the view model only
 * when that dialog gives a usable value. Closing is guarded in two places. CloseButton_Click
 * guards one database that has PendingChanges. Window_Closing guards the whole window: it cancels
 * the first close and issues it again once the user agrees, and m_CloseConfirmed lets that second
 * close through.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DB_Man.Databases;
using DB_Man.MiscUI;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Usb;

namespace DB_Man
{
    /// <summary>
    /// The program's window: the loaded databases and what can be done with them, and a tab for
    /// each table and for the reports. Dialogs show on the "MainDialogHost".
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set once the user agrees to lose unsaved changes, so the Close call issued again by
        /// Window_Closing is not cancelled and asked about a second time.
        /// </summary>
        private bool m_CloseConfirmed = false;

        public MainWindow()
        {
            InitializeComponent();
            // The handlers below cast DataContext back through ViewModel, so it must stay a
            // MainWindowViewModel.
            DataContext = new MainWindowViewModel();
        }

        MainWindowViewModel ViewModel => (MainWindowViewModel)DataContext;

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Read before the dialog opens, so the save goes to the database that was selected
            // when the button was pressed.
            var db = ViewModel.SelectedDatabase;
            var dialog = new SaveFileDialog
            {
                DefaultExt = ".mfdb",
                FileName = db.DatabaseName,
                InitialDirectory = ViewModel.DefaultDirectory,
                Filter = "Database files (*.mfdb)|*.mfdb",
            };
            // ShowDialog returns a nullable bool, and only true, meaning a file was chosen, saves;
            // false or null means the user cancelled.
            if (dialog.ShowDialog() == true)
            {
                ViewModel.SaveDatabase(dialog.FileName, db);
                await DialogHost.Show(new NotificationControl($"Saved to {dialog.FileName}"), "MainDialogHost");
            }
        }

        private async void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // With no drive selected nothing is exported, and an error dialog is shown instead.
            if (UsbDriveList.SelectedItem is UsbDrive drive)
            {
                ViewModel.ExportDatabase(drive.Drive);
                // The path in the message is built here from the drive, the database name and
                // ".mfdb", not taken from anything ExportDatabase returns.
                await DialogHost.Show(new NotificationControl($"Exported to {drive.Drive}\\{ViewModel.SelectedDatabase.DatabaseName}.mfdb"), "MainDialogHost");
            }
            else
            {
                await DialogHost.Show(new ErrorDialogControl("Export to USB", "Pick a USB drive from the list first."), "MainDialogHost");
            }
        }

        private async void MergeButton_Click(object sender, RoutedEventArgs e)
        {
            // Fewer than two checked databases ends the handler here, before the name dialog
            // opens.
            if (ViewModel.CheckedDatabases.Count < 2)
            {
                await DialogHost.Show(new ErrorDialogControl("Merge", "Check two databases to merge."), "MainDialogHost");
                return;
            }
            // The merge goes ahead only when the dialog's result is a string; any other result,
            // such as a cancel, ends the handler without merging.
            if (await DialogHost.Show(new MergeDBControl(), "MainDialogHost") is string name)
            {
                ViewModel.MergeNewDatabase(name);
            }
        }

        private void CleanButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CleanDatabase(ViewModel.SelectedDatabase);
        }

        private async void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            var db = ViewModel.SelectedDatabase;
            // Proposes the current name with " - Copy" appended, so "Site" becomes "Site - Copy";
            // a result that is not a string makes no copy.
            if (await DialogHost.Show(new NameDialogControl(db.DatabaseName + " - Copy", "Copy", "Name of the copy"), "MainDialogHost") is string name)
            {
                // The clone is added as a separate database under the chosen name, and the
                // original stays loaded.
                ViewModel.AddDatabase(ViewModel.CloneDatabase(db, name));
            }
        }

        private async void RenameButton_Click(object sender, RoutedEventArgs e)
        {
            var db = ViewModel.SelectedDatabase;
            if (await DialogHost.Show(new NameDialogControl(db.DatabaseName, "Rename", "New name"), "MainDialogHost") is string name)
            {
                ViewModel.RenameDatabase(db, name);
            }
        }

        private async void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            var db = ViewModel.SelectedDatabase;
            // The question is asked only when PendingChanges is set; "is not true" treats No and a
            // dismissed dialog alike and keeps the database open.
            if (db.PendingChanges
                && await DialogHost.Show(new YesNoDialogControl("Close", $"{db.DatabaseName} has unsaved changes. Close it anyway?", true), "MainDialogHost") is not true)
            {
                return;
            }
            ViewModel.RemoveDatabase(db);
        }

        private async void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            await DialogHost.Show(new InfoControl(), "MainDialogHost");
        }

        /// <summary>
        /// With unsaved changes the window stays open until the user agrees to lose them.
        /// </summary>
        private async void Window_Closing(object sender, CancelEventArgs e)
        {
            // When Close is issued again, m_CloseConfirmed is true, so this returns without asking
            // again.
            if (m_CloseConfirmed || !ViewModel.PendingChanges)
            {
                return;
            }
            // Cancel must be set before the await: the handler hands control back to WPF at its
            // first await, and the close is decided then.
            e.Cancel = true;
            if (await DialogHost.Show(new YesNoDialogControl("Unsaved changes", "Some databases have unsaved changes. Close anyway?", true), "MainDialogHost") is true)
            {
                m_CloseConfirmed = true;
                // Close is queued on the dispatcher instead of being called here, so the current
                // Closing event finishes first; the discard drops the returned operation.
                _ = Dispatcher.BeginInvoke(new Action(Close));
            }
        }
    }
}
