/*
 * Checks Database's merging, splitting and change tracking with records from Sample. Union must
 * keep the first database's records, then add the other's records that are not already there by
 * value, leave its inputs as they were and be flagged as changed. Split must move fit tests found
 * by value into a new database. FitTest.Clone must give the copy exercise slots of its own, and
 * only collections registered through RegisterAllCollectionChanges set PendingChanges.
 */
using System;
using System.Linq;
using FitTest;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void UnionKeepsFirstDatabaseItemsThenTheOthersAndIsFlagged()
        {
            var a = Sample.Database("A");
            var b = new Database();
            var bob = Sample.Person("Bob", "Jones", null);
            b.People_Data.Add(bob);
            // b also holds the very object that is a's first person, so Union has to drop it as a
            // duplicate.
            b.People_Data.Add(a.People_Data[0]);
            var union = a.Union(b);
            // The order is fixed: a's records first, then the new ones from b.
            Assert.Equal(new[] { a.People_Data[0], bob }, union.People_Data);
            // The union keeps the bob object itself, not a copy of it.
            Assert.Same(bob, union.People_Data[1]);
            Assert.Equal(a.FitTest_Data, union.FitTest_Data);
            Assert.True(union.PendingChanges);
            // b still holds bob exactly once after the union.
            Assert.Single(b.People_Data, bob);

            // Equal records of two separately built databases are kept once.
            var twice = Sample.Database("A").Union(Sample.Database("B"));
            Assert.Single(twice.People_Data);
            Assert.Single(twice.Respirator_Data);
            Assert.Single(twice.Protocol_Data);
            Assert.Single(twice.FitTest_Data);
            Assert.Single(twice.Daily_Data);
        }

        [Fact]
        public void FitTestCloneKeepsItsOwnExerciseSlots()
        {
            var original = Sample.Test("Ann", "6200", true, null);
            // Changing slot 1 on the copy must not reach the original, which keeps the values
            // Sample.Test gave it.
            var copy = (FitTest.FitTest)original.Clone();
            copy.Exercise1 = "Talking";
            copy.MaskSample1 = 30;
            copy.Exclude1 = true;
            copy.FitFactor1 = 5;
            copy.Pass1 = false;
            Assert.Equal(("Normal breathing", 60, false, 200.0, true), (original.Exercise1, original.MaskSample1, original.Exclude1, original.FitFactor1, original.Pass1));
        }

        [Fact]
        public void SplitMovesTheGivenFitTestsMatchedByValue()
        {
            var db = new Database();
            var t1 = Sample.Test("Ann", "6200", true, null);
            var t2 = Sample.Test("Bob", "6200", false, null);
            db.FitTest_Data.Add(t1);
            db.FitTest_Data.Add(t2);
            // A separate object; TestTime is copied from t2 so that copy matches t2 by value.
            var copy = Sample.Test("Bob", "6200", false, null);
            copy.TestTime = t2.TestTime;

            var split = db.Split(new[] { copy });
            Assert.Equal(new[] { t1 }, db.FitTest_Data);
            // split holds the object that was passed in, not the one removed from db.
            Assert.Same(copy, Assert.Single(split.FitTest_Data));
            Assert.Empty(split.People_Data);
            Assert.True(db.PendingChanges);
            Assert.True(split.PendingChanges);
        }

        [Fact]
        public void OnlyRegisteredCollectionsFlagEdits()
        {
            var db = new Database();
            db.People_Data.Add(Sample.Person("Ann", "Smith", null));
            // The record was added before registration, so it does not set the flag; the add after
            // registration does.
            Assert.False(db.PendingChanges);
            db.RegisterAllCollectionChanges();
            db.Daily_Data.Add(Sample.Daily());
            Assert.True(db.PendingChanges);
        }
    }
}
