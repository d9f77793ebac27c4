/*
 * Lists the selected database's people in a grid where the user can search, check rows, export,
 * print, split into a new database, delete and edit them. Every filter this control sets on the
 * grid's CollectionView runs the picked report's filter through MatchesFilter. Typed text then
 * narrows the result by a case-insensitive match against the string properties named in
 * SearchableProperties. The rows marked IsSelected, read through that filtered view, feed printing
 * and splitting. Clearing the search, on a database or report change, falls back to the report
 * filter alone. Handlers cast DataContext to MainWindowViewModel.
 */
using DB_Man.MiscUI;
using FitTest;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;
using Reports;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DB_Man.Tables;

namespace DB_Man
{
    /// <summary>
    /// Interaction logic for PeopleControl.xaml
    /// </summary>
    public partial class PeopleControl : UserControl
    {
        /// <summary>
        /// Default person fields. A picked report replaces this list with that report's enabled
        /// field names.
        /// </summary>
        public List<string> SearchableProperties = new List<string>() { "FirstName","LastName","MiddleName",
            "IdNumber","Company","Location"};

        /// <summary>
        /// Holds the person removed by the most recent Delete_Click.
        /// </summary>
        FitTest.People lastDeleted = null;
        public PeopleControl()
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
            // For a database named "Plant" the export name becomes "Plant_People".
            var exportName = selectedDb.DatabaseName + "_People";
            viewmodel.ExportToCsv(TableDataGrid, selectedReport, exportName);
        }

        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            // Enumerating the view yields only rows passing the current filter, so only visible
            // rows are checked or unchecked.
            foreach (FitTest.People item in TableDataGrid.ItemsSource)
            {
                item.IsSelected = true;
            }
        }

        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (FitTest.People item in TableDataGrid.ItemsSource)
            {
                item.IsSelected = false;
            }
        }
        /// <summary>
        /// Every filter this control installs checks the report's own filter first, so search only
        /// narrows the rows the report already admits. With no report picked, every row passes.
        /// </summary>
        public bool MatchesFilter(object instance)
        {
            return SelectedReport == null || SelectedReport.MatchesFilter(instance);
        }

        public bool Contains(object instance, string word)
        {
            // Reflects over public properties, keeps string ones listed in SearchableProperties,
            // skips nulls and returns true if any value contains the word, ignoring case. With the
            // default list, FirstName "Anna" matches the word "ann".
            return instance.GetType().GetProperties().Where(x => x.PropertyType == typeof(string) && SearchableProperties.Contains(x.Name)).Select(x => (String)x.GetValue(instance, null)).Where(x => x != null).Any(x => (x.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        private void SearchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender is TextBox tb)
            {
                // Whitespace-only input trims to empty and takes the report-only branch.
                var _searchstr = tb.Text.Trim();
                if (!string.IsNullOrEmpty(_searchstr))
                {
                    var _view = (CollectionView)TableDataGrid.ItemsSource;
                    // Example: a row the report admits but whose searched fields lack "smi" is
                    // hidden. A row holding "Smith" that the report rejects is hidden too.
                    _view.Filter = item =>
                    {
                        return MatchesFilter(item) && Contains(item, _searchstr);
                    };
                }
                else 
                {
                    var _view = (CollectionView)TableDataGrid.ItemsSource;
                    _view.Filter = item =>
                    {
                        // With no search text, rows the report excludes stay hidden.
                        return MatchesFilter(item);
                    };
                }
            }
            // Clears only the highlighted row, not the IsSelected check marks.
            TableDataGrid.UnselectAll();
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {

            var viewmodel = (MainWindowViewModel)DataContext;
            var selectedDb = viewmodel.SelectedDatabase;
            // Acts on the single highlighted row, not on the checked rows.
            var selecteditem = (FitTest.People)TableDataGrid.SelectedItem;
            lastDeleted = selecteditem;
            // Removing the person from People_Data is what drops the row from the grid.
            selectedDb.People_Data.Remove(selecteditem);

        }

        /// <summary>
        /// The checked rows that pass the current report filter and search.
        /// </summary>
        List<FitTest.People> CheckedRows => ((CollectionView)TableDataGrid.ItemsSource).Cast<FitTest.People>().Where(x => x.IsSelected).ToList();

        /// <summary>
        /// Prints the checked rows as a grid of the selected report's enabled fields into a PDF
        /// under TempDir and opens it.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            var file = PrintOutput.NewFile(TempDir, "People");
            // Columns are the names of the report's enabled visible fields, in their listed order.
            new ReportPrinter().PrintPeopleGrid(CheckedRows, SelectedReport.VisibleFields.Where(x => x.Enabled).Select(x => x.Name).ToList(), file);
            // The printer's result is not captured, so Show is always told the print succeeded.
            await PrintOutput.Show(true, file);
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
            // Resetting the search also re-applies the report filter to the newly bound rows.
            ClearSearchBar();
            TableDataGrid.UnselectAll();
        }

        /// <summary>
        /// Setting Text from code raises no KeyUp, so this method installs the report-only filter
        /// itself. The view is null before a database is bound.
        /// </summary>
        private void ClearSearchBar()
        {
            SearchBox.Text = "";
            var _view = (CollectionView)TableDataGrid.ItemsSource;
            if (_view != null)
            {
                _view.Filter = item =>
                {
                    return MatchesFilter(item);
                };
            }
        }

        private void ReportDropdown_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // MatchesFilter reads SelectedReport each time it runs, so the reset filter already
            // applies the newly picked report.
            ClearSearchBar();

            // SelectedReport is read only when a report is picked.
            if (SelectedReport != null)
            {
                ObservableCollection<FieldInfo> fields = SelectedReport.VisibleFields;
                var SearchableFields = fields.Where((FieldInfo x) => x.Enabled).Select((key => key.Name)).ToList();
                // Example: a report enabling LastName and Company limits search to those two
                // properties.
                SearchableProperties = SearchableFields;
            }

            TableDataGrid.UnselectAll();
        }

        private async void TableDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with no row selected (header or empty space) opens nothing.
            if (!(TableDataGrid.SelectedItem is FitTest.People))
                return;
            // A non-null dialog result is taken as the edited person to store.
            var saveResult = await DialogHost.Show(new EditPersonControl((FitTest.People)TableDataGrid.SelectedItem), "MainDialogHost");
            if (saveResult != null)
            {
                FitTest.People item = (FitTest.People)saveResult;
                // Replacing by index keeps the edited person at the original's position.
                // PendingChanges then marks the database as changed.
                int selectedIndex = ((MainWindowViewModel)this.DataContext).SelectedDatabase.People_Data.IndexOf((FitTest.People)TableDataGrid.SelectedItem);
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.People_Data[selectedIndex] = item;
                ((MainWindowViewModel)this.DataContext).SelectedDatabase.PendingChanges = true;

            }
        }

        
    }
}
