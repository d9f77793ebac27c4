/*
 * Code-behind for the report list. It lets the user add, edit and delete reports through dialogs
 * on the MainDialogHost host, and saves the report collection of its MainWindowViewModel
 * DataContext after each change.
 */
using Reports;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using DB_Man.MiscUI;
using System;

namespace DB_Man.Reports
{
    /// <summary>
    /// Interaction logic for ReportsControl.xaml
    /// </summary>
    public partial class ReportsControl : UserControl
    { 
        public ReportsControl()
        {
            InitializeComponent();
        }

        private async void NewReportButton_Click(object sender, RoutedEventArgs e)
        {
            var saveResult = await DialogHost.Show(new EditReportControl(),"MainDialogHost");
            // A non-null dialog result is taken as the new Report. A null result leaves the list
            // unchanged.
            if (saveResult != null)
            {
                var editedReport = (Report)saveResult;
                ((MainWindowViewModel)this.DataContext).Reports.Reports.Add(editedReport);
                ((MainWindowViewModel)this.DataContext).SaveReports();
            }
        }

        private async void EditReportButton_Click(object sender, RoutedEventArgs e)
        {
            var saveResult = await DialogHost.Show(new EditReportControl(ReportDataGrid.SelectedItem as Report),"MainDialogHost");
            if (saveResult != null)
            { 
                var editedReport = (Report)saveResult;
                // The edited report replaces the selected one at the same index, so the list order
                // is kept.
                int selectedIndex =((MainWindowViewModel)this.DataContext).Reports.Reports.IndexOf((Report)ReportDataGrid.SelectedItem);
                ((MainWindowViewModel)this.DataContext).Reports.Reports[selectedIndex] = editedReport;
                ((MainWindowViewModel)this.DataContext).SaveReports();
            }
        }

        private async void DeleteReportButton_Click(object sender, RoutedEventArgs e)
        {
            //Delete the selected element
            int selectedIndex = ((MainWindowViewModel)this.DataContext).Reports.Reports.IndexOf((Report)ReportDataGrid.SelectedItem);
            // The index is taken before the dialog opens, and the report at that index is removed
            // only on a true result.
            var saveResult = await DialogHost.Show(new YesNoDialogControl("Delete Report", "Are you sure you would like to delete this report?"), "MainDialogHost");
            // Closing the dialog without Yes or No gives null, which deletes nothing.
            if (saveResult is true)
            {
                ((MainWindowViewModel)this.DataContext).Reports.Reports.RemoveAt(selectedIndex);
                ((MainWindowViewModel)this.DataContext).SaveReports();
            }
            
        }


        private void ReportDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both buttons are disabled first, so an empty selection leaves them off. A selected
            // report then enables them by its CanDelete and CanEdit flags, so reports created with
            // CanDelete false cannot be deleted here.
            DeleteReportButton.IsEnabled = false;
            EditReportButton.IsEnabled = false;
            if (ReportDataGrid.SelectedItem != null)
            {
                var report = (Report)ReportDataGrid.SelectedItem;
                DeleteReportButton.IsEnabled = report.CanDelete;
                EditReportButton.IsEnabled = report.CanEdit;
            }
        }
    }
}
