/*
 * Turns respirator fit-test records into PDF files in three layouts: a wallet-sized card for each
 * person, an A4 page for each test, and a tabular grid report. For cards, PrintFitTestCard keeps
 * passing, unexpired tests, groups them by person and then by mask, and hands each person's list
 * to PrintSingleFitTestCard. For pages, PrintFitTestPage hands each test to
 * PrintSingleFitTestPage. Both single-item methods only append to a Document the caller has
 * already opened, and both end with NewPage, so the caller owns opening and closing the document
 * and its file stream. FormatFitFactor shapes fit-factor numbers on cards and pages, and the three
 * grid wrappers delegate to PrintGridReport, which builds and writes its own file.
 */
using FitTest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfRpt.Core.Contracts;
using PdfRpt.FluentInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Reports
{
  public class ReportPrinter
  {
    public object TestUtils { get; private set; }
    /// <summary>
    /// Formats a nullable fit factor. Null gives an empty string, values whose floor is 10 or more
    /// are cut to their whole part, and smaller values are rounded to one decimal. For example,
    /// 123.7 becomes "123" (truncated, not rounded), 4.56 becomes "4.6", and 9.96 rounds up and
    /// prints "10". Math.Round rounds half to even by default, and ToString uses the current
    /// culture's decimal separator.
    /// </summary>
    public string FormatFitFactor(double? ff)
    {
      if (ff.HasValue)
      {
        if (Math.Floor(ff.Value) >= 10)
        {
          return Math.Floor(ff.Value).ToString();
        }
        else
        {
          return Math.Round(ff.Value, 1).ToString();
        }
      }
      else
      {
        return String.Empty;
      }
    }

    /// <summary>
    /// Builds the key that decides which tests belong to one person. Null parts format as empty, so
    /// a missing middle name leaves two colons side by side, and records that match on all four
    /// fields count as the same person.
    /// </summary>
    private string MakePersonKey(FitTest.FitTest test) {
      // The colons stop adjacent fields from running together, as in MakeMaskKey.
      return string.Format("{0}:{1}:{2}:{3}", test.FirstName, test.MiddleName, test.LastName, test.IdNumber);
    }
    /// <summary>
    /// Identifies a mask by manufacturer, model and size only, so tests of the same mask that
    /// differ in protocol or description collapse into one card row.
    /// </summary>
    private string MakeMaskKey(FitTest.FitTest test) {
      return string.Format("{0}:{1}:{2}", test.Manufacturer, test.Model, test.MaskSize);
    }

    /// <summary>
    /// Writes a card PDF to tempFile and returns true, or returns false without creating the file
    /// when no test qualifies. Each qualifying person gets one card page with one row per distinct
    /// mask.
    /// </summary>
    public bool PrintFitTestCard(List<FitTest.FitTest> tests, string tempFile) {
      // Group everything by person
      Dictionary<string, List<FitTest.FitTest>> byPersonAndMask = new Dictionary<string, List<FitTest.FitTest>>();
      // A test qualifies only if it passed overall and is either open-ended (no due date) or due
      // later than the current local time, so expired passes are dropped.
      List<FitTest.FitTest> passedTests = tests.Where(x => x.OverallPass && (x.DueDate == null || x.DueDate > DateTime.Now)).ToList();
      // Each value re-filters passedTests by the same key instead of reusing the group, which
      // yields the same tests. The value stays a lazy query that is evaluated when the loop below
      // reads it.
      Dictionary<string, IEnumerable<FitTest.FitTest>> byPerson = passedTests.GroupBy(x => MakePersonKey(x))
        .ToDictionary(group => group.Key, group => passedTests.Where(test => group.Key == MakePersonKey(test)));
      foreach (string person in byPerson.Keys) {
        // For each mask key, keeps the test with the earliest due date. LINQ ordering puts a null
        // due date before any date, so an open-ended test wins. The kept rows are then sorted the
        // same way. Example: due in {none, 30 days, 10 days} keeps the open-ended one, and masks
        // whose kept tests fall due in 40 and 10 days list the 10-day one first.
        List<FitTest.FitTest> allTests = byPerson[person]
          .GroupBy(test => MakeMaskKey(test), (k, g) => g.OrderBy(t => t.DueDate != null ? (long?)t.DueDate.Value.Ticks : null).First())
          .OrderBy(t => t.DueDate != null ?(long?)t.DueDate.Value.Ticks : null).ToList();
        byPersonAndMask.Add(person, allTests);
      }

      // Generate the card
      int pointsPerInch = 72;
      // Card size in inches, converted to PDF points at 72 per inch: 2.04 × 72 = 146.88 points
      // high and 3.3 × 72 = 237.6 points wide.
      float heightInches = 2.04f;
      float widthInches = 3.3f;
      float cardHeight = heightInches * pointsPerInch;
      float cardWidth = widthInches * pointsPerInch;
      Rectangle pageSize = new Rectangle(cardWidth, cardHeight);
      // A 10-point margin on every side leaves about 217.6 × 126.88 points for each card's
      // content.
      Document pdfDoc = new Document(pageSize, 10f, 10f, 10f, 10f);
      if (byPersonAndMask.Count > 0)
      {
        // FileMode.Create overwrites any existing file at tempFile. The file is only touched once
        // at least one person qualifies.
        using (FileStream stream = new System.IO.FileStream(tempFile, System.IO.FileMode.Create))
        {
          // The writer must be attached before Open so that content added to pdfDoc goes into this
          // stream.
          PdfWriter.GetInstance(pdfDoc, stream);
          pdfDoc.Open();
      
          // One card page per person, in dictionary enumeration order rather than sorted by name.
          foreach (var mks in byPersonAndMask)
          {
            List<FitTest.FitTest> personMaskTests = mks.Value;
            PrintSingleFitTestCard(personMaskTests,pdfDoc);
          }

          // Close finishes the PDF while the stream is still open, and the using block disposes
          // the stream as the method returns.
          pdfDoc.Close();
      
          return true;
        }
      }

      return false;


    }

    /// <summary>
    /// Appends one person's card to an already opened document. tests must hold at least one entry,
    /// because the name, protocol and company all come from tests[0]. In lists built by
    /// PrintFitTestCard, every entry shares that person's key.
    /// </summary>
    public void PrintSingleFitTestCard(List<FitTest.FitTest> tests, Document pdfDoc)
    {

      Font titleFont  = new Font(Font.TIMES_ROMAN, 10f, Font.BOLD, BaseColor.Black);
      Paragraph title = new Paragraph("Respirator Fit Test Card", titleFont);
      title.Alignment = Element.ALIGN_CENTER;
      pdfDoc.Add(title);
      Font regFont   = new Font(Font.TIMES_ROMAN, 8f, Font.NORMAL, BaseColor.Black);
      // The name line reads last name, first name, then ID number, separated by spaces.
      Paragraph name = new Paragraph(tests[0].LastName + " " + tests[0].FirstName + " " + tests[0].IdNumber ,regFont);
      name.Alignment = Element.ALIGN_LEFT;
      pdfDoc.Add(name);
      // Five columns match the five header cells, and WidthPercentage 90 keeps the table slightly
      // narrower than the content area.
      PdfPTable dataTable = new PdfPTable(5);
      dataTable.WidthPercentage = 90f;
      Font headerFont = new Font(Font.TIMES_ROMAN, 5f, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
      dataTable.AddCell(new PdfPCell(new Phrase("EXP", headerFont)) {Border = Rectangle.NO_BORDER});
      dataTable.AddCell(new PdfPCell(new Phrase("MFG", headerFont)) { Border = Rectangle.NO_BORDER });
      dataTable.AddCell(new PdfPCell(new Phrase("MODEL", headerFont)) { Border = Rectangle.NO_BORDER });
      dataTable.AddCell(new PdfPCell(new Phrase("SIZE", headerFont)) { Border = Rectangle.NO_BORDER });
      dataTable.AddCell(new PdfPCell(new Phrase("FF", headerFont)) { Border = Rectangle.NO_BORDER });
      Font cellFont = new Font(Font.TIMES_ROMAN, 5f, Font.NORMAL, BaseColor.Black);
      // Always emits exactly five body rows. Up to five tests fill rows, and each missing one
      // becomes a blank cell spanning all five columns, so every card keeps the same height. A
      // person with seven masks shows only the first five by due date.
      for (int i = 0; i < 5; i++) {
        if (i < tests.Count) {
          FitTest.FitTest test = tests[i];
          // A null due date prints DateTime's default value, 1/1/0001, because GetValueOrDefault
          // returns DateTime.MinValue.
          dataTable.AddCell(new PdfPCell(new Phrase(test.DueDate.GetValueOrDefault().ToString("M/d/yyyy"), cellFont)) { Border = Rectangle.NO_BORDER });
          dataTable.AddCell(new PdfPCell(new Phrase(test.Manufacturer, cellFont)) { Border = Rectangle.NO_BORDER });
          dataTable.AddCell(new PdfPCell(new Phrase(test.Model, cellFont)) { Border = Rectangle.NO_BORDER });
          dataTable.AddCell(new PdfPCell(new Phrase(test.MaskSize, cellFont)) { Border = Rectangle.NO_BORDER });
          dataTable.AddCell(new PdfPCell(new Phrase(FormatFitFactor(test.OverallFitFactor), cellFont)) { Border = Rectangle.NO_BORDER });
        } else {
          dataTable.AddCell(new PdfPCell(new Phrase(" ", cellFont)) { Border = Rectangle.NO_BORDER,Colspan=5 });
        }
      }
      pdfDoc.Add(dataTable);

      // A one-column table for the footer lines. Protocol and company come from the first test
      // only, so different values on later rows are not shown.
      PdfPTable protocolTable = new PdfPTable(1);
      protocolTable.HorizontalAlignment = Element.ALIGN_LEFT;
      protocolTable.AddCell(new PdfPCell(new Phrase("Protocol: " + tests[0].ProtocolName, regFont)) { Border = Rectangle.NO_BORDER });
      protocolTable.AddCell(new PdfPCell(new Phrase("Method: QNFT AAC/CNC", regFont)) { Border = Rectangle.NO_BORDER });
      protocolTable.AddCell(new PdfPCell(new Phrase("Company: " + tests[0].Company, regFont)) { Border = Rectangle.NO_BORDER });
      pdfDoc.Add(protocolTable);
      // Ends the card so the next person starts on a fresh card-sized page.
      pdfDoc.NewPage();
    }

    /// <summary>
    /// Appends a full report for one test to an already opened document: title and print date,
    /// identity table, test details, per-exercise results and signature lines, then starts a new
    /// page.
    /// </summary>
    public void PrintSingleFitTestPage(FitTest.FitTest test, Document pdfDoc)
    {
      Font titleFont  = new Font(Font.TIMES_ROMAN, 15f, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
      Paragraph title = new Paragraph("FIT TEST REPORT", titleFont);
      title.Alignment = Element.ALIGN_CENTER;
      pdfDoc.Add(title);
      Font date = new Font(Font.TIMES_ROMAN, 15f, Font.BOLD, BaseColor.Black);
      // Shows today's date at print time, not the test date, which appears in the table below.
      Paragraph dateTime = new Paragraph(DateTime.Today.ToString("MMM,dd,yyyy"), date);
      dateTime.Alignment = Element.ALIGN_CENTER;
      pdfDoc.Add(dateTime);
      // Two columns of label and value, padded above and below by blank rows that span both
      // columns.
      PdfPTable topTable = new PdfPTable(2);
      topTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER, Colspan = 2 });
      topTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER, Colspan = 2 });
      topTable.AddCell(new PdfPCell(new Phrase("EMP ID")) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase(test.IdNumber)) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase("LAST NAME")) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase(test.LastName)) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase("FIRST NAME")) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase(test.FirstName)) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase("COMPANY")) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase(test.Company)) { Border = Rectangle.NO_BORDER });
      topTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER,Colspan=2 });
      topTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER,Colspan=2 });
      pdfDoc.Add(topTable);
      // Four columns hold two label/value pairs per row: test date beside the device serial
      // number, then due date. Blank full-width rows follow as spacing, and a null test or due
      // date prints as the DateTime default.
      PdfPTable colorTableTop = new PdfPTable(4);
      colorTableTop.WidthPercentage = 100f;
      colorTableTop.AddCell(new PdfPCell(new Phrase("Test Date")) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase(test.TestDate.GetValueOrDefault().ToString("MMM,dd,yyyy HH:mm"))) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase("AAC/CNC Device S/N")) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase(test.SerialNumber)) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase("Due Date")) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase(test.DueDate.GetValueOrDefault().ToString("MMM,dd,yyyy"))) { Border = Rectangle.NO_BORDER });
      colorTableTop.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      colorTableTop.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      colorTableTop.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      colorTableTop.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      pdfDoc.Add(colorTableTop);
      // Four columns of label/value pairs. Blank two-column cells fill the unused half so each row
      // still totals four columns, which puts the protocol pair in the right half of its row.
      PdfPTable colorTableMiddle = new PdfPTable(4);
      colorTableMiddle.WidthPercentage = 100f;
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("RESPIRATOR")) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.Description)) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=2});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=2});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("PROTOCOL")) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.ProtocolName)) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("MANUFACTURER")) { Border = Rectangle.NO_BORDER  ,HorizontalAlignment = Element.ALIGN_LEFT}); 
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.Manufacturer)) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("PASS LEVEL")) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.FitFactorPassLevel.ToString())) { Border = Rectangle.NO_BORDER});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("MODEL")) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.Model)) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=2});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("MASK STYLE")) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.MaskStyle)) { Border = Rectangle.NO_BORDER   });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("APPROVAL")) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.Approval)) { Border = Rectangle.NO_BORDER });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase("MASK SIZE")) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(test.MaskSize)) { Border = Rectangle.NO_BORDER  });
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=2});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      colorTableMiddle.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      pdfDoc.Add(colorTableMiddle);

      PdfPTable bottomTable = new PdfPTable(4);
      bottomTable.HorizontalAlignment = Element.ALIGN_CENTER;
      // HeaderRows = 1 marks the first four cells as a header that iText repeats if the table
      // breaks across pages.
      bottomTable.HeaderRows = 1;
      bottomTable.WidthPercentage = 100f;
      Font headFont = new Font(Font.TIMES_ROMAN, 15f, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
      bottomTable.AddCell(new PdfPCell(new Phrase("EXERCISE",headFont)) { Border = Rectangle.NO_BORDER  });
      bottomTable.AddCell(new PdfPCell(new Phrase("DURATION",headFont)) { Border = Rectangle.NO_BORDER  });
      bottomTable.AddCell(new PdfPCell(new Phrase("FIT FACTOR",headFont)) { Border = Rectangle.NO_BORDER });
      bottomTable.AddCell(new PdfPCell(new Phrase("PASS",headFont)) { Border = Rectangle.NO_BORDER  });
      // Exercises 1 through 12 are added in order. Missing numbers default to 0 and a missing pass
      // flag to false, so a named exercise with no data shows 0, fit factor "0" and "N".
      AddExerciseRow(bottomTable, test.Exercise1, test.MaskSample1.GetValueOrDefault(), test.FitFactor1.GetValueOrDefault(), test.Pass1.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise2, test.MaskSample2.GetValueOrDefault(), test.FitFactor2.GetValueOrDefault(), test.Pass2.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise3, test.MaskSample3.GetValueOrDefault(), test.FitFactor3.GetValueOrDefault(), test.Pass3.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise4, test.MaskSample4.GetValueOrDefault(), test.FitFactor4.GetValueOrDefault(), test.Pass4.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise5, test.MaskSample5.GetValueOrDefault(), test.FitFactor5.GetValueOrDefault(), test.Pass5.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise6, test.MaskSample6.GetValueOrDefault(), test.FitFactor6.GetValueOrDefault(), test.Pass6.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise7, test.MaskSample7.GetValueOrDefault(), test.FitFactor7.GetValueOrDefault(), test.Pass7.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise8, test.MaskSample8.GetValueOrDefault(), test.FitFactor8.GetValueOrDefault(), test.Pass8.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise9, test.MaskSample9.GetValueOrDefault(), test.FitFactor9.GetValueOrDefault(), test.Pass9.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise10, test.MaskSample10.GetValueOrDefault(), test.FitFactor10.GetValueOrDefault(), test.Pass10.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise11, test.MaskSample11.GetValueOrDefault(), test.FitFactor11.GetValueOrDefault(), test.Pass11.GetValueOrDefault());
      AddExerciseRow(bottomTable, test.Exercise12, test.MaskSample12.GetValueOrDefault(), test.FitFactor12.GetValueOrDefault(), test.Pass12.GetValueOrDefault());
      // The same cell object is added twice to give two blank full-width rows before the overall
      // result.
      PdfPCell endTable = new PdfPCell(new Phrase(" "));
      endTable.Colspan = 4;
      endTable.Border = Rectangle.NO_BORDER;
      bottomTable.AddCell(endTable);
      bottomTable.AddCell(endTable);
      // Spans two columns so the label sits under the exercise and duration headers, leaving the
      // fit factor and pass values under their own headers.
      PdfPCell overall = new PdfPCell(new Phrase("OVERALL FF"));
      overall.Colspan = 2;
      overall.Border = Rectangle.NO_BORDER;
      overall.HorizontalAlignment = Element.ALIGN_LEFT;
      bottomTable.AddCell(overall);
      bottomTable.AddCell(new PdfPCell(new Phrase(FormatFitFactor(test.OverallFitFactor)))  { Border = Rectangle.NO_BORDER });
      bottomTable.AddCell(new PdfPCell(new Phrase((test.OverallPass) ? "Y" : "N")) { Border = Rectangle.NO_BORDER });
      pdfDoc.Add(bottomTable);

      // Four columns: label, signature line, label, signature line. The row after each signature
      // row places the printed name in the second column, under the first line.
      PdfPTable signTable = new PdfPTable(4);
      signTable.WidthPercentage = 100f;
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER,Colspan=4 });
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER ,Colspan=4});
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER,Colspan=4 });
      signTable.AddCell(new PdfPCell(new Phrase("FIT TEST OPERATOR")) { Border = Rectangle.NO_BORDER ,HorizontalAlignment = Element.ALIGN_RIGHT }); 
      signTable.AddCell(new PdfPCell(new Phrase("__________________")) { Border = Rectangle.NO_BORDER  });
      signTable.AddCell(new PdfPCell(new Phrase("DATE")) { Border = Rectangle.NO_BORDER ,HorizontalAlignment = Element.ALIGN_RIGHT });
      signTable.AddCell(new PdfPCell(new Phrase("__________________")) { Border = Rectangle.NO_BORDER });
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER });
      signTable.AddCell(new PdfPCell(new Phrase(test.Operator)) { Border = Rectangle.NO_BORDER ,VerticalAlignment = Element.ALIGN_TOP,HorizontalAlignment = Element.ALIGN_CENTER});
      signTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER  });
      signTable.AddCell(new PdfPCell(new Phrase(" ")) { Border = Rectangle.NO_BORDER  });
      signTable.AddCell(new PdfPCell(new Phrase("NAME")) { Border = Rectangle.NO_BORDER ,HorizontalAlignment = Element.ALIGN_RIGHT});
      signTable.AddCell(new PdfPCell(new Phrase("__________________")) { Border = Rectangle.NO_BORDER  });
      signTable.AddCell(new PdfPCell(new Phrase("DATE")) { Border = Rectangle.NO_BORDER ,HorizontalAlignment = Element.ALIGN_RIGHT});
      signTable.AddCell(new PdfPCell(new Phrase("__________________")) { Border = Rectangle.NO_BORDER  });
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER });
      // Prints the person's name first-then-last, unlike the card, which uses last-then-first.
      signTable.AddCell(new PdfPCell(new Phrase(test.FirstName + " " + test.LastName)) { Border = Rectangle.NO_BORDER ,VerticalAlignment = Element.ALIGN_TOP,HorizontalAlignment = Element.ALIGN_CENTER});
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER });
      signTable.AddCell(new PdfPCell(new Phrase("  ")) { Border = Rectangle.NO_BORDER  });
      pdfDoc.Add(signTable);
      // Ends this test's page so the next test begins on a new one.
      pdfDoc.NewPage();
    }

    /// <summary>
    /// Adds exactly four cells or none, because cells fill the grid left to right and a partial row
    /// would shift every later row. A null or empty exercise name skips the row whatever the other
    /// values are. Duration receives whatever integer the caller passes, and FitFactor goes through
    /// FormatFitFactor, so 12.8 prints "12".
    /// </summary>
    public void AddExerciseRow(PdfPTable table, string Exercise, int Duration, double FitFactor, bool Result) {
      if (Exercise != "" && Exercise != null)
      {
        table.AddCell(new PdfPCell(new Phrase(Exercise)) { Border = Rectangle.NO_BORDER  } );
        table.AddCell(new PdfPCell(new Phrase(Duration.ToString())) { Border = Rectangle.NO_BORDER  });
        table.AddCell(new PdfPCell(new Phrase(FormatFitFactor(FitFactor))) { Border = Rectangle.NO_BORDER } );
        table.AddCell(new PdfPCell(new Phrase((Result) ? "Y" : "N")) { Border = Rectangle.NO_BORDER  });
      }
    }
    /// <summary>
    /// Writes one A4 page per test, in list order, to tempFile and returns true. An empty list
    /// returns false and leaves any existing file untouched.
    /// </summary>
    public bool PrintFitTestPage(List<FitTest.FitTest> tests, string tempFile)
    {
      if (tests.Count() > 0)
      {
        Document pdf = new Document(PageSize.A4);
        // FileMode.Create truncates an existing file. The document is closed inside the using
        // block so the PDF is complete before the stream is disposed.
        using (FileStream fs = new System.IO.FileStream(tempFile, System.IO.FileMode.Create))
        {
          PdfWriter.GetInstance(pdf, fs);
          pdf.Open();

          // Iterate each test
          foreach (FitTest.FitTest test in tests)
          {
            PrintSingleFitTestPage(test, pdf);
          }

          pdf.Close();
        }
        return true;
      } else
      {
        return false;
      }
    }

    /// <summary>
    /// Builds a landscape A4 grid report from a list of any class through the PdfRpt fluent builder
    /// and writes it to filename. visibleColumns picks which of T's members appear as columns, and
    /// ReportName becomes the page header.
    /// </summary>
    public void PrintGridReport<T>(List<T> rows, string ReportName, List<string> visibleColumns, string filename) where T: class
    {
      new PdfReport().DocumentPreferences(doc =>
      {
        doc.RunDirection(PdfRunDirection.LeftToRight);
        doc.Orientation(PageOrientation.Landscape);
        doc.PageSize(PdfPageSize.A4);
        doc.DocumentMetadata(new DocumentMetadata
        {
          Author = "Melnelix",
          Application = "Melnelix DBMS",
          Keywords = "IList Rpt.",
          Subject = "Test Rpt",
          Title = "Test"
        });
        doc.Compression(new CompressionSettings
        {
          EnableCompression = true,
          EnableFullCompression = true
        });
      }).DefaultFonts(fonts => {
        fonts.Size(9);
        fonts.Color(System.Drawing.Color.Black);
      }).PagesFooter(footer => {
        // The footer carries the date in MM/dd/yyyy form, taken when the report is built, not per
        // page.
        footer.DefaultFooter(DateTime.Now.ToString("MM/dd/yyyy"), PdfRunDirection.LeftToRight);
      }).PagesHeader(header =>
      {
        // Header caching is turned on; its only content is ReportName, which is the same on every
        // page.
        header.CacheHeader(true);
        header.DefaultHeader(defaultHeader =>
        {
          defaultHeader.RunDirection(PdfRunDirection.LeftToRight);
          defaultHeader.Message(ReportName);
        });
      }).MainTableTemplate(template => {
        template.BasicTemplate(BasicTemplate.SilverTemplate);
      }).MainTablePreferences(table =>
      {
        // Relative widths make the builder size columns in proportion to each other rather than in
        // fixed units.
        table.ColumnsWidthsType(TableColumnWidthType.Relative);
      }).MainTableDataSource(dataSource =>
      {
        // Rows are bound as a typed list, so column values come from each object's members.
        dataSource.StronglyTypedList(rows);
      }).MainTableSummarySettings(summarySettings => 
      {
        summarySettings.OverallSummarySettings("Summary");
        summarySettings.PreviousPageSummarySettings("Previous Page Summary");
        summarySettings.PageSummarySettings("Page Summary");
      }).MainTableAdHocColumnsConventions(conventions =>
      {
        conventions.VisibleColumnNames(visibleColumns);
        // Any column named OverallPass prints PASS or FAIL. The value is cast to bool, so a column
        // with that name must hold a bool.
        conventions.AddColumnDisplayFormatFormula("OverallPass", o => { return ((bool)o) ? "PASS" : "FAIL"; });
      }).MainTableEvents(events => 
      {
        // An empty rows list produces a report showing this message in place of the table.
        events.DataSourceIsEmpty("There is no data available to display.");
      }).Export(export =>
      {
        // Also sets up an Excel export of the same data named data.xlsx, whatever filename is
        // passed.
        export.ToExcel("Exported Data", "data.xlsx");    
      }).Generate(data => data.AsPdfFile(filename));
    }

    /// <summary>
    /// Fit tests in the shared grid layout, titled "Fit Test Report"; visibleColumns name members
    /// of FitTest.FitTest.
    /// </summary>
    public void PrintFitTestGrid(List<FitTest.FitTest> tests, List<string> visibleColumns, string filename)
    {
      this.PrintGridReport(tests, "Fit Test Report", visibleColumns, filename);
    }

    /// <summary>
    /// People in the shared grid layout, titled "People Report".
    /// </summary>
    public void PrintPeopleGrid(List<FitTest.People> people, List<string> visibleColumns, string filename)
    {
      this.PrintGridReport(people, "People Report", visibleColumns, filename);
    }

    /// <summary>
    /// Respirators in the shared grid layout, titled "Respirator Report".
    /// </summary>
    public void PrintRespiratorGrid(List<FitTest.Respirator> respirators, List<string>visibleColumns, string filename)
    {
      this.PrintGridReport(respirators, "Respirator Report", visibleColumns, filename);
    }
  }
}
