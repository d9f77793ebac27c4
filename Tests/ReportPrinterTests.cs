/*
 * Runs ReportPrinter on Sample records and counts the pages of each PDF with iTextSharp's
 * PdfReader. The card and page printers return whether anything was printed. The tests fix that
 * the card report gives one card per person and leaves out failed and overdue tests, that the page
 * report gives one page per test, and that an empty result writes no file. The grid reports are
 * checked for writing pages, with sixty fit test rows running past one page. FormatFitFactor is
 * checked at fixed inputs under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FitTest;
using iTextSharp.text.pdf;
using Reports;
using Xunit;

namespace Tests
{
    public class ReportPrinterTests
    {
        /// <summary>
        /// Two hundred days ahead, so these due dates stay in the future whenever the tests run.
        /// </summary>
        static readonly DateTime Future = DateTime.Today.AddDays(200);

        static int Pages(string pdf)
        {
            var reader = new PdfReader(pdf);
            // The reader is closed in finally, so the PDF is not left open.
            try { return reader.NumberOfPages; } finally { reader.Close(); }
        }

        [Fact]
        public void FitTestCardPrintsOneCardPerPersonWithACurrentPass()
        {
            var printer = new ReportPrinter();
            var pdf = Sample.TempFile(".pdf");
            // Bob failed, so only Ann gets a card, and the PDF has one page.
            Assert.True(printer.PrintFitTestCard(new List<FitTest.FitTest>
            {
                Sample.Test("Ann", "6200", true, Future),
                Sample.Test("Bob", "6200", false, Future),
            }, pdf));
            Assert.Equal(1, Pages(pdf));

            // Passing tests of two masks for one person share a card.
            Assert.True(printer.PrintFitTestCard(new List<FitTest.FitTest>
            {
                Sample.Test("Ann", "6200", true, Future),
                Sample.Test("Ann", "7500", true, null),
            }, pdf));
            Assert.Equal(1, Pages(pdf));

            var none = Sample.TempFile(".pdf");
            // Bob failed and Cat's due date is yesterday, so no card is made: the call returns
            // false and no file appears at that path.
            Assert.False(printer.PrintFitTestCard(new List<FitTest.FitTest>
            {
                Sample.Test("Bob", "6200", false, Future),
                Sample.Test("Cat", "6200", true, DateTime.Today.AddDays(-1)),
            }, none));
            Assert.False(File.Exists(none));
        }

        [Fact]
        public void FitTestPagePrintsOnePagePerTest()
        {
            var printer = new ReportPrinter();
            var pdf = Sample.TempFile(".pdf");
            var tests = new List<FitTest.FitTest> { Sample.Test("Ann", "6200", true, Future), Sample.Test("Bob", "6200", false, null), Sample.Test("Cat", "7500", true, null) };
            Assert.True(printer.PrintFitTestPage(tests, pdf));
            Assert.Equal(3, Pages(pdf));
            // An empty list prints nothing and returns false.
            Assert.False(printer.PrintFitTestPage(new List<FitTest.FitTest>(), Sample.TempFile(".pdf")));
        }

        [Fact]
        public void GridReportsWriteTheRowsToAPdf()
        {
            var printer = new ReportPrinter();
            var people = Sample.TempFile(".pdf");
            // The column list names the properties shown, in order; Bob's DueDate is null.
            printer.PrintPeopleGrid(new List<People> { Sample.Person("Ann", "Smith", Future), Sample.Person("Bob", "Jones", null) },
                new List<string> { "LastName", "FirstName", "DueDate" }, people);
            Assert.Equal(1, Pages(people));

            var masks = Sample.TempFile(".pdf");
            printer.PrintRespiratorGrid(new List<Respirator> { Sample.Mask("6200"), Sample.Mask("7500") },
                new List<string> { "Manufacturer", "Model" }, masks);
            Assert.Equal(1, Pages(masks));

            var tests = Sample.TempFile(".pdf");
            // Sixty rows, passing and failing in turn, are enough to need more than one page.
            var rows = Enumerable.Range(0, 60).Select(i => Sample.Test("P" + i, "6200", i % 2 == 0, null)).ToList();
            printer.PrintFitTestGrid(rows, new List<string> { "FirstName", "Model", "OverallPass" }, tests);
            Assert.True(Pages(tests) > 1);
        }

        [Fact]
        public void FormatFitFactorTruncatesFromTenAndRoundsBelow()
        {
            var saved = CultureInfo.CurrentCulture;
            // The invariant culture makes the decimal separator "."; the saved culture is put back
            // in finally.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var printer = new ReportPrinter();
                // From ten up the value is cut to a whole number (123.7 gives "123"); below ten it
                // is rounded to one decimal (7.46 gives "7.5"). 9.96 gives "10", and null gives an
                // empty string.
                Assert.Equal("123", printer.FormatFitFactor(123.7));
                Assert.Equal("7.5", printer.FormatFitFactor(7.46));
                Assert.Equal("10", printer.FormatFitFactor(9.96));
                Assert.Equal("", printer.FormatFitFactor(null));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }
    }
}
