/*
 * Checks the AF9000 format against Sample's database. Export followed by Import must give back all
 * five record lists, write the "#Type" tag and the date shapes set by each property's converter,
 * and leave the loaded lists watched for changes. A second test gives Import hand-written JSON to
 * fix which date strings load and which throw. A third checks that Clone copies every record into
 * new objects, keeps Location and Format, and changes the name only when one is passed.
 */
using System;
using System.IO;
using System.Linq;
using FitTest;
using Xunit;

namespace Tests
{
    public class AF9000Tests
    {
        [Fact]
        public void ExportThenImportGivesBackEqualRecordsInTheirSavedShapes()
        {
            var db = Sample.Database("Site");
            var path = Sample.TempFile(".mfdb");
            new AF9000().Export(path, db);

            string json = File.ReadAllText(path);
            // The exact strings expect a space after each colon, as in indented Json.NET output.
            Assert.Contains("\"#Type\": \"MaskFit.Models.Database.People\"", json);
            // TestDate keeps its seconds and DueDate only the day, per the converter formats on
            // the records, so the sample dates show up in those two shapes.
            Assert.Contains("\"TestDate\": \"2025-03-04 09:05:06\"", json);
            Assert.Contains("\"DueDate\": \"2026-03-04\"", json);
            Assert.Contains("\"TestTime\": \"07:30\"", json);

            // Import must set Location to the path it read and Format to "AF9000".
            var back = new AF9000().Import(path);
            Assert.Equal(path, back.Location);
            Assert.Equal("AF9000", back.Format);
            Assert.Equal("Site", back.DatabaseName);
            // Assert.Equal on lists compares item by item with the records' Equals, so this checks
            // values, not object identity.
            Assert.Equal(db.People_Data, back.People_Data);
            Assert.Equal(db.Respirator_Data, back.Respirator_Data);
            Assert.Equal(db.Protocol_Data, back.Protocol_Data);
            Assert.Equal(db.FitTest_Data, back.FitTest_Data);
            Assert.Equal(db.Daily_Data, back.Daily_Data);

            // The loaded lists are watched.
            Assert.False(back.PendingChanges);
            // Clearing a loaded list must set PendingChanges, so Import has to register its
            // collections for change tracking.
            back.People_Data.Clear();
            Assert.True(back.PendingChanges);
        }

        [Fact]
        public void HandWrittenDatesLoadBlankAsNullAndEitherShapeButRejectOthers()
        {
            var path = Sample.TempFile(".json");
            // The first person has a blank DueDate, which loads as null, and a day-only TestDate,
            // read through the second format. The second person's DueDate has seconds and is read
            // the same way. A blank fit test TestDate loads as null.
            File.WriteAllText(path, "{\"People_Data\":[{\"DueDate\":\"\",\"TestDate\":\"2025-03-04\"},{\"DueDate\":\"2026-03-04 10:11:12\"}],"
                + "\"FitTest_Data\":[{\"TestDate\":\"\"}]}");
            var db = new AF9000().Import(path);
            Assert.Null(db.People_Data[0].DueDate);
            Assert.Equal(new DateTime(2025, 3, 4), db.People_Data[0].TestDate);
            Assert.Equal(new DateTime(2026, 3, 4, 10, 11, 12), db.People_Data[1].DueDate);
            Assert.Null(db.FitTest_Data[0].TestDate);

            // A string that matches neither format makes Import throw instead of loading null;
            // "04/03/2026" fails the same way.
            File.WriteAllText(path, "{\"FitTest_Data\":[{\"TestDate\":\"yesterday\"}]}");
            Assert.ThrowsAny<Exception>(() => new AF9000().Import(path));
            File.WriteAllText(path, "{\"People_Data\":[{\"DueDate\":\"04/03/2026\"}]}");
            Assert.ThrowsAny<Exception>(() => new AF9000().Import(path));
        }

        [Fact]
        public void CloneSharesNoRecordAndTakesTheNewName()
        {
            var db = Sample.Database("Site");
            // Given values that are not defaults, so the test can see that the clone carries them
            // over.
            db.Location = "/data/site.mfdb";
            db.Format = "Taldetra";
            var copy = new AF9000().Clone(db, "Copy");
            Assert.Equal("Copy", copy.DatabaseName);
            Assert.Equal("/data/site.mfdb", copy.Location);
            Assert.Equal("Taldetra", copy.Format);
            Assert.Equal(db.People_Data, copy.People_Data);
            Assert.Equal(db.FitTest_Data, copy.FitTest_Data);
            // Each copied record must be a new object, although equal by value to its source.
            Assert.DoesNotContain(copy.People_Data, p => db.People_Data.Any(o => ReferenceEquals(o, p)));
            Assert.DoesNotContain(copy.Respirator_Data, p => db.Respirator_Data.Any(o => ReferenceEquals(o, p)));
            Assert.DoesNotContain(copy.Protocol_Data, p => db.Protocol_Data.Any(o => ReferenceEquals(o, p)));
            Assert.DoesNotContain(copy.FitTest_Data, p => db.FitTest_Data.Any(o => ReferenceEquals(o, p)));
            Assert.DoesNotContain(copy.Daily_Data, p => db.Daily_Data.Any(o => ReferenceEquals(o, p)));
            // With no name passed, the clone keeps the source's name.
            Assert.Equal("Site", new AF9000().Clone(db).DatabaseName);
            // A clone starts as changed; once the flag is reset, removing a row sets it again, so
            // the clone's lists are watched too.
            Assert.True(copy.PendingChanges);
            copy.PendingChanges = false;
            copy.People_Data.RemoveAt(0);
            Assert.True(copy.PendingChanges);
        }
    }
}
