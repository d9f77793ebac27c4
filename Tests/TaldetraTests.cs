/*
 * Tests the Taldetra importer against a SQLite file built in that tool's table layout. MakeFile
 * creates the tables, inserts one mask, one person, one protocol and one fit test, and adds
 * exercise rows that cover the edge cases of slot mapping. The test imports the file, checks field
 * mapping, date parsing and how protocol exercises land in numbered slots, then confirms that
 * export is refused.
 */
using System;
using System.Linq;
using FitTest;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Tests
{
    public class TaldetraTests
    {
        /// <summary>
        /// For example, Numbered("pass", "BOOLEAN") gives "pass1 BOOLEAN, pass2 BOOLEAN, …, pass12
        /// BOOLEAN", which supplies the twelve numbered columns of each per-exercise field.
        /// </summary>
        static string Numbered(string name, string type) => string.Join(", ", Enumerable.Range(1, 12).Select(i => $"{name}{i} {type}"));

        static string MakeFile()
        {
            var path = Sample.TempFile(".db");
            // Pooling=False makes disposing the connection close the file, so no pooled handle
            // stays open when the importer opens the same path.
            using var conn = new SqliteConnection($"Data Source={path};Pooling=False");
            conn.Open();
            var cmd = conn.CreateCommand();
            // Several fitTestRecord columns have no declared type, which SQLite accepts. The
            // exerciseRecord rows cover numbers 0, 3 and 5, number 12 past the last slot, a
            // protocolId with no protocol row, a NULL exclude and a NULL protocolId. The
            // protocol's period is stored as the text '60'.
            cmd.CommandText = @"
CREATE TABLE maskRecord (maskManufacturer CHAR(64), maskModel CHAR(64), maskStyle CHAR(64), approval CHAR(64),
  ffPassLevel FLOAT, maskDescription CHAR(64), autoDescription BOOLEAN);
CREATE TABLE peopleRecord (firstName CHAR(64), lastName CHAR(64), idNumber CHAR(64), company CHAR(64), location CHAR(64),
  note CHAR(64), custom1Label CHAR(64), custom1Data CHAR(64), custom2Label CHAR(64), custom2Data CHAR(64),
  custom3Label CHAR(64), custom3Data CHAR(64), custom4Label CHAR(64), custom4Data CHAR(64), inactive BOOLEAN);
CREATE TABLE protocolRecord (id INTEGER, protocolName CHAR(64), protocolModel CHAR(64), ambientPurge INTEGER,
  ambientSample INTEGER, maskPurge INTEGER, period CHAR(64), endOnFail BOOLEAN, algorithm INTEGER);
CREATE TABLE exerciseRecord (id INTEGER, number INTEGER, exercise CHAR(64), maskSample INTEGER, exclude BOOLEAN, protocolId INTEGER);
CREATE TABLE fitTestRecord (firstName CHAR(64), lastName CHAR(64), idNumber CHAR(64), company CHAR(64), location CHAR(64),
  note CHAR(64), custom1Label, custom1Data, custom2Label, custom2Data, custom3Label, custom3Data, custom4Label, custom4Data,
  maskManufacturer, maskModel, maskStyle, maskSize, approval, ffPassLevel FLOAT, description, protocolName, protocolModel,
  ambientPurge, ambientSample, maskPurge, period CHAR(64), algorithm, testDate DATETIME, dueDate DATE, operator,
  avgAmbient, overallFf, overallPass BOOLEAN, serialNumber, "
                + Numbered("exercise", "CHAR(64)") + ", " + Numbered("maskSample", "INTEGER") + ", " + Numbered("exclude", "BOOLEAN") + ", "
                + Numbered("fitFactor", "FLOAT") + ", " + Numbered("pass", "BOOLEAN") + @");
INSERT INTO maskRecord VALUES ('3M', '6200', 'Half Face', 'N95', 100, '3M 6200', 1);
INSERT INTO peopleRecord VALUES ('Ann', 'Smith', 'A1', 'Acme', 'Plant 1', 'note', 'Dept', 'Paint', '', '', '', '', '', '', 1);
INSERT INTO protocolRecord VALUES (7, 'OSHA', '8030', 4, 5, 11, '60', 1, 2);
INSERT INTO exerciseRecord VALUES (1, 3, 'Bending', 40, 0, 7), (2, 0, 'Normal breathing', 60, 1, 7),
  (3, 12, 'Past the end', 10, 0, 7), (4, 0, 'Orphan', 10, 0, 99), (5, 5, 'Squat', 30, NULL, 7), (6, 6, 'Unowned', 10, 0, NULL);
INSERT INTO fitTestRecord (firstName, lastName, idNumber, company, maskManufacturer, maskModel, protocolName, protocolModel,
  period, algorithm, testDate, dueDate, overallFf, overallPass, serialNumber, exercise1, maskSample1, fitFactor1, pass1)
  VALUES ('Ann', 'Smith', 'A1', 'Acme', '3M', '6200', 'OSHA', '8030', '60', 2, '2025-03-04 09:05:06', '2026-03-04', 150.5, 1, 'SN1',
  'Normal breathing', 60, 200, 1);";
            // One ExecuteNonQuery runs every statement in the command text, in order.
            cmd.ExecuteNonQuery();
            return path;
        }

        [Fact]
        public void ImportReadsRecordsDatesAndFillsProtocolExerciseSlots()
        {
            var path = MakeFile();
            var db = new FitTest.Taldetra().Import(path);
            Assert.Equal("Taldetra", db.Format);
            Assert.Equal(path, db.Location);

            var mask = Assert.Single(db.Respirator_Data);
            // autoDescription stored as 1 reads back as true, and the FLOAT pass level 100 reads
            // back as 100f.
            Assert.Equal(("3M", "6200", "Half Face", 100f, "3M 6200", true), (mask.Manufacturer, mask.Model, mask.MaskStyle, mask.FitFactorPassLevel, mask.Description, mask.AutoDescription));
            var person = Assert.Single(db.People_Data);
            // The note column maps to PeopleNote, and inactive 1 maps to true.
            Assert.Equal(("Ann", "Smith", "A1", "note", "Paint", true), (person.FirstName, person.LastName, person.IdNumber, person.PeopleNote, person.Custom1Data, person.Inactive));

            var test = Assert.Single(db.FitTest_Data);
            // The DATETIME text '2025-03-04 09:05:06' must parse to the exact second, and the DATE
            // text for the due date parses to midnight.
            Assert.Equal(new DateTime(2025, 3, 4, 9, 5, 6), test.TestDate);
            Assert.Equal(new DateTime(2026, 3, 4), test.DueDate);
            // The period, stored as text '60', comes back as the integer 60.
            Assert.Equal(("8030", 2, 60, 150.5, true, "Normal breathing", 200.0), (test.ProtocolModel, test.Algorithm, test.Period, test.OverallFitFactor, test.OverallPass, test.Exercise1, test.FitFactor1));

            var protocol = Assert.Single(db.Protocol_Data);
            // The id, protocolModel and endOnFail columns map to ProtocolID, Model and
            // EndOnExFitFactorFail.
            Assert.Equal((7, "OSHA", "8030", 60, true), (protocol.ProtocolID, protocol.ProtocolName, protocol.Model, protocol.Period, protocol.EndOnExFitFactorFail));
            // Number 0 fills slot 1, number 3 slot 4; number 12 and the exercises of a missing or null protocol are dropped.
            Assert.Equal(("Normal breathing", 60, true), (protocol.Exercise1, protocol.MaskSample1, protocol.Exclude1));
            Assert.Equal(("Bending", 40, false), (protocol.Exercise4, protocol.MaskSample4, protocol.Exclude4));
            // Number 5 fills slot 6, and a NULL exclude stays null instead of becoming false.
            Assert.Equal(("Squat", 30, (bool?)null), (protocol.Exercise6, protocol.MaskSample6, protocol.Exclude6));
            // No row has number 1, so slot 2 keeps null. Protocol slots get no "" filler.
            Assert.Null(protocol.Exercise2);
            // Every Exercise property is checked, so none of the dropped rows can have landed in
            // any slot.
            Assert.DoesNotContain(typeof(Protocol).GetProperties(), p => p.Name.StartsWith("Exercise") && p.GetValue(protocol) is "Past the end" or "Orphan" or "Unowned");

            // Export is refused with NotSupportedException even for a file this format just
            // imported.
            Assert.Throws<NotSupportedException>(() => new FitTest.Taldetra().Export(path, db));
        }
    }
}
