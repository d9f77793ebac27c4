/*
 * Lists the selected database's fit test records in a grid where the user can search, check rows,
 * export, print, split into a new database, delete and edit them. Search installs a filter on the
 * grid's CollectionView. The filter compares the typed text, ignoring case, with the record's
 * string properties named in SearchableProperties, and picking a report replaces that list with
 * the report's enabled field names. Printing and splitting act on the rows marked IsSelected, read
 * through the filtered view, so a checked row hidden by the search is left out. Every handler that
 * casts DataContext expects a MainWindowViewModel.
 */
using DB_Man.MiscUI;
using FitTest;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Reports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DB_Man.Tables;

namespace DB_Man
{
    /// <summary>
    /// Interaction logic for FitTestControl.xaml
    /// </summary>
    public partial class FitTestControl : UserControl
    {
        /// <summary>
        /// Contains searches only string-typed properties whose names appear here. Names with no
        /// matching string property are ignored.
        /// </summary>
        public List<string> SearchableProperties = new List<string>() { "FirstName","LastName","MiddleName",
            "IdNumber","Company","Location","Manufacturer","Model","MaskStyle","ProtocolName"};

        /// <summary>
        /// Holds the record removed by the most recent Delete_Click.
        /// </summary>
        FitTest.FitTest lastDeleted = null;
        public FitTestControl()
        {
            InitializeComponent();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            TableDataGrid.UnselectAll();
        }

        global::Reports.Report SelectedReport {
            get {
                if (ReportDropdown.SelectedItem != null) {
                    return ((global::Reports.Report)ReportDropdown.SelectedItem);
                }
                return null;
            }
        }

        string TempDir => ((MainWindowViewModel)DataContext).TempDir;

        private void Export_Click(object sender, RoutedEventArgs e)
        {
            var viewmodel = (MainWindowViewModel)DataContext;
            var selectedDb = viewmodel.SelectedDatabase;
            var selectedReport = SelectedReport;
            // For a database named "Plant" the export name becomes "Plant_FitTest".
            var exportName = selectedDb.DatabaseName + "_FitTest";
            viewmodel.ExportToCsv(TableDataGrid, selectedReport, exportName);
        }

        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Enumerating the view yields only rows that pass its current filter, so select-all
            // checks only the rows the search leaves visible.
            foreach (FitTest.FitTest item in TableDataGrid.ItemsSource)
            {
                item.IsSelected = true;
            }
        }

        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (FitTest.FitTest item in TableDataGrid.ItemsSource)
            {
                item.IsSelected = false;
            }
        }

        public bool Contains(object instance, string word)
        {
            // Reflects over the instance's public properties and keeps string ones listed in
            // SearchableProperties. It skips null values and returns true if any value contains
            // the word, ignoring case. Example: LastName "McKay" with word "kay" gives true. If no
            // listed property exists on the type, every row gives false.
            return instance.GetType().GetProperties().Where(x => x.PropertyType == typeof(string) && SearchableProperties.Contains(x.Name)).Select(x => (String)x.GetValue(instance, null)).Where(x => x != null).Any(x => (x.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        private void SearchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender is TextBox tb)
            {
                // Trimming makes whitespace-only input count as empty, which shows every row.
                var _searchstr = tb.Text.Trim();
                if (!string.IsNullOrEmpty(_searchstr))
                {
                    var _view = (CollectionView)TableDataGrid.ItemsSource;
                    // Assigning Filter re-filters the view at once, and the lambda captures this
                    // keystroke's search text.
                    _view.Filter = item =>
                    {
                        return Contains(item, _searchstr);
                    };
                }
                else
                {
                    var _view = (CollectionView)TableDataGrid.ItemsSource;
                    _view.Filter = item =>
                    {
                        return true;
                    };
                }
            }
            // Clears only the grid's highlighted row, not the IsSelected check marks.
            TableDataGrid.UnselectAll();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {

            var viewmodel = (MainWindowViewModel)DataContext;
            var selectedDb = viewmodel.SelectedDatabase;
            // Acts on the single highlighted row, not on the checked rows.
            var selecteditem = (FitTest.FitTest)TableDataGrid.SelectedItem;
            lastDeleted = selecteditem;

            // Removing the record from the database's collection is what takes its row out of the
            // grid.
            selectedDb.FitTest_Data.Remove(selecteditem);

        }

        /// <summary>
        /// The checked rows that pass the current search.
        /// </summary>
        List<FitTest.FitTest> CheckedRows => ((CollectionView)TableDataGrid.ItemsSource).Cast<FitTest.FitTest>().Where(x => x.IsSelected).ToList();

        /// <summary>
        /// Prints the checked rows with the selected report into a PDF under TempDir and opens it.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            var file = PrintOutput.NewFile(TempDir, "FitTests");
            var printer = new ReportPrinter();
            bool printed = true;
            // The card and full-page printers report success. The grid printer's result is not
            // captured, so printed stays true in that case.
            switch (SelectedReport.PrinterType)
            {
                case ReportPrinterType.Card:
                    printed = printer.PrintFitTestCard(CheckedRows, file);
                    break;
                case ReportPrinterType.FullPagerPer:
                    printed = printer.PrintFitTestPage(CheckedRows, file);
                    break;
                default:
                    // The grid's columns are the names of the report's enabled visible fields, in
                    // their listed order.
                    printer.PrintFitTestGrid(CheckedRows, SelectedReport.VisibleFields.Where(x => x.Enabled).Select(x => x.Name).ToList(), file);
                    break;
            }
            await PrintOutput.Show(printed, file);
        }

        /// <summary>
        /// Moves the checked rows into a new database under the name the user gives.
        /// </summary>
        private async void SplitButton_Click(object sender, RoutedEventArgs e)
        {
            var viewmodel = (MainWindowViewModel)DataContext;
            // For database "Plant" the suggested name is "Plant - Split". The split runs only when
            // the dialog returns a string.
            var name = await DialogHost.Show(new NameDialogControl(viewmodel.SelectedDatabase.DatabaseName + " - Split", "Split", "Name of the new database"), "MainDialogHost");
            if (name is string dbName)
            {
                viewmodel.SplitDatabase(dbName, CheckedRows);
            }
        }

        private void DatabaseComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting Text from code raises no KeyUp, so the filter is reset here directly.
            SearchBox.Text = "";
            var _view = (CollectionView)TableDataGrid.ItemsSource;
            // ItemsSource can be null before a database is bound to the grid.
            if (_view != null)
            {
                _view.Filter = item =>
                {
                    return true;
                };
            }

            TableDataGrid.UnselectAll();
        }

        private void ReportDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Empties the search box and resets its filter, as a database change does.
            DatabaseComboBox_SelectionChanged(sender, e);

            // With no report picked, the searchable fields stay as they were.
            if (SelectedReport != null)
            {
                ObservableCollection<FieldInfo> fields = SelectedReport.VisibleFields;
                var SearchableFields = fields.Where((FieldInfo x) => x.Enabled).Select((key => key.Name)).ToList();
                // Example: a report enabling only FirstName and Company limits search to those two
                // properties.
                SearchableProperties = SearchableFields;
            }

            TableDataGrid.UnselectAll();
        }

        private async void TableDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with no row selected (header or empty space) opens nothing.
            if (!(TableDataGrid.SelectedItem is FitTest.FitTest))
                return;
            // A non-null dialog result is taken as the edited record to store.
            var saveResult = await DialogHost.Show(new EditFitTestControl((FitTest.FitTest)TableDataGrid.SelectedItem), "MainDialogHost");
            if (saveResult != null) {
                FitTest.FitTest item = (FitTest.FitTest)saveResult;
                // Replacing by index keeps the edited record at the original's position.
                // PendingChanges then marks the database as changed.
                int selectedIndex = ((MainWindowViewModel)this.DataContext).SelectedDatabase.FitTest_Data.IndexOf((FitTest.FitTest)TableDataGrid.SelectedItem);
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.FitTest_Data[selectedIndex] = item;
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.PendingChanges = true;

            }
        }
    }
}
