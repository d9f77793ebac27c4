/*
 * Tests for Report filtering, grouping and cloning. Four people are built once, with due dates set
 * relative to the moment the class loads. The tests run them through each report's MatchesFilter,
 * split a mixed ReportCollection by table, and check that Clone gives a report its own field
 * objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using FitTest;
using Reports;
using Xunit;

namespace Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Due dates are 30 days ahead, 1 day past, 100 days ahead and none, so the due-report
        /// filters see the same spread on any day the tests run.
        /// </summary>
        static readonly People Soon = Sample.Person("Soon", "A", DateTime.Now.AddDays(30));
        static readonly People Past = Sample.Person("Past", "B", DateTime.Now.AddDays(-1));
        static readonly People Later = Sample.Person("Later", "C", DateTime.Now.AddDays(100));
        static readonly People Never = Sample.Person("Never", "D", null);

        [Fact]
        public void DueReportsPickPeopleByDueDate()
        {
            var all = new[] { Soon, Past, Later, Never };
            // Only the 30-day person passes NextDueReport, so its window stops short of 100 days
            // ahead. A null due date matches neither due report.
            Assert.Equal(new[] { Soon }, all.Where(Report.NextDueReport.MatchesFilter));
            Assert.Equal(new[] { Past }, all.Where(Report.PastDueReport.MatchesFilter));
            // A report built without a filter matches everyone, including a person with a null due
            // date.
            Assert.Equal(all, all.Where(new Report("Default People", DatabaseTable.People).MatchesFilter));
        }

        [Fact]
        public void StringFilterIgnoresCase()
        {
            // "aCM" is not the whole company name "Acme", so this passes only if the filter
            // matches part of the text regardless of case.
            var report = new Report("Acme", DatabaseTable.People) { HasFilter = true, FilteredFields = new() { { "Company", "aCM" } } };
            Assert.True(report.MatchesFilter(Soon));
            report.FilteredFields["Company"] = "Other";
            Assert.False(report.MatchesFilter(Soon));
        }

        [Fact]
        public void CollectionSplitsReportsByTable()
        {
            var people = new Report("P", DatabaseTable.People);
            var masks = new Report("R", DatabaseTable.Respirators);
            var tests = new Report("F", DatabaseTable.FitTest);
            // The input order is mixed. Each table's list keeps collection order, and the static
            // PastDueReport counts as a people report.
            var collection = new ReportCollection { Reports = new ObservableCollection<Report> { tests, people, masks, Report.PastDueReport } };
            Assert.Equal(new[] { people, Report.PastDueReport }, collection.PeopleReports);
            Assert.Equal(new[] { masks }, collection.RespiratorReports);
            Assert.Equal(new[] { tests }, collection.FitTestReports);
            // A fit-test report made by the constructor shows defaultFitTestFields as its visible
            // fields, in the same order.
            Assert.Equal(Report.defaultFitTestFields.Select(f => f.Name), tests.VisibleFields.Select(f => f.Name));
        }

        [Fact]
        public void CloneCopiesTheFieldsOrTheirAbsence()
        {
            var report = new Report("P", DatabaseTable.People);
            var copy = (Report)report.Clone();
            // Disabling a field on the copy must leave the original enabled, so Clone cannot share
            // the field objects.
            copy.VisibleFields[0].Enabled = false;
            Assert.True(report.VisibleFields[0].Enabled);
            // A report made with the parameterless constructor has null VisibleFields, and its
            // clone keeps null rather than an empty list.
            Assert.Null(((Report)new Report { ReportName = "Blank" }.Clone()).VisibleFields);
        }
    }
}
